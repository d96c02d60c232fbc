/*
 * The subclass redeclares both nested classes with new, which hides the base versions, so inside
 * SubClas1 those names refer to its own classes.
 */
namespace _classgentest {
    // Class with default public constructor
    class Class1 {

        protected class ImplicitlyHiddenNestedClass1 {  }

        protected class ExplicitlyHiddenNestedClass1 {  }
    }

    class SubClas1: Class1{
        protected new class ImplicitlyHiddenNestedClass1 {  }
        protected new class ExplicitlyHiddenNestedClass1 {  }
    }
}
