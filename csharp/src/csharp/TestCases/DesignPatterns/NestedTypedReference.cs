/*
 * Field types are classes nested in nestedtypestest_NS3 types, reached through dotted paths.
 */
using nestedtypestest_NS3;

class NestedTypedReference {

    private NS3_Class1.NS3_Class1_Class1.NS3_Class1_Class1_Class1 classtyperef;
    private NS3_Struct1.NS3_Struct1_Class1 structtyperef;
}
