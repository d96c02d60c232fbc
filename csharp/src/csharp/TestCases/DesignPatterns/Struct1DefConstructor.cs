// Structure with public constructor
struct Struct1OverridePubConstructor {
    /// <summary>
    /// Public, so callers can build the struct from two ints or from a string.
    /// </summary>
    public Struct1OverridePubConstructor (int intParam,int intParam2) { }
    public Struct1OverridePubConstructor (string stringParam) { }
}

// Structure with private constructor
struct Struct1OverridePriConstructor {
    /// <summary>
    /// With no modifier these constructors are private, so only code inside the struct can use
    /// them.
    /// </summary>
    Struct1OverridePriConstructor (int intParam1, int intParam2) { }
    Struct1OverridePriConstructor (string stringParam) { }
}


struct Struct1OverrideInternalConstructor {
    /// <summary>
    /// With no modifier these constructors are private as well.
    /// </summary>
    Struct1OverrideInternalConstructor (int intParam,int intParam2) { }
    Struct1OverrideInternalConstructor (string stringParam) { }
}
