using System;
using System.Collections;
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
internal partial class SourceFileTagger
{
	private CodeElement firstElement;
	private char[] PARAMETER_SEPARATOR;
	public SourceFileTagger()
	{
		char[] array = (( char[] ) (new char [ 1 ]));
		PARAMETER_SEPARATOR = array;
		array [ 0 ] = '|';
	}

	public bool tagSourceFile(string projectName, string sourceFileName, string tag, List<string> fullNames)
	{
		if (projectName == null || sourceFileName == null || tag == null || fullNames == null)
		{
			return false;
		}

		string fullyQualifiedName;
		List<List<string>> list2;
		int num;
		int num2;
		Hashtable hashtable;
		string[] array;
		List<string> list3;
		string name2;
		FileCodeModel fileCodeModel;
		int num3;
		List<string> list4;
		List<List<string>> list5;
		string text = Module1.normalizePathName(sourceFileName);
		fileCodeModel = Module1.locateSourceFile(projectName, text);
		if (fileCodeModel == null)
		{
			return false;
		}

		list5 = new List<List<string>>();
		list4 = new List<string>();
		hashtable = new Hashtable();
		IEnumerator<string> enumerator = fullNames.GetEnumerator();
		if (enumerator.MoveNext())
		{
			do
			{
				fullyQualifiedName = enumerator.Current;
				if (fullyQualifiedName != null)
				{
					num = fullyQualifiedName.IndexOf('(');
					if (num == -1)
					{
						hashtable.Add(fullyQualifiedName, list5);
					}
					else
					{
						name2 = fullyQualifiedName.Substring(0, num);
						if (fullyQualifiedName.EndsWith("()"))
						{
							list3 = list4;
						}
						else
						{
							num3 = ( int ) fullyQualifiedName.Length;
							array = fullyQualifiedName.Substring(num + 1, num3 - num - 2).Split(PARAMETER_SEPARATOR);
							list3 = new List<string>();
							num2 = 0;
							if (0 < array.Length)
							{
								do
								{
									list3.Add(array [ num2 ]);
									num2 = num2 + 1;
								} while (num2 < array.Length)
									;
							}
						}

						list2 = ( List<List<string>> ) hashtable [ name2 ];
						if (list2 == null)
						{
							list2 = new List<List<string>>();
							hashtable.Add(name2, list2);
						}

						list2.Add(list3);
					}
				}
			} while (enumerator.MoveNext())
				;
		}

		try
		{
			tagSourceFileCompilationUnit(fileCodeModel, tag, hashtable);
		}
		catch (Exception exception)
		{
			Console.WriteLine("Exception occurred in tagSourceFile(): \n" + exception);
		}

		return true;
	}

	protected void tagSourceFileCompilationUnit(FileCodeModel fileCodeModel, string tag, Hashtable fullNamesMap)
	{
		CodeElements codeElements = fileCodeModel.CodeElements;
		CodeElement codeElement;
		IEnumerator enumerator;
		IDisposable disposable;
		vsCMElement vsCMElement;
		bool flag = true;
		enumerator = codeElements.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				codeElement = (CodeElement) enumerator.Current;
				if (flag)
				{
					firstElement = codeElement;
					flag = false;
				}

				vsCMElement = codeElement.Kind;
				switch (vsCMElement)
				{
					case EnvDTE.vsCMElement.vsCMElementImportStmt:
					{
						break;
					}

					case EnvDTE.vsCMElement.vsCMElementAttribute:
					{
						break;
					}

					default:
					{
						tagNamespaceMemberDeclaration(codeElement, tag, fullNamesMap);
						break;
					}
				}
			}
		}
		finally
		{
			disposable = (IDisposable) enumerator as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}

		return;
	}

	protected void tagNamespaceMemberDeclaration(CodeElement codeElement, string tag, Hashtable fullNamesMap)
	{
		if (codeElement == null)
		{
			return;
		}

		switch (codeElement.Kind)
		{
			case vsCMElement.vsCMElementClass:
			case vsCMElement.vsCMElementInterface:
			case vsCMElement.vsCMElementStruct:
			{
				tagCompositeTypeDeclaration(codeElement, tag, fullNamesMap);
				return;
			}

			case vsCMElement.vsCMElementNamespace:
			{
				tagNamespaceDeclaration(( CodeNamespace ) codeElement, tag, fullNamesMap);
				return;
			}

			case vsCMElement.vsCMElementDelegate:
			{
				tagDelegateDeclaration(( CodeDelegate ) codeElement, tag, fullNamesMap);
				return;
			}

			case vsCMElement.vsCMElementEnum:
			{
				tagEnumDeclaration(( CodeEnum ) codeElement, tag, fullNamesMap);
				return;
			}
		}

		return;
	}

	protected void tagNamespaceDeclaration(CodeNamespace codeNamespace, string tag, Hashtable fullNamesMap)
	{
		string fullName;
		CodeElements children;
		CodeElement codeElement;
		IEnumerator enumerator;
		IDisposable disposable;
		fullName = codeNamespace.FullName;
		children = codeNamespace.Children;
		enumerator = children.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				codeElement = (CodeElement) enumerator.Current;
				if (codeElement.Kind == vsCMElement.vsCMElementImportStmt)
				{
					continue;
				}

				tagNamespaceMemberDeclaration(codeElement, tag, fullNamesMap);
			}
		}
		finally
		{
			disposable = (IDisposable) enumerator as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}

		return;
	}

	protected void tagEnumDeclaration(CodeEnum codeEnum, string tag, Hashtable fullNamesMap)
	{
		string fullName;
		IEnumerator enumerator;
		string comment;
		IDisposable disposable;
		string str;
		CodeElement codeElement;
		fullName = codeEnum.FullName;
		if (fullNamesMap.ContainsKey(fullName))
		{
			comment = codeEnum.Comment;
			if (comment == null)
			{
				codeEnum.Comment = tag;
			}
			else if (!comment.Contains(tag))
			{
				str = "\n";
				codeEnum.Comment = comment + str + tag + str;
			}
		}

		enumerator = codeEnum.Members.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				codeElement = (CodeElement) enumerator.Current;
				tagEnumLiteral(codeElement, tag, fullNamesMap);
			}
		}
		finally
		{
			disposable = (IDisposable) enumerator as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}

		return;
	}

	protected void tagDelegateDeclaration(CodeDelegate codeDelegate, string tag, Hashtable fullNamesMap)
	{
		string fullName;
		IEnumerator enumerator;
		string comment;
		IDisposable disposable;
		string str;
		CodeElements codeElements;
		CodeParameter codeParameter;
		fullName = codeDelegate.FullName;
		codeElements = codeDelegate.Parameters;
		bool flag = toBeTagged(codeElements, fullName, fullNamesMap);
		if (flag)
		{
			comment = codeDelegate.Comment;
			if (comment == null)
			{
				codeDelegate.Comment = tag;
			}
			else if (!comment.Contains(tag))
			{
				str = "\n";
				codeDelegate.Comment = comment + str + tag + str;
			}
		}

		string name;
		name = codeDelegate.Name;
		enumerator = codeElements.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				codeParameter = (CodeParameter) enumerator.Current;
				tagParameter(codeParameter, tag, fullNamesMap);
			}
		}
		finally
		{
			disposable = (IDisposable) enumerator as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}

		return;
	}

	protected void tagCompositeTypeDeclaration(CodeElement codeElement, string tag, Hashtable fullNamesMap)
	{
		string fullName;
		IEnumerator enumerator;
		string comment;
		IDisposable disposable;
		string str;
		CodeType codeType;
		CodeElement member;
		codeType = (CodeType) codeElement;
		fullName = codeType.FullName;
		if (fullNamesMap.ContainsKey(fullName))
		{
			comment = codeType.Comment;
			if (comment == null)
			{
				codeType.Comment = tag;
			}
			else if (!comment.Contains(tag))
			{
				str = "\n";
				codeType.Comment = comment + str + tag + str;
			}
		}

		enumerator = codeType.Members.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				member = (CodeElement) enumerator.Current;
				tagTypeMemberDeclaration(member, tag, fullNamesMap);
			}
		}
		finally
		{
			disposable = (IDisposable) enumerator as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}

		return;
	}

	protected void tagTypeMemberDeclaration(CodeElement codeElement, string tag, Hashtable fullNamesMap)
	{
		switch (codeElement.Kind)
		{
			case vsCMElement.vsCMElementClass:
			case vsCMElement.vsCMElementInterface:
			case vsCMElement.vsCMElementStruct:
			{
				tagCompositeTypeDeclaration(codeElement, tag, fullNamesMap);
				return;
			}

			case vsCMElement.vsCMElementFunction:
			{
				tagMethod(( CodeFunction ) codeElement, tag, fullNamesMap);
				return;
			}

			case vsCMElement.vsCMElementProperty:
			{
				CodeProperty codeProperty = ( CodeProperty ) codeElement;
				if (codeProperty.Name.Equals("this"))
				{
					tagIndexer(codeProperty, tag, fullNamesMap);
				}
				else
				{
					tagProperty(codeProperty, tag, fullNamesMap);
				}

				return;
			}

			case vsCMElement.vsCMElementDelegate:
			{
				tagDelegateDeclaration(( CodeDelegate ) codeElement, tag, fullNamesMap);
				return;
			}

			case vsCMElement.vsCMElementEnum:
			{
				tagEnumDeclaration(( CodeEnum ) codeElement, tag, fullNamesMap);
				return;
			}
		}

		tagVariable(codeElement, tag, fullNamesMap);
		return;
	}

	protected void tagMethod(CodeFunction codeFunction, string tag, Hashtable fullNamesMap)
	{
		string fullyQualifiedName;
		IEnumerator enumerator;
		string comment;
		IDisposable disposable;
		string str;
		CodeElements codeElements;
		int num;
		string str2;
		fullyQualifiedName = codeFunction.FullName;
		str2 = "operator ";
		if (fullyQualifiedName.Contains(str2))
		{
			num = fullyQualifiedName.IndexOf(str2) + 8;
			fullyQualifiedName = fullyQualifiedName.Substring(0, num) + fullyQualifiedName.Substring(num + 1);
		}

		codeElements = codeFunction.Parameters;
		CodeParameter codeParameter;
		bool flag = toBeTagged(codeElements, fullyQualifiedName, fullNamesMap);
		if (flag)
		{
			comment = codeFunction.Comment;
			if (comment == null)
			{
				codeFunction.Comment = tag;
			}
			else if (!comment.Contains(tag))
			{
				str = "\n";
				codeFunction.Comment = comment + str + tag + str;
			}
		}

		enumerator = codeElements.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				codeParameter = (CodeParameter) enumerator.Current;
				tagParameter(codeParameter, tag, fullNamesMap);
			}
		}
		finally
		{
			disposable = (IDisposable) enumerator as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}

		return;
	}

	protected void tagVariable(CodeElement codeElement, string tag, Hashtable fullNamesMap)
	{
		switch (codeElement.Kind)
		{
			case vsCMElement.vsCMElementVariable:
			{
				tagField(( CodeVariable ) codeElement, tag, fullNamesMap);
				break;
			}

			case vsCMElement.vsCMElementProperty:
			{
				tagProperty(( CodeProperty ) codeElement, tag, fullNamesMap);
				break;
			}

			case vsCMElement.vsCMElementParameter:
			{
				tagParameter(( CodeParameter ) codeElement, tag, fullNamesMap);
				break;
			}

			case vsCMElement.vsCMElementEvent:
			{
				tagEvent(( CodeEvent ) codeElement, tag, fullNamesMap);
				break;
			}
		}
	}

	protected void tagField(CodeVariable codeVariable, string tag, Hashtable fullNamesMap)
	{
		string fullName;
		string comment;
		string str;
		fullName = codeVariable.FullName;
		if (fullNamesMap.ContainsKey(fullName))
		{
			comment = codeVariable.Comment;
			if (comment == null)
			{
				codeVariable.Comment = tag;
			}
			else if (!comment.Contains(tag))
			{
				str = "\n";
				codeVariable.Comment = comment + str + tag + str;
			}
		}
	}

	protected void tagEvent(CodeEvent codeEvent, string tag, Hashtable fullNamesMap)
	{
		string fullName;
		string comment;
		string str;
		fullName = codeEvent.FullName;
		if (fullNamesMap.ContainsKey(fullName))
		{
			comment = codeEvent.Comment;
			if (comment == null)
			{
				codeEvent.Comment = tag;
			}
			else if (!comment.Contains(tag))
			{
				str = "\n";
				codeEvent.Comment = comment + str + tag + str;
			}
		}
	}

	protected void tagProperty(CodeProperty codeProperty, string tag, Hashtable fullNamesMap)
	{
		string fullName;
		string comment;
		string str;
		fullName = codeProperty.FullName;
		if (fullNamesMap.ContainsKey(fullName))
		{
			comment = codeProperty.Comment;
			if (comment == null)
			{
				codeProperty.Comment = tag;
			}
			else if (!comment.Contains(tag))
			{
				str = "\n";
				codeProperty.Comment = comment + str + tag + str;
			}
		}
	}

	protected void tagIndexer(CodeProperty codeProperty, string tag, Hashtable fullNamesMap)
	{
		string fullyQualifiedName;
		CodeElements codeElements;
		IEnumerator enumerator;
		string comment;
		IDisposable disposable;
		string str;
		CodeFunction codeFunction;
		CodeFunction codeFunction2;
		CodeParameter codeParameter;
		fullyQualifiedName = codeProperty.FullName;
		codeFunction2 = codeProperty.Getter;
		codeFunction = codeProperty.Setter;
		if (codeFunction2 != null)
		{
			codeElements = codeFunction2.Parameters;
		}
		else
		{
			CodeElements parameters;
			if (codeFunction != null)
			{
				parameters = codeFunction.Parameters;
			}
			else
			{
				parameters = ( CodeElements ) null;
			}

			codeElements = parameters;
		}

		bool flag = toBeTagged(codeElements, fullyQualifiedName, fullNamesMap);
		if (flag)
		{
			comment = codeProperty.Comment;
			if (comment == null)
			{
				codeProperty.Comment = tag;
			}
			else if (!comment.Contains(tag))
			{
				str = "\n";
				codeProperty.Comment = comment + str + tag + str;
			}
		}

		if (codeElements != null)
		{
			enumerator = codeElements.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					codeParameter = (CodeParameter) enumerator.Current;
					tagParameter(codeParameter, tag, fullNamesMap);
				}
			}
			finally
			{
				disposable = (IDisposable) enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}

		return;
	}

	protected void tagParameter(CodeParameter codeParameter, string tag, Hashtable fullNamesMap)
	{
		string fullName;
		string comment;
		string str;
		fullName = codeParameter.FullName;
		if (fullNamesMap.ContainsKey(fullName))
		{
			comment = codeParameter.DocComment;
			if (comment == null)
			{
				codeParameter.DocComment = tag;
			}
			else if (!comment.Contains(tag))
			{
				str = "\n";
				codeParameter.DocComment = comment + str + tag + str;
			}
		}
	}

	protected void tagAccessor(CodeFunction codeFunction, string tag, Hashtable fullNamesMap)
	{
		string fullName;
		string comment;
		string str;
		fullName = codeFunction.FullName;
		if (fullNamesMap.ContainsKey(fullName))
		{
			comment = codeFunction.Comment;
			if (comment == null)
			{
				codeFunction.Comment = tag;
			}
			else if (!comment.Contains(tag))
			{
				str = "\n";
				codeFunction.Comment = comment + str + tag + str;
			}
		}
	}

	protected void tagEnumLiteral(CodeElement enumLiteral, string tag, Hashtable fullNamesMap)
	{
		if (enumLiteral.Kind == vsCMElement.vsCMElementVariable)
		{
			tagVariable(enumLiteral, tag, fullNamesMap);
		}
	}

	protected bool toBeTagged(CodeElements parameters, string fullyQualifiedName, Hashtable fullNamesMap)
	{
		int num;
		int num2;
		int num3;
		string text;
		CodeTypeRef typeRef;
		IEnumerator enumerator;
		string text2;
		int num4;
		List<string> list;
		IDisposable disposable;
		string text3;
		int num5;
		string text4;
		bool flag;
		bool matched;
		string[] array;
		bool[] array2;
		string[] array3;
		List<List<string>> list2;
		if (fullyQualifiedName == null || fullNamesMap == null)
		{
			return false;
		}

		if (parameters == null)
		{
			num3 = 0;
		}
		else
		{
			num3 = ( int ) parameters.Count;
		}

		num5 = num3;
		list2 = ( List<List<string>> ) fullNamesMap [ fullyQualifiedName ];
		if (list2 != null)
		{
			array3 = new string [ num3 ];
			array2 = new bool [ num3 ];
			array = new string [ num3 ];
			num2 = 0;
			enumerator = parameters.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					typeRef = ((CodeParameter) enumerator.Current).Type;
					flag = false;
					text2 = getTypeName(typeRef, ref flag);
					if (typeRef == ( CodeTypeRef ) null)
					{
						text = "";
					}
					else
					{
						text = text2;
					}

					array3 [ num2 ] = text;
					array2 [ num2 ] = flag;
					if (flag)
					{
						num4 = text2.LastIndexOf('.');
						if (num4 == -1)
						{
							text4 = text2;
						}
						else
						{
							text4 = text2.Substring(num4 + 1);
						}

						array [ num2 ] = text4;
					}

					string typeName;
					typeName = getTypeName(typeRef, ref flag);
					num2 = num2 + 1;
				}
			}
			finally
			{
				disposable = (IDisposable) enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}

			IEnumerator<List<string>> enumerator2 = list2.GetEnumerator();
			while (enumerator2.MoveNext())
			{
				list = enumerator2.Current;
				if (num5 != list.Count)
				{
					continue;
				}

				num = 0;
				matched = true;
				IEnumerator<string> enumerator3 = list.GetEnumerator();
				while (enumerator3.MoveNext())
				{
					text3 = enumerator3.Current;
					if (array2 [ num ])
					{
						num4 = text3.LastIndexOf('.');
						if (num4 == -1)
						{
							text2 = text3;
						}
						else
						{
							text2 = text3.Substring(num4 + 1);
						}

						if (!array [ num ].Equals(text2))
						{
							matched = false;
							break;
						}
					}
					else if (!array3 [ num ].Equals(text3))
					{
						matched = false;
						break;
					}

					num = num + 1;
				}

				if (matched)
				{
					return true;
				}
			}
		}

		return false;
	}

	protected string getTypeName(CodeTypeRef typeRef, ref bool isArrayOrPointer)
	{
		if (typeRef == ( CodeTypeRef ) null)
		{
			return ( string ) null;
		}

		string text;
		text = "";
		vsCMTypeRef typeKind;
		typeKind = typeRef.TypeKind;
		string text3;
		int rank;
		string text2;
		if (typeKind == vsCMTypeRef.vsCMTypeRefArray)
		{
			do
			{
				isArrayOrPointer = true;
				rank = typeRef.Rank;
				if (rank < 2)
				{
					text3 = "";
				}
				else
				{
					text3 = new string(',', rank - 1);
				}

				text2 = "[" + text3 + "]";
				text = text + text2;
				typeRef = typeRef.ElementType;
				typeKind = typeRef.TypeKind;
			} while (typeKind == vsCMTypeRef.vsCMTypeRefArray)
				;
		}

		if (typeKind == vsCMTypeRef.vsCMTypeRefPointer)
		{
			do
			{
				isArrayOrPointer = true;
				text = "*" + text;
				typeRef = typeRef.ElementType;
			} while (typeRef.TypeKind == vsCMTypeRef.vsCMTypeRefPointer)
				;
		}

		return typeRef.AsFullName + text;
	}
}
