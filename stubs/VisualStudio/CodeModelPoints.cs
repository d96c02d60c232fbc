// Stand-in for Visual Studio's C# code model: text points and edit points, element collections, type references and
// the types from outside the project. Only the members the library calls do work; every other member throws
// NotImplementedException.
using System;
using System.Collections;
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
using Microsoft.CodeAnalysis;

namespace VisualStudio
{
    // a point in the text that the element was read from; lines, columns and offsets are 1-based, a line break
    // counting as one character
    public class CodeModelPoint : Served, EditPoint
    {
        private readonly CodeModelFileCodeModel fcm;
        private readonly CodeModelText text;
        private int pos;

        internal CodeModelPoint(CodeModelFileCodeModel fcm, CodeModelText text, int pos)
        {
            this.fcm = fcm;
            this.text = text;
            this.pos = pos;
        }

        public int Line { get { return text.LineOf(pos) + 1; } }
        public int LineCharOffset { get { return pos - text.LineStart(text.LineOf(pos)) + 1; } }
        public int AbsoluteCharOffset { get { return text.AbsoluteOffset(pos); } }

        public EditPoint CreateEditPoint()
        {
            return new CodeModelPoint(fcm, text, pos);
        }

        // the text up to another point (either side), or of count characters from here (backwards when negative)
        public string GetText(object PointOrCount)
        {
            int other;
            TextPoint point = PointOrCount as TextPoint;
            if (point != null)
            {
                other = text.LineStart(point.Line - 1) + point.LineCharOffset - 1;
            }
            else
            {
                other = text.Move(pos, Convert.ToInt32(PointOrCount));
            }
            int from = Math.Min(pos, other);
            return text.Text.Substring(from, Math.Max(pos, other) - from);
        }

        public void CharRight(int Count)
        {
            pos = text.Move(pos, Count);
        }

        public void StartOfDocument()
        {
            pos = 0;
        }

        /// <summary>
        /// From here down every member throws NotImplementedException, whereas a Visual Studio edit
        /// point carries out these queries, moves, edits and searches on the open document.
        /// </summary>
        public DTE DTE { get { throw new NotImplementedException(); } }
        public TextDocument Parent { get { throw new NotImplementedException(); } }
        public int DisplayColumn { get { throw new NotImplementedException(); } }
        public bool AtEndOfDocument { get { throw new NotImplementedException(); } }
        public bool AtStartOfDocument { get { throw new NotImplementedException(); } }
        public bool AtEndOfLine { get { throw new NotImplementedException(); } }
        public bool AtStartOfLine { get { throw new NotImplementedException(); } }
        public int LineLength { get { throw new NotImplementedException(); } }
        public CodeElement get_CodeElement(vsCMElement Scope) { throw new NotImplementedException(); }
        public bool EqualTo(TextPoint Point) { throw new NotImplementedException(); }
        public bool LessThan(TextPoint Point) { throw new NotImplementedException(); }
        public bool GreaterThan(TextPoint Point) { throw new NotImplementedException(); }
        public bool TryToShow(vsPaneShowHow How, object PointOrCount) { throw new NotImplementedException(); }
        public void CharLeft(int Count) { throw new NotImplementedException(); }
        public void EndOfLine() { throw new NotImplementedException(); }
        public void StartOfLine() { throw new NotImplementedException(); }
        public void EndOfDocument() { throw new NotImplementedException(); }
        public void WordLeft(int Count) { throw new NotImplementedException(); }
        public void WordRight(int Count) { throw new NotImplementedException(); }
        public void LineUp(int Count) { throw new NotImplementedException(); }
        public void LineDown(int Count) { throw new NotImplementedException(); }
        public void MoveToPoint(TextPoint Point) { throw new NotImplementedException(); }
        public void MoveToLineAndOffset(int Line, int Offset) { throw new NotImplementedException(); }
        public void MoveToAbsoluteOffset(int Offset) { throw new NotImplementedException(); }
        public void SetBookmark() { throw new NotImplementedException(); }
        public void ClearBookmark() { throw new NotImplementedException(); }
        public bool NextBookmark() { throw new NotImplementedException(); }
        public bool PreviousBookmark() { throw new NotImplementedException(); }
        public void PadToColumn(int Column) { throw new NotImplementedException(); }
        public void Insert(string Text) { throw new NotImplementedException(); }
        public void InsertFromFile(string File) { throw new NotImplementedException(); }
        public string GetLines(int Start, int ExclusiveEnd) { throw new NotImplementedException(); }
        public void Copy(object PointOrCount, bool Append) { throw new NotImplementedException(); }
        public void Cut(object PointOrCount, bool Append) { throw new NotImplementedException(); }
        public void Delete(object PointOrCount) { throw new NotImplementedException(); }
        public void Paste() { throw new NotImplementedException(); }
        public bool ReadOnly(object PointOrCount) { throw new NotImplementedException(); }
        public bool FindPattern(string Pattern, int vsFindOptionsValue, ref EditPoint EndPoint, ref TextRanges Tags) { throw new NotImplementedException(); }
        public bool ReplacePattern(TextPoint Point, string Pattern, string Replace, int vsFindOptionsValue, ref TextRanges Tags) { throw new NotImplementedException(); }
        public void Indent(TextPoint Point, int Count) { throw new NotImplementedException(); }
        public void Unindent(TextPoint Point, int Count) { throw new NotImplementedException(); }
        public void SmartFormat(TextPoint Point) { throw new NotImplementedException(); }
        public void OutlineSection(object PointOrCount) { throw new NotImplementedException(); }
        public void ReplaceText(object PointOrCount, string Text, int Flags) { throw new NotImplementedException(); }
        public void ChangeCase(object PointOrCount, vsCaseOptions How) { throw new NotImplementedException(); }
        public void DeleteWhitespace(vsWhitespaceOptions Direction) { throw new NotImplementedException(); }
    }

    // a snapshot of elements; Item takes a 1-based index or a name
    public class CodeModelElements : Served, CodeElements
    {
        private readonly object parent;
        private readonly List<CodeElement> items;

        internal CodeModelElements(object parent, List<CodeElement> items)
        {
            this.parent = parent;
            this.items = items;
        }

        public object Parent { get { return parent; } }
        public int Count { get { return items.Count; } }

        public IEnumerator GetEnumerator()
        {
            return new CodeModelEnumerator(items);
        }

        public CodeElement Item(object index)
        {
            if (index is string)
            {
                foreach (CodeElement element in items)
                {
                    if (element.Name == (string) index)
                    {
                        return element;
                    }
                }
                throw new ArgumentException("No element " + index);
            }
            return items[Convert.ToInt32(index) - 1];
        }

        /// <summary>
        /// Both throw NotImplementedException, whereas Visual Studio's element collections return
        /// the environment object and make unique names.
        /// </summary>
        public DTE DTE { get { throw new NotImplementedException(); } }
        public void Reserved1(object Element) { throw new NotImplementedException(); }
        public bool CreateUniqueID(string Prefix, ref string NewName) { throw new NotImplementedException(); }
    }

    // the library's tagger casts the enumerator to IDisposable, as VS's enumerators are
    public class CodeModelEnumerator : Served, IEnumerator, IDisposable
    {
        private readonly List<CodeElement> items;
        private int index = -1;

        internal CodeModelEnumerator(List<CodeElement> items)
        {
            this.items = items;
        }

        public object Current { get { return items[index]; } }

        public bool MoveNext()
        {
            return ++index < items.Count;
        }

        public void Reset()
        {
            index = -1;
        }

        public void Dispose()
        {
        }
    }

    // a type as the code model reports it: AsString in C#'s form (int, N.C), AsFullName in .NET's (System.Int32)
    public class CodeModelTypeRef : Served, CodeTypeRef2
    {
        internal static readonly SymbolDisplayFormat FullFormat = new SymbolDisplayFormat(
            SymbolDisplayGlobalNamespaceStyle.Omitted, SymbolDisplayTypeQualificationStyle.NameAndContainingTypesAndNamespaces,
            SymbolDisplayGenericsOptions.IncludeTypeParameters);
        private static readonly SymbolDisplayFormat KeywordFormat = FullFormat.WithMiscellaneousOptions(
            SymbolDisplayMiscellaneousOptions.UseSpecialTypes);

        private readonly CodeModelFileCodeModel fcm;
        private readonly object parent;
        private readonly ITypeSymbol type;

        internal CodeModelTypeRef(CodeModelFileCodeModel fcm, object parent, ITypeSymbol type)
        {
            this.fcm = fcm;
            this.parent = parent;
            this.type = type;
        }

        public object Parent { get { return parent; } }
        public string AsString { get { return type.ToDisplayString(KeywordFormat); } }
        public string AsFullName { get { return type.ToDisplayString(FullFormat); } }
        public bool IsGeneric { get { return type is INamedTypeSymbol && ((INamedTypeSymbol) type).IsGenericType; } }

        public vsCMTypeRef TypeKind
        {
            get
            {
                if (type is IArrayTypeSymbol)
                {
                    return vsCMTypeRef.vsCMTypeRefArray;
                }
                if (type is IPointerTypeSymbol)
                {
                    return vsCMTypeRef.vsCMTypeRefPointer;
                }
                switch (type.SpecialType)
                {
                    case SpecialType.System_Void: return vsCMTypeRef.vsCMTypeRefVoid;
                    case SpecialType.System_String: return vsCMTypeRef.vsCMTypeRefString;
                    case SpecialType.System_Object: return vsCMTypeRef.vsCMTypeRefObject;
                    case SpecialType.System_Byte: return vsCMTypeRef.vsCMTypeRefByte;
                    case SpecialType.System_Char: return vsCMTypeRef.vsCMTypeRefChar;
                    case SpecialType.System_Int16: return vsCMTypeRef.vsCMTypeRefShort;
                    case SpecialType.System_Int32: return vsCMTypeRef.vsCMTypeRefInt;
                    case SpecialType.System_Int64: return vsCMTypeRef.vsCMTypeRefLong;
                    case SpecialType.System_Single: return vsCMTypeRef.vsCMTypeRefFloat;
                    case SpecialType.System_Double: return vsCMTypeRef.vsCMTypeRefDouble;
                    case SpecialType.System_Decimal: return vsCMTypeRef.vsCMTypeRefDecimal;
                    case SpecialType.System_Boolean: return vsCMTypeRef.vsCMTypeRefBool;
                    case SpecialType.System_SByte: return (vsCMTypeRef) vsCMTypeRef2.vsCMTypeRefSByte;
                    case SpecialType.System_UInt16: return (vsCMTypeRef) vsCMTypeRef2.vsCMTypeRefUnsignedShort;
                    case SpecialType.System_UInt32: return (vsCMTypeRef) vsCMTypeRef2.vsCMTypeRefUnsignedInt;
                    case SpecialType.System_UInt64: return (vsCMTypeRef) vsCMTypeRef2.vsCMTypeRefUnsignedLong;
                }
                return type.TypeKind == Microsoft.CodeAnalysis.TypeKind.TypeParameter ? vsCMTypeRef.vsCMTypeRefOther : vsCMTypeRef.vsCMTypeRefCodeType;
            }
        }

        public CodeTypeRef ElementType
        {
            get
            {
                if (type is IArrayTypeSymbol)
                {
                    return new CodeModelTypeRef(fcm, this, ((IArrayTypeSymbol) type).ElementType);
                }
                if (type is IPointerTypeSymbol)
                {
                    return new CodeModelTypeRef(fcm, this, ((IPointerTypeSymbol) type).PointedAtType);
                }
                return null;
            }
            set { throw new NotImplementedException(); }
        }

        public int Rank
        {
            get { return type is IArrayTypeSymbol ? ((IArrayTypeSymbol) type).Rank : 0; }
            set { throw new NotImplementedException(); }
        }

        // the project's element declaring the type, or a type from outside the project
        public CodeType CodeType { get { return fcm.CodeTypeFor(type); } set { throw new NotImplementedException(); } }

        public DTE DTE { get { throw new NotImplementedException(); } }
        public CodeTypeRef CreateArrayType(int Rank) { throw new NotImplementedException(); }
    }

    // a type from outside the project (a referenced assembly's, or one not found): Kind, Name and FullName only
    public class CodeModelExternalType : Served, CodeType, CodeElement
    {
        private readonly INamedTypeSymbol type;

        internal CodeModelExternalType(INamedTypeSymbol type)
        {
            this.type = type;
        }

        public string Name { get { return type.Name; } set { throw new NotImplementedException(); } }
        public string FullName { get { return type.ToDisplayString(CodeModelTypeRef.FullFormat); } }
        public bool IsCodeType { get { return true; } }
        public vsCMInfoLocation InfoLocation { get { return vsCMInfoLocation.vsCMInfoLocationExternal; } }

        public vsCMElement Kind
        {
            get
            {
                switch (type.TypeKind)
                {
                    case Microsoft.CodeAnalysis.TypeKind.Interface: return vsCMElement.vsCMElementInterface;
                    case Microsoft.CodeAnalysis.TypeKind.Struct: return vsCMElement.vsCMElementStruct;
                    case Microsoft.CodeAnalysis.TypeKind.Enum: return vsCMElement.vsCMElementEnum;
                    case Microsoft.CodeAnalysis.TypeKind.Delegate: return vsCMElement.vsCMElementDelegate;
                }
                return vsCMElement.vsCMElementClass;
            }
        }

        /// <summary>
        /// From here down every member throws NotImplementedException, whereas Visual Studio's code
        /// model returns values for these on types from referenced assemblies as well.
        /// </summary>
        public DTE DTE { get { throw new NotImplementedException(); } }
        public CodeElements Collection { get { throw new NotImplementedException(); } }
        public ProjectItem ProjectItem { get { throw new NotImplementedException(); } }
        public CodeElements Children { get { throw new NotImplementedException(); } }
        public string Language { get { throw new NotImplementedException(); } }
        public TextPoint StartPoint { get { throw new NotImplementedException(); } }
        public TextPoint EndPoint { get { throw new NotImplementedException(); } }
        public object ExtenderNames { get { throw new NotImplementedException(); } }
        public object get_Extender(string ExtenderName) { throw new NotImplementedException(); }
        public string ExtenderCATID { get { throw new NotImplementedException(); } }
        public TextPoint GetStartPoint(vsCMPart Part) { throw new NotImplementedException(); }
        public TextPoint GetEndPoint(vsCMPart Part) { throw new NotImplementedException(); }
        public object Parent { get { throw new NotImplementedException(); } }
        public CodeNamespace Namespace { get { throw new NotImplementedException(); } }
        public CodeElements Bases { get { throw new NotImplementedException(); } }
        public CodeElements Members { get { throw new NotImplementedException(); } }
        public vsCMAccess Access { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public CodeElements Attributes { get { throw new NotImplementedException(); } }
        public string DocComment { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public string Comment { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        public bool get_IsDerivedFrom(string FullName) { throw new NotImplementedException(); }
        public CodeElements DerivedTypes { get { throw new NotImplementedException(); } }
        public CodeElement AddBase(object Base, object Position) { throw new NotImplementedException(); }
        public CodeAttribute AddAttribute(string Name, string Value, object Position) { throw new NotImplementedException(); }
        public void RemoveBase(object Element) { throw new NotImplementedException(); }
        public void RemoveMember(object Element) { throw new NotImplementedException(); }
    }
}
