    /// <summary>
    /// Declares write-only, read-only and read-write properties; setters discard their values, and
    /// getters return null or 0.
    /// </summary>
    public class PropertyTest {
        public string wP1 {set{}}

        private string rP2 {get{return null;}}

        internal int rwP3 {get{return 0;}set{}}
    }
