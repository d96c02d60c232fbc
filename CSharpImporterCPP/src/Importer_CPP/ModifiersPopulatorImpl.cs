/*
 * Builds an int of Modifiers flags for a code model element from two sources: values the EnvDTE
 * code model reports (Access, IsAbstract, MustImplement, IsShared) and keywords found as whole
 * words in the element's declaration text. getModifiers picks a get method by the element's Kind,
 * and each get method ORs its code model flags with the result of a matching extract method.
 * Method, property and event members of an interface skip the access and ABSTRACT parts. Each
 * extract method passes its text through Module1.getSourceText, Module1.removeAttributes and
 * Module1.extractComments, cuts it short, for instance before the body, parameter list, base list
 * or initializer, and tests words with containsKeyword. getParamModifier and
 * normalizeAccessModifiersForPartial read the same kind of text, the first to return a parameter
 * keyword and the second to drop access flags not written in a declaration.
 */
using EnvDTE;
using EnvDTE80;
using System;
using System.Collections.Generic;
using CSharpImporterCPP;


class ModifiersPopulatorImpl : ModifiersPopulator
{
    private char[] openBrace;
    private char[] openParentheses;
    /// <summary>
    /// Word separators used when splitting declaration text; because tab, CR and LF count as well
    /// as space, a keyword that starts a new line of a multi-line declaration is still split out as
    /// a whole word.
    /// </summary>
    private char[] spaces;
    /// <summary>
    /// The keyword fields below hold exact, case-sensitive spellings matched as whole words;
    /// editing one changes what the extract methods, getParamModifier and
    /// normalizeAccessModifiersForPartial recognize.
    /// </summary>
    private string publicKeyword;
    private string protectedKeyword;
    private string privateKeyword;
    private string internalKeyword;
    private string newKeyword;
    private string virtualKeyword;
    private string sealedKeyword;
    private string overrideKeyword;
    private string externKeyword;
    private string unsafeKeyword;
    private string readonlyKeyword;
    private string volatileKeyword;
    private string staticKeyword;
    private string abstractKeyword;
    private string constantKeyword;
    private string outKeyword;
    private string refKeyword;
    private string paramsKeyword;
    private string thisKeyword;

    /// <summary>
    /// Sets the separators and keyword spellings that the text scans read.
    /// </summary>
    public ModifiersPopulatorImpl()
    {
        openBrace = new char[] { '{' };
        openParentheses = new char[] { '(' };
        spaces = new char[] { ' ', '\t', '\r', '\n' };
        publicKeyword = "public";
        protectedKeyword = "protected";
        privateKeyword = "private";
        internalKeyword = "internal";
        newKeyword = "new";
        virtualKeyword = "virtual";
        sealedKeyword = "sealed";
        overrideKeyword = "override";
        externKeyword = "extern";
        unsafeKeyword = "unsafe";
        readonlyKeyword = "readonly";
        volatileKeyword = "volatile";
        staticKeyword = "static";
        abstractKeyword = "abstract";
        constantKeyword = "const";
        outKeyword = "out";
        refKeyword = "ref";
        paramsKeyword = "params";
        thisKeyword = "this";
    }

    /// <summary>
    /// Picks the per-kind method from codeElement.Kind and casts the element to the matching EnvDTE
    /// type; any kind not listed, such as a namespace or a parameter, yields 0. Only the function,
    /// property and event paths receive interfaceMember, since only those drop access flags inside
    /// an interface.
    /// </summary>
    public override int getModifiers(CodeElement codeElement, bool interfaceMember)
    {
        switch (codeElement.Kind)
        {
            case vsCMElement.vsCMElementClass:
            
                return getClassModifiers((CodeClass)codeElement);
            
            case vsCMElement.vsCMElementFunction:
           
                return getMethodModifiers((CodeFunction)codeElement, interfaceMember);

            case vsCMElement.vsCMElementVariable:

                return getVariableModifiers((CodeVariable)codeElement);

            case vsCMElement.vsCMElementProperty:

                return getPropertyModifiers((CodeProperty)codeElement, interfaceMember);

            case vsCMElement.vsCMElementInterface:

                return getInterfaceModifiers((CodeInterface)codeElement);

            case vsCMElement.vsCMElementDelegate:

                return getDelegateModifiers((CodeDelegate)codeElement);

            case vsCMElement.vsCMElementEnum:

                return getEnumModifiers((CodeEnum)codeElement);

            case vsCMElement.vsCMElementStruct:

                return getStructModifiers((CodeStruct)codeElement);

            case vsCMElement.vsCMElementEvent:

                return getEventModifiers((CodeEvent) codeElement, interfaceMember);
        }

        return 0;
    }

    /// <summary>
    /// Treats the element as an ordinary, non-interface member, so access flags are read from the
    /// code model for every kind.
    /// </summary>
    public override int getModifiers(CodeElement codeElement)
    {
        return getModifiers(codeElement, false);
    }

    public override int getMethodModifiers(CodeFunction codeFunction, bool interfaceMember)
    {
        int modifiers = 0;

        // Interface members are given no access or ABSTRACT flags here, so a method declared in an
        // interface carries only STATIC and the keywords found in its text.
        if (!interfaceMember)
        {
            vsCMAccess access = codeFunction.Access;
            modifiers = getAccessModifiers(access);

            if (codeFunction.MustImplement == true)
            {
                modifiers |= (int)Modifiers.ABSTRACT;
            }
        }

        // STATIC comes from the code model's IsShared and applies to interface members too; the
        // text scan in extractMethodModifiers does not test for the static keyword.
        if (codeFunction.IsShared == true)
        {
            modifiers |= (int)Modifiers.STATIC;
        }

        // Example: a method declared 'public override void Draw(int x)' gets PUBLIC 512 here and
        // OVERRIDE 8 from the text, returning 520.
        return (extractMethodModifiers(codeFunction) | modifiers);
    }

    public override int getMethodModifiers(CodeFunction codeFunction)
    {
        return getMethodModifiers(codeFunction, false);
    }

    /// <summary>
    /// ABSTRACT comes from IsAbstract and access from Access, while NEW, SEALED, UNSAFE and STATIC
    /// come only from the header text, so a class is flagged sealed only if the word sealed is
    /// written in its header.
    /// </summary>
    public override int getClassModifiers(CodeClass codeClass)
    {
        int modifiers;
        vsCMAccess access = codeClass.Access;
        modifiers = getAccessModifiers(access);
        if (codeClass.IsAbstract == true)
        {
            modifiers |= (int)Modifiers.ABSTRACT;
        }
        return (extractClassModifiers(codeClass) | modifiers);
    }


    /// <summary>
    /// Access from the code model plus only NEW and UNSAFE from the header text; interfaces get no
    /// ABSTRACT flag here.
    /// </summary>
    public override int getInterfaceModifiers(CodeInterface codeInterface)
    {
        int modifiers;
        vsCMAccess access = codeInterface.Access;
        modifiers = getAccessModifiers(access);
        return (extractInterfaceModifiers(codeInterface) | modifiers);
    }

    /// <summary>
    /// Same pattern as interfaces: access from the code model, and NEW and UNSAFE from the header
    /// text.
    /// </summary>
    public override int getStructModifiers(CodeStruct codeStruct)
    {
        int modifiers;
        vsCMAccess access = codeStruct.Access;
        modifiers = getAccessModifiers(access);
        return (extractStructModifiers(codeStruct) | modifiers);
    }

    /// <summary>
    /// Access from the code model and only NEW from the text before the enum body.
    /// </summary>
    public override int getEnumModifiers(CodeEnum codeEnum)
    {
        int modifiers;
        vsCMAccess access = codeEnum.Access;
        modifiers = getAccessModifiers(access);
        return (extractEnumModifiers(codeEnum) | modifiers);
    }

    /// <summary>
    /// Access from the code model and NEW or UNSAFE from the text before the parameter list; a
    /// header without '(' adds no text flags.
    /// </summary>
    public override int getDelegateModifiers(CodeDelegate codeDelegate)
    {
        int modifiers;
        vsCMAccess access = codeDelegate.Access;
        modifiers = getAccessModifiers(access);
        return (extractDelegateModifiers(codeDelegate) | modifiers);
    }

    /// <summary>
    /// Besides returning the flags, sets constant to true when the word const is found among the
    /// tested words; it never sets constant to false, so the caller must start it at false to read
    /// a meaningful result.
    /// </summary>
    public override int getVariableModifiers(CodeVariable codeVariable, ref bool constant)
    {
        int modifiers;
        vsCMAccess access = codeVariable.Access;
        modifiers = getAccessModifiers(access);
        return (extractVariableModifiers(codeVariable, ref constant) | modifiers);
    }

    public override int getVariableModifiers(CodeVariable codeVariable)
    {
        // Discards the const result; dummy only satisfies the ref parameter.
        bool dummy = false;
        return getVariableModifiers(codeVariable, ref dummy);
    }

    /// <summary>
    /// Interface members get no access flags here, and the extract methods are told so and then
    /// also skip ABSTRACT.
    /// </summary>
    public override int getPropertyModifiers(CodeProperty codeProperty, bool interfaceMember)
    {
        int modifiers = 0;

        if (!interfaceMember)
        {
            vsCMAccess access = codeProperty.Access;
            modifiers = getAccessModifiers(access);
        }

        int ret;
        // The code model names an indexer 'this', so that name routes to extractIndexerModifiers,
        // which cuts at '['; a property with any other name is cut at '{'.
        if (codeProperty.Name.Equals("this"))
        {
            ret = extractIndexerModifiers(codeProperty, interfaceMember);
        }
        else
        {
            ret = extractPropertyModifiers(codeProperty, interfaceMember);
        }

        return (ret | modifiers);
    }

    public override int getPropertyModifiers(CodeProperty codeProperty)
    {
        return getPropertyModifiers(codeProperty, false);
    }

    /// <summary>
    /// STATIC comes from IsShared, and the text scan may add it again; OR of a bit already set
    /// changes nothing, so the result is the same either way.
    /// </summary>
    public override int getEventModifiers(CodeEvent codeEvent, bool interfaceMember)
    {
        int modifiers = 0;
        CodeElement klass = (CodeElement)codeEvent.Parent;
        
        if (!interfaceMember)
        {
            vsCMAccess access = codeEvent.Access;
            modifiers = getAccessModifiers(access);
        }
        if (codeEvent.IsShared == true)
        {
            modifiers |= (int)Modifiers.STATIC;
        }
        return (extractEventModifiers(codeEvent, interfaceMember) | modifiers);
    }

    public override int getEventModifiers(CodeEvent codeEvent)
    {
        return getEventModifiers(codeEvent, false);
    }

    /// <summary>
    /// Maps the code model access value to flags; vsCMAccessProjectOrProtected becomes INTERNAL |
    /// PROTECTED, 4096 | 2048 = 6144, and any value not listed yields 0, so no access bit is set.
    /// </summary>
    public override int getAccessModifiers(vsCMAccess access)
    {
        int modifiers = 0;
        switch (access)
        {
            case vsCMAccess.vsCMAccessPublic:
                modifiers = (int)Modifiers.PUBLIC;
                break;
            case vsCMAccess.vsCMAccessPrivate:
                modifiers = (int)Modifiers.PRIVATE;
                break;
            case vsCMAccess.vsCMAccessProtected:

                modifiers = (int)Modifiers.PROTECTED;
                break;
            case vsCMAccess.vsCMAccessProject:
                modifiers = (int)Modifiers.INTERNAL;
                break;
            case vsCMAccess.vsCMAccessProjectOrProtected:
                modifiers = (int)(Modifiers.INTERNAL | Modifiers.PROTECTED);
                break;
        }
        return modifiers;
    }


    /// <summary>
    /// Returns the parameter keyword string, or null when the first word of the parameter's text is
    /// none of out, ref, params or this. Example: 'ref int count' splits into ref, int, count, so
    /// the result is ParamModifiers.REF.
    /// </summary>
    public override string getParamModifier(CodeParameter codeParameter)
    {
        string completeDeclaration = Module1.removeAttributes(Module1.getSourceText((CodeElement)codeParameter));
        string extractedText;
        string[] words;

        extractedText = null;
        Module1.extractComments(completeDeclaration, ref extractedText);
        // String.TrimStart with an empty array trims white space, so leading blanks do not leave
        // an empty word in words[0].
        extractedText = extractedText.TrimStart(new char[0]);
        words = extractedText.Split(spaces);
        extractedText = words[0];

        if (extractedText.Equals(outKeyword))
        {
            return ParamModifiers.OUT;
        }
        else if (extractedText.Equals(refKeyword))
        {
            return ParamModifiers.REF;
        }
        else if (extractedText.Equals(paramsKeyword))
        {
            return ParamModifiers.PARAMS;
        }
        else if (extractedText.Equals(thisKeyword))
        {
            return ParamModifiers.THIS;
        }
        
        // A plain parameter such as 'int x' has its type as first word and falls through to null.
        return null;
    }

    /// <summary>
    /// Clears each access bit in modifiers whose keyword is not written in the element's own
    /// header, the text before its first '{'; non-access bits, and access bits whose keyword is
    /// present, are kept. Example: modifiers PUBLIC | SEALED with header 'sealed partial class Foo
    /// ' loses PUBLIC and keeps SEALED.
    /// </summary>
    public override void normalizeAccessModifiersForPartial(CodeElement codeElement, ref int modifiers)
    {
        int access;

        access = modifiers;

        // With a null element, or null text after Module1.removeAttributes, modifiers is written
        // back unchanged.
        if (codeElement != null)
        {
            string completeDeclaration = Module1.getSourceText(codeElement);
            completeDeclaration = Module1.removeAttributes(completeDeclaration);

            string extractedText;

            // stop analisis at the first '{'
            if (completeDeclaration == null)
            {
                extractedText = null;
            }
            else
            {
                int indexOfOpenBrace = completeDeclaration.IndexOf('{');
                int length;
                if (indexOfOpenBrace == -1)
                {
                    length = completeDeclaration.Length;
                }
                else
                {
                    length = indexOfOpenBrace;
                }

                extractedText = completeDeclaration.Substring(0, length);
            }

            if (extractedText != null)
            {
                // basic keywords cannot be part of symbols
                if ((access & (int)Modifiers.PUBLIC) != 0)
                {
                    // A keyword counts only at the very start followed by a space, or with a space
                    // on both sides; so 'public class' keeps PUBLIC, while a word such as
                    // 'publicity' does not.
                    if (!extractedText.StartsWith(publicKeyword + " ")&&
                        (!extractedText.Contains(" " + publicKeyword + " ")))
                    {
                        access &= ~(int)Modifiers.PUBLIC;
                    }
                }

                if ((access & (int)Modifiers.PROTECTED) != 0)
                {
                    if (!extractedText.StartsWith(protectedKeyword + " ")&&
                        (!extractedText.Contains(" " + protectedKeyword + " ")))
                    {
                        access &= ~(int)Modifiers.PROTECTED;
                    }
                }

                if ((access & (int)Modifiers.PRIVATE) != 0)
                {
                    if (!extractedText.StartsWith(privateKeyword + " ")&&
                        (!extractedText.Contains(" " + privateKeyword + " ")))
                    {
                        access &= ~(int)Modifiers.PRIVATE;
                    }
                }

                if ((access & (int)Modifiers.INTERNAL) != 0)
                {
                    if (!extractedText.StartsWith(internalKeyword + " ")&&
                        (!extractedText.Contains(" " + internalKeyword + " ")))
                    {
                        access &= ~(int)Modifiers.INTERNAL;
                    }
                }
            }
        }
        modifiers = access;
    }

    /// <summary>
    /// Scans the method header before its '(' for NEW, VIRTUAL, SEALED, OVERRIDE, EXTERN and
    /// UNSAFE, after removing the method name. Example: 'public new virtual void Run(int x)'
    /// becomes 'public new virtual void Run', then 'public new virtual void ', giving NEW 4 |
    /// VIRTUAL 128 = 132.
    /// </summary>
    protected int extractMethodModifiers(CodeFunction codeFunction)
    {
        string completeDeclaration = Module1.removeAttributes(Module1.getSourceText((CodeElement)codeFunction));
        string extractedText;
        int modifiers;
        extractedText = null;
        Module1.extractComments(completeDeclaration, ref extractedText);
        // stop analisis at the parameter list
        int indexOfOpenParenthesis = extractedText.IndexOf('(');
        // Without this cut, words in the parameter list would be tested as method modifiers.
        if (indexOfOpenParenthesis != -1)
        {
            extractedText = extractedText.Substring(0, indexOfOpenParenthesis);
        }
        string functionName = codeFunction.Name;
        // Only the first occurrence of the name is removed; if the name is not found, the text is
        // scanned as it is.
        int indexOfFunctionName = extractedText.IndexOf(functionName);
        if (indexOfFunctionName != -1)
        {
			// stop analisis before of the function name
			extractedText = extractedText.Remove(indexOfFunctionName, functionName.Length);
        }
        modifiers = 0;
	    // modifiers is still 0 here, so assigning NEW equals an OR; every later check must use |=
	    // to keep the bits already set.
	    if (containsKeyword(extractedText, newKeyword))
        {
            modifiers = (int)Modifiers.NEW;
        }
        if (containsKeyword(extractedText, virtualKeyword))
        {
            modifiers |= (int)Modifiers.VIRTUAL;
        }
        if (containsKeyword(extractedText, sealedKeyword))
        {
            modifiers |= (int)Modifiers.SEALED;
        }
        if (containsKeyword(extractedText, overrideKeyword))
        {
            modifiers |= (int)Modifiers.OVERRIDE;
        }
        if (containsKeyword(extractedText, externKeyword))
        {
            modifiers |= (int)Modifiers.EXTERN;
        }
        if (containsKeyword(extractedText, unsafeKeyword))
        {
            modifiers |= (int)Modifiers.UNSAFE;
        }
        
        return modifiers;
    }

    /// <summary>
    /// Scans the class header for NEW, SEALED, UNSAFE and STATIC, after removing the class name
    /// from it.
    /// </summary>
    protected int extractClassModifiers(CodeClass codeClass)
    {
        string completeDeclaration = Module1.removeAttributes(Module1.getSourceText((CodeElement)codeClass));
        string extractedText;
        string className;
        int indexOfClassName;
        int modifiers;

        // stop analisis at the first '{', or ':' if it is before

        int indexOfOpenBrace = completeDeclaration.IndexOf('{');
        int indexOfColon     = completeDeclaration.IndexOf(':');

        // Example: in 'sealed class Foo : Bar {' the ':' comes before '{', so ':' is the cut
        // character and the base list stays out of the scan; a ':' that first appears after '{',
        // as inside the body, leaves '{' as the cut character.
        if (indexOfColon < 0)
        {
            extractedText = Module1.truncateAtChar(completeDeclaration, '{');
        }
        else
        {
            if (indexOfColon < indexOfOpenBrace)
            {
                extractedText = Module1.truncateAtChar(completeDeclaration, ':');
            }
            else
            {
                extractedText = Module1.truncateAtChar(completeDeclaration, '{');
            }
        }

        string declarationText = extractedText;
        extractedText = null;
        Module1.extractComments(declarationText, ref extractedText);

        className = codeClass.Name;

        indexOfClassName = extractedText.IndexOf(className);

        if (indexOfClassName != -1)
        {
            // stop analisis before of the class name
            extractedText = extractedText.Remove(indexOfClassName, className.Length);
        }
        modifiers = 0;
        // Example: 'static class Util' minus its name leaves 'static class ', which splits into
        // static, class and an empty word, giving STATIC 64.
        if (containsKeyword(extractedText, newKeyword))
        {
            modifiers = (int)Modifiers.NEW;
        }
        if (containsKeyword(extractedText, sealedKeyword))
        {
            modifiers |= (int)Modifiers.SEALED;
        }
        if (containsKeyword(extractedText, unsafeKeyword))
        {
            modifiers |= (int)Modifiers.UNSAFE;
        }
        if (containsKeyword(extractedText, staticKeyword))
        {
            modifiers |= (int)Modifiers.STATIC;
        }
        
        return modifiers;
    }


    /// <summary>
    /// Same header cut and name removal as extractClassModifiers, but only NEW and UNSAFE are
    /// tested.
    /// </summary>
    protected int extractInterfaceModifiers(CodeInterface codeInterface)
    {
        string completeDeclaration = Module1.removeAttributes(Module1.getSourceText((CodeElement)codeInterface));
        string extractedText;
        string interfaceName;
        int indexOfInterfaceName;
        int modifiers;

        // stop analisis at the first '{', or ':' if it is before

        int indexOfOpenBrace = completeDeclaration.IndexOf('{');
        int indexOfColon     = completeDeclaration.IndexOf(':');

        if (indexOfColon < 0)
        {
            extractedText = Module1.truncateAtChar(completeDeclaration, '{');
        }
        else
        {
            if (indexOfColon < indexOfOpenBrace)
            {
                extractedText = Module1.truncateAtChar(completeDeclaration, ':');
            }
            else
            {
                extractedText = Module1.truncateAtChar(completeDeclaration, '{');
            }
        }

        string declarationText = extractedText;
        extractedText = null;
        Module1.extractComments(declarationText, ref extractedText);

        interfaceName = codeInterface.Name;

        indexOfInterfaceName = extractedText.IndexOf(interfaceName);

        if (indexOfInterfaceName != -1)
        {
            // stop analisis before of the interface name
            extractedText = extractedText.Remove(indexOfInterfaceName, interfaceName.Length);
        }
        modifiers = 0;
        if (containsKeyword(extractedText, newKeyword))
        {
            modifiers = (int)Modifiers.NEW;
        }
        if (containsKeyword(extractedText, unsafeKeyword))
        {
            modifiers |= (int)Modifiers.UNSAFE;
        }

        return modifiers;
    }

    /// <summary>
    /// Same header cut again; structs are tested for NEW and UNSAFE only, so 'unsafe struct Point'
    /// yields UNSAFE 8192.
    /// </summary>
    protected int extractStructModifiers(CodeStruct codeStruct)
    {
        string completeDeclaration = Module1.removeAttributes(Module1.getSourceText((CodeElement)codeStruct));
        string extractedText;
        string structName;
        int indexOfStructName;
        int modifiers;

        // stop analisis at the first '{', or ':' if it is before

        int indexOfOpenBrace = completeDeclaration.IndexOf('{');
        int indexOfColon     = completeDeclaration.IndexOf(':');

        if (indexOfColon < 0)
        {
            extractedText = Module1.truncateAtChar(completeDeclaration, '{');
        }
        else
        {
            if (indexOfColon < indexOfOpenBrace)
            {
                extractedText = Module1.truncateAtChar(completeDeclaration, ':');
            }
            else
            {
                extractedText = Module1.truncateAtChar(completeDeclaration, '{');
            }
        }

        string declarationText = extractedText;
        extractedText = null;
        Module1.extractComments(declarationText, ref extractedText);

        structName = codeStruct.Name;

        indexOfStructName = extractedText.IndexOf(structName);

        if (indexOfStructName != -1)
        {
            // stop analisis before of the struct name
            extractedText = extractedText.Remove(indexOfStructName, structName.Length);
        }
        modifiers = 0;
        if (containsKeyword(extractedText, newKeyword))
        {
            modifiers = (int)Modifiers.NEW;
        }
        if (containsKeyword(extractedText, unsafeKeyword))
        {
            modifiers |= (int)Modifiers.UNSAFE;
        }

        return modifiers;
    }

    /// <summary>
    /// Cuts only at '{', with no ':' case, removes the enum name and tests only NEW.
    /// </summary>
    protected int extractEnumModifiers(CodeEnum codeEnum)
    {
        string completeDeclaration = Module1.removeAttributes(Module1.getSourceText((CodeElement)codeEnum));
        string extractedText;
        string enumName;
        int indexOfEnumName;
        int modifiers;
        
        // stop analisis at the first '{'
        
        if (completeDeclaration == null)
        {
            extractedText = null;
        }
        else
        {
            int indexOfOpenBrace = completeDeclaration.IndexOf('{');
            int length;
            if (indexOfOpenBrace == -1)
            {
                length = completeDeclaration.Length;
            }
            else
            {
                length = indexOfOpenBrace;
            }

            extractedText = completeDeclaration.Substring(0, length);
        }

        string declarationText = extractedText;
        extractedText = null;
        Module1.extractComments(declarationText, ref extractedText);
            
        enumName = codeEnum.Name;
            
        indexOfEnumName = extractedText.IndexOf(enumName);
            
        if (indexOfEnumName != -1)
        {
            // stop analisis before of the enum name
            extractedText = extractedText.Remove(indexOfEnumName, enumName.Length);
        }
        modifiers = 0;
        if (containsKeyword(extractedText, newKeyword))
        {
            modifiers = (int)Modifiers.NEW;
        }
        return modifiers;
    }

    /// <summary>
    /// Scans from the start to '(' after removing the delegate name, for NEW and UNSAFE; text with
    /// no '(' returns 0 before any name lookup.
    /// </summary>
    protected int extractDelegateModifiers(CodeDelegate codeDelegate)
    {
        string completeDeclaration = Module1.removeAttributes(Module1.getSourceText((CodeElement)codeDelegate));
        string extractedText;
        string delegateName;
        int indexOfDelegateName;
        int modifiers;
                
        extractedText = null;
        Module1.extractComments(completeDeclaration, ref extractedText);
        // stop analisis at the parameter list
        int indexOfOpenParenthesis = extractedText.IndexOf('(');
        if (indexOfOpenParenthesis == -1)
        {
            // in C++, delegates are defined without parenthesis ('(')
            return 0;
        }
        extractedText = extractedText.Substring(0, indexOfOpenParenthesis);
        delegateName = codeDelegate.Name;
        indexOfDelegateName = extractedText.IndexOf(delegateName);
        if (indexOfDelegateName != -1)
        {
			// stop analisis before of the delegate name
			extractedText = extractedText.Remove(indexOfDelegateName, delegateName.Length);
        }            
        modifiers = 0;
        if (containsKeyword(extractedText, newKeyword))
        {
            modifiers = (int)Modifiers.NEW;
        }
        if (containsKeyword(extractedText, unsafeKeyword))
        {
            modifiers |= (int)Modifiers.UNSAFE;
        }
        
        return modifiers;
    }


    /// <summary>
    /// Keeps the text before the first ',' and '=', splits it into words and tests every word
    /// except the last two. Example: 'private static readonly int count' has five words, indices 0
    /// to 2 are tested, giving STATIC 64 | READONLY 16 = 80.
    /// </summary>
    protected int extractVariableModifiers(CodeVariable codeVariable, ref bool constant)
    {
        string completeDeclaration = Module1.removeAttributes(Module1.getSourceText((CodeElement)codeVariable));
        string extractedText;
        int modifiers;
        string[] words;
        int count;
        string word;
        extractedText = null;
        Module1.extractComments(completeDeclaration, ref extractedText);
        // Cutting at the first ',' keeps only the first declarator, so 'static int a, b' is read
        // as 'static int a'.
        int indexOfComma = extractedText.IndexOf(',');
        if (indexOfComma != -1)
        {
            extractedText = extractedText.Substring(0, indexOfComma);
        }
        // Cutting at '=' drops the initializer, whose words, such as new in an object creation,
        // could otherwise be read as modifiers.
        int indexOfEqual = extractedText.IndexOf('=');
        if (indexOfEqual != -1)
        {
            extractedText = extractedText.Substring(0, indexOfEqual);
        }
        char[] TrimChars = new char[0];
        extractedText.TrimEnd(TrimChars);
        words = extractedText.Split(spaces);
        count = words.Length;
        // With fewer than three words nothing is left to test once the last two are skipped, so 0
        // is returned and constant is left untouched.
        if (count < 3)
        {
            // in C++, anonimous unions return count = 1
            return 0;
        }
        modifiers = 0;

        // The const test runs only when the element's Kind is vsCMElementVariable; for any other
        // kind constant is never set.
        bool constantKeywordCheckEnabled = false;
        if (codeVariable.Kind == vsCMElement.vsCMElementVariable)
        {
            constantKeywordCheckEnabled = true;
        }
        // Example: 'public const int Max' has four words, so i runs 0 and 1; const sets constant,
        // public adds nothing because access comes from the code model, and int and Max are
        // skipped.
        for (int i = 0; i < count - 2; i++)
        {
            word = words[i];
            if (word.Equals(newKeyword))
            {
                modifiers |= (int)Modifiers.NEW;
            }
            if (word.Equals(staticKeyword))
            {
                modifiers |= (int)Modifiers.STATIC;
            }
            if (word.Equals(readonlyKeyword))
            {
                modifiers |= (int)Modifiers.READONLY;
            }
	        if (word.Equals(volatileKeyword))
	        {
                modifiers |= (int)Modifiers.VOLATILE;
	        }
            if (word.Equals(unsafeKeyword))
            {
                modifiers |= (int)Modifiers.UNSAFE;
            }
	        if ((constantKeywordCheckEnabled) && (word.Equals(constantKeyword)))
	        {
		        constant = true;
	        }
        }
        return modifiers;
    }

    /// <summary>
    /// Scans the property header before '{', with the name removed, for STATIC, ABSTRACT, VIRTUAL,
    /// EXTERN, UNSAFE, SEALED, NEW and OVERRIDE.
    /// </summary>
    protected int extractPropertyModifiers(CodeProperty codeProperty, bool interfaceMember)
    {
        string completeDeclaration = Module1.removeAttributes(Module1.getSourceText((CodeElement)codeProperty));
        string extractedText;
        string propertyName;
        int indexOfPropertyName;
        int modifiers;

        extractedText = null;
        Module1.extractComments(completeDeclaration, ref extractedText);
        // stop analisis at the first '{'
        int indexOfOpenBrace = extractedText.IndexOf('{');
        if (indexOfOpenBrace != -1)
        {
            extractedText = extractedText.Substring(0, indexOfOpenBrace);
        }
        propertyName = codeProperty.Name;
        indexOfPropertyName = extractedText.IndexOf(propertyName);
        if (indexOfPropertyName != -1)
        {
			// stop analisis before of the property name
			extractedText = extractedText.Remove(indexOfPropertyName, propertyName.Length);
        }
        // Example: 'public virtual int Count' with Count removed gives VIRTUAL 128; PUBLIC comes
        // from getPropertyModifiers, not from here.
        modifiers = 0;
	    if (containsKeyword(extractedText, staticKeyword))
        {
            modifiers = (int)Modifiers.STATIC;
        }
        // Interface members never get ABSTRACT from the text, in line with getPropertyModifiers
        // giving them no access flags.
        if ((!interfaceMember) && (containsKeyword(extractedText, abstractKeyword)))
        {
            modifiers |= (int)Modifiers.ABSTRACT;
        }
	    if (containsKeyword(extractedText, virtualKeyword))
        {
            modifiers |= (int)Modifiers.VIRTUAL;
        }
        if (containsKeyword(extractedText, externKeyword))
        {
            modifiers |= (int)Modifiers.EXTERN;
        }
        if (containsKeyword(extractedText, unsafeKeyword))
        {
            modifiers |= (int)Modifiers.UNSAFE;
        }
        if (containsKeyword(extractedText, staticKeyword))
        {
            modifiers |= (int)Modifiers.STATIC;
        }
        if (containsKeyword(extractedText, virtualKeyword))
        {
            modifiers |= (int)Modifiers.VIRTUAL;
        }
        if (containsKeyword(extractedText, sealedKeyword))
        {
            modifiers |= (int)Modifiers.SEALED;
        }
        if (containsKeyword(extractedText, newKeyword))
        {
            modifiers |= (int)Modifiers.NEW;
        }
        if (containsKeyword(extractedText, overrideKeyword))
        {
            modifiers |= (int)Modifiers.OVERRIDE;
        }

        return modifiers;
    }

    /// <summary>
    /// Indexers are scanned up to '[' with their name, this, removed. Example: 'public override int
    /// this[int i]' becomes 'public override int this', then 'public override int ', giving
    /// OVERRIDE 8.
    /// </summary>
    protected int extractIndexerModifiers(CodeProperty codeProperty, bool interfaceMember)
    {
        string completeDeclaration = Module1.removeAttributes(Module1.getSourceText((CodeElement)codeProperty));
        string extractedText;
        string propertyName;
        int indexOfPropertyName;
        int modifiers;

        extractedText = null;
        Module1.extractComments(completeDeclaration, ref extractedText);
        // stop analisis at the first '[' for indexed properties
        int indexOfOpenBracket = extractedText.IndexOf('[');
        if (indexOfOpenBracket != -1)
        {
            extractedText = extractedText.Substring(0, indexOfOpenBracket);
        }
        propertyName = codeProperty.Name;
        indexOfPropertyName = extractedText.IndexOf(propertyName);
        if (indexOfPropertyName != -1)
        {
			// stop analisis before of the property name
			extractedText = extractedText.Remove(indexOfPropertyName, propertyName.Length);
        }
        modifiers = 0;
        if (containsKeyword(extractedText, staticKeyword))
        {
            modifiers = (int)Modifiers.STATIC;
        }
        if (containsKeyword(extractedText, newKeyword))
        {
            modifiers |= (int)Modifiers.NEW;
        }
        if (containsKeyword(extractedText, virtualKeyword))
        {
            modifiers |= (int)Modifiers.VIRTUAL;
        }
        if (containsKeyword(extractedText, sealedKeyword))
        {
            modifiers |= (int)Modifiers.SEALED;
        }
        if (containsKeyword(extractedText, overrideKeyword))
        {
            modifiers |= (int)Modifiers.OVERRIDE;
        }
        if (containsKeyword(extractedText, externKeyword))
        {
            modifiers |= (int)Modifiers.EXTERN;
        }
        if (containsKeyword(extractedText, unsafeKeyword))
        {
            modifiers |= (int)Modifiers.UNSAFE;
        }
        if ((!interfaceMember) && (containsKeyword(extractedText, abstractKeyword)))
        {
            modifiers |= (int)Modifiers.ABSTRACT;
        }
        
        return modifiers;
    }




    /// <summary>
    /// Scans an event header, first cut at '{' to drop add and remove accessor bodies, then cut
    /// before the first 'event', so the event's type and name never reach the keyword test.
    /// Example: 'public static event EventHandler Changed' becomes 'public static ', giving STATIC
    /// 64.
    /// </summary>
    protected int extractEventModifiers(CodeEvent codeEvent, bool interfaceMember)
    {
        string completeDeclaration = Module1.removeAttributes(Module1.getSourceText((CodeElement)codeEvent));
        string extractedText;
        int modifiers;


        // stop analisis at the first '{'

        if (completeDeclaration == null)
        {
            extractedText = null;
        }
        else
        {
            int indexOfOpenBrace = completeDeclaration.IndexOf('{');
            int length;
            if (indexOfOpenBrace == -1)
            {
                length = completeDeclaration.Length;
            }
            else
            {
                length = indexOfOpenBrace;
            }

            extractedText = completeDeclaration.Substring(0, length);
        }

        string declarationText = extractedText;
        extractedText = null;
        Module1.extractComments(declarationText, ref extractedText);
        // IndexOf matches 'event' as a substring rather than a whole word, and everything from its
        // first match on is dropped.
        int indexOfEvent = extractedText.IndexOf("event");
        if (indexOfEvent != -1)
        {
            extractedText = extractedText.Substring(0, indexOfEvent);
        }

        
        modifiers = 0;
        if (containsKeyword(extractedText, staticKeyword))
        {
            modifiers = (int)Modifiers.STATIC;

        }
        // As for properties, ABSTRACT is read from the text only outside interfaces.
        if ((!interfaceMember) && (containsKeyword(extractedText, abstractKeyword)))
        {
            modifiers |= (int)Modifiers.ABSTRACT;
        }
        if (containsKeyword(extractedText, newKeyword))
        {
            modifiers |= (int)Modifiers.NEW;
        }
        if (containsKeyword(extractedText, virtualKeyword))
        {
            modifiers |= (int)Modifiers.VIRTUAL;
        }
        if (containsKeyword(extractedText, sealedKeyword))
        {
            modifiers |= (int)Modifiers.SEALED;
        }
        if (containsKeyword(extractedText, overrideKeyword))
        {
            modifiers |= (int)Modifiers.OVERRIDE;
        }
        if (containsKeyword(extractedText, externKeyword))
        {
            modifiers |= (int)Modifiers.EXTERN;
        }
        if (containsKeyword(extractedText, unsafeKeyword))
        {
            modifiers |= (int)Modifiers.UNSAFE;
        }
        return modifiers;
    }

    // whether the keyword stands in the text as a word of its own, not as a part of a name
    protected bool containsKeyword(string text, string keyword)
    {
        // Example: 'public  static\nint ' splits into public, an empty word, static, int and an
        // empty word; static matches exactly, while 'statics' or 'Static' would not.
        return Array.IndexOf(text.Split(spaces), keyword) != -1;
    }

    /// <summary>
    /// Each set helper below ORs one flag into modifiers when its keyword is a word of text; none
    /// clears a bit, so calling them in any order gives the same result.
    /// </summary>
    protected void setNewModifier(string text, ref int modifiers)
    {
	    if (containsKeyword(text, newKeyword))
	    {
		    modifiers |= (int)Modifiers.NEW;
	    }
    }

    protected void setVirtualModifier(string text, ref int modifiers)
    {
	    if (containsKeyword(text, virtualKeyword))
	    {
		    modifiers |= (int)Modifiers.VIRTUAL;
	    }
    }

    protected void setSealedModifier(string text, ref int modifiers)
    {
	    if (containsKeyword(text, sealedKeyword))
	    {
		    modifiers |= (int)Modifiers.SEALED;
	    }
    }

    protected void setOverrideModifier(string text, ref int modifiers)
    {
	    if (containsKeyword(text, overrideKeyword))
	    {
		    modifiers |= (int)Modifiers.OVERRIDE;
	    }
    }

    protected void setExternModifier(string text, ref int modifiers)
    {
	    if (containsKeyword(text, externKeyword))
	    {
		    modifiers |= (int)Modifiers.EXTERN;
	    }
    }

    protected void setUnsafeModifier(string text, ref int modifiers)
    {
	    if (containsKeyword(text, unsafeKeyword))
	    {
		    modifiers |= (int)Modifiers.UNSAFE;
	    }
    }

    protected void setReadonlyModifier(string text, ref int modifiers)
    {
	    if (containsKeyword(text, readonlyKeyword))
	    {
		    modifiers |= (int)Modifiers.READONLY;
	    }
    }

    protected void setVolatileModifier(string text, ref int modifiers)
    {
	    if (containsKeyword(text, volatileKeyword))
	    {
		    modifiers |= (int)Modifiers.VOLATILE;
	    }
    }

    protected void setStaticModifier(string text, ref int modifiers)
    {
	    if (containsKeyword(text, staticKeyword))
	    {
		    modifiers |= (int)Modifiers.STATIC;
	    }
    }

    protected void setAbstractModifier(string text, ref int modifiers)
    {
	    if (containsKeyword(text, abstractKeyword))
	    {
		    modifiers |= (int)Modifiers.ABSTRACT;
	    }
    }
}
