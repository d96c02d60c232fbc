/// <summary>
/// Holds a private name and id; UserDefinedTypeReferencingClass uses it as a field type.
/// </summary>
class UserDefinedClass
{
    private string name;

    private int id;

}
