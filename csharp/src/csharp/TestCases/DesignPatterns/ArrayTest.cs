/// <summary>
/// Declares four private array fields for each of thirteen primitive types, mixing one-dimensional,
/// multidimensional and jagged arrays; nothing is assigned, so every field starts null.
/// </summary>
class PrimitiveTypesArrayTest {
    // int 
    private int [] int_1_Array_Field;
    /// <summary>
    /// Rank specifiers read from the outermost array inward: a one-dimensional array of
    /// three-dimensional arrays of two-dimensional arrays of int.
    /// </summary>
    private int [][,,][,] int_1_3_2_Array_Field;
    /// <summary>
    /// A two-dimensional outer array whose elements are three-dimensional arrays of one-dimensional
    /// int arrays.
    /// </summary>
    private int [,][,,][] int_2_3_1_Array_Field;
    /// <summary>
    /// Jagged three levels deep, so each inner array is allocated separately and may have its own
    /// length or be null.
    /// </summary>
    private int [][][] int_1_1_1_Array_Field;

    // uint 
    private uint [] uint_1_Array_Field;
    /// <summary>
    /// Each later group repeats the same four shapes for its own element type.
    /// </summary>
    private uint [][,,][,] uint_1_3_2_Array_Field;
    private uint [,][,,][] uint_2_3_1_Array_Field;
    private uint [][][] uint_1_1_1_Array_Field;

    // short 
    private short [] short_1_Array_Field;
    private short [][,,][,] short_1_3_2_Array_Field;
    private short [,][,,][] short_2_3_1_Array_Field;
    private short [][][] short_1_1_1_Array_Field;

    // ushort 
    private ushort [] ushort_1_Array_Field;
    private ushort [][,,][,] ushort_1_3_2_Array_Field;
    private ushort [,][,,][] ushort_2_3_1_Array_Field;
    private ushort [][][] ushort_1_1_1_Array_Field;

    // byte 
    private byte [] byte_1_Array_Field;
    private byte [][,,][,] byte_1_3_2_Array_Field;
    private byte [,][,,][] byte_2_3_1_Array_Field;
    private byte [][][] byte_1_1_1_Array_Field;

    // sbyte 
    private sbyte [] sbyte_1_Array_Field;
    private sbyte [][,,][,] sbyte_1_3_2_Array_Field;
    private sbyte [,][,,][] sbyte_2_3_1_Array_Field;
    private sbyte [][][] sbyte_1_1_1_Array_Field;

    // long 
    private long [] long_1_Array_Field;
    private long [][,,][,] long_1_3_2_Array_Field;
    private long [,][,,][] long_2_3_1_Array_Field;
    private long [][][] long_1_1_1_Array_Field;

    // ulong 
    private ulong [] ulong_1_Array_Field;
    private ulong [][,,][,] ulong_1_3_2_Array_Field;
    private ulong [,][,,][] ulong_2_3_1_Array_Field;
    private ulong [][][] ulong_1_1_1_Array_Field;

    // decimal 
    private decimal [] decimal_1_Array_Field;
    /// <summary>
    /// Each decimal element takes 16 bytes, so these arrays need the most memory per element.
    /// </summary>
    private decimal [][,,][,] decimal_1_3_2_Array_Field;
    private decimal [,][,,][] decimal_2_3_1_Array_Field;
    private decimal [][][] decimal_1_1_1_Array_Field;

    // double 
    private double [] double_1_Array_Field;
    private double [][,,][,] double_1_3_2_Array_Field;
    private double [,][,,][] double_2_3_1_Array_Field;
    private double [][][] double_1_1_1_Array_Field;

    // float 
    private float [] float_1_Array_Field;
    private float [][,,][,] float_1_3_2_Array_Field;
    private float [,][,,][] float_2_3_1_Array_Field;
    private float [][][] float_1_1_1_Array_Field;

    // bool 
    private bool [] bool_1_Array_Field;
    private bool [][,,][,] bool_1_3_2_Array_Field;
    private bool [,][,,][] bool_2_3_1_Array_Field;
    private bool [][][] bool_1_1_1_Array_Field;

    // char 
    private char [] char_1_Array_Field;
    private char [][,,][,] char_1_3_2_Array_Field;
    private char [,][,,][] char_2_3_1_Array_Field;
    /// <summary>
    /// As above, but with char elements; a jagged char array holds separate char arrays, not
    /// strings.
    /// </summary>
    private char [][][] char_1_1_1_Array_Field;
}
