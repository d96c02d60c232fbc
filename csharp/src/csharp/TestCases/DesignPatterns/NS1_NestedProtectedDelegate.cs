namespace NS1
{
    /// <summary>
    /// The nested delegate is protected, so only NS1_Class1 and its derived classes can use it.
    /// </summary>
    class NS1_Class1 {

	// protected delegate defitions
	protected delegate double NS1_Class1_Delegate1 (double d);
    }
}
