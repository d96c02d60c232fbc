/*
 * The extern unary minus has no body here, while unary plus always returns 0.
 */
namespace OpTest {

    class OperatorModifierTest {

        // extern operator
        public static extern int operator -(OperatorModifierTest o);

        public static int operator +(OperatorModifierTest obj)
        {
            return 0;
        }
    }
}
