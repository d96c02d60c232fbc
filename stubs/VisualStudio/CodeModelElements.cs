// Stand-in for Visual Studio's C# code model: its code elements (imports, attributes, namespaces, classes, structs,
// interfaces, enums, delegates, functions, properties, variables, events, parameters). Each finds its syntax node in
// the file's current text by its path; only the members the library calls do work, every other member throws
// NotImplementedException.
using System;
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace VisualStudio
{
    public abstract class CodeModelElement : Served, CodeElement
    {
        internal readonly CodeModelFileCodeModel fcm;
        internal readonly object parent;
        private readonly string[] keys;
        private readonly int[] ordinals;
        private SyntaxNode node;
        private int nodeVersion;

        internal CodeModelElement(CodeModelFileCodeModel fcm, object parent, string[] keys, int[] ordinals)
        {
            this.fcm = fcm;
            this.parent = parent;
            this.keys = keys;
            this.ordinals = ordinals;
        }

        internal static CodeModelElement Create(CodeModelFileCodeModel fcm, object parent, SyntaxNode node, string[] keys, int[] ordinals)
        {
            switch (CodeModelSyntax.Kind(node))
            {
                case vsCMElement.vsCMElementImportStmt: return new CodeModelImport(fcm, parent, keys, ordinals);
                case vsCMElement.vsCMElementAttribute: return new CodeModelAttribute(fcm, parent, keys, ordinals);
                case vsCMElement.vsCMElementNamespace: return new CodeModelNamespace(fcm, parent, keys, ordinals);
                case vsCMElement.vsCMElementClass: return new CodeModelClass(fcm, parent, keys, ordinals);
                case vsCMElement.vsCMElementStruct: return new CodeModelStruct(fcm, parent, keys, ordinals);
                case vsCMElement.vsCMElementInterface: return new CodeModelInterface(fcm, parent, keys, ordinals);
                case vsCMElement.vsCMElementEnum: return new CodeModelEnum(fcm, parent, keys, ordinals);
                case vsCMElement.vsCMElementDelegate: return new CodeModelDelegate(fcm, parent, keys, ordinals);
                case vsCMElement.vsCMElementProperty: return new CodeModelProperty(fcm, parent, keys, ordinals);
                case vsCMElement.vsCMElementVariable: return new CodeModelVariable(fcm, parent, keys, ordinals);
                case vsCMElement.vsCMElementEvent: return new CodeModelEvent(fcm, parent, keys, ordinals);
                case vsCMElement.vsCMElementParameter: return new CodeModelParameter(fcm, parent, keys, ordinals);
            }
            return new CodeModelFunction(fcm, parent, keys, ordinals);
        }

        // the element's node in the current text
        internal SyntaxNode Node
        {
            get
            {
                int version = fcm.Version;
                if (node == null || nodeVersion != version)
                {
                    node = fcm.Resolve(keys, ordinals);
                    nodeVersion = version;
                    if (node == null)
                    {
                        throw new System.Runtime.InteropServices.COMException("The code element no longer exists.");
                    }
                }
                return node;
            }
        }

        internal ISymbol Symbol
        {
            get
            {
                SyntaxNode n = Node;
                if (n is ArrowExpressionClauseSyntax)
                {
                    return ((IPropertySymbol) fcm.Model.GetDeclaredSymbol(n.Parent)).GetMethod;
                }
                return fcm.Model.GetDeclaredSymbol(n);
            }
        }

        internal CodeModelElements Elements(ElementFilter filter)
        {
            return fcm.Elements(this, this, Node, keys, ordinals, filter);
        }

        internal CodeTypeRef TypeRef(ITypeSymbol type)
        {
            return type == null ? null : new CodeModelTypeRef(fcm, this, type);
        }

        private TextPoint Point(vsCMPart part, bool start)
        {
            SyntaxNode n = Node;
            return new CodeModelPoint(fcm, fcm.Lines, CodeModelSyntax.PartPosition(n, part, start));
        }

        // ---- CodeElement ----
        public string Name { get { return CodeModelSyntax.Name(Node); } set { throw new NotImplementedException(); } }
        public virtual string FullName { get { return CodeModelSyntax.FullName(Node); } }
        public ProjectItem ProjectItem { get { return fcm.Parent; } }
        public vsCMElement Kind { get { return CodeModelSyntax.Kind(Node); } }
        public virtual bool IsCodeType { get { return false; } }
        public vsCMInfoLocation InfoLocation { get { return vsCMInfoLocation.vsCMInfoLocationProject; } }
        public CodeElements Children { get { return Elements(ElementFilter.All); } }
        public string Language { get { return CodeModelFileCodeModel.CSharpLanguage; } }
        // attributes included, doc comment not
        public TextPoint StartPoint { get { return Point(vsCMPart.vsCMPartWholeWithAttributes, true); } }
        public TextPoint EndPoint { get { return Point(vsCMPart.vsCMPartWholeWithAttributes, false); } }
        public TextPoint GetStartPoint(vsCMPart Part) { return Point(Part, true); }
        public TextPoint GetEndPoint(vsCMPart Part) { return Point(Part, false); }
        public DTE DTE { get { throw new NotImplementedException(); } }
        public CodeElements Collection { get { throw new NotImplementedException(); } }
        public object ExtenderNames { get { throw new NotImplementedException(); } }
        public object get_Extender(string ExtenderName) { throw new NotImplementedException(); }
        public string ExtenderCATID { get { throw new NotImplementedException(); } }

        // ---- members that several kinds of element share ----
        // a top-level element's parent is the FileCodeModel
        public object Parent { get { return parent; } }

        // the // lines just above the element, without //, joined with \r\n; setting rewrites them
        public string Comment
        {
            get { return fcm.GetComment(CodeModelSyntax.Anchor(Node), false); }
            set { fcm.SetComment(CodeModelSyntax.Anchor(Node), false, value); }
        }

        // the /// lines just above the element, as <doc>\r\n...\r\n</doc>; setting rewrites them
        public virtual string DocComment
        {
            get { return fcm.GetComment(CodeModelSyntax.Anchor(Node), true); }
            set { fcm.SetComment(CodeModelSyntax.Anchor(Node), true, value); }
        }

        public CodeElements Attributes { get { return Elements(ElementFilter.Attributes); } }
        public CodeElements Parameters { get { return Elements(ElementFilter.Parameters); } }
        /// <summary>
        /// Setting Access throws here. In Visual Studio it rewrites the element's access modifier
        /// in the source.
        /// </summary>
        public vsCMAccess Access { get { return CodeModelSyntax.Access(Node); } set { throw new NotImplementedException(); } }

        public bool IsShared
        {
            get
            {
                SyntaxNode n = Node;
                if (n is AccessorDeclarationSyntax || n is ArrowExpressionClauseSyntax)
                {
                    n = n.FirstAncestorOrSelf<BasePropertyDeclarationSyntax>();
                }
                return CodeModelSyntax.Has(n, SyntaxKind.StaticKeyword) || CodeModelSyntax.Has(n, SyntaxKind.ConstKeyword);
            }
            set { throw new NotImplementedException(); }
        }

        public bool IsGeneric
        {
            get
            {
                SyntaxNode n = Node;
                return (n is TypeDeclarationSyntax && ((TypeDeclarationSyntax) n).TypeParameterList != null)
                    || (n is DelegateDeclarationSyntax && ((DelegateDeclarationSyntax) n).TypeParameterList != null)
                    || (n is MethodDeclarationSyntax && ((MethodDeclarationSyntax) n).TypeParameterList != null);
            }
        }

        public vsCMOverrideKind OverrideKind
        {
            get
            {
                SyntaxNode n = Node;
                vsCMOverrideKind kind = vsCMOverrideKind.vsCMOverrideKindNone;
                if (CodeModelSyntax.Has(n, SyntaxKind.AbstractKeyword)) kind |= vsCMOverrideKind.vsCMOverrideKindAbstract;
                if (CodeModelSyntax.Has(n, SyntaxKind.VirtualKeyword)) kind |= vsCMOverrideKind.vsCMOverrideKindVirtual;
                if (CodeModelSyntax.Has(n, SyntaxKind.OverrideKeyword)) kind |= vsCMOverrideKind.vsCMOverrideKindOverride;
                if (CodeModelSyntax.Has(n, SyntaxKind.NewKeyword)) kind |= vsCMOverrideKind.vsCMOverrideKindNew;
                if (CodeModelSyntax.Has(n, SyntaxKind.SealedKeyword)) kind |= vsCMOverrideKind.vsCMOverrideKindSealed;
                return kind;
            }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Throws here. In Visual Studio, AddAttribute inserts the attribute into the source and
        /// returns it.
        /// </summary>
        public CodeAttribute AddAttribute(string Name, string Value, object Position) { throw new NotImplementedException(); }
        public string get_Prototype(int Flags) { throw new NotImplementedException(); }
        public CodeParameter AddParameter(string Name, object Type, object Position) { throw new NotImplementedException(); }
        public void RemoveParameter(object Element) { throw new NotImplementedException(); }
    }

    public class CodeModelImport : CodeModelElement, CodeImport
    {
        internal CodeModelImport(CodeModelFileCodeModel fcm, object parent, string[] keys, int[] ordinals) : base(fcm, parent, keys, ordinals) { }

        public string Namespace { get { return ((UsingDirectiveSyntax) Node).Name.ToString(); } set { throw new NotImplementedException(); } }

        // "" when there is none
        public string Alias
        {
            get
            {
                UsingDirectiveSyntax u = (UsingDirectiveSyntax) Node;
                return u.Alias == null ? "" : u.Alias.Name.Identifier.Text;
            }
            set { throw new NotImplementedException(); }
        }
    }

    public class CodeModelAttribute : CodeModelElement, CodeAttribute2
    {
        internal CodeModelAttribute(CodeModelFileCodeModel fcm, object parent, string[] keys, int[] ordinals) : base(fcm, parent, keys, ordinals) { }

        // the attribute class's full name, e.g. System.SerializableAttribute (the name as written when unresolved)
        public override string FullName
        {
            get
            {
                ITypeSymbol type = fcm.Model.GetTypeInfo(Node).Type;
                if (type == null || type.TypeKind == Microsoft.CodeAnalysis.TypeKind.Error)
                {
                    return Name;
                }
                return type.ToDisplayString(CodeModelTypeRef.FullFormat);
            }
        }

        // the arguments as written, without the parentheses
        public string Value
        {
            get
            {
                AttributeSyntax a = (AttributeSyntax) Node;
                return a.ArgumentList == null ? "" : a.ArgumentList.Arguments.ToString();
            }
            set { throw new NotImplementedException(); }
        }

        // "assembly" for [assembly: ...]
        public string Target
        {
            get
            {
                AttributeListSyntax list = (AttributeListSyntax) Node.Parent;
                return list.Target == null ? "" : list.Target.Identifier.Text;
            }
            set { throw new NotImplementedException(); }
        }

        public CodeElements Arguments { get { throw new NotImplementedException(); } }
        /// <summary>
        /// Throws here. In Visual Studio, Delete removes the attribute from the source.
        /// </summary>
        public void Delete() { throw new NotImplementedException(); }
        public CodeAttributeArgument AddArgument(string Value, object Name, object Position) { throw new NotImplementedException(); }
    }

    public class CodeModelNamespace : CodeModelElement, CodeNamespace
    {
        internal CodeModelNamespace(CodeModelFileCodeModel fcm, object parent, string[] keys, int[] ordinals) : base(fcm, parent, keys, ordinals) { }

        public CodeElements Members { get { return Elements(ElementFilter.Members); } }

        /// <summary>
        /// These Add methods and Remove throw here. In Visual Studio they insert the new namespace
        /// or type into the file's text, or remove the element from it.
        /// </summary>
        public CodeNamespace AddNamespace(string Name, object Position) { throw new NotImplementedException(); }
        public CodeClass AddClass(string Name, object Position, object Bases, object ImplementedInterfaces, vsCMAccess Access) { throw new NotImplementedException(); }
        public CodeInterface AddInterface(string Name, object Position, object Bases, vsCMAccess Access) { throw new NotImplementedException(); }
        public CodeStruct AddStruct(string Name, object Position, object Bases, object ImplementedInterfaces, vsCMAccess Access) { throw new NotImplementedException(); }
        public CodeEnum AddEnum(string Name, object Position, object Bases, vsCMAccess Access) { throw new NotImplementedException(); }
        public CodeDelegate AddDelegate(string Name, object Type, object Position, vsCMAccess Access) { throw new NotImplementedException(); }
        public void Remove(object Element) { throw new NotImplementedException(); }
    }

    // classes, structs, interfaces, enums and delegates
    public abstract class CodeModelType : CodeModelElement, CodeType
    {
        internal CodeModelType(CodeModelFileCodeModel fcm, object parent, string[] keys, int[] ordinals) : base(fcm, parent, keys, ordinals) { }

        internal INamedTypeSymbol TypeSymbol { get { return (INamedTypeSymbol) Symbol; } }

        public override bool IsCodeType { get { return true; } }

        // the namespace declaration it is in; null at the top level
        public CodeNamespace Namespace
        {
            get
            {
                BaseNamespaceDeclarationSyntax ns = Node.Parent.FirstAncestorOrSelf<BaseNamespaceDeclarationSyntax>();
                return ns == null ? null : (CodeNamespace) fcm.ElementFor(ns);
            }
        }

        public CodeElements Members { get { return Elements(ElementFilter.Members); } }

        // a class's (struct's) base class, an interface's base interfaces, an enum's underlying type
        public CodeElements Bases
        {
            get
            {
                INamedTypeSymbol type = TypeSymbol;
                List<CodeElement> list = new List<CodeElement>();
                if (type.TypeKind == Microsoft.CodeAnalysis.TypeKind.Interface)
                {
                    foreach (INamedTypeSymbol i in type.Interfaces)
                    {
                        list.Add((CodeElement) fcm.CodeTypeFor(i));
                    }
                }
                else if (type.TypeKind == Microsoft.CodeAnalysis.TypeKind.Enum)
                {
                    list.Add((CodeElement) fcm.CodeTypeFor(type.EnumUnderlyingType));
                }
                else if (type.BaseType != null)
                {
                    list.Add((CodeElement) fcm.CodeTypeFor(type.BaseType));
                }
                return new CodeModelElements(this, list);
            }
        }

        public CodeElements ImplementedInterfaces
        {
            get
            {
                List<CodeElement> list = new List<CodeElement>();
                foreach (INamedTypeSymbol i in TypeSymbol.Interfaces)
                {
                    list.Add((CodeElement) fcm.CodeTypeFor(i));
                }
                return new CodeModelElements(this, list);
            }
        }

        public bool IsAbstract { get { return CodeModelSyntax.Has(Node, SyntaxKind.AbstractKeyword); } set { throw new NotImplementedException(); } }
        public vsCMClassKind ClassKind
        {
            get { return CodeModelSyntax.Has(Node, SyntaxKind.PartialKeyword) ? vsCMClassKind.vsCMClassKindPartialClass : vsCMClassKind.vsCMClassKindMainClass; }
            set { throw new NotImplementedException(); }
        }
        public vsCMDataTypeKind DataTypeKind
        {
            get { return CodeModelSyntax.Has(Node, SyntaxKind.PartialKeyword) ? vsCMDataTypeKind.vsCMDataTypeKindPartial : vsCMDataTypeKind.vsCMDataTypeKindMain; }
            set { throw new NotImplementedException(); }
        }

        // the declarations of a partial type in the project's files (this one among them)
        public CodeElements Parts
        {
            get
            {
                List<CodeElement> list = new List<CodeElement>();
                foreach (SyntaxReference reference in TypeSymbol.DeclaringSyntaxReferences)
                {
                    CodeElement part = fcm.ElementForDeclaration(reference.GetSyntax());
                    if (part != null)
                    {
                        list.Add(part);
                    }
                }
                return new CodeModelElements(this, list);
            }
        }
        public CodeElements PartialClasses { get { return Parts; } }

        // a delegate's return type
        public CodeTypeRef Type { get { return TypeRef(TypeSymbol.DelegateInvokeMethod.ReturnType); } set { throw new NotImplementedException(); } }

        public CodeElements DerivedTypes { get { throw new NotImplementedException(); } }
        public bool get_IsDerivedFrom(string FullName) { throw new NotImplementedException(); }
        public vsCMInheritanceKind InheritanceKind { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public CodeClass BaseClass { get { throw new NotImplementedException(); } }
        public CodeElement AddBase(object Base, object Position) { throw new NotImplementedException(); }
        public void RemoveBase(object Element) { throw new NotImplementedException(); }
        public void RemoveMember(object Element) { throw new NotImplementedException(); }
        public CodeInterface AddImplementedInterface(object Base, object Position) { throw new NotImplementedException(); }
        public void RemoveInterface(object Element) { throw new NotImplementedException(); }
        /// <summary>
        /// Throws here. In Visual Studio, AddFunction inserts a new member of the given kind into
        /// the type's source and returns it. The other Add and Remove methods of this type likewise
        /// edit the text there.
        /// </summary>
        public CodeFunction AddFunction(string Name, vsCMFunction Kind, object Type, object Position, vsCMAccess Access, object Location) { throw new NotImplementedException(); }
        public CodeFunction AddFunction(string Name, vsCMFunction Kind, object Type, object Position, vsCMAccess Access) { throw new NotImplementedException(); }
        public CodeVariable AddVariable(string Name, object Type, object Position, vsCMAccess Access, object Location) { throw new NotImplementedException(); }
        public CodeProperty AddProperty(string GetterName, string PutterName, object Type, object Position, vsCMAccess Access, object Location) { throw new NotImplementedException(); }
        public CodeClass AddClass(string Name, object Position, object Bases, object ImplementedInterfaces, vsCMAccess Access) { throw new NotImplementedException(); }
        public CodeStruct AddStruct(string Name, object Position, object Bases, object ImplementedInterfaces, vsCMAccess Access) { throw new NotImplementedException(); }
        public CodeEnum AddEnum(string Name, object Position, object Bases, vsCMAccess Access) { throw new NotImplementedException(); }
        public CodeDelegate AddDelegate(string Name, object Type, object Position, vsCMAccess Access) { throw new NotImplementedException(); }
        public CodeEvent AddEvent(string Name, string FullDelegateName, bool CreatePropertyStyleEvent, object Location, vsCMAccess Access) { throw new NotImplementedException(); }
        public CodeVariable AddMember(string Name, object Value, object Position) { throw new NotImplementedException(); }
    }

    public class CodeModelClass : CodeModelType, CodeClass2
    {
        internal CodeModelClass(CodeModelFileCodeModel fcm, object parent, string[] keys, int[] ordinals) : base(fcm, parent, keys, ordinals) { }
    }

    public class CodeModelStruct : CodeModelType, CodeStruct2
    {
        internal CodeModelStruct(CodeModelFileCodeModel fcm, object parent, string[] keys, int[] ordinals) : base(fcm, parent, keys, ordinals) { }
    }

    public class CodeModelInterface : CodeModelType, CodeInterface2
    {
        internal CodeModelInterface(CodeModelFileCodeModel fcm, object parent, string[] keys, int[] ordinals) : base(fcm, parent, keys, ordinals) { }
    }

    public class CodeModelEnum : CodeModelType, CodeEnum
    {
        internal CodeModelEnum(CodeModelFileCodeModel fcm, object parent, string[] keys, int[] ordinals) : base(fcm, parent, keys, ordinals) { }
    }

    public class CodeModelDelegate : CodeModelType, CodeDelegate2
    {
        internal CodeModelDelegate(CodeModelFileCodeModel fcm, object parent, string[] keys, int[] ordinals) : base(fcm, parent, keys, ordinals) { }
    }

    // methods, constructors, destructors, operators, and the accessors of properties and events
    public class CodeModelFunction : CodeModelElement, CodeFunction2
    {
        internal CodeModelFunction(CodeModelFileCodeModel fcm, object parent, string[] keys, int[] ordinals) : base(fcm, parent, keys, ordinals) { }

        public vsCMFunction FunctionKind
        {
            get
            {
                switch (Node.Kind())
                {
                    case SyntaxKind.ConstructorDeclaration: return vsCMFunction.vsCMFunctionConstructor;
                    case SyntaxKind.DestructorDeclaration: return vsCMFunction.vsCMFunctionDestructor;
                    case SyntaxKind.OperatorDeclaration:
                    case SyntaxKind.ConversionOperatorDeclaration: return vsCMFunction.vsCMFunctionOperator;
                    case SyntaxKind.GetAccessorDeclaration:
                    case SyntaxKind.ArrowExpressionClause: return vsCMFunction.vsCMFunctionPropertyGet;
                    case SyntaxKind.SetAccessorDeclaration:
                    case SyntaxKind.InitAccessorDeclaration: return vsCMFunction.vsCMFunctionPropertySet;
                    case SyntaxKind.AddAccessorDeclaration: return (vsCMFunction) vsCMFunction2.vsCMFunctionAddHandler;
                    case SyntaxKind.RemoveAccessorDeclaration: return (vsCMFunction) vsCMFunction2.vsCMFunctionRemoveHandler;
                }
                return vsCMFunction.vsCMFunctionFunction;
            }
        }

        // the return type (void for constructors and setters)
        public CodeTypeRef Type { get { return TypeRef(((IMethodSymbol) Symbol).ReturnType); } set { throw new NotImplementedException(); } }

        // abstract, or an interface member without a body
        public bool MustImplement
        {
            get
            {
                SyntaxNode n = Node;
                if (CodeModelSyntax.Has(n, SyntaxKind.AbstractKeyword))
                {
                    return true;
                }
                BaseMethodDeclarationSyntax method = n as BaseMethodDeclarationSyntax;
                return method != null && CodeModelSyntax.InInterface(n) && method.Body == null && method.ExpressionBody == null;
            }
            set { throw new NotImplementedException(); }
        }

        public bool IsOverloaded { get { throw new NotImplementedException(); } }
        public CodeElements Overloads { get { throw new NotImplementedException(); } }
        public bool CanOverride { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    }

    // properties, and indexers (named "this")
    public class CodeModelProperty : CodeModelElement, CodeProperty2
    {
        internal CodeModelProperty(CodeModelFileCodeModel fcm, object parent, string[] keys, int[] ordinals) : base(fcm, parent, keys, ordinals) { }

        CodeClass CodeProperty.Parent { get { return parent as CodeClass; } }
        CodeClass CodeProperty2.Parent { get { return parent as CodeClass; } }
        public CodeElement Parent2 { get { return parent as CodeElement; } }

        public CodeTypeRef Type { get { return TypeRef(((IPropertySymbol) Symbol).Type); } set { throw new NotImplementedException(); } }

        // an expression body is the getter
        public CodeFunction Getter
        {
            get { return Accessor(SyntaxKind.GetAccessorDeclaration, SyntaxKind.ArrowExpressionClause); }
            set { throw new NotImplementedException(); }
        }

        public CodeFunction Setter
        {
            get { return Accessor(SyntaxKind.SetAccessorDeclaration, SyntaxKind.InitAccessorDeclaration); }
            set { throw new NotImplementedException(); }
        }

        private CodeFunction Accessor(SyntaxKind kind, SyntaxKind other)
        {
            foreach (CodeElement element in Elements(ElementFilter.All))
            {
                CodeModelFunction function = element as CodeModelFunction;
                if (function != null && (function.Node.IsKind(kind) || function.Node.IsKind(other)))
                {
                    return function;
                }
            }
            return null;
        }

        public bool IsDefault { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public vsCMPropertyKind ReadWrite { get { throw new NotImplementedException(); } }
    }

    // fields (each variable of a declaration, which shares the declaration's points and comments) and enum members
    public class CodeModelVariable : CodeModelElement, CodeVariable2
    {
        internal CodeModelVariable(CodeModelFileCodeModel fcm, object parent, string[] keys, int[] ordinals) : base(fcm, parent, keys, ordinals) { }

        public CodeTypeRef Type { get { return TypeRef(((IFieldSymbol) Symbol).Type); } set { throw new NotImplementedException(); } }

        // the initializer (an enum member's value) as written; null when there is none
        public object InitExpression
        {
            get
            {
                SyntaxNode n = Node;
                EqualsValueClauseSyntax value = n is VariableDeclaratorSyntax ? ((VariableDeclaratorSyntax) n).Initializer : ((EnumMemberDeclarationSyntax) n).EqualsValue;
                return value == null ? null : value.Value.ToString();
            }
            set { throw new NotImplementedException(); }
        }

        public bool IsConstant
        {
            get { return Node is EnumMemberDeclarationSyntax || CodeModelSyntax.Has(Node, SyntaxKind.ConstKeyword); }
            set { throw new NotImplementedException(); }
        }

        public vsCMConstKind ConstKind { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    }

    // events: declared with accessors, or each variable of an event field
    public class CodeModelEvent : CodeModelElement, CodeEvent
    {
        internal CodeModelEvent(CodeModelFileCodeModel fcm, object parent, string[] keys, int[] ordinals) : base(fcm, parent, keys, ordinals) { }

        public CodeTypeRef Type { get { return TypeRef(((IEventSymbol) Symbol).Type); } set { throw new NotImplementedException(); } }
        public CodeFunction Adder { get { return Accessor(SyntaxKind.AddAccessorDeclaration); } set { throw new NotImplementedException(); } }
        public CodeFunction Remover { get { return Accessor(SyntaxKind.RemoveAccessorDeclaration); } set { throw new NotImplementedException(); } }
        public bool IsPropertyStyleEvent { get { return Node is EventDeclarationSyntax; } }

        private CodeFunction Accessor(SyntaxKind kind)
        {
            foreach (CodeElement element in Elements(ElementFilter.All))
            {
                CodeModelFunction function = element as CodeModelFunction;
                if (function != null && function.Node.IsKind(kind))
                {
                    return function;
                }
            }
            return null;
        }

        public CodeFunction Thrower { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    }

    public class CodeModelParameter : CodeModelElement, CodeParameter2
    {
        internal CodeModelParameter(CodeModelFileCodeModel fcm, object parent, string[] keys, int[] ordinals) : base(fcm, parent, keys, ordinals) { }

        CodeElement CodeParameter.Parent { get { return parent as CodeElement; } }
        CodeElement CodeParameter2.Parent { get { return parent as CodeElement; } }

        public CodeTypeRef Type { get { return TypeRef(((IParameterSymbol) Symbol).Type); } set { throw new NotImplementedException(); } }

        // the text of its <param> entry in the doc comment of its method, indexer or delegate; setting rewrites it
        public override string DocComment
        {
            get { return fcm.GetParamDoc(Member, Name); }
            set { fcm.SetParamDoc(Member, Name, value); }
        }

        private SyntaxNode Member { get { return Node.Parent.Parent; } }

        public vsCMParameterKind ParameterKind { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public string DefaultValue { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
    }
}
