/*
 * A public class and a public struct, each nesting a public class, a private struct and private
 * delegate types, with one more level inside the nested class. Outside code can only name types
 * along public paths, such as NS4_Class1.NS4_Class1_Class1.NS4_Class1_Class1_Class1.
 */
namespace nestedtypestest_NS4 {

	    public class NS4_Class1 {

	    public class NS4_Class1_Class1 {

	public class NS4_Class1_Class1_Class1 { }

	private delegate string NS4_Class1_Class1_ParamLessDelegate();
	    }


	    /// <summary>
	    /// Private, so only code inside NS4_Class1 can reach it or the types it nests.
	    /// </summary>
	    private struct NS4_Class1_Struct1 {
		private class NS4_Class1_Struct1_Class1 {}

		private delegate string NS4_Class1_Struct1_ParamLessDelegate();
	    }

	    private delegate string NS4_Class1_ParamLessDelegate();
	    }

	    public struct NS4_Struct1 {

	    public class NS4_Struct1_Class1 {

		private class NS4_Struct1_Class1_Class1 {}
		private delegate string NS4_Struct1_Class1_ParamLessDelegate();
	    }

	    private struct NS4_Struct1_Struct1 {
		private class NS4_Struct1_Struct1_Class1 {}
		private delegate string NS4_Struct1_Struct1_ParamLessDelegate();
	    }

	    private delegate string NS4_Struct1_ParamLessDelegate();
	    }
}
