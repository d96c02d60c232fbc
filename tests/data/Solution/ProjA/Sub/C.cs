/*
 * Declares an empty public class C in the ProjA.Sub namespace.
 */
namespace ProjA.Sub
{
    public class C
    {
    }
}
