/// <summary>
/// An event whose empty accessors accept and then discard every subscription.
/// </summary>
public class Class1
{
    public event myDelegate event1 {
        add {}
        remove {}
    }
}
