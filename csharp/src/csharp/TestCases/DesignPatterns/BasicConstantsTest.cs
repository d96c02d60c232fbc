/// <summary>
/// Declares constants of three types; an object constant can only be null.
/// </summary>
public class ConstantsClass {
    private const int intField = 1;
    public const bool boolField = true;
    private const object uintField = null;
}

// tests with overriding constants 
class ImplicitOverrideConst : ConstantsClass {
    /// <summary>
    /// Private, so code outside this class still reads the inherited true.
    /// </summary>
    private new const bool boolField = false;
}
        
public class ExplicitOverrideConst : ConstantsClass {
    /// <summary>
    /// Public hiding, so ExplicitOverrideConst.boolField reads false.
    /// </summary>
    public new const bool boolField = false;
}
