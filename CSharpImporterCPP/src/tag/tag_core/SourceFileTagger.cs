/*
 * Appends a tag string to the comments of chosen declarations in one source file, using the Visual
 * Studio code model from EnvDTE. tagSourceFile parses the requested fully qualified names into a
 * Hashtable that maps each name to a list of parameter-type lists. It then descends the file's
 * FileCodeModel through top-level elements, namespaces, types, members and parameters. An element
 * is tagged when its FullName is a key; methods, delegates and indexers must also match one listed
 * parameter list through toBeTagged. The tag and the map are passed down every call, existing
 * comment text is kept, and the tag is added only when not already present.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EnvDTE;
using EnvDTE80;
internal partial class SourceFileTagger
{
	/// <summary>
	/// Holds the first top-level code element seen by the most recent tagSourceFileCompilationUnit
	/// call.
	/// </summary>
	private CodeElement firstElement;
	/// <summary>
	/// Splits the parameter list of a requested method name, so "M(int|string)" yields the types
	/// "int" and "string".
	/// </summary>
	private char[] PARAMETER_SEPARATOR;
	public SourceFileTagger()
	{
		PARAMETER_SEPARATOR = new char[] { '|' };
	}

	/// <summary>
	/// Returns false for any null argument or when the file isn't found in the project; otherwise
	/// returns true, even if the walk throws, because that exception is only printed. A name
	/// without '(' becomes a key with an empty overload list, while a name with '(' adds one
	/// parameter-type list under the text before '('.
	/// </summary>
	public bool tagSourceFile(string projectName, string sourceFileName, string tag, List<string> fullNames)
	{
		if (projectName == null || sourceFileName == null || tag == null || fullNames == null)
		{
			return false;
		}

		string fullyQualifiedName;
		List<List<string>> overloads;
		int parenIndex;
		int i;
		Hashtable fullNamesMap;
		string[] typeNames;
		List<string> parameterTypes;
		string methodName;
		FileCodeModel fileCodeModel;
		List<string> noParameters;
		string normalizedFileName = Module1.normalizePathName(sourceFileName);
		fileCodeModel = Module1.locateSourceFile(projectName, normalizedFileName);
		if (fileCodeModel == null)
		{
			return false;
		}

		noParameters = new List<string>();
		fullNamesMap = new Hashtable();
		IEnumerator<string> enumerator = fullNames.GetEnumerator();
		if (enumerator.MoveNext())
		{
			do
			{
				fullyQualifiedName = enumerator.Current;
				if (fullyQualifiedName != null)
				{
					// Hashtable.Add throws ArgumentException when the key is already present, for
					// example a repeated plain name or a plain name equal to an earlier method's
					// text before '('. This loop sits outside the try below, so such an exception
					// leaves tagSourceFile.
					parenIndex = fullyQualifiedName.IndexOf('(');
					if (parenIndex == -1)
					{
						fullNamesMap.Add(fullyQualifiedName, new List<List<string>>());
					}
					else
					{
						methodName = fullyQualifiedName.Substring(0, parenIndex);
						// Every name ending in "()" shares the one empty list noParameters, which
						// matches only parameterless overloads in toBeTagged.
						if (fullyQualifiedName.EndsWith("()"))
						{
							parameterTypes = noParameters;
						}
						else
						{
							// Takes the text between '(' and the last character: for
							// "N.C.M(int|string)" parenIndex is 5 and the length is 17, so
							// Substring(6, 10) gives "int|string".
							typeNames = fullyQualifiedName.Substring(parenIndex + 1, fullyQualifiedName.Length - parenIndex - 2).Split(PARAMETER_SEPARATOR);
							parameterTypes = new List<string>();
							i = 0;
							if (0 < typeNames.Length)
							{
								do
								{
									parameterTypes.Add(typeNames [ i ]);
									i = i + 1;
								} while (i < typeNames.Length)
									;
							}
						}

						// Indexing a Hashtable with a missing key yields null rather than
						// throwing, so the first overload of a name creates its list and later
						// overloads of the same name add to it.
						overloads = ( List<List<string>> ) fullNamesMap [ methodName ];
						if (overloads == null)
						{
							overloads = new List<List<string>>();
							fullNamesMap.Add(methodName, overloads);
						}

						overloads.Add(parameterTypes);
					}
				}
			} while (enumerator.MoveNext())
				;
		}

		// Only exceptions from the code-model walk are caught here; after printing one, the method
		// still returns true.
		try
		{
			tagSourceFileCompilationUnit(fileCodeModel, tag, fullNamesMap);
		}
		catch (Exception exception)
		{
			Console.WriteLine("Exception occurred in tagSourceFile(): \n" + exception);
		}

		return true;
	}

	/// <summary>
	/// Walks the file's top-level elements in order, skipping using directives and attributes.
	/// Every other element goes to tagNamespaceMemberDeclaration, which ignores kinds it doesn't
	/// handle.
	/// </summary>
	protected void tagSourceFileCompilationUnit(FileCodeModel fileCodeModel, string tag, Hashtable fullNamesMap)
	{
		CodeElements codeElements = fileCodeModel.CodeElements;
		CodeElement codeElement;
		IEnumerator enumerator;
		IDisposable disposable;
		bool first = true;
		enumerator = codeElements.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				codeElement = (CodeElement) enumerator.Current;
				if (first)
				{
					firstElement = codeElement;
					first = false;
				}

				switch (codeElement.Kind)
				{
					case vsCMElement.vsCMElementImportStmt:
					{
						break;
					}

					case vsCMElement.vsCMElementAttribute:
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
			// Disposes the enumerator when it implements IDisposable, as a foreach loop would; the
			// same cleanup follows each collection walk below.
			disposable = (IDisposable) enumerator as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}

		return;
	}

	/// <summary>
	/// Classes, interfaces, structs, namespaces, delegates and enums recurse into their own
	/// handlers; null and every other kind are ignored.
	/// </summary>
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

	/// <summary>
	/// Recurses into a namespace's children, skipping using directives, so nested namespaces and
	/// types are reached at any depth.
	/// </summary>
	protected void tagNamespaceDeclaration(CodeNamespace codeNamespace, string tag, Hashtable fullNamesMap)
	{
		CodeElements children;
		CodeElement codeElement;
		IEnumerator enumerator;
		IDisposable disposable;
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

	/// <summary>
	/// Tags the enum by an exact FullName key, whatever parameter lists the map holds for it, then
	/// passes each member to tagEnumLiteral.
	/// </summary>
	protected void tagEnumDeclaration(CodeEnum codeEnum, string tag, Hashtable fullNamesMap)
	{
		string fullName;
		IEnumerator enumerator;
		string comment;
		IDisposable disposable;
		CodeElement codeElement;
		fullName = codeEnum.FullName;
		if (fullNamesMap.ContainsKey(fullName))
		{
			// With no comment yet, the tag becomes the whole comment; otherwise it is appended as
			// existing text, newline, tag, newline, so "Colors" with tag "T" gives "Colors\nT\n".
			// Contains is a substring test, so a rerun adds nothing, but a tag found anywhere
			// inside the existing text also blocks it. Every tagger below follows this rule.
			comment = codeEnum.Comment;
			if (comment == null)
			{
				codeEnum.Comment = tag;
			}
			else if (!comment.Contains(tag))
			{
				codeEnum.Comment = comment + "\n" + tag + "\n";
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

	/// <summary>
	/// Delegates match like methods: the FullName must be a key, and the parameter types must equal
	/// one listed overload. The parameters are then visited whether or not the delegate matched,
	/// each checked by its own FullName.
	/// </summary>
	protected void tagDelegateDeclaration(CodeDelegate codeDelegate, string tag, Hashtable fullNamesMap)
	{
		string fullName;
		IEnumerator enumerator;
		string comment;
		IDisposable disposable;
		CodeElements codeElements;
		CodeParameter codeParameter;
		fullName = codeDelegate.FullName;
		codeElements = codeDelegate.Parameters;
		if (toBeTagged(codeElements, fullName, fullNamesMap))
		{
			comment = codeDelegate.Comment;
			if (comment == null)
			{
				codeDelegate.Comment = tag;
			}
			else if (!comment.Contains(tag))
			{
				codeDelegate.Comment = comment + "\n" + tag + "\n";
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

	/// <summary>
	/// Classes, interfaces and structs are tagged by name alone, and then each member is
	/// dispatched, so nested types recurse through tagTypeMemberDeclaration.
	/// </summary>
	protected void tagCompositeTypeDeclaration(CodeElement codeElement, string tag, Hashtable fullNamesMap)
	{
		string fullName;
		IEnumerator enumerator;
		string comment;
		IDisposable disposable;
		CodeType codeType;
		CodeElement member;
		// Callers pass only class, interface and struct elements here, which this cast relies on.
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
				codeType.Comment = comment + "\n" + tag + "\n";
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

	/// <summary>
	/// Any member that isn't a nested type, function, property, delegate or enum falls through to
	/// tagVariable.
	/// </summary>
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
				// A property named "this" is treated as an indexer and matched against its
				// parameter types like a method; any other property matches by name alone.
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

	/// <summary>
	/// Matches the function by name and parameter types through toBeTagged, then visits each
	/// parameter whether or not the function itself matched.
	/// </summary>
	protected void tagMethod(CodeFunction codeFunction, string tag, Hashtable fullNamesMap)
	{
		string fullyQualifiedName;
		IEnumerator enumerator;
		string comment;
		IDisposable disposable;
		CodeElements codeElements;
		int operatorEnd;
		string operatorKeyword;
		fullyQualifiedName = codeFunction.FullName;
		operatorKeyword = "operator ";
		// Removes the space after the first "operator ": in "N.C.operator +" the keyword starts at
		// index 4, so operatorEnd is 12 (the space) and the result is "N.C.operator+".
		if (fullyQualifiedName.Contains(operatorKeyword))
		{
			operatorEnd = fullyQualifiedName.IndexOf(operatorKeyword) + 8;
			fullyQualifiedName = fullyQualifiedName.Substring(0, operatorEnd) + fullyQualifiedName.Substring(operatorEnd + 1);
		}

		codeElements = codeFunction.Parameters;
		CodeParameter codeParameter;
		if (toBeTagged(codeElements, fullyQualifiedName, fullNamesMap))
		{
			comment = codeFunction.Comment;
			if (comment == null)
			{
				codeFunction.Comment = tag;
			}
			else if (!comment.Contains(tag))
			{
				codeFunction.Comment = comment + "\n" + tag + "\n";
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

	/// <summary>
	/// Only variables, properties, parameters and events are tagged here; any other kind passes
	/// through untouched.
	/// </summary>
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

	/// <summary>
	/// Fields match by FullName only; any parameter lists stored under the key are ignored.
	/// </summary>
	protected void tagField(CodeVariable codeVariable, string tag, Hashtable fullNamesMap)
	{
		string fullName;
		string comment;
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
				codeVariable.Comment = comment + "\n" + tag + "\n";
			}
		}
	}

	/// <summary>
	/// Events match by FullName only.
	/// </summary>
	protected void tagEvent(CodeEvent codeEvent, string tag, Hashtable fullNamesMap)
	{
		string fullName;
		string comment;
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
				codeEvent.Comment = comment + "\n" + tag + "\n";
			}
		}
	}

	/// <summary>
	/// Properties handled here match by FullName only, with no parameter check.
	/// </summary>
	protected void tagProperty(CodeProperty codeProperty, string tag, Hashtable fullNamesMap)
	{
		string fullName;
		string comment;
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
				codeProperty.Comment = comment + "\n" + tag + "\n";
			}
		}
	}

	/// <summary>
	/// Reads the parameter list from the getter, or from the setter when there is no getter. With
	/// neither, the list is null and the per-parameter walk below is skipped.
	/// </summary>
	protected void tagIndexer(CodeProperty codeProperty, string tag, Hashtable fullNamesMap)
	{
		string fullyQualifiedName;
		CodeElements codeElements;
		IEnumerator enumerator;
		string comment;
		IDisposable disposable;
		CodeFunction setter;
		CodeFunction getter;
		CodeParameter codeParameter;
		fullyQualifiedName = codeProperty.FullName;
		getter = codeProperty.Getter;
		setter = codeProperty.Setter;
		if (getter != null)
		{
			codeElements = getter.Parameters;
		}
		else if (setter != null)
		{
			codeElements = setter.Parameters;
		}
		else
		{
			codeElements = null;
		}

		if (toBeTagged(codeElements, fullyQualifiedName, fullNamesMap))
		{
			comment = codeProperty.Comment;
			if (comment == null)
			{
				codeProperty.Comment = tag;
			}
			else if (!comment.Contains(tag))
			{
				codeProperty.Comment = comment + "\n" + tag + "\n";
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

	/// <summary>
	/// Parameters use DocComment rather than Comment, and are matched by the parameter's own
	/// FullName as a plain key.
	/// </summary>
	protected void tagParameter(CodeParameter codeParameter, string tag, Hashtable fullNamesMap)
	{
		string fullName;
		string comment;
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
				codeParameter.DocComment = comment + "\n" + tag + "\n";
			}
		}
	}

	/// <summary>
	/// Tags a function by name alone, ignoring its parameters, unlike tagMethod.
	/// </summary>
	protected void tagAccessor(CodeFunction codeFunction, string tag, Hashtable fullNamesMap)
	{
		string fullName;
		string comment;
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
				codeFunction.Comment = comment + "\n" + tag + "\n";
			}
		}
	}

	/// <summary>
	/// Only members of variable kind are passed on, which tagVariable then sends to tagField.
	/// </summary>
	protected void tagEnumLiteral(CodeElement enumLiteral, string tag, Hashtable fullNamesMap)
	{
		if (enumLiteral.Kind == vsCMElement.vsCMElementVariable)
		{
			tagVariable(enumLiteral, tag, fullNamesMap);
		}
	}

	/// <summary>
	/// Returns true when fullyQualifiedName is a key and one of its overload lists has the same
	/// length as the element's parameters and matches them position by position. A name requested
	/// without parentheses has no overload lists, so it never matches here. A "()" entry matches
	/// any element with zero parameters.
	/// </summary>
	protected bool toBeTagged(CodeElements parameters, string fullyQualifiedName, Hashtable fullNamesMap)
	{
		int typeIndex;
		int parameterIndex;
		int parameterCount;
		string parameterTypeName;
		CodeTypeRef typeRef;
		IEnumerator enumerator;
		string typeName;
		int dotIndex;
		List<string> overloadParameterTypes;
		IDisposable disposable;
		string candidateTypeName;
		string simpleTypeName;
		bool isArrayOrPointer;
		bool matched;
		string[] simpleTypeNames;
		bool[] arrayOrPointer;
		string[] typeNames;
		List<List<string>> overloads;
		if (fullyQualifiedName == null || fullNamesMap == null)
		{
			return false;
		}

		if (parameters == null)
		{
			parameterCount = 0;
		}
		else
		{
			parameterCount = parameters.Count;
		}

		overloads = ( List<List<string>> ) fullNamesMap [ fullyQualifiedName ];
		if (overloads != null)
		{
			typeNames = new string [ parameterCount ];
			arrayOrPointer = new bool [ parameterCount ];
			simpleTypeNames = new string [ parameterCount ];
			parameterIndex = 0;
			enumerator = parameters.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					typeRef = ((CodeParameter) enumerator.Current).Type;
					isArrayOrPointer = false;
					typeName = getTypeName(typeRef, ref isArrayOrPointer);
					// A parameter without a type reference is recorded as an empty string, so the
					// Equals calls below never run on null.
					if (typeRef == null)
					{
						parameterTypeName = "";
					}
					else
					{
						parameterTypeName = typeName;
					}

					typeNames [ parameterIndex ] = parameterTypeName;
					arrayOrPointer [ parameterIndex ] = isArrayOrPointer;
					if (isArrayOrPointer)
					{
						// For arrays and pointers only the text after the last '.' is kept:
						// "N.T[]" is stored as "T[]".
						dotIndex = typeName.LastIndexOf('.');
						if (dotIndex == -1)
						{
							simpleTypeName = typeName;
						}
						else
						{
							simpleTypeName = typeName.Substring(dotIndex + 1);
						}

						simpleTypeNames [ parameterIndex ] = simpleTypeName;
					}

					parameterIndex = parameterIndex + 1;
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

			IEnumerator<List<string>> enumerator2 = overloads.GetEnumerator();
			while (enumerator2.MoveNext())
			{
				overloadParameterTypes = enumerator2.Current;
				// Overloads of a different length are skipped, which keeps typeIndex within the
				// arrays built above.
				if (parameterCount != overloadParameterTypes.Count)
				{
					continue;
				}

				typeIndex = 0;
				matched = true;
				IEnumerator<string> enumerator3 = overloadParameterTypes.GetEnumerator();
				while (enumerator3.MoveNext())
				{
					candidateTypeName = enumerator3.Current;
					// Both sides of an array or pointer comparison drop everything up to the last
					// '.', so a requested "T[]" or "N.T[]" matches an actual "M.T[]". Other types
					// must equal the requested string exactly.
					if (arrayOrPointer [ typeIndex ])
					{
						dotIndex = candidateTypeName.LastIndexOf('.');
						if (dotIndex == -1)
						{
							typeName = candidateTypeName;
						}
						else
						{
							typeName = candidateTypeName.Substring(dotIndex + 1);
						}

						if (!simpleTypeNames [ typeIndex ].Equals(typeName))
						{
							matched = false;
							break;
						}
					}
					else if (!typeNames [ typeIndex ].Equals(candidateTypeName))
					{
						matched = false;
						break;
					}

					typeIndex = typeIndex + 1;
				}

				if (matched)
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Peels array levels first and then pointer levels off the type reference. It sets
	/// isArrayOrPointer when either kind appears and never clears it, so callers reset it before
	/// each call.
	/// </summary>
	protected string getTypeName(CodeTypeRef typeRef, ref bool isArrayOrPointer)
	{
		if (typeRef == null)
		{
			return null;
		}

		string suffix;
		suffix = "";
		vsCMTypeRef typeKind;
		typeKind = typeRef.TypeKind;
		string commas;
		int rank;
		if (typeKind == vsCMTypeRef.vsCMTypeRefArray)
		{
			do
			{
				isArrayOrPointer = true;
				rank = typeRef.Rank;
				if (rank < 2)
				{
					commas = "";
				}
				else
				{
					// Rank 3 gives "[,,]"; rank 1 or lower gives "[]".
					commas = new string(',', rank - 1);
				}

				suffix = suffix + "[" + commas + "]";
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
				// Pointer stars go before any array suffix, so an array of pointers to N.T prints
				// as "N.T*[]".
				suffix = "*" + suffix;
				typeRef = typeRef.ElementType;
			} while (typeRef.TypeKind == vsCMTypeRef.vsCMTypeRefPointer)
				;
		}

		// The innermost element type's AsFullName plus the suffix: a two-dimensional array of N.T
		// gives "N.T[,]" and an array of arrays gives "N.T[][]".
		return typeRef.AsFullName + suffix;
	}
}
