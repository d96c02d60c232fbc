    /// <summary>
    /// A struct can nest classes, structs and delegates, just as a class can.
    /// </summary>
    struct Struct2 {

	// nested class definition
	    private class Struct2_Class1 {
		private class Struct2_Class1_Class1 {}
		private delegate string Struct2_Class1_ParamLessDelegate ();
	    }

	// nested structure definition
	    private struct Struct2_Struct1 {
		private class Struct2_Struct1_Class1 {}
		private delegate string Struct2_Struct1_ParamLessDelegate ();
	    }

	// nested delegate definition
	private delegate string Struct2_ParamLessDelegate ();
    }
