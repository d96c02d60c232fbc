// Class with protected constructor
class Class1DefProtConstructor {
    /// <summary>
    /// Only this class and its derived classes can call this constructor.
    /// </summary>
    protected Class1DefProtConstructor () { }
}
