/*
 * Declares five string fields, one per access modifier, each null by default.
 */
namespace fieldstest {

class StringClassFieldVisibilityTest {

    public string pubStringField;

    private string priStringField;

    protected string protStringField;

    internal string intrStringField;

    protected internal string protIntrStringField;

}
}
