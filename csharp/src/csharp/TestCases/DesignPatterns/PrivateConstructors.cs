// Class with default public constructor
namespace NS1 {
    class NS1_Class1DefPubConstructor { }

    // Class with private constructor
    class NS1_Class1DefPriConstructor {
        /// <summary>
        /// A private constructor blocks instantiation from outside this class.
        /// </summary>
        private NS1_Class1DefPriConstructor () { }
    }

    // Class with protected constructor
    class NS1_Class1DefProtConstructor {
        protected NS1_Class1DefProtConstructor () { }
    }
}
