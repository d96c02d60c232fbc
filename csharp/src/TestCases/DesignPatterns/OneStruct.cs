/// <summary>
/// A value type with two fields; structMethod1 always returns zero, and structMethod2 does nothing.
/// </summary>
struct MyStruct {
    long longField;
    public sbyte sbyteField;
    public double structMethod1 () { return 0.0; }
    void structMethod2 () {}
}
