/*
 * Defines events with custom accessors that keep subscribers in the private delegate fields g and
 * h. Because the accessors are Synchronized, they lock the instance, so concurrent add and remove
 * calls do not lose updates.
 */
using System.Runtime.CompilerServices;

namespace eventstest {

public class PubClass1 {

    // non-static field delegates
    private PublicDelegate1 g;
    private PublicDelegate1 h;

    // Basic event declaration (without initialization of delegates)
    public event PublicDelegate1 eventField1 {

        [MethodImpl(MethodImplOptions.Synchronized)]
        add {
           g += value; 
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            g -= value; 
        }
    }

    public event PublicDelegate1 eventField2 {

        [MethodImpl(MethodImplOptions.Synchronized)]
        add {
            h += value; 
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        remove {
            h -= value; 
        }
    }

    /// <summary>
    /// Both accessors are empty, so subscribing or unsubscribing here has no effect.
    /// </summary>
    public event PublicDelegate1 accessorEvent1 {

        add {
        }

        remove {
        }
    }
}
}
