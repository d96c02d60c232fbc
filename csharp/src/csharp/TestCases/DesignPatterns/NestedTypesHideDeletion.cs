namespace nestedtypestest_NS1 {

    class NS1_Class1 {}

    	/// <summary>
    	/// Class1 and Struct1 each nest one private class and one private delegate.
    	/// </summary>
    	class Class1 {


	    // nested class definition
	    private class Class1_Class1 {}
	    // nested delegate type definition
	    private delegate string Class1_ParamLessDelegate ();
	}



	struct Struct1 {

	    // nested class definition
	    private class Struct1_Class1 {}
	    // nested delegate type definition
	    private delegate string Struct1_ParamLessDelegate ();
	}
}
