    /// <summary>
    /// Three indexers overloaded by parameter list; the string setter ignores its value, and both
    /// getters return one of their arguments.
    /// </summary>
    public class IndexerTest {
        // 1param string
        public string this [string x] {
            set { }
        }

        private string this [int i, string x] {
            get { return x; }
        }

        internal int this [int i,float y] {
            get { return i; }
            set { }
        }
    }
