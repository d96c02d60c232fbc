/// <summary>
/// One private field per built-in numeric type, plus bool and char. None is initialized, so each
/// holds its default value.
/// </summary>
class PrimitiveTypesTest {

    // int, uint equals 4 bytes
    private int intField; 
    private uint uintField;

    // short, ushort equals 2 bytes
    private short shortField; 
    private ushort ushortField;

    // byte, sbyte equals 1 byte
    private byte byteField; 
    private sbyte sbyteField;

    // long, ulong equals 8 bytes
    private long longField; 
    private ulong ulongField;

    // decimal 16 bytes
    private decimal decimalField;

    // 8 byte
    private double doubleField;

    // 4 byte
    private float floatField;

    private bool boolField;

    // unicode character 16 bit
    private char charField;
}
