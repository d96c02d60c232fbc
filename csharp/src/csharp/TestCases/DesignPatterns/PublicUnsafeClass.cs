// no constructor here..
public unsafe class PublicUnsafeClass {
}
