/*
 * Declares internal classes and a struct that hold no state. Class1 and Struct1 each nest a
 * private delegate type and a private class that are reachable only from inside them.
 */
namespace nestedtypestest_NS5
{

 internal class NS5_Class1
 {
    public NS5_Class1() {}
 }
 internal class Class1
 {
    private delegate string Class1_ParamLessDelegate();
    
    public Class1() {}
    
    private class Class1_Class1
    {
        public Class1_Class1() {}
    }
    
 }
 /// <summary>
 /// Struct1 has no explicit constructor, so it is created with its default value.
 /// </summary>
 internal struct Struct1
 {
 	private delegate string Struct1_ParamLessDelegate();
 	
 	private class Struct1_Class1
    {
        public Struct1_Class1() {}
    }
    
 }
}
