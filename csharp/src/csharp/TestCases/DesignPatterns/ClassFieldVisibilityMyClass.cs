/*
 * Declares one MyClass-typed field per access level; none is assigned, so all start null.
 */
namespace fieldstest {

class MyClass {
}

class MyClassClassFieldVisibilityTest {

    public MyClass pubMyClassField;

    private MyClass priMyClassField;

    protected MyClass protMyClassField;

    internal MyClass intrMyClassField;

    protected internal MyClass protIntrMyClassField;

}
}
