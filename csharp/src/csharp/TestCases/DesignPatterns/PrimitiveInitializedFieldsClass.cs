/// <summary>
/// Initializes each primitive type with a literal: signed types get -1 and unsigned types get 1.
/// </summary>
class PrimitiveTypesIntializedTest {

    private int intField = -1;

    private uint uintField = 1;

    private short shortField = -1;

    private ushort ushortField = 1;

    private byte byteField = 1;

    private sbyte sbyteField = -1;

    private long longField = -1;

    private ulong ulongField = 1;

    /// <summary>
    /// The m suffix is required here, because 1.0 alone is a double and does not convert implicitly
    /// to decimal.
    /// </summary>
    private decimal decimalField = 1.0m;

    private double doubleField = 1.0;

    /// <summary>
    /// The integer literal 1 converts implicitly to float, so no f suffix is needed.
    /// </summary>
    private float floatField = 1;

    private bool boolField_true = true;
    private bool boolField_false = false;

    private char charField_A = 'A';
    private char charField_escape_apos = '\'';
    /// <summary>
    /// Escaping a double quote is optional inside a char literal.
    /// </summary>
    private char charField_quote = '\"';
    private char charField_space = ' ';
    private char charField_newline = '\n';
    private char charField_tab = '\t';

}
