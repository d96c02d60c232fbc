/// <summary>
/// Nested types default to private. Here each one is marked private explicitly, two levels deep.
/// </summary>
class Class2 {

	// nested class definition
	    private class Class2_Class1 {
		private class Class2_Class1_Class1 {}
		private delegate string Class2_Class1_ParamLessDelegate ();
	    }

	// nested structure definition
	    private struct Class2_Struct1 {
		private class Class2_Struct1_Class1 {}
		private delegate string Class2_Struct1_ParamLessDelegate ();
	    }

	// nested delegate definition
	private delegate string Class2_ParamLessDelegate ();
    }
