/*
 * Nests classes, structs and delegate types up to three levels deep inside a class and a struct.
 * NestedTypedReference uses two public paths as field types: NS3_Class1 down to
 * NS3_Class1_Class1_Class1, and NS3_Struct1.NS3_Struct1_Class1. Making any link in those paths
 * non-public would break those fields.
 */
namespace nestedtypestest_NS3 {

    public class NS3_Class1 {

        public class NS3_Class1_Class1 {

            public class NS3_Class1_Class1_Class1 { }

            private delegate string NS3_Class1_Class1_ParamLessDelegate();
        }

        /// <summary>
        /// Private nested types are visible only inside the type that encloses them.
        /// </summary>
        private struct NS3_Class1_Struct1 {
            private class NS3_Class1_Struct1_Class1 {}

            private delegate string NS3_Class1_Struct1_ParamLessDelegate();
        }

        private delegate string NS3_Class1_ParamLessDelegate();
    }

    public struct NS3_Struct1 {

        public class NS3_Struct1_Class1 {

            private class NS3_Struct1_Class1_Class1 {}
            private delegate string NS3_Struct1_Class1_ParamLessDelegate();
        }

        private struct NS3_Struct1_Struct1 {
            private class NS3_Struct1_Struct1_Class1 {}
            private delegate string NS3_Struct1_Struct1_ParamLessDelegate();
        }

        private delegate string NS3_Struct1_ParamLessDelegate();
    }
}
