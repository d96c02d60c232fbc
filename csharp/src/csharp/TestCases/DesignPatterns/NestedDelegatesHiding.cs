namespace NS1
{
    class C1 {
    }

    // hides the inherited delegate without the new modifier
    class NS1_Class2_Implicit_New_Delegate : NS1_Class1 {
	/// <summary>
	/// Hiding without new still compiles, but the compiler issues a warning.
	/// </summary>
	protected delegate double NS1_Class1_Delegate1 (double p);
    }
}

namespace NS2
{
    // hides the inherited delegate with the new modifier
    class NS2_Class1_Explicit_New_Delegate : NS1.NS1_Class1 {
	public new delegate double NS1_Class1_Delegate1 (double p);
    }
}
