namespace ProjA
{
    public class A
    {
    }
}
