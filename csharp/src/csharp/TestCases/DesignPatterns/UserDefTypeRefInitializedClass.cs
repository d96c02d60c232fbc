/// <summary>
/// The initializer runs before any constructor body, giving each instance its own UserDefinedClass.
/// </summary>
class UserDefinedTypeReferencingInitializedClass {

    // This field is to test out user defined type references.
    private UserDefinedClass userDefinedTypeRef = new UserDefinedClass();
}
