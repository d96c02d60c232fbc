/*
 * Declares class D, which adds no members to its base ProjA.A.
 */
namespace ProjB
{
    public class D : ProjA.A
    {
    }
}
