/*
 * Declares, without implementing, how code-model elements such as classes, structs, enums,
 * delegates, functions, variables, properties and events are turned into their modifiers packed in
 * an int, and a parameter into a modifier string. Several kinds have a second overload that takes
 * an interfaceMember flag. Each such bool is marshaled as a single byte through UnmanagedType.U1.
 */
using System.Runtime.InteropServices;
using System.Resources;

using EnvDTE;
using EnvDTE80;
using VSLangProj;
using VSLangProj2;
using System.Windows.Forms;

/// <summary>
/// Purpose:
/// This component will take VS element as input and return all the modifiers as an integer.
/// e.g : for a CodeClass tempClass, 
/// value = getClassModifiers(tempClass); 
/// </summary>
abstract class ModifiersPopulator
{
    public abstract int getModifiers(CodeElement codeElement, [MarshalAs(UnmanagedType.U1)] bool interfaceMember);
    public abstract int getModifiers(CodeElement codeElement);
    public abstract int getMethodModifiers(CodeFunction codeFunction, [MarshalAs(UnmanagedType.U1)] bool interfaceMember);
    public abstract int getMethodModifiers(CodeFunction codeFunction );
    public abstract int getClassModifiers(CodeClass codeClass);
    public abstract int getInterfaceModifiers(CodeInterface codeInterface);
    public abstract int getStructModifiers(CodeStruct codeStruct );
    public abstract int getEnumModifiers(CodeEnum codeEnum);
    public abstract int getDelegateModifiers(CodeDelegate codeDelegate);
    /// <summary>
    /// Unlike the other overloads, this one can write a bool back into the caller's variable
    /// through ref.
    /// </summary>
    public abstract int getVariableModifiers(CodeVariable codeVariable, ref bool constant);
    public abstract int getVariableModifiers(CodeVariable codeVariable);
    public abstract int getPropertyModifiers(CodeProperty codeProperty, [MarshalAs(UnmanagedType.U1)] bool interfaceMember);
    public abstract int getPropertyModifiers(CodeProperty codeProperty );
    public abstract int getEventModifiers(CodeEvent codeEvent, [MarshalAs(UnmanagedType.U1)] bool interfaceMember);
    public abstract int getEventModifiers(CodeEvent codeEvent);
    public abstract int getAccessModifiers(vsCMAccess access);
    public abstract string getParamModifier(CodeParameter codeParameter );
    /// <summary>
    /// Changes the caller's modifier value in place through ref instead of returning a new one.
    /// </summary>
    public abstract void normalizeAccessModifiersForPartial(CodeElement codeElement, ref int modifiers);
}
