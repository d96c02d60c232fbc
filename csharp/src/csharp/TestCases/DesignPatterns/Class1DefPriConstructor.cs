// Class with private constructor
class Class1DefPriConstructor {
    /// <summary>
    /// A private constructor stops code outside the class from creating instances.
    /// </summary>
    private Class1DefPriConstructor () { }
}
