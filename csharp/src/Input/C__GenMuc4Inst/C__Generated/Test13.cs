/*
 * Declares many types that have fields, base types and array shapes but no logic. They include
 * classes and structs with several fields per declaration, classes deriving from a base class or
 * Exception while implementing interfaces, mixed jagged and rectangular array fields, an enum
 * backed by long, and delegates and interfaces spread over repeated and nested namespaces. Only
 * ArrayInitializedTest's constructor allocates anything; the other methods return null, zero or
 * nothing.
 */
using System;

// visibility, modifiers, classname, fieldname 
internal class PrimitiveMultiClassFieldDeclaratorTest
{
    /// <summary>
    /// Each declaration creates two separate fields that share one type and access level. No
    /// constructor assigns them, so all of them stay 0.
    /// </summary>
    public int pubIntField1, pubIntField2;
    private int priIntField1, priIntField2;
    protected int protIntField1, protIntField2;
    internal int intrIntField1, intrIntField2;
    protected internal int protIntrIntField1, protIntrIntField2;
	
	public PrimitiveMultiClassFieldDeclaratorTest() {}
}
// visibility, modifiers, classname, fieldname 
internal class StringMultiClassFieldDeclaratorTest
{
    public string pubStringField1, pubStringField2;
    private string priStringField1, priStringField2;
    protected string protStringField1, protStringField2;
    internal string intrStringField1, intrStringField2;
    protected internal string protIntrStringField1, protIntrStringField2;

	public StringMultiClassFieldDeclaratorTest() {}
}

// visibility, modifiers, classname, fieldname 
internal class MyClassMultiClassFieldDeclaratorTest
{
    /// <summary>
    /// These reference-type fields start as null because the constructor assigns nothing.
    /// </summary>
    public MyClass pubMyClassField1, pubMyClassField2;
    private MyClass priMyClassField1, priMyClassField2;
    protected MyClass protMyClassField1, protMyClassField2;
    internal MyClass intrMyClassField1, intrMyClassField2;
    protected internal MyClass protIntrMyClassField1, protIntrMyClassField2;

	public MyClassMultiClassFieldDeclaratorTest() {}

}
namespace NS1
{
// base class
internal class NS1_BaseClass1
{
   	public NS1_BaseClass1() {}
}

// subclass
internal class NS1_SubClass1 : NS1_BaseClass1
{
    public NS1_SubClass1() {}
}

// subclass, implement interfaceSingle
internal class NS1_SubClass2_BaseClass1_BaseInterface1 : NS1_BaseClass1, NS1_BaseInterface1
{
    public NS1_SubClass2_BaseClass1_BaseInterface1() {}
}

// subclass, implement interfaceMultiple
internal class NS1_SubClass2_BaseClass1_BaseInterface1_BaseInterface2 : NS1_BaseClass1, NS1_BaseInterface1, NS1_BaseInterface2
{
    public NS1_SubClass2_BaseClass1_BaseInterface1_BaseInterface2() {}
}

// subclass
internal class NS1_SubClass1_Exception : Exception
{
    public NS1_SubClass1_Exception() {}
}

// subclass, implement interfaceSingle
internal class NS1_SubClass2_Exception_ICloneable : Exception, ICloneable
{
    public Object Clone() { return null; }

    public NS1_SubClass2_Exception_ICloneable() {}
}

// subclass, implement interfaceMultiple
internal class NS1_SubClass2_Exception_ICloneable_IComparable : Exception, ICloneable, IComparable
{
    public Object Clone() { return null; }

    /// <summary>
    /// Returning 0 for every argument, null included, makes each comparison report equality.
    /// </summary>
    public int CompareTo(Object obj) { return 0; }

    public NS1_SubClass2_Exception_ICloneable_IComparable() {}
}


// Struct

// subStruct, implement interfaceSingle
internal struct NS1_SubStruc1_ICloneable : ICloneable
{
    /// <summary>
    /// Calling Clone through an ICloneable reference boxes a copy of this struct first.
    /// </summary>
    public Object Clone() { return null; }
}
// subStruct, implement interfaceMultiple
internal struct NS1_SubStruct2_ICloneable_IComparable : ICloneable, IComparable
{
    public Object Clone() { return null; }

    public int CompareTo(Object obj) { return 0; }
}
}
// visibility, modifiers, classname 
// object_1_Array 
// object_1_3_2_Array
// object_2_3_1_Array
// object_1_1_1_Array
internal class ObjectStringArrayTest
{
	private object[] object_1_Array_Field;
	/// <summary>
	/// Ranks read left to right: this is a one-dimensional array whose elements are 3-D arrays,
	/// whose elements are in turn 2-D arrays.
	/// </summary>
	private object[][,,][,] object_1_3_2_Array_Field;
	/// <summary>
	/// This is a 2-D array of 3-D arrays of one-dimensional arrays.
	/// </summary>
	private object[,][,,][] object_2_3_1_Array_Field;
	private object[][][] object_1_1_1_Array_Field;

	private string[] string_1_Array_Field;
	private string[][,,][,] string_1_3_2_Array_Field;
	private string[,][,,][] string_2_3_1_Array_Field;
	private string[][][] string_1_1_1_Array_Field;

	public ObjectStringArrayTest() {}
}

internal class ArrayInitializedTest
{
	private int[,][,,][] int_2_3_1_Array;
	private int[][][] int_1_1_1_Array;
	private UInt32[][][] uint_1_1_1_Array;
	private UserDefinedType[,][,,][] userDefinedType_2_3_1_Array;
	private UserDefinedType[][][] userDefinedType_1_1_1_Array;

	private int[] int_1_Array;
	private int[,] int_2_Array;
	private string[] string_1_Array;
	private string[,] string_2_Array;
	
	
	
	public ArrayInitializedTest()
	{
	    // Only the outer 1×2 rectangle is allocated. Its two elements, [0,0] and [0,1], stay null
	    // until inner int[,,][] arrays are assigned.
	    int_2_3_1_Array = new int[1 , 2][,,][];
		// This allocates 10 outer slots, each null; the inner arrays must be created before anyone
		// indexes deeper.
		int_1_1_1_Array = new int[10][][];
		uint_1_1_1_Array = new UInt32[10][][];
		userDefinedType_2_3_1_Array = new UserDefinedType[1 , 2][,,][];
		userDefinedType_1_1_1_Array = new UserDefinedType[10][][];

		// An explicit length must equal the initializer count, so new int[4] with three items
		// would not compile.
		int_1_Array = new int[4] { 1, 2, 3, 4};
		// The rows fill in order, so int_2_Array[1,0] is 3 and int_2_Array[0,1] is 2.
		int_2_Array = new int[2, 2] {{1, 2}, {3, 4}};
		string_1_Array = new string[3] {"one", "two", "three"};
		// string_2_Array[1,1] is "four".
		string_2_Array = new string[2, 2] {{"one", "two"}, {"three", "four"}};
	}
}
// visibility, modifiers, enumName, enumMemberName 
internal enum Colors : long
{
    /// <summary>
    /// RED is implicitly 0. BLUE is set to 20 and GREEN follows as 21. All of them are stored as
    /// long.
    /// </summary>
    RED,
    BLUE=20L,
    GREEN
}
// visibility, modifiers, classname, fieldname 
public delegate void EventHandler(Object sender, EventArgs e);

// visibility, modifiers, classname, fieldname 
internal delegate void ImplicitInternalDelegat2(int i);

// visibility, modifiers, classname, fieldname 
internal interface MyInterface
{
    /// <summary>
    /// Interface members are implicitly public, so an implementing class must expose them publicly
    /// or implement them explicitly.
    /// </summary>
    void interfaceMethod1( byte x, decimal y );
    
    bool interfaceMethod2( short a, uint b );
}
// visibility, modifiers, classname, fieldname 
internal struct MyStructMultiStructFieldDeclaratorTest
{
    public MyStruct pubMyStructField1, pubMyStructField2;
    private MyStruct priMyStructField1, priMyStructField2;
    internal MyStruct intrMyStructField1, intrMyStructField2;
}
internal delegate string ParamLessDelegate();

// visibility, modifiers, classname, fieldname 
internal struct PrimitiveMultiStructFieldDeclaratorTest
{
    /// <summary>
    /// default(PrimitiveMultiStructFieldDeclaratorTest) has all six int fields at 0.
    /// </summary>
    public int pubIntField1, pubIntField2;
    private int priIntField1, priIntField2;
    internal int intrIntField1, intrIntField2;
}

// visibility, modifiers, classname, fieldname 
public delegate int PublicDelegate1(int i, double d);

// visibility, modifiers, classname, fieldname 
internal struct StringMultiStructFieldDeclaratorTest
{
   public string pubStringField1, pubStringField2;
    private string priStringField1, priStringField2;
    internal string intrStringField1, intrStringField2;
}

// visibility, modifiers, classname, fieldname 
public delegate string myDelegate(int x, float y);

// visibility, modifiers, classname 
internal delegate int unsafeD1(int i, float x);
namespace NS1 {
// visibility, modifiers, classname 
internal interface UnsafeInterface
{
    /// <summary>
    /// A pointer return type means both implementers and callers must be in an unsafe context.
    /// </summary>
    unsafe int * unsafeM1();
}
}
namespace NS1
{
namespace NS1_NS3
{
    internal delegate string NS1_NS3_ParamLessDelegate();
}
}
namespace NS2
{
    internal struct NS2_Struct1
    {
        /// <summary>
        /// In a default NS2_Struct1 this holds DateTime.MinValue and the IDisposable field holds
        /// null.
        /// </summary>
        private System.DateTime c_dateTimeClassField;
        private System.IDisposable i_disposableField;
    }
}
namespace NS2
{
namespace NS2_NS1
{
    internal delegate string NS2_NS1_ParamLessDelegate();
}
}
namespace NS3
{
// visibility, modifiers, classname 
internal interface NS3_Interface1
{
    System.DateTime getDateTime();
}
}
namespace eventstest
{
    /// <summary>
    /// This is a separate type from the global PublicDelegate1 despite the identical signature, so
    /// an instance of one cannot be assigned to the other without wrapping.
    /// </summary>
    public delegate int PublicDelegate1(int i, double d);
}
namespace fieldstest{
// visibility, modifiers, classname, fieldname 
internal struct MyStructStructFieldVisibilityTest
{
    public MyStruct pubMyStructField;
    private MyStruct priMyStructField;
    internal MyStruct intrMyStructField;
}
// visibility, modifiers, classname, fieldname 
internal struct PrimitiveStructFieldVisibilityTest
{
    public int pubIntField;
    private int priIntField;
    internal int intrIntField;
}
// visibility, modifiers, classname, fieldname 
internal struct StringStructFieldVisibilityTest
{
    public string pubStringField;
    private string priStringField;
    internal string intrStringField;
}
}
namespace nestedtypestest_NS1
{
    internal delegate string NS1_ParamLessDelegate();
}
namespace nestedtypestest_NS1.NS1_NS3
{
    /// <summary>
    /// The dotted name declares NS1_NS3 nested inside nestedtypestest_NS1, the same as writing two
    /// nested namespace blocks.
    /// </summary>
    internal delegate string NS1_NS3_ParamLessDelegate();
}
namespace nestedtypestest_NS2.NS2_NS1
{
    internal delegate string NS2_NS1_ParamLessDelegate();
}
namespace nestedtypestest_NS5
{
    /// <summary>
    /// Namespace blocks merge, so this delegate sits in the same nestedtypestest_NS5 as NS5_Class1,
    /// Class1 and Struct1.
    /// </summary>
    internal delegate string NS5_ParamLessDelegate();
}
