/*
 * Declares a struct that keeps a float pointer and a delegate field that a private event's
 * accessors fill. Its other members return null or discard their input.
 */
namespace NS1{
public struct PubUnsafeStruct1
{
    private unsafe float * floatPtrField;
    
    public unsafe int * unsafeM1()
    {	
	   
	    
	// This always returns a null pointer.
	return null;
    }

    private unsafeD1 v;

    private unsafe PubUnsafeStruct1 ( float * i )
    {
	floatPtrField = i;

	// A struct constructor must assign every field before it returns, so v is cleared here even
	// though no handler exists yet.
	v = null;
    }

    private event unsafeD1 unsafeEvent
    {
		add
    	{
    	    // += chains the handler onto v. Removing a handler that was never added leaves v
    	    // unchanged, and removing the last one sets v back to null.
    	    v+=value;
    	}
    	remove
    	{
    	    v-=value;
    	}
    }

    public string this[int x]
    {
    	// The indexer has no getter, so reading p[0] does not compile, and the setter ignores the
    	// value.
    	set { }
    }

}
}
