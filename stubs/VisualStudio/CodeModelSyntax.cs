// Stand-in for Visual Studio's C# code model: which Roslyn syntax nodes are code elements, and what their kind, name,
// full name, access and parts are, as VS's C# code model answers them.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using EnvDTE;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CodeAnalysis.Text;

namespace VisualStudio
{
    internal enum ElementFilter
    {
        All,
        Members,
        Parameters,
        Attributes
    }

    internal static class CodeModelSyntax
    {
        // the nodes that are code elements right under a node, in text order
        internal static List<SyntaxNode> ElementNodes(SyntaxNode node)
        {
            List<SyntaxNode> list = new List<SyntaxNode>();
            if (node is CompilationUnitSyntax)
            {
                CompilationUnitSyntax unit = (CompilationUnitSyntax) node;
                list.AddRange(unit.Usings);
                AddAttributes(list, unit.AttributeLists);
                AddMembers(list, unit.Members);
            }
            else if (node is BaseNamespaceDeclarationSyntax)
            {
                BaseNamespaceDeclarationSyntax ns = (BaseNamespaceDeclarationSyntax) node;
                list.AddRange(ns.Usings);
                AddMembers(list, ns.Members);
            }
            else if (node is BaseTypeDeclarationSyntax)
            {
                AddAttributes(list, ((BaseTypeDeclarationSyntax) node).AttributeLists);
                if (node is TypeDeclarationSyntax)
                {
                    AddMembers(list, ((TypeDeclarationSyntax) node).Members);
                }
                else
                {
                    list.AddRange(((EnumDeclarationSyntax) node).Members);
                }
            }
            else if (node is DelegateDeclarationSyntax)
            {
                DelegateDeclarationSyntax d = (DelegateDeclarationSyntax) node;
                AddAttributes(list, d.AttributeLists);
                list.AddRange(d.ParameterList.Parameters);
            }
            else if (node is BaseMethodDeclarationSyntax)
            {
                BaseMethodDeclarationSyntax m = (BaseMethodDeclarationSyntax) node;
                AddAttributes(list, m.AttributeLists);
                list.AddRange(m.ParameterList.Parameters);
            }
            else if (node is BasePropertyDeclarationSyntax)
            {
                BasePropertyDeclarationSyntax p = (BasePropertyDeclarationSyntax) node;
                AddAttributes(list, p.AttributeLists);
                if (node is IndexerDeclarationSyntax)
                {
                    list.AddRange(((IndexerDeclarationSyntax) node).ParameterList.Parameters);
                }
                if (p.AccessorList != null)
                {
                    list.AddRange(p.AccessorList.Accessors);
                }
                else if (ExpressionBody(p) != null)
                {
                    list.Add(ExpressionBody(p));
                }
            }
            else if (node is AccessorDeclarationSyntax || node is ArrowExpressionClauseSyntax)
            {
                if (node is AccessorDeclarationSyntax)
                {
                    AddAttributes(list, ((AccessorDeclarationSyntax) node).AttributeLists);
                }
                IndexerDeclarationSyntax indexer = node.FirstAncestorOrSelf<IndexerDeclarationSyntax>();
                if (indexer != null)
                {
                    list.AddRange(indexer.ParameterList.Parameters);
                }
            }
            else if (node is VariableDeclaratorSyntax)
            {
                AddAttributes(list, ((BaseFieldDeclarationSyntax) node.Parent.Parent).AttributeLists);
            }
            else if (node is EnumMemberDeclarationSyntax)
            {
                AddAttributes(list, ((EnumMemberDeclarationSyntax) node).AttributeLists);
            }
            else if (node is ParameterSyntax)
            {
                AddAttributes(list, ((ParameterSyntax) node).AttributeLists);
            }
            return list;
        }

        private static void AddAttributes(List<SyntaxNode> list, SyntaxList<AttributeListSyntax> lists)
        {
            foreach (AttributeListSyntax attributeList in lists)
            {
                list.AddRange(attributeList.Attributes);
            }
        }

        private static void AddMembers(List<SyntaxNode> list, SyntaxList<MemberDeclarationSyntax> members)
        {
            foreach (MemberDeclarationSyntax member in members)
            {
                if (member is BaseFieldDeclarationSyntax)
                {
                    list.AddRange(((BaseFieldDeclarationSyntax) member).Declaration.Variables);
                }
                else if (member is BaseNamespaceDeclarationSyntax || member is BaseTypeDeclarationSyntax || member is DelegateDeclarationSyntax
                    || member is BaseMethodDeclarationSyntax || member is BasePropertyDeclarationSyntax)
                {
                    list.Add(member);
                }
            }
        }

        internal static ArrowExpressionClauseSyntax ExpressionBody(BasePropertyDeclarationSyntax p)
        {
            if (p is PropertyDeclarationSyntax)
            {
                return ((PropertyDeclarationSyntax) p).ExpressionBody;
            }
            if (p is IndexerDeclarationSyntax)
            {
                return ((IndexerDeclarationSyntax) p).ExpressionBody;
            }
            return null;
        }

        internal static bool Passes(SyntaxNode node, ElementFilter filter)
        {
            switch (filter)
            {
                case ElementFilter.Members:
                    return !(node is UsingDirectiveSyntax || node is AttributeSyntax || node is ParameterSyntax
                        || node is AccessorDeclarationSyntax || node is ArrowExpressionClauseSyntax);
                case ElementFilter.Parameters:
                    return node is ParameterSyntax;
                case ElementFilter.Attributes:
                    return node is AttributeSyntax;
            }
            return true;
        }

        // the node whose ElementNodes hold this one
        internal static SyntaxNode ElementParent(SyntaxNode node)
        {
            if (node is VariableDeclaratorSyntax)
            {
                return node.Parent.Parent.Parent;
            }
            if (node is AttributeSyntax || node is AccessorDeclarationSyntax || node is ParameterSyntax)
            {
                return node.Parent.Parent;
            }
            return node.Parent;
        }

        internal static string Key(SyntaxNode node)
        {
            return node.Kind() + ":" + Name(node);
        }

        internal static vsCMElement Kind(SyntaxNode node)
        {
            switch (node.Kind())
            {
                case SyntaxKind.UsingDirective: return vsCMElement.vsCMElementImportStmt;
                case SyntaxKind.Attribute: return vsCMElement.vsCMElementAttribute;
                case SyntaxKind.NamespaceDeclaration:
                case SyntaxKind.FileScopedNamespaceDeclaration: return vsCMElement.vsCMElementNamespace;
                case SyntaxKind.ClassDeclaration:
                case SyntaxKind.RecordDeclaration: return vsCMElement.vsCMElementClass;
                case SyntaxKind.StructDeclaration:
                case SyntaxKind.RecordStructDeclaration: return vsCMElement.vsCMElementStruct;
                case SyntaxKind.InterfaceDeclaration: return vsCMElement.vsCMElementInterface;
                case SyntaxKind.EnumDeclaration: return vsCMElement.vsCMElementEnum;
                case SyntaxKind.DelegateDeclaration: return vsCMElement.vsCMElementDelegate;
                case SyntaxKind.PropertyDeclaration:
                case SyntaxKind.IndexerDeclaration: return vsCMElement.vsCMElementProperty;
                case SyntaxKind.EventDeclaration: return vsCMElement.vsCMElementEvent;
                case SyntaxKind.EnumMemberDeclaration: return vsCMElement.vsCMElementVariable;
                case SyntaxKind.Parameter: return vsCMElement.vsCMElementParameter;
                case SyntaxKind.VariableDeclarator:
                    return node.Parent.Parent is EventFieldDeclarationSyntax ? vsCMElement.vsCMElementEvent : vsCMElement.vsCMElementVariable;
            }
            return vsCMElement.vsCMElementFunction;
        }

        // the name as VS's C# code model gives it: "this" for an indexer, "~C" for a destructor, "operator +"
        internal static string Name(SyntaxNode node)
        {
            switch (node.Kind())
            {
                case SyntaxKind.UsingDirective: return ((UsingDirectiveSyntax) node).Name.ToString();
                case SyntaxKind.Attribute: return ((AttributeSyntax) node).Name.ToString();
                case SyntaxKind.NamespaceDeclaration:
                case SyntaxKind.FileScopedNamespaceDeclaration: return ((BaseNamespaceDeclarationSyntax) node).Name.ToString();
                case SyntaxKind.DelegateDeclaration: return ((DelegateDeclarationSyntax) node).Identifier.Text;
                case SyntaxKind.MethodDeclaration: return ((MethodDeclarationSyntax) node).Identifier.Text;
                case SyntaxKind.ConstructorDeclaration: return ((ConstructorDeclarationSyntax) node).Identifier.Text;
                case SyntaxKind.DestructorDeclaration: return "~" + ((DestructorDeclarationSyntax) node).Identifier.Text;
                case SyntaxKind.OperatorDeclaration: return "operator " + ((OperatorDeclarationSyntax) node).OperatorToken.Text;
                case SyntaxKind.ConversionOperatorDeclaration:
                    ConversionOperatorDeclarationSyntax conversion = (ConversionOperatorDeclarationSyntax) node;
                    return conversion.ImplicitOrExplicitKeyword.Text + " operator " + conversion.Type;
                case SyntaxKind.PropertyDeclaration: return ((PropertyDeclarationSyntax) node).Identifier.Text;
                case SyntaxKind.IndexerDeclaration: return "this";
                case SyntaxKind.EventDeclaration: return ((EventDeclarationSyntax) node).Identifier.Text;
                case SyntaxKind.VariableDeclarator: return ((VariableDeclaratorSyntax) node).Identifier.Text;
                case SyntaxKind.EnumMemberDeclaration: return ((EnumMemberDeclarationSyntax) node).Identifier.Text;
                case SyntaxKind.Parameter: return ((ParameterSyntax) node).Identifier.Text;
                case SyntaxKind.ArrowExpressionClause: return Name(node.Parent);
            }
            if (node is BaseTypeDeclarationSyntax)
            {
                return ((BaseTypeDeclarationSyntax) node).Identifier.Text;
            }
            if (node is AccessorDeclarationSyntax)
            {
                return Name(node.Parent.Parent);
            }
            return node.Kind().ToString();
        }

        // the name with its type parameters as written, e.g. G<T>
        private static string NameWithTypeParameters(SyntaxNode node)
        {
            TypeParameterListSyntax typeParameters = null;
            if (node is TypeDeclarationSyntax)
            {
                typeParameters = ((TypeDeclarationSyntax) node).TypeParameterList;
            }
            else if (node is DelegateDeclarationSyntax)
            {
                typeParameters = ((DelegateDeclarationSyntax) node).TypeParameterList;
            }
            else if (node is MethodDeclarationSyntax)
            {
                typeParameters = ((MethodDeclarationSyntax) node).TypeParameterList;
            }
            string name = Name(node);
            if (typeParameters == null)
            {
                return name;
            }
            List<string> names = new List<string>();
            foreach (TypeParameterSyntax p in typeParameters.Parameters)
            {
                names.Add(p.Identifier.Text);
            }
            return name + "<" + string.Join(", ", names.ToArray()) + ">";
        }

        // namespace-qualified, nested types joined with '.'
        internal static string FullName(SyntaxNode node)
        {
            if (node is UsingDirectiveSyntax || node is ParameterSyntax || node is AttributeSyntax)
            {
                return Name(node);
            }
            if (node is AccessorDeclarationSyntax)
            {
                return FullName(node.Parent.Parent);
            }
            if (node is ArrowExpressionClauseSyntax)
            {
                return FullName(node.Parent);
            }
            List<string> parts = new List<string>();
            parts.Add(NameWithTypeParameters(node));
            for (SyntaxNode x = node.Parent; x != null; x = x.Parent)
            {
                if (x is BaseTypeDeclarationSyntax)
                {
                    parts.Insert(0, NameWithTypeParameters(x));
                }
                else if (x is BaseNamespaceDeclarationSyntax)
                {
                    parts.Insert(0, Name(x));
                }
            }
            return string.Join(".", parts.ToArray());
        }

        // the node that the element's points and comments cover: a field's variables share their declaration
        internal static SyntaxNode Anchor(SyntaxNode node)
        {
            return node is VariableDeclaratorSyntax ? node.Parent.Parent : node;
        }

        internal static SyntaxTokenList Modifiers(SyntaxNode node)
        {
            node = Anchor(node);
            if (node is MemberDeclarationSyntax)
            {
                return ((MemberDeclarationSyntax) node).Modifiers;
            }
            if (node is AccessorDeclarationSyntax)
            {
                return ((AccessorDeclarationSyntax) node).Modifiers;
            }
            if (node is ParameterSyntax)
            {
                return ((ParameterSyntax) node).Modifiers;
            }
            return default(SyntaxTokenList);
        }

        internal static bool Has(SyntaxNode node, SyntaxKind modifier)
        {
            return Modifiers(node).Any(modifier);
        }

        internal static bool InInterface(SyntaxNode node)
        {
            return Anchor(node).Parent is InterfaceDeclarationSyntax;
        }

        internal static vsCMAccess Access(SyntaxNode node)
        {
            if (node is AccessorDeclarationSyntax || node is ArrowExpressionClauseSyntax)
            {
                if (node is AccessorDeclarationSyntax && ((AccessorDeclarationSyntax) node).Modifiers.Count > 0)
                {
                    return AccessOf(node, vsCMAccess.vsCMAccessPrivate);
                }
                return Access(node is AccessorDeclarationSyntax ? node.Parent.Parent : node.Parent);
            }
            SyntaxNode anchor = Anchor(node);
            vsCMAccess defaultAccess = vsCMAccess.vsCMAccessPrivate;
            if (anchor is EnumMemberDeclarationSyntax || InInterface(node))
            {
                defaultAccess = vsCMAccess.vsCMAccessPublic;
            }
            else if (anchor.Parent is BaseNamespaceDeclarationSyntax || anchor.Parent is CompilationUnitSyntax)
            {
                defaultAccess = vsCMAccess.vsCMAccessProject;
            }
            return AccessOf(node, defaultAccess);
        }

        private static vsCMAccess AccessOf(SyntaxNode node, vsCMAccess defaultAccess)
        {
            bool isProtected = Has(node, SyntaxKind.ProtectedKeyword);
            if (Has(node, SyntaxKind.PublicKeyword))
            {
                return vsCMAccess.vsCMAccessPublic;
            }
            if (isProtected && Has(node, SyntaxKind.InternalKeyword))
            {
                return vsCMAccess.vsCMAccessProjectOrProtected;
            }
            if (isProtected && Has(node, SyntaxKind.PrivateKeyword))
            {
                return vsCMAccess.vsCMAccessAssemblyOrFamily;
            }
            if (isProtected)
            {
                return vsCMAccess.vsCMAccessProtected;
            }
            if (Has(node, SyntaxKind.InternalKeyword))
            {
                return vsCMAccess.vsCMAccessProject;
            }
            if (Has(node, SyntaxKind.PrivateKeyword))
            {
                return vsCMAccess.vsCMAccessPrivate;
            }
            return defaultAccess;
        }

        // start (or end) of a part of the element, as a position in the text
        internal static int PartPosition(SyntaxNode node, vsCMPart part, bool start)
        {
            SyntaxNode anchor = Anchor(node);
            switch (part)
            {
                case vsCMPart.vsCMPartHeader:
                case vsCMPart.vsCMPartHeaderWithAttributes:
                    // as VS's C# code model does
                    throw new NotImplementedException();
                case vsCMPart.vsCMPartWholeWithAttributes:
                    return start ? anchor.SpanStart : anchor.Span.End;
                case vsCMPart.vsCMPartWhole:
                    return start ? AfterAttributes(anchor) : anchor.Span.End;
                case vsCMPart.vsCMPartName:
                case vsCMPart.vsCMPartNavigate:
                    TextSpan name = NameSpan(node);
                    return start || part == vsCMPart.vsCMPartNavigate ? name.Start : name.End;
                case vsCMPart.vsCMPartBody:
                case vsCMPart.vsCMPartBodyWithDelimiter:
                    SyntaxToken open;
                    SyntaxToken close;
                    Braces(anchor, out open, out close);
                    if (open.IsMissing || close.IsMissing || open.RawKind == 0)
                    {
                        throw new COMException("The element has no body.");
                    }
                    if (part == vsCMPart.vsCMPartBody)
                    {
                        return start ? open.Span.End : close.SpanStart;
                    }
                    return start ? open.SpanStart : close.Span.End;
                case vsCMPart.vsCMPartAttributes:
                case vsCMPart.vsCMPartAttributesWithDelimiter:
                    SyntaxList<AttributeListSyntax> lists = AttributeLists(anchor);
                    if (lists.Count == 0)
                    {
                        throw new COMException("The element has no attributes.");
                    }
                    if (part == vsCMPart.vsCMPartAttributes)
                    {
                        return start ? lists[0].OpenBracketToken.Span.End : lists[lists.Count - 1].CloseBracketToken.SpanStart;
                    }
                    return start ? lists[0].SpanStart : lists[lists.Count - 1].Span.End;
            }
            throw new ArgumentException("vsCMPart " + part);
        }

        private static SyntaxList<AttributeListSyntax> AttributeLists(SyntaxNode anchor)
        {
            if (anchor is MemberDeclarationSyntax)
            {
                return ((MemberDeclarationSyntax) anchor).AttributeLists;
            }
            if (anchor is AccessorDeclarationSyntax)
            {
                return ((AccessorDeclarationSyntax) anchor).AttributeLists;
            }
            if (anchor is ParameterSyntax)
            {
                return ((ParameterSyntax) anchor).AttributeLists;
            }
            return default(SyntaxList<AttributeListSyntax>);
        }

        private static int AfterAttributes(SyntaxNode anchor)
        {
            SyntaxList<AttributeListSyntax> lists = AttributeLists(anchor);
            if (lists.Count == 0)
            {
                return anchor.SpanStart;
            }
            return lists[lists.Count - 1].GetLastToken().GetNextToken().SpanStart;
        }

        private static TextSpan NameSpan(SyntaxNode node)
        {
            switch (node.Kind())
            {
                case SyntaxKind.UsingDirective: return ((UsingDirectiveSyntax) node).Name.Span;
                case SyntaxKind.Attribute: return ((AttributeSyntax) node).Name.Span;
                case SyntaxKind.NamespaceDeclaration:
                case SyntaxKind.FileScopedNamespaceDeclaration: return ((BaseNamespaceDeclarationSyntax) node).Name.Span;
                case SyntaxKind.DelegateDeclaration: return ((DelegateDeclarationSyntax) node).Identifier.Span;
                case SyntaxKind.MethodDeclaration: return ((MethodDeclarationSyntax) node).Identifier.Span;
                case SyntaxKind.ConstructorDeclaration: return ((ConstructorDeclarationSyntax) node).Identifier.Span;
                case SyntaxKind.DestructorDeclaration:
                    DestructorDeclarationSyntax destructor = (DestructorDeclarationSyntax) node;
                    return TextSpan.FromBounds(destructor.TildeToken.SpanStart, destructor.Identifier.Span.End);
                case SyntaxKind.OperatorDeclaration:
                    OperatorDeclarationSyntax op = (OperatorDeclarationSyntax) node;
                    return TextSpan.FromBounds(op.OperatorKeyword.SpanStart, op.OperatorToken.Span.End);
                case SyntaxKind.ConversionOperatorDeclaration:
                    ConversionOperatorDeclarationSyntax conversion = (ConversionOperatorDeclarationSyntax) node;
                    return TextSpan.FromBounds(conversion.ImplicitOrExplicitKeyword.SpanStart, conversion.Type.Span.End);
                case SyntaxKind.PropertyDeclaration: return ((PropertyDeclarationSyntax) node).Identifier.Span;
                case SyntaxKind.IndexerDeclaration: return ((IndexerDeclarationSyntax) node).ThisKeyword.Span;
                case SyntaxKind.EventDeclaration: return ((EventDeclarationSyntax) node).Identifier.Span;
                case SyntaxKind.VariableDeclarator: return ((VariableDeclaratorSyntax) node).Identifier.Span;
                case SyntaxKind.EnumMemberDeclaration: return ((EnumMemberDeclarationSyntax) node).Identifier.Span;
                case SyntaxKind.Parameter: return ((ParameterSyntax) node).Identifier.Span;
            }
            if (node is BaseTypeDeclarationSyntax)
            {
                return ((BaseTypeDeclarationSyntax) node).Identifier.Span;
            }
            if (node is AccessorDeclarationSyntax)
            {
                return ((AccessorDeclarationSyntax) node).Keyword.Span;
            }
            return node.Span;
        }

        private static void Braces(SyntaxNode anchor, out SyntaxToken open, out SyntaxToken close)
        {
            open = default(SyntaxToken);
            close = default(SyntaxToken);
            BlockSyntax block = null;
            if (anchor is BaseTypeDeclarationSyntax)
            {
                open = ((BaseTypeDeclarationSyntax) anchor).OpenBraceToken;
                close = ((BaseTypeDeclarationSyntax) anchor).CloseBraceToken;
            }
            else if (anchor is NamespaceDeclarationSyntax)
            {
                open = ((NamespaceDeclarationSyntax) anchor).OpenBraceToken;
                close = ((NamespaceDeclarationSyntax) anchor).CloseBraceToken;
            }
            else if (anchor is BasePropertyDeclarationSyntax && ((BasePropertyDeclarationSyntax) anchor).AccessorList != null)
            {
                open = ((BasePropertyDeclarationSyntax) anchor).AccessorList.OpenBraceToken;
                close = ((BasePropertyDeclarationSyntax) anchor).AccessorList.CloseBraceToken;
            }
            else if (anchor is BaseMethodDeclarationSyntax)
            {
                block = ((BaseMethodDeclarationSyntax) anchor).Body;
            }
            else if (anchor is AccessorDeclarationSyntax)
            {
                block = ((AccessorDeclarationSyntax) anchor).Body;
            }
            if (block != null)
            {
                open = block.OpenBraceToken;
                close = block.CloseBraceToken;
            }
        }
    }
}
