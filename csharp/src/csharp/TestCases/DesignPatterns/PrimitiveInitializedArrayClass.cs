/*
 * Holds a DateTime field and an IDisposable field, which default to DateTime.MinValue and null.
 */
using System;

namespace NS2 {

    class NS2_Class1 {

        private DateTime c_dateTimeClassField;

        private IDisposable i_disposableField;

    }
}
