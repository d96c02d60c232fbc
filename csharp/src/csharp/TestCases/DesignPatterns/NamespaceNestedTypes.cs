/*
 * Places empty classes inside dotted, nested namespace declarations.
 */
namespace nestedtypestest_NS2.NS2_NS1 {

    class NS2_NS1_Class1 {}
}

namespace nestedtypestest_NS1.NS1_NS3 {

    class NS1_NS3_Class1 {}
}
