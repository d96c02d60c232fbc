/// <summary>
/// Holds static, readonly, volatile and plain private int fields; none is assigned here, so each
/// keeps its default of 0.
/// </summary>
class FieldModifiersTest {

    // static
    private static int staticIntField;


    // readonly
    private readonly int readonlyIntField;

    /* volatile  = protected*/
    protected volatile int u;
    
    private int toBeHiddenField;
}
