/*
 * Declares a host class with two Run overloads, a read-only indexer, an event and nested types;
 * Run and the indexer do no work.
 */
namespace ProjA.Tags
{
    // kept
    /// <summary>Tagged by name.</summary>
    public class Host
    {
        public int count;
        public int total;
        public void Run(int n) { }
        public void Run(string s, int[] n) { }
        public string Name { get; set; }
        /// <summary>
        /// Returns the index itself, so host[7] is 7.
        /// </summary>
        public int this[int i] { get { return i; } }
        public event System.EventHandler Done;
        public class Inner { }
        public enum Mode { On, Off }
        public delegate void Step(int n);
    }
}
