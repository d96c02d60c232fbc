// default class with default public constructor
class Class1ExternDestructor {
    /// <summary>
    /// An extern destructor has no body here; its implementation is supplied outside C#.
    /// </summary>
    extern ~Class1ExternDestructor ();
}

namespace NS1 {
    class NS1_Class1ExternDestructor {
        extern ~NS1_Class1ExternDestructor ();
    }

}
