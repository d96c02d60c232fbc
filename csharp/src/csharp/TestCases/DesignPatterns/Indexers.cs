namespace indexerstest_NS1 {
public abstract class NS1_Class1 {

    // abstract protected indexer
    protected abstract string this [int i, float y] { get; set; }

    // virtual protected indxer - only one method - set
    protected virtual string this [float y] {set {}}

    // virtual protected indexer
    protected virtual string this [string x] {get {return null;} set {}}


    /// <summary>
    /// Not virtual, so the subclass byte indexer hides it rather than overriding it.
    /// </summary>
    protected byte this [byte i] {set {}}



}

/// <summary>
/// Must override the abstract [int, float] indexer with both get and set, as it does below.
/// </summary>
public class NS1_SubClass1 : NS1_Class1 {

    // readonly extern indexer
    public extern string this[string x,string y] {get;}


    // sealed indexers
    protected sealed override string this[string x] {get{return null;} set{}}

    // override indexer
    protected override string this [int i, float y] {get{return null;} set{}}

    // readonly indexer hiding the base class indexer of the same type
    protected byte this [byte k] {
        get{
	     return (byte)0;
	    }
    }

}
}
