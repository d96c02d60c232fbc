/// <summary>
/// Declares one int field per access modifier; none is initialized, so each defaults to 0.
/// </summary>
class FieldModifiersTest1 {

    public int pubIntField;

    private int priIntField;

    protected int protIntField;

    /* intrIntField = internal */
    internal int intrIntField;

    protected internal int protIntrIntField;
}
