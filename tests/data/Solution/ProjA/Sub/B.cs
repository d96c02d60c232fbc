/*
 * Declares an empty class B, the element type of Shape's grid array.
 */
namespace ProjA.Sub
{
    public class B
    {
    }
}
