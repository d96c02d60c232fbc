// public class, contains public Indexers of different modifiers 
public class IndexerModifiersTest {

    // public virtual indexer
    public virtual string this [int i, double y] {set {}}

    // private indexer
    private string this [int i, decimal y] {get {return null;}}

    // non-virtual internal indexer - only one method- set
    internal int this [int i] {set {}}

    // non-virtual non-static protected internal indexer
    protected internal int this [double i] { set {}}
}
