class UserDefinedType
{
    private string name;
    private int i;
}

class UserDefinedTypeArrayTest {
	
    // User Defined Type
    // _1_ signifies the dimension of the array 
    private UserDefinedType [] userDefinedType_1_Array_Field; 
    /// <summary>
    /// The suffix numbers give the bracket ranks left to right, as in the primitive array test.
    /// </summary>
    private UserDefinedType [][,,][,] userDefinedType_1_3_2_Array_Field;
    private UserDefinedType [,][,,][] userDefinedType_2_3_1_Array_Field;
    private UserDefinedType [][][] userDefinedType_1_1_1_Array_Field;
}
