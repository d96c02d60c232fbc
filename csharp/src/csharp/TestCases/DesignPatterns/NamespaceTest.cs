namespace NS1 {

    // public class with default modifiers & no constructor
    public class NS1_PublicClass {

        private class NS1_NestedPrivateClass {  }
    }

    class NS1_ExplicitInternalClass {
        // implicit public constructor
    }

    // another class with default modifiers & existing constructor
    class NS1_ImplicitInternalClass {

        /// <summary>
        /// Protected, so only NS1_ImplicitInternalClass and its subclasses can name this type.
        /// </summary>
        protected class NS1_NestedProtectedClass {  }

        public NS1_ImplicitInternalClass () { }
    }

    class sample {
    }
}
