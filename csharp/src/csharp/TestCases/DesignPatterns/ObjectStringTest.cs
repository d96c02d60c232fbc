/// <summary>
/// No initializers, so both fields start as null.
/// </summary>
class ObjectStringTest {
    // object type
    private object objectField;

    // string type 
    private string stringField;

}
