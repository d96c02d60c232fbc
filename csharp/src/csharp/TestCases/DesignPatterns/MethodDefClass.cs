/*
 * Declares one method per access level; each ignores its arguments and returns null or 0, so they
 * differ only in modifier and signature.
 */
namespace MethodTest {
    // Method Visibility modifiers test
    public class MethodVisibilityTest {

	public string pubM1 (int i, double y) {return null;}
	private string priM2 (int i, decimal y) {return null;}
	protected string protM3 (int i, float y) {return null;}
	internal int intrM4 (int i) {return 0;}
	protected internal int protIntrM5 (double i) {return 0;}
    }
}
