/*
 * Tests field modifier combinations in a standalone class and in two subclasses of
 * FieldModifiersTest. Both subclasses redeclare volatileIntField, and one adds static volatile and
 * static readonly fields.
 */
namespace fieldstest_NS1 {
    class NS1_Class1 {
		// static
		public static int staticIntField;

		// readonly
		private readonly int readonlyIntField;

		/* volatile */
		protected volatile int volatileIntField;
    }


    class NS1_Class2_Implicit_New: FieldModifiersTest {
		// volatile 
		private volatile int volatileIntField;

		/// <summary>
		/// A field can be static and volatile at the same time.
		/// </summary>
		private static volatile int staticVolIntField;

		// readonly & static & protected
		protected static readonly int staticReadonly = 1;
    }

	class NS1_Class3_Explicit_New: FieldModifiersTest{
		// volatile
		private volatile int volatileIntField;
    }
}
