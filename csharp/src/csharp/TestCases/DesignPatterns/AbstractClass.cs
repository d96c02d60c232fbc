/// <summary>
/// An abstract class whose only member is an abstract public event of type PublicDelegate1.
/// </summary>
abstract class AbstractClass {

    public abstract event PublicDelegate1 absEvent1;
}
