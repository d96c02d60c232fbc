/// <summary>
/// The field names give each keyword's System struct: int is Int32, short is Int16, long is Int64,
/// and the unsigned forms follow the same pattern.
/// </summary>
internal class PrimitiveTypesStructsTest {
    private int int32Field;
    private uint uint32Field;
    private short int16Field;
    private ushort uint16Field;
    private byte byteField;
    private sbyte sbyteField;
    private long int64field;
    private ulong uint64Field;
    private decimal decimalField;
    private double doubleField;
    private float floatField;
    private bool boolField; 
    private char charField;
}
