// public class with default modifiers & no constructor
    public class PublicClass {

        private class NestedPrivateClass {  }
    }

    /// <summary>
    /// A top-level type without a modifier is internal, so it is visible only within this assembly.
    /// </summary>
    class ExplicitInternalClass {
        // implicit public constructor
    }

    // another class with default modifiers & existing constructor
    class ImplicitInternalClass {

        protected class NestedProtectedClass {  }

        internal protected class NestedProtectedInternalClass {  }

        public ImplicitInternalClass () { }
    }
