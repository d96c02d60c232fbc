/// <summary>
/// Declares methods and constructors under many access levels and modifiers. Every method returns
/// null, zero or nothing. An abstract base and its subclass combine abstract, virtual, sealed
/// override, extern, static and hiding methods. Three internal classes each offer the same three
/// constructor overloads at public, private or protected access.
/// </summary>
public class MethodModifiersTest
{
    public virtual string pubVirM1(int i, double y){ return null; }
    
    private string priM2(int i, decimal y) { return null; }
    
    internal int interM3(int i) { return 0; }
    
    protected internal int proIntrM4(double i) { return 0; }

    public void overloadedM1( int i ) {}
    /// <summary>
    /// The overload is picked from the argument's static type at compile time: overloadedM1(5)
    /// binds to the int version and overloadedM1("5") binds to this one.
    /// </summary>
    public void overloadedM1( string i ) {}

	public MethodModifiersTest() {}
}
namespace methodstest_NS1{
public abstract class NS1_Class1
{    
    protected abstract string protAbstrM1( int i, float y );
    
    protected virtual string protVirM2( float y ) { return null; } 
    protected virtual string protVirM3( string x ) { return null; }  
       
    protected byte protM3( byte i ) { return 0; }
}

public class NS1_SubClass1 : NS1_Class1
{
   
    public extern string pubExtM4( string x, string y );
    
    /// <summary>
    /// Further subclasses cannot override protVirM3 again.
    /// </summary>
    protected sealed override string protVirM3( string x ) { return null; }
    
    protected override string protAbstrM1( int i, float y ) { return null; }
    
    /// <summary>
    /// This has the same signature as the base protM3, since a different parameter name does not
    /// change the signature. It hides the base method, so calls through an NS1_Class1 reference
    /// reach the base version.
    /// </summary>
    protected byte protM3( byte k ){ return 0; }
    
    /// <summary>
    /// Static, so it is called as NS1_SubClass1.PubStaticM5(x) with no instance.
    /// </summary>
    public static void PubStaticM5( int x ){}
}
}
internal class Class1OverridePubConstructor
{
	public Class1OverridePubConstructor (){}
	public Class1OverridePubConstructor ( int intParam, int intParam2 ){}
	public Class1OverridePubConstructor ( string stringParam ){}
}

internal class Class1OverridePriConstructor
{
	/// <summary>
	/// With only private constructors, instances can be created only by code inside this class.
	/// </summary>
	private Class1OverridePriConstructor () {}
	private Class1OverridePriConstructor ( int intParam1, int intParam2 ) {}
	private Class1OverridePriConstructor ( string stringParam ) {}
}

internal class Class1OverrideProtConstructor
{
	/// <summary>
	/// Protected constructors can be called only from derived classes' constructors or from this
	/// class itself.
	/// </summary>
	protected Class1OverrideProtConstructor () {}
	protected Class1OverrideProtConstructor ( int intParam, int intParam2 ) {}
	protected Class1OverrideProtConstructor ( string stringParam ) {}
}
