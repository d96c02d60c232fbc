using A.C; // imports A.C.C2
using A.B; // imports A.B.I1

namespace A.C {
    public class C2 { }
}

namespace A {
    /// <summary>
    /// C2 is resolved through the using directive for A.C above.
    /// </summary>
    class C1: C2, I1 { } // inherits C2 and I1
}

namespace F.G {
    public class C3: A.B.I1 { } // implments interface A.B.I1
}
