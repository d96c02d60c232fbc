/*
 * Declares five int fields that differ only in access modifier; all default to 0.
 */
namespace fieldstest {

class PrimitiveClassFieldVisibilityTest {

    public int pubIntField;

    private int priIntField;

    protected int protIntField;

    internal int intrIntField;

    protected internal int protIntrIntField;

}
}
