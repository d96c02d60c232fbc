/*
 * Two classes hold string tags as public static fields: one set names parameter modifiers, the
 * other names accessor visibility levels.
 */
using EnvDTE;
using EnvDTE80;
using System.ComponentModel.Design;
using System.Windows.Forms;
using CSharpImporterCPP;

namespace CSharpImporterCPP
{
    /// <summary>
    /// Each tag's string value is its own field name in uppercase.
    /// </summary>
    internal class ParamModifiers
    {
        public static string OUT    = "OUT";
        public static string REF    = "REF";
        public static string PARAMS = "PARAMS";
        public static string THIS   = "THIS";
    }

    internal class AccessorVisibility
    {
        /// <summary>
        /// INHERIT is listed alongside the four access levels.
        /// </summary>
        public static string INHERIT             = "INHERIT";
        public static string PROTECTED_INTERNAL  = "PROTECTED_INTERNAL";
        public static string INTERNAL            = "INTERNAL";
        public static string PROTECTED           = "PROTECTED";
        public static string PRIVATE             = "PRIVATE";
    }
}
