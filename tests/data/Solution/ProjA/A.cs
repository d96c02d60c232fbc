namespace ProjA
{
    //// the first class
    public class A
    {
        public int This { get { return new int(); } }
        public Renewal Next() { return null; }
    }

    /// <summary>
    /// A second top-level type in the namespace, beside class A.
    /// </summary>
    public enum Level
    {
        // the lowest
        Low
    }
}
