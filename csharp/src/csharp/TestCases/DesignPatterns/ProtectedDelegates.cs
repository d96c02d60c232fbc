/*
 * Defines a protected delegate type and events whose custom accessors keep subscribers in private
 * delegate fields. Synchronized accessors lock the instance, or the type for the static event, so
 * concurrent add and remove calls do not lose updates. The static field n starts out holding
 * delegateMethod, so eventInitialized already has one handler before anyone subscribes.
 * NS1_Subclass1 hides eventField1 with new. Subscribing through a subclass reference therefore
 * stores the handler in q, while subscribing through a base reference stores it in l.
 */
using System.Runtime.CompilerServices;

namespace _NS1 {
public class NS1_Class1 {
        // delegate types
        protected delegate void ProtectedDelegate1 (object o, int i);

        // non-static field delegates
        private ProtectedDelegate1 l;
        private ProtectedDelegate1 m;

        // Basic event declaration (without initialization of delegates)
        protected event ProtectedDelegate1 eventField1 {

            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                l += value; 
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                l -= value; 
            }
        }

        protected event ProtectedDelegate1 eventField2 {

            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                m += value; 
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                m -= value; 
            }
        }

        /// <summary>
        /// Both accessors are empty, so subscriptions to accessorEvent1 are discarded.
        /// </summary>
        protected event ProtectedDelegate1 accessorEvent1 {

            add {
            }

            remove {
            }
        }

        // static delegate and field initialization
        private static ProtectedDelegate1 n = 
        new ProtectedDelegate1(delegateMethod);

        // basic static event 
        protected static event ProtectedDelegate1 eventInitialized {

            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                n += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                // If delegateMethod is the only handler left and it is removed, n becomes null.
                n -= value;
           }
        }

       /// <summary>
       /// The signature matches ProtectedDelegate1, which the initializer of n requires.
       /// </summary>
       public static void delegateMethod (object i, int j) {
   
       }
   }

public class NS1_Subclass1: NS1_Class1 {
      private ProtectedDelegate1 q;

      // Hiding the base class methods 
      protected new event ProtectedDelegate1 eventField1 {

            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                q += value; 
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                q -= value; 
            }
        }
  }
}
