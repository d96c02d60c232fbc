/// <summary>
/// Uninitialized, so each field holds its type's default: 0, or false for the bool.
/// </summary>
class PrimitiveFieldsClass {

    private int intField;
    
    private bool boolField;

    private decimal decimalField;

    private double doubleField;

    // uint 4 byte; int 4 byte
    private uint uintField;

}
