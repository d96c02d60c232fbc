/*
 * A method whose return type is the IComparable interface; here it always returns null.
 */
using System;

namespace NS3 {
    class NS3_Class1 {
        public IComparable getIComparable() {
	    return null;
	}
    }
}
