// Public abstract class for hide testing
public abstract class PublicAbstractClass {
    /// <summary>
    /// Protected, because only derived classes can construct an abstract class.
    /// </summary>
    protected PublicAbstractClass () {}
}
