namespace structinheritancetest {
    class Class1 {
    }

    /// <summary>
    /// Only classes can inherit; structs can implement interfaces but cannot derive.
    /// </summary>
    class SubClas1 : Class1 {
    }
}
