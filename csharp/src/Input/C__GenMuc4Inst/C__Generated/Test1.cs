    
     
/// <summary>
/// Declares properties at several access levels, with read-only, write-only and read-write
/// accessors. Every getter returns null or zero, and every setter discards its value. An abstract
/// base class and its subclass combine abstract, virtual, sealed override, extern, static and
/// hiding properties.
/// </summary>
public class PropertyVisibilityTest
{
    public string pub_W_P1
    {
    	set {}
    }
    
    private string pri_R_P2
    {
    	get { return null;}
    }
    
    internal int intr_RW_P3
    {
    	get { return 0;}
    	set {}
    }
    
    protected internal float protIntr_W_P4
    {
    	set {}
    }

    public PropertyVisibilityTest() {}

}
namespace propertiestest_NS1{
public abstract class NS1_Class1
{
    protected abstract string protAbs_RW_P1
    {
    	get;
    	set;
    }
    
    protected virtual string protVir_W_P2
    {
    	set { }
    }
    
    protected virtual string protVir_RW_P3
    {
    	get { return null; }
    	set { }
    }
    
    protected byte prot_R_P4
    {
    	get { return 0;}
    }
}

public class NS1_SubClass1 : NS1_Class1
{
    /// <summary>
    /// Declared extern with no getter body, so its implementation is not in this source.
    /// </summary>
    public extern string pubExt_R_P5
    {
		get;
    }
    
    /// <summary>
    /// Sealed here, so classes deriving from NS1_SubClass1 cannot override protVir_RW_P3 again.
    /// protVir_W_P2 is inherited unchanged.
    /// </summary>
    protected sealed override string protVir_RW_P3
    {
    	get { return null; }
    	set { }
    }
    
    /// <summary>
    /// NS1_SubClass1 is not abstract, so it must supply both accessors that the abstract base
    /// declares.
    /// </summary>
    protected override string protAbs_RW_P1
    {
    	get { return null; }
    	set { }
    }
    
    /// <summary>
    /// This hides the base prot_R_P4 without the new keyword, so code reading it through an
    /// NS1_Class1 reference gets the base getter instead.
    /// </summary>
    protected byte prot_R_P4
    {
    	get { return 0; }
    }
    
    /// <summary>
    /// Static, so it is read through the type name and not through an instance.
    /// </summary>
    public static int pubStat_RW_P6
    {
    	get { return 0;}
    	set {}
    }

}
}
