/*
 * Declares a class with five indexers that are overloaded by parameter count and type, each at a
 * different access level. Every getter returns null or zero, and every setter discards its value.
 */
namespace IndexersTest{
public class ClassIndexerVisibilityTest
{
    public string this[int i, double y]
    {
    	set {}
    }
    
    private string this[int i, decimal y]
    {
    	get { return null; }
    }
    
    protected string this[int i, float y]
    {
    	get { return null; }
    	set {}
    }
    
    /// <summary>
    /// c[1] binds here, because an int is an exact match, while c[1.0] binds to the double indexer
    /// below.
    /// </summary>
    internal int this[int i]
    {
    	set {}
    }
    
    protected internal int this[double i]
    {
    	set {}
    }
    
 

	public ClassIndexerVisibilityTest() {}
}
}
