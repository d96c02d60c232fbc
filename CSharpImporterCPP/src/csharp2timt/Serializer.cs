using System;
using System.Text;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Builds the XMI text for a C# model by string concatenation. Each serialize method returns one
/// element as a string. The element is indented with one space per level, its opening and closing
/// tags sit on their own lines, and it ends with a newline. Child content arrives as strings that
/// are already serialized and is inserted unchanged, with no escaping or re-indenting. Any list
/// passed in that reaches concatenate is emptied by the call, so callers must not reuse it.
/// </summary>
class Serializer {

        private bool modifiable;
        private string xmlEncoding;
        private string package;
        private string nsURI;
        private bool populateMethodBody;

        public Serializer() {
                // Only written into the XML declaration. The file overload always encodes with
                // UTF-8 whatever this value says, so changing it alone makes the declaration
                // disagree with the bytes.
                xmlEncoding = "UTF-8";
                package = "model";
                // Bound to the package prefix on the root element. Every xsi:type value of the
                // form "model:..." resolves against this URI.
                nsURI = "com.ibm.xtools.cli.model";
        }

        //! Serializes a compilation unit.
        /*!
          This methods serializes a compilation unit. It creates one root element and writes the serialization
          into the given file. The serialization contains no indentation.
          \param outputFileName Name of the file into which the serialization should be written. If its value is null nothing is written.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
        */
        public void serializeCompilationUnit(string outputFileName, String tag, bool modifiable, bool generated, List<string> modelProperties, String name, String lastTimeStamp, String filePath, bool complete, List<string> usingDirectives, String globalAttributeSections, List<string> compilationUnitMembers) 
	{
                if (outputFileName != null) {
                        // Opens with append set to false, so an existing file is overwritten.
                        // Encoding.UTF8 makes the writer emit a UTF-8 byte order mark before the
                        // declaration. Exceptions from opening the file are not caught here.
                        StreamWriter outputStream = new StreamWriter(outputFileName, false, Encoding.UTF8);
                        if (outputStream != null) {
                                String result = "";
                                // The XML declaration must come first in the document, ahead of
                                // any other output.
                                result = result + "<?xml version=\"1.0\" encoding=\"" + xmlEncoding + "\" ?>\n";
                                // The root gets -1 for every position, so it never carries line or
                                // column attributes.
                                result = result + "<" + package + ":CompilationUnit" + serializeNodeAttributes(tag, modifiable, generated, -1, -1, -1, -1);
                                string pComplete;
                                if (complete) pComplete = "true"; else pComplete = "false";
                                result = result + " complete=\"" + pComplete + "\"";
                                // A newline inside a start tag is whitespace between attributes.
                                // It only breaks the attribute list over lines.
                                result = result + "\n";

                                if (name != null) {
                                        result = result + " name=\"" + normalize(name) + "\"";
                                }
                                if (lastTimeStamp != null) {
                                        // Written verbatim without escaping. Note the attribute
                                        // name is spelled lastTimestamp.
                                        result = result + " lastTimestamp=\"" + lastTimeStamp + "\"";
                                }
                                if (filePath != null) {
                                        result = result + " filePath=\"" + normalize(filePath) + "\"";
                                }
                                result = result + "\n";

                                String doubleQuote = "\"";
                                // The xmi and xsi prefixes and the package prefix are declared
                                // only here. Descendant elements use xmi:id and
                                // xsi:type="model:..." without declaring them.
                                result = result + " xmi:version=" + doubleQuote + "2.0" + doubleQuote;
                                result = result + " xmlns:xmi=" + doubleQuote + "http://www.omg.org/XMI" + doubleQuote;
                                result = result + " xmlns:xsi=" + doubleQuote + "http://www.w3.org/2001/XMLSchema-instance" + doubleQuote;
                                result = result + " xmlns:" + package + "=" + doubleQuote + nsURI + doubleQuote;
                                result = result + ">\n";

                                // The whole start tag is written before any child, so children
                                // streamed below land inside the root element.
                                outputStream.Write(result);

                                // Model properties are written before using directives, which come
                                // before global attribute sections and members. The list is
                                // emptied.
                                if (modelProperties != null) {
                                        String propertiesString = concatenate(modelProperties, true);
                                        if (propertiesString != null) {
                                                outputStream.Write(propertiesString);
                                        }
                                }
                                if (usingDirectives != null) {
                                        String directivesString = concatenate(usingDirectives, true);
                                        if (directivesString != null) {
                                                outputStream.Write(directivesString);
                                        }
                                }
                                if (globalAttributeSections != null) {
                                        outputStream.Write(" <globalAttributeSections>" + normalizeMethodBody(globalAttributeSections) + "</globalAttributeSections>\n");
                                }
                                if (compilationUnitMembers != null && compilationUnitMembers.Count > 0) {
					// Each member is written and then removed, so the caller's list is empty when
					// this returns.
					while (compilationUnitMembers.Count > 0) {
						string nextElement = compilationUnitMembers[0];
						outputStream.Write(nextElement);
						compilationUnitMembers.RemoveAt(0);
					}
                                }
                                // The closing tag has no trailing newline, so the file does not
                                // end with one.
                                string endElement = "</" + package + ":CompilationUnit>";
                                outputStream.Write(endElement);

                                // Flush and close push the buffered text, including the byte order
                                // mark, to the file.
                                outputStream.Flush();
                                outputStream.Close();
                        }
                }
                return;
	}

        //! Serializes a compilation unit.
        /*!
          This methods serializes a compilation unit. It creates one root element and returns the serialization
          as a string. This string can be directly serialized into a stream. The string contains no indentation.

          If rootObject is true all other parameters are ignored.
          \param rootObject If this is true, this call generates a complete document containing one root element.
          \param referenceName If the value is null, the value "ownedcompilation" is used. This is used to generate the name of
          the tag that encloses the object serialization. This is important for inline serialization and is ignored
          for a root object.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param rootObject If this is true, this call generates a complete document containing one root element.
          \return A string containing the serialization.
        */
        public String serializeCompilationUnit(bool rootObject, String referenceName, int level, String tag, bool modifiable, bool generated, List<string> modelProperties, String name, String lastTimeStamp, String filePath, bool complete, List<string> usingDirectives, String globalAttributeSections, List<string> compilationUnitMembers) {
		// With rootObject true this produces the same document as the file overload, with no
		// trailing newline. With rootObject false it produces an element fragment that ends in a
		// newline.
		int loop;
		String headerString = "";
                if (rootObject) {
                        headerString = headerString + "<?xml version=\"1.0\" encoding=\"" + xmlEncoding + "\" ?>\n";
                        headerString = headerString + "<" + package + ":CompilationUnit" + serializeNodeAttributes(tag, modifiable, generated, -1, -1, -1, -1);
                        string pComplete;
                        if (complete) pComplete = "true"; else pComplete = "false";
                        headerString = headerString + " complete=\"" + pComplete + "\"";
                        headerString = headerString + "\n";
                        if (name != null) {
                                headerString = headerString + " name=\"" + normalize(name) + "\"";
                        }
                        if (lastTimeStamp != null) {
                                headerString = headerString + " lastTimestamp=\"" + lastTimeStamp + "\"";
                        }
                        if (filePath != null) {
                                headerString = headerString + " filePath=\"" + normalize(filePath) + "\"";
                        }
                        headerString = headerString + "\n";

                        String doubleQuote = "\"";
                        headerString = headerString + " xmi:version=" + doubleQuote + "2.0" + doubleQuote;
                        headerString = headerString + " xmlns:xmi=" + doubleQuote + "http://www.omg.org/XMI" + doubleQuote;
                        headerString = headerString + " xmlns:xsi=" + doubleQuote + "http://www.w3.org/2001/XMLSchema-instance" + doubleQuote;
                        headerString = headerString + " xmlns:" + package + "=" + doubleQuote + nsURI + doubleQuote;
                        headerString = headerString + ">\n";
                }
                else {
                        // A fragment's start tag is indented by level. referenceName becomes the
                        // element name as given.
                        indent(ref headerString, level);
                        // The fragment names its type through xsi:type. It uses the xsi and xmi
                        // prefixes without declaring them, so it is only well-formed inside a root
                        // that declares them.
                        headerString = headerString + "<" + referenceName + " xsi:type=\"" + package + ":CompilationUnit\"" +  serializeNodeAttributes(tag, modifiable, generated, -1, -1, -1, -1);
                        string complete1;
                        if (complete) complete1 = "true"; else complete1 = "false";
                        headerString = headerString + " complete=\"" + complete1 + "\"";
                        headerString = headerString + "\n";
                        if (name != null) {
                                headerString = headerString + " name=\"" + normalize(name) + "\"";
                        }
                        if (lastTimeStamp != null) {
                                headerString = headerString + " lastTimestamp=\"" + lastTimeStamp + "\"";
                        }
                        if (filePath != null) {
                                headerString = headerString + " filePath=\"" + normalize(filePath) + "\"";
                        }
                        // A fragment's start tag carries no version or namespace attributes.
                        headerString = headerString + ">\n";
                }
                String propertiesString = null;
                if (modelProperties != null) {
                        propertiesString = concatenate(modelProperties, true);
                        if (propertiesString != null) {
                                headerString = headerString + propertiesString;
                        }
                }
                String directivesString = null;
                if (usingDirectives != null) {
                        directivesString = concatenate(usingDirectives, true);
                        if (directivesString != null) {
                                headerString = headerString + directivesString;
                        }
                }
                // Indented by level in both modes. The forwarding overload passes 0, so the root
                // form gets no indentation here.
                if (globalAttributeSections != null) {
                        if (level > 0) {
                                for (loop = level; loop > 0; loop--) {
                                        headerString = headerString + " ";
                                }
                        }
                        headerString = headerString + "<globalAttributeSections>" + normalizeMethodBody(globalAttributeSections) + "</globalAttributeSections>\n";
                }
                // Members are inserted as given and the list is emptied.
                if (compilationUnitMembers != null) {
                        String membersString = concatenate(compilationUnitMembers, true);
                        if (membersString != null) {
                                headerString = headerString + membersString;
                        }
                }
                // The root closing tag has no newline. The fragment's closing tag is indented by
                // level and ends with one.
                if (rootObject) {
                        headerString = headerString + "</" + package + ":CompilationUnit>";
                }
                else {
                        if (level > 0) {
                                for (loop = level; loop > 0; loop--) {
                                        headerString = headerString + " ";
                                }
                        }
			headerString = headerString +"</" + referenceName + ">\n";
                }
                return headerString;
	}

        //! Forwarding utility function.
        /*!
          This methods serializes a compilation unit. It creates one root element and returns the serialization
          as a string. This string can be directly serialized into a stream. The string contains no indentation.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \return A string containing the serialization.
        */
        public String serializeCompilationUnit(String tag, bool modifiable, bool generated, List<string> modelProperties, String name, String lastTimeStamp, String filePath, bool complete, List<string> usingDirectives, String globalAttributeSections, List<string> compilationUnitMembers) {
                // Always builds a complete document at level 0. referenceName is not used on that
                // path.
                return serializeCompilationUnit(true, null, 0, tag, modifiable, generated, modelProperties, name, lastTimeStamp, filePath, complete, usingDirectives, globalAttributeSections, compilationUnitMembers);
        }

        //! Serializes a using directive node.
        /*!
          This methods serializes a using directive node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param alias Name to be ascribed to the model object.
          \return A string containing the serialization.
        */	
        public String serializeUsingDirective(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String alias, String namespaceOrTypeName) {
                // Model properties come before the name element. The alias is written verbatim, so
                // it must need no escaping.
                String result = "";
                int loop;
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":UsingDirective\"" + serializeNodeAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn);
                if (alias != null) {
                        result = result + " alias=\"" + alias + "\"";
                }
                result = result + ">\n";
                if (modelProperties != null) {
                        String propertiesString = concatenate(modelProperties, true);
                        if (propertiesString != null) {
                                result = result + propertiesString;
                        }
                }
                if (namespaceOrTypeName != null) {
                        // Inserted unchanged. It must already be a serialized element.
                        result = result + namespaceOrTypeName;
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes an attribute.
        /*!
          This utility function serializes an attribute.
          \param name Name of the attribute.
          \param arguments From null, the serialization of the arguments.
          \return A string containing the serialization.
        */
        public String serializeAttribute(String name, String arguments) {
                // Bare name unless the arguments contain a non-whitespace character. ("A", "1, 2")
                // gives "A(1, 2)", and ("A", "  ") gives "A".
                if ((arguments != null) && (arguments.Trim().Length > 0)) {
                        return name + "(" + arguments + ")";
                }
                return name;
        }

        //! Serializes an attribute section.
        /*!
          This utility function serializes an attribute section.
          \param attributes The attributes to be included in the attribute section. The elements must be strings
          containing serialized attribute objects.
          \return A string containing the serialization.
        */
        public String serializeAttributeSection(List<string> attributes) {
                // ["A", "B(1)"] gives "[A, B(1)]". A null element adds nothing but still gets its
                // separator, so ["A", null] gives "[A, ]". Null or empty input returns null.
                if ((attributes != null) && (attributes.Count > 0)) {
                        String result = "[";
                        bool first = true;
                        String nextElement;
                        foreach (string element in attributes) {
                                if (first) {
                                        nextElement = element;
                                } 
				else {
                                        nextElement = ", " + element;
                                }
                                result = result + nextElement;
                                first = false;
                        }
                        return result + "]";        
                }
                return null;
        }

        //! Serializes a namespace declaration node.
        /*!
          This methods serializes a namespace declaration node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param documentation Value assigned to the documentation element.
          \param name Name to be ascribed to the model object.
          \param attributeSections Value assigned to the element.
          \param fullyQualifiedName Value assigned to the fullyQualifiedName attribute.
          \param usingDirectives Value assigned to the childNode element.
          \param namespaceMembers Value assigned to the childNode element.
          \return A string containing the serialization.
        */	
        public String serializeNamespaceDeclaration(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String documentation, String name, String attributeSections, String fullyQualifiedName, List<string> usingDirectives, List<string>namespaceMembers) {
                // Children in order: declaration children at level + 1, using directives, then
                // namespace members. Both lists are inserted as given and emptied.
                String result = "";
                int loop;
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":NamespaceDeclaration\"" + serializeNamespaceMemberDeclarationAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn, name, fullyQualifiedName) + ">\n";
                result = result + serializeDeclarationElements(level + 1, modelProperties, documentation, attributeSections);
                if (usingDirectives != null) {
                        String usingDirectivesString = concatenate(usingDirectives, true);
                        if (usingDirectivesString != null) {
                                result = result + usingDirectivesString;
                        }
                }
                if (namespaceMembers != null) {
                        String namespaceMembersString = concatenate(namespaceMembers, true);
                        if (namespaceMembersString != null) {
                                result = result + namespaceMembersString;
                        }
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes a composite type declaration node.
        /*!
          This methods serializes a composite type declaration node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param documentation Value assigned to the documentation element.
          \param name Name to be ascribed to the model object.
          \param attributeSections Value assigned to the element.
          \param fullyQualifiedName Value assigned to the fullyQualifiedName attribute.
          \param modifiers Value assigned to the modifiers attribute.
          \param kind Value assigned to the kind attribute.
          \param partial Value assigned to the partial attribute.
          \param inheritance Value assigned to the childNode element.
          \param typeParameters Value assigned to the childNode element.
          \param typeMembers Value assigned to the childNode element.
          \return A string containing the serialization.
        */	
        public String serializeCompositeTypeDeclaration(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String documentation, String name, String attributeSections, String fullyQualifiedName, int modifiers, String kind, bool partial, String inheritance, List<string> typeParameters, List<string> typeMembers) {
                // Children in order: declaration children at level + 1, inheritance, type
                // parameters, then type members.
                String result = "";
                int loop;
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":CompositeTypeDeclaration\"" + serializeTypeDeclarationAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn, name, fullyQualifiedName, modifiers);
                // A null kind is written as "CLASS". Any other value is written verbatim.
                if (kind == null) kind = "CLASS";
                result = result + " kind=\"" + kind + "\"";
                string partial1;
                // partial is always written, even when false.
                if (partial) partial1 = "true"; else partial1 = "false";
                result = result + " partial=\"" + partial1 + "\"";
                result = result + ">\n";
                result = result + serializeDeclarationElements(level + 1, modelProperties, documentation, attributeSections);
                if (inheritance != null) {
                        result = result + inheritance;
                }
                if (typeParameters != null) {
                        String typeParametersString = concatenate(typeParameters, true);
                        if (typeParametersString != null) {
                                result = result + typeParametersString;
                        }
                }
                if (typeMembers != null) {
                        String typeMembersString = concatenate(typeMembers, true);
                        if (typeMembersString != null) {
                                result = result + typeMembersString;
                        }
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes an enum declaration node.
        /*!
          This methods serializes an enum declaration node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param documentation Value assigned to the documentation element.
          \param name Name to be ascribed to the model object.
          \param attributeSections Value assigned to the element.
          \param fullyQualifiedName Value assigned to the fullyQualifiedName attribute.
          \param modifiers Value assigned to the modifiers attribute.
          \param baseType Value assigned to the childNode element.
          \param enumLiterals Value assigned to the childNode element.
          \return A string containing the serialization.
        */	
        public String serializeEnumDeclaration(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String documentation, String name, String attributeSections, String fullyQualifiedName, int modifiers, String baseType, List<string> enumLiterals) {
                // Children in order: declaration children at level + 1, base type as given, then
                // the literal list, which is emptied.
                String result = "";
                int loop;
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":EnumDeclaration\"" + serializeTypeDeclarationAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn, name, fullyQualifiedName, modifiers);
                result = result + ">\n";
                result = result + serializeDeclarationElements(level + 1, modelProperties, documentation, attributeSections);
                if (baseType != null) {
                        result = result + baseType;
                }
                if (enumLiterals != null) {
                        String literalsString = concatenate(enumLiterals, true);
                        if (literalsString != null) {
                                result = result + literalsString;
                        }
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes a delegate declaration node.
        /*!
          This methods serializes a delegate declaration node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param documentation Value assigned to the documentation element.
          \param name Name to be ascribed to the model object.
          \param attributeSections Value assigned to the element.
          \param fullyQualifiedName Value assigned to the fullyQualifiedName attribute.
          \param modifiers Value assigned to the modifiers attribute.
          \param representingMethod Value assigned to the childNode element.
          \return A string containing the serialization.
        */	
        public String serializeDelegateDeclaration(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String documentation, String name, String attributeSections, String fullyQualifiedName, int modifiers, String representingMethod) {
                // The representing method string follows the declaration children unchanged.
                String result = "";
                int loop;
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":DelegateDeclaration\"" + serializeTypeDeclarationAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn, name, fullyQualifiedName, modifiers);
                result = result + ">\n";
                result = result + serializeDeclarationElements(level, modelProperties, documentation, attributeSections);
                if (representingMethod != null) {
                        result = result + representingMethod;
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes a type parameter declaration node.
        /*!
          This methods serializes a type parameter declaration node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param documentation Value assigned to the documentation element.
          \param name Name to be ascribed to the model object.
          \param attributeSections Value assigned to the element.
          \param constructorConstraint Value assigned to the constructorConstraint attribute.
          \param primaryConstraint Value assigned to the childNode element.
          \param secondaryConstraint Value assigned to the childNode element.
          \return A string containing the serialization.
        */	
        public String serializeTypeParameterDeclaration(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String documentation, String name, String attributeSections, bool constructorConstraint, String primaryConstraint, String secondaryConstraint) {
                // constructorConstraint is always written. The primary constraint comes before the
                // secondary, and both are inserted as given.
                String result = "";
                int loop;
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":TypeParameterDeclaration\"" + serializeDeclarationAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn, name);
                string constructorConstraint1;
                if (constructorConstraint) constructorConstraint1 = "true"; else constructorConstraint1 = "false";
                result = result + " constructorConstraint=\"" + constructorConstraint1 + "\"";
                result = result + ">\n";
                if (primaryConstraint != null) {
                        result = result + primaryConstraint;
                }
                if (secondaryConstraint != null) {
                        result = result + secondaryConstraint;
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes a primary constraint node.
        /*!
          This methods serializes a primary constraint node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param _class Value assigned to the class attribute.
          \param _struct Value assigned to the struct attribute.
          \param classType Value assigned to the childNode element.
          \return A string containing the serialization.
        */	
        public String serializePrimaryConstraint(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, bool _class, bool _struct, String classType) {
                // Both class and struct are always written, even when both are false.
                String result = "";
                int loop;
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":PrimaryConstraint\"" + serializeNodeAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn);
                string class1;
                if (_class) class1 = "true"; else class1 = "false";
                result = result + " class=\"" + class1 + "\"";
                string struct1;
                if (_struct) struct1 = "true"; else struct1 = "false";
                result = result + " struct=\"" + struct1 + "\"";
                result = result + ">\n";
                if (classType != null) {
                        result = result + classType;
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes a secondary constraint node.
        /*!
          This methods serializes a secondary constraint node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param interfacesAndParameters Value assigned to the childNode element.
          \return A string containing the serialization.
        */	
        public String serializeSecondaryConstraint(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, List<string> interfacesAndParameters) {
                // The types are inserted as given and the list is emptied.
                String result = "";
                int loop;
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":SecondaryConstraint\"" + serializeNodeAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn);
                result = result + ">\n";
                if (interfacesAndParameters != null) {
                        String typesString = concatenate(interfacesAndParameters, true);
                        if (typesString != null) {
                                result = result + typesString;
                        }
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes an inheritance node.
        /*!
          This methods serializes an inheritance node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param baseClass Value assigned to the childNode element.
          \param baseInterfaces Value assigned to the childNode element.
          \return A string containing the serialization.
        */	
        public String serializeInheritance(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String baseClass, List<string> baseInterfaces) {
                // Model properties first, then the base class, then the base interfaces. The
                // interface list is emptied.
                String result = "";
                int loop;
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":Inheritance\"" + serializeNodeAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn);
                result = result + ">\n";
                String propertiesString = "";
                if (modelProperties != null) {
                        String modProps = concatenate(modelProperties, true);
                        if (modProps != null) {
                                propertiesString = propertiesString + modProps;
                        }
                }
                if (propertiesString != null) {
                        result = result + propertiesString;
                }
                if (baseClass!= null) {
                        result = result + baseClass;
                }
                if (baseInterfaces != null) {
                        String typesString = concatenate(baseInterfaces, true);
                        if (typesString != null) {
                                result = result + typesString;
                        }
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes an enum literal node.
        /*!
          This methods serializes an enum literal node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param documentation Value assigned to the documentation element.
          \param name Name to be ascribed to the model object.
          \param attributeSections Value assigned to the element.
          \return A string containing the serialization.
        */	
        public String serializeEnumLiteral(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String documentation, String name, String attributeSections, String value) {
                // The value is written verbatim, so it must need no escaping. A null value omits
                // the attribute.
                String result = "";
                int loop;
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":EnumLiteral\"" + serializeDeclarationAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn, name);
                if (value != null) {
                        result = result + " value=\"" + value + "\"";
                }
                result = result + ">\n";
                if ((modelProperties != null) || (documentation != null) || (attributeSections != null)) {
                        result = result + serializeDeclarationElements(level + 1, modelProperties, documentation, attributeSections);
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes a method, destructor, or operator declaration node.
        /*!
          This methods serializes a method, destructor, or operator declaration node.
          \param timTypeName Name of the TIM type to be used in generating the xsi:type.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param documentation Value assigned to the documentation element.
          \param name Name to be ascribed to the model object.
          \param attributeSections Value assigned to the element.
          \param modifiers Value assigned to the modifiers attribute.
          \param body Value assigned to the body element.
          \param typeParameters Value assigned to the childNode element.
          \param parameters Value assigned to the childNode element.
          \param returnType Value assigned to the childNode element.
          \param exceptionsList Value assigned to the childNode element.
          \param interfaceType Value assigned to the childNode element.
          \param partial Value assigned to the partial attribute.
          \param declaration Value assigned to the declaration attribute.
          \param definition Value assigned to the definition attribute.
          \return A string containing the serialization.
        */	
        public String serializeMethodOrDestructor(string timTypeName, String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String documentation, String name, String attributeSections, int modifiers, String body, List<string> typeParameters, List<string> parameters, String returnType, String exceptionsList, String interfaceType, bool partial, bool declaration, bool definition) {
                // timTypeName becomes the suffix of xsi:type, so "X" gives xsi:type="model:X".
                String result = "";
                int loop; 
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":" + timTypeName + "\"" + serializeTypeMemberDeclarationAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn, name, modifiers);
                // partial, declaration and definition are always written, each as "true" or
                // "false".
                result = result + " partial=\"" + serializeBool(partial) + "\"";
                result = result + " declaration=\"" + serializeBool(declaration) + "\"";
                string definition1;
                if (definition) definition1 = "true"; else definition1 = "false";
                result = result + " definition=\"" + definition1 + "\"";
                result = result + ">\n";
                result = result + serializeMethodElements(level + 1, modelProperties, documentation, attributeSections, body, typeParameters, parameters, returnType, exceptionsList, interfaceType);
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes a constructor declaration node.
        /*!
          This methods serializes a constructor declaration node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param documentation Value assigned to the documentation element.
          \param name Name to be ascribed to the model object.
          \param attributeSections Value assigned to the element.
          \param modifiers Value assigned to the modifiers attribute.
          \param body Value assigned to the body element.
          \param typeParameters Value assigned to the childNode element.
          \param parameters Value assigned to the childNode element.
          \param returnType Value assigned to the childNode element.
          \param exceptionsList Value assigned to the childNode element.
          \param interfaceType Value assigned to the childNode element.
          \param initializer Value assigned to the initializer element.
          \return A string containing the serialization.
        */	
        public String serializeConstructor(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String documentation, String name, String attributeSections, int modifiers, String body, List<string> typeParameters, List<string> parameters, String returnType, String exceptionsList, String interfaceType, String initializer) {
                // Unlike a field's initializer, this one is inserted as given after the body,
                // without CDATA, so it must already be serialized.
                String result = "";
                int loop; 
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":Constructor\"" + serializeTypeMemberDeclarationAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn, name, modifiers);
                result = result + ">\n";
                result = result + serializeMethodElements(level + 1, modelProperties, documentation, attributeSections, body, typeParameters, parameters, returnType, exceptionsList, interfaceType);
                if (initializer != null) {
                        result = result + initializer;
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes an indexer declaration node.
        /*!
          This methods serializes a indexer declaration node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param documentation Value assigned to the documentation element.
          \param name Name to be ascribed to the model object.
          \param attributeSections Value assigned to the element.
          \param modifiers Value assigned to the modifiers attribute.
          \param body Value assigned to the body element.
          \param typeParameters Value assigned to the childNode element.
          \param parameters Value assigned to the childNode element.
          \param returnType Value assigned to the childNode element.
          \param exceptionsList Value assigned to the childNode element.
          \param interfaceType Value assigned to the childNode element.
          \param getAccessor Value assigned to the childNode element.
          \param setAccessor Value assigned to the childNode element.
          \return A string containing the serialization.
        */	
        public String serializeIndexer(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String documentation, String name, String attributeSections, int modifiers, String body, List<string> typeParameters, List<string> parameters, String returnType, String exceptionsList, String interfaceType, String getAccessor, String setAccessor) {
                // The accessors follow the body, get before set.
                String result = "";
                int loop; 
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":Indexer\"" + serializeTypeMemberDeclarationAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn, name, modifiers);
                result = result + ">\n";
                result = result + serializeMethodElements(level + 1, modelProperties, documentation, attributeSections, body, typeParameters, parameters, returnType, exceptionsList, interfaceType);
                if (getAccessor != null) {
                        result = result + getAccessor;
                }
                if (setAccessor != null) {
                        result = result + setAccessor;
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes an operator declaration node.
        /*!
          This methods serializes an operator declaration node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param documentation Value assigned to the documentation element.
          \param name Name to be ascribed to the model object.
          \param attributeSections Value assigned to the element.
          \param modifiers Value assigned to the modifiers attribute.
          \param body Value assigned to the body element.
          \param typeParameters Value assigned to the childNode element.
          \param parameters Value assigned to the childNode element.
          \param returnType Value assigned to the childNode element.
          \param exceptionsList Value assigned to the childNode element.
          \param interfaceType Value assigned to the childNode element.
          \param conversion Value assigned to the conversion attribute.
          \param _explicit Value assigned to the explicit attribute.
          \param unary Value assigned to the unary attribute.
          \return A string containing the serialization.
        */	
        public String serializeOperator(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String documentation, String name, String attributeSections, int modifiers, String body, List<string> typeParameters, List<string> parameters, String returnType, String exceptionsList, String interfaceType, bool conversion, bool _explicit, bool unary) {
                // conversion, explicit and unary are always written.
                String result = "";
                int loop;
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":Operator\"" + serializeTypeMemberDeclarationAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn, name, modifiers);
                result = result + " conversion=\"" + serializeBool(conversion) + "\"";
                result = result + " explicit=\"" + serializeBool(_explicit) + "\"";
                string unary1;
                if (unary) unary1 = "true"; else unary1 = "false";
                result = result + " unary=\"" + unary1 + "\"";
                result = result + ">\n";
                result = result + serializeMethodElements(level + 1, modelProperties, documentation, attributeSections, body, typeParameters, parameters, returnType, exceptionsList, interfaceType);
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes a field declaration node.
        /*!
          This methods serializes a field declaration node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param documentation Value assigned to the documentation element.
          \param name Name to be ascribed to the model object.
          \param attributeSections Value assigned to the element.
          \param modifiers Value assigned to the modifiers attribute.
          \param type Value assigned to the childNode element.
          \param constant Value assigned to the constant attribute.
          \param initializer Value assigned to the initializer element.
          \return A string containing the serialization.
        */	
        public String serializeField(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String documentation, String name, String attributeSections, int modifiers, String type, bool constant, String initializer) {
                // Declaration children at level + 1, then the type element.
                String result = "";
                int loop;
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":Field\"" + serializeTypeMemberDeclarationAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn, name, modifiers);
                string constant1;
                if (constant) constant1 = "true"; else constant1 = "false";
                result = result + " constant=\"" + constant1 + "\"";
                result = result + ">\n";
                String fieldElements = "";
                fieldElements = fieldElements + serializeDeclarationElements(level + 1, modelProperties, documentation, attributeSections);
                if (type != null) {
                        fieldElements = fieldElements + type;
                }
                result = result + fieldElements;
                // A field initializer is source text, so it is wrapped in CDATA and indented one
                // level deeper than the field.
                if (initializer != null) {
                        for (loop = level + 1; loop > 0; loop--) {
                                result = result + " ";
                        }
                        result = result + "<initializer>" + normalizeMethodBody(initializer) + "</initializer>\n";
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }
        
        //! Serializes an event declaration node.
        /*!
          This methods serializes an event declaration node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param documentation Value assigned to the documentation element.
          \param name Name to be ascribed to the model object.
          \param attributeSections Value assigned to the element.
          \param modifiers Value assigned to the modifiers attribute.
          \param type Value assigned to the childNode element.
          \param initializer Value assigned to the initializer element.
          \param addAccessor Value assigned to the childNode element.
          \param removeAccessor Value assigned to the childNode element.
          \param interfaceType Value assigned to the childNode element.
          \return A string containing the serialization.
        */	
        public String serializeEvent(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String documentation, String name, String attributeSections, int modifiers, String type, bool hasAccessor, String initializer, String addAccessor, String removeAccessor, String interfaceType) {
                // hasAccessor is always written. The initializer is wrapped in CDATA and the
                // accessors and interface type are inserted as given.
                String result = "";
                int loop;
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":Event\"" + serializeTypeMemberDeclarationAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn, name, modifiers);
                string hasAccessor1;
                if (hasAccessor) hasAccessor1 = "true"; else hasAccessor1 = "false";
                result = result + " hasAccessor=\"" + hasAccessor1 + "\"";
                result = result + ">\n";
                result = result + serializeVariableElements(level + 1, modelProperties, documentation, attributeSections, type);
                if (initializer != null) {
                        for (loop = level + 1; loop > 0; loop--) {
                                result = result + " ";
                        }
                        result = result + "<initializer>" + normalizeMethodBody(initializer) + "</initializer>\n";
                }
                if (addAccessor != null) {
                        result = result + addAccessor;
                }
                if (removeAccessor != null) {
                        result = result + removeAccessor;
                }
                if (interfaceType != null) {
                        result = result + interfaceType;
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes a property declaration node.
        /*!
          This methods serializes a property declaration node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param documentation Value assigned to the documentation element.
          \param name Name to be ascribed to the model object.
          \param attributeSections Value assigned to the element.
          \param modifiers Value assigned to the modifiers attribute.
          \param type Value assigned to the childNode element.
          \param getAccessor Value assigned to the childNode element.
          \param setAccessor Value assigned to the childNode element.
          \param interfaceType Value assigned to the childNode element.
          \param isAuto Value assigned to the auto attribute.
          \return A string containing the serialization.
        */	
        public String serializeProperty(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String documentation, String name, String attributeSections, int modifiers, String type, String getAccessor, String setAccessor, String interfaceType, bool isAuto) {
                // The auto attribute is always written. Get, set and interface type follow the
                // type element.
                String result = "";
                int loop;
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":Property\"" + serializeTypeMemberDeclarationAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn, name, modifiers);
                string isAuto1;
                if (isAuto) isAuto1 = "true"; else isAuto1 = "false";
                result = result + " auto=\"" + isAuto1 + "\"";
                result = result + ">\n";
                result = result + serializeVariableElements(level + 1, modelProperties, documentation, attributeSections, type);
                if (getAccessor != null) {
                        result = result + getAccessor;
                }
                if (setAccessor != null) {
                        result = result + setAccessor;
                }
                if (interfaceType != null) {
                        result = result + interfaceType;
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes a parameter declaration node.
        /*!
          This methods serializes a parameter declaration node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param documentation Value assigned to the documentation element.
          \param name Name to be ascribed to the model object.
          \param attributeSections Value assigned to the element.
          \param modifiers Value assigned to the modifiers attribute.
          \param type Value assigned to the childNode element.
          \param paramModifier Value assigned to the paramModifier attribute.
          \return A string containing the serialization.
        */	
        public String serializeParameter(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String documentation, String name, String attributeSections, int modifiers, String type, String paramModifier) {
                // paramModifier is written verbatim when not null, and modifiers is written even
                // for a parameter.
                String result = "";
                int loop;
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":Parameter\"" + serializeTypeMemberDeclarationAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn, name, modifiers);
                if (paramModifier != null) {
                        result = result + " paramModifier=\"" + paramModifier + "\"";
                }
                result = result + ">\n";
                String paramElements = "";
                paramElements = paramElements + serializeDeclarationElements(level + 1, modelProperties, documentation, attributeSections);
                if (type != null) {
                        paramElements = paramElements + type;
                }
                result = result + paramElements;
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes a property, indexer, or event accessor.
        /*!
          This methods serializes a property, indexer, or evrnt accessor.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param documentation Value assigned to the documentation element.
          \param name Name to be ascribed to the model object.
          \param attributeSections Value assigned to the element.
          \param codeBlock Value assigned to the codeBlock element.
          \param accessorVisibility Value assigned to the visibility attribute.
          \return A string containing the serialization.
        */	
        public String serializeAccessor(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String documentation, String name, String attributeSections, String codeBlock, String accessorVisibility) {
                // visibility is always written. Concatenating a null value leaves it empty:
                // visibility="".
                String result = "";
                int loop;
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":Accessor\"" + serializeDeclarationAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn, name);
                result = result + " visibility=\"" + accessorVisibility + "\"";
                result = result + ">\n";
                result = result + serializeDeclarationElements(level + 1, modelProperties, documentation, attributeSections);
                // The code block is wrapped in CDATA, one level deeper than the accessor.
                if (codeBlock != null) {
                        for (loop = level + 1; loop > 0; loop--) {
                                result = result + " ";
                        }
                        result = result + "<codeBlock>" + normalizeMethodBody(codeBlock) + "</codeBlock>\n";
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes a PrimitiveType node.
        /*!
          This methods serializes a PrimitiveType node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param rawString Value assigned to the rawString element.
          \param basicDataType Value assigned to the basicDataType attribute.
          \return A string containing the serialization.
        */	
        public String serializePrimitiveType(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String rawString, String basicDataType) {
                // basicDataType is written verbatim when not null. Then come model properties and
                // rawString at level + 1.
                String result = "";
                int loop;
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":PrimitiveType\"" + serializeNodeAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn);
                if (basicDataType != null) {
                        result = result + " basicDataType=\"" + basicDataType + "\"";
                }
                result = result + ">\n";
                result = result + serializeTypeElements(level + 1, modelProperties, rawString);
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes a ArrayType node.
        /*!
          This methods serializes a ArrayType node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param rawString Value assigned to the rawString element.
          \param numberOfDimensions Value assigned to the numberOfDimensions attribute.
          \param componentType Value assigned to the childNode element.
          \return A string containing the serialization.
        */	
        public String serializeArrayType(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String rawString, int numberOfDimensions, String componentType) {
                String result = "";
                int loop;
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":ArrayType\"" + serializeNodeAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn);
                // Written as a decimal integer, so 2 gives numberOfDimensions="2".
                result = result + " numberOfDimensions=\"" + numberOfDimensions + "\"";
                result = result + ">\n";
                result = result + serializeTypeElements(level + 1, modelProperties, rawString);
                if (componentType != null) {
                        result = result + componentType;
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes a UserDefinedType node.
        /*!
          This methods serializes a UserDefinedType node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param rawString Value assigned to the rawString element.
          \param kind Value assigned to the kind attribute.
          \param filePath Value assigned to the filePath attribute.
          \param constructedType Value assigned to the constructedType attribute.
          \param notFullyResolved Value assigned to the notFullyResolved attribute.
          \param name Value assigned to the childNode element.
          \return A string containing the serialization.
        */	
        public String serializeUserDefinedType(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String rawString, String kind, String filePath, bool constructedType, bool notFullyResolved, String name) {
                // Writes kind as "CLASS" when null. constructedType and notFullyResolved are
                // always written. filePath is written verbatim here, unlike the escaped filePath
                // of the compilation unit.
                String result = "";
                int loop;
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":UserDefinedType\"" + serializeNodeAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn);
                if (kind == null) kind = "CLASS";
                result = result + " kind=\"" + kind + "\"";
                if (filePath != null) {
                        result = result + " filePath=\"" + filePath + "\"";
                }
                string constructedType1;
                if (constructedType) constructedType1 = "true"; else constructedType1 = "false";
                result = result + " constructedType=\"" + constructedType1 + "\"";
                string notFullyResolved1;
                if (notFullyResolved) notFullyResolved1 = "true"; else notFullyResolved1 = "false";
                result = result + " notFullyResolved=\"" + notFullyResolved1 + "\"";
                result = result + ">\n";
                result = result + serializeTypeElements(level + 1, modelProperties, rawString);
                if (name != null) {
                        // The name element follows rawString unchanged.
                        result = result + name;
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes a PointerType node.
        /*!
          This methods serializes a PointerType node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param rawString Value assigned to the rawString element.
          \param componentType Value assigned to the childNode element.
          \return A string containing the serialization.
        */	
        public String serializePointerType(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String rawString, String componentType) {
                String result = "";
                int loop;
                indent(ref result, level);
                // The component type follows rawString unchanged.
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":PointerType\"" + serializeNodeAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn);
                result = result + ">\n";
                result = result + serializeTypeElements(level + 1, modelProperties, rawString);
                if (componentType != null) {
                        result = result + componentType;
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes a TypeParameterRef node.
        /*!
          This methods serializes a TypeParameterRef node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param rawString Value assigned to the rawString element.
          \param typeParameterID Value assigned to the typeParameter attribute.
          \return A string containing the serialization.
        */	
        public String serializeTypeParameterRef(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String rawString, String typeParameterID) {
                String result = "";
                int loop;
                indent(ref result, level);
                // The type parameter id is written verbatim. A null id omits the attribute.
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":TypeParameterRef\"" + serializeNodeAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn);
                if (typeParameterID != null) {
                        result = result + " typeParameter=\"" + typeParameterID + "\"";
                }
                result = result + ">\n";
                result = result + serializeTypeElements(level + 1, modelProperties, rawString);
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes a NamespaceOrTypeName node.
        /*!
          This methods serializes a NamespaceOrTypeName node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param rawString Value assigned to the rawString element.
          \param namespaces Value assigned to the namespaces attribute.
          \param typeNameSegments Value assigned to the childNode element.
          \return A string containing the serialization.
        */	
        public String serializeNamespaceOrTypeName(String referenceName, int level, String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelProperties, String rawString, List<string> namespaces, List<string> typeNameSegments) {
                String result = "";
                int loop;
                indent(ref result, level);
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":NamespaceOrTypeName\"" + serializeNodeAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn);
                // The namespaces are joined by single spaces, so ["System", "Collections"] gives
                // namespaces="System Collections". A null or empty list omits the attribute.
                // Segments are written verbatim.
                if ((namespaces != null) && (namespaces.Count > 0)) {
                        result = result + " namespaces=\"";
                        for (int namespaceIndex = 0; namespaceIndex < namespaces.Count; namespaceIndex++) {
                                string separator;
                                if (namespaceIndex == 0) separator = ""; else separator = " ";
                                result = result + separator + namespaces[namespaceIndex];
                        }
                        result = result + "\"";
                }
                result = result + ">\n";
                result = result + serializeTypeElements(level + 1, modelProperties, rawString);
                if (typeNameSegments != null) {
                        String typeSegmentsString = concatenate(typeNameSegments, true);
                        if (typeSegmentsString != null) {
                                result = result + typeSegmentsString;
                        }
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes a TypeNameSegment node.
        /*!
          This methods serializes a TypeNameSegment node.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param identifier Value assigned to the identifier attribute.
          \param kind Value assigned to the kind attribute.
          \param typeArguments Value assigned to the childNode element.
          \return A string containing the serialization.
        */	
        public String serializeTypeNameSegment(String referenceName, int level, String tag, String identifier, String kind, List<string> typeArguments) {
                String result = "";
                int loop;
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                // A segment carries no node attributes, so no xmi:id, modifiable, generated or
                // position attributes.
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":TypeNameSegment\"";
                if (identifier != null) {
                        result = result + " identifier=\"" + identifier + "\"";
                }
                // A null kind is written as "CLASS". The identifier is written verbatim when not
                // null.
                if (kind == null) kind = "CLASS";
                result = result + " kind=\"" + kind + "\"";
                result = result + ">\n";
                if (typeArguments != null) {
                        String typeArgumentsString = concatenate(typeArguments, true);
                        if (typeArgumentsString != null) {
                                result = result + typeArgumentsString;
                        }
                }
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Removes type parameters from a name.
        /*!
          This utility function removes type parameters from a name that may contain type parameter specifications,
	  such as a type name or the value of an xmi:id attribute.
          \param typeName The type name.
          \return A string with all the type parameters removed.
        */
        public string removeTypeParameters(string typeName) {
                // Strips every <...> section, nested ones included, so
                // "N.List<Dictionary<K,V>>.Item" becomes "N.List.Item". Null input returns null.
                if (typeName == null) return null;
                int len = typeName.Length;
                char[] changeString = typeName.ToCharArray();
                // The result can only be shorter than the input, so an array of the input length
                // is always large enough.
                char[] resultArray = new char[len];
                // Nesting depth of angle brackets. Characters are kept only at depth 0, and the
                // brackets themselves are never kept. A '>' with no matching '<' makes the depth
                // negative, and everything after it is then dropped: "a>b" gives "a".
                int inTypeArgument = 0;
                int index, resultIndex;
                for (index = 0, resultIndex = 0; index < len; index++) 
		{
                        char nextChar = changeString[index];
                        if (nextChar == '<') 
			{
                                inTypeArgument++;
                        } 
			else if (nextChar == '>') 
			{
                                inTypeArgument--;
                        } 
			else if (inTypeArgument == 0) 
			{
                                resultArray[resultIndex] = nextChar;
                                resultIndex++;
                        }
                }
                // Only the first resultIndex characters were filled.
                return new String(resultArray, 0, resultIndex);
        }

        //! Serializes System.String as a UserDefinedType.
        /*!
          This methods serializes System.String as a UserDefinedType.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param rawString Value assigned to the rawString element.
          \return A string containing the serialization.
        */
        public String serializeSystemStringType(String referenceName, int level, String tag, bool _modifiable, bool _generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelPropertiesSF, String argRawString) {
                // Writes a fixed System.String type: an outer UserDefinedType, then a nested name
                // element with namespaces="System" and a single String segment. Three indentation
                // depths are used: level, level + 1 and level + 2.
                String result = "";
                for (int loop = level; loop > 0; loop--) {
                        result = result + " ";
                }
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":UserDefinedType\"" + serializeNodeAttributes(tag, _modifiable, _generated, startLine, startColumn, endLine, endColumn);
                result = result + " kind=\"CLASS\">\n"; // kind = CLASS
                // Whatever model properties were sent in, just follow up with the system string type...
                String propertiesString = "";
                if (modelPropertiesSF != null) {
                        String modProps = concatenate(modelPropertiesSF, true);
                        if (modProps != null) {
                                propertiesString = propertiesString + modProps;
                        }
                }
                if (propertiesString != null) {
                        result = result + propertiesString;
                }
                // The outer rawString is written as given, without CDATA, so it must need no
                // escaping.
                if (argRawString != null) {
                        for (int loop = level+1; loop > 0; loop--) {
                                result = result + " ";
                        }
                        result = result + "<rawString>" + argRawString + "</rawString>\n";
                }
                String typeElement = "";
                for (int loop = level+1; loop > 0; loop--) {
                        typeElement = typeElement + " ";
                }
                // The nested name element gets the same tag and positions as the outer element.
                typeElement = typeElement + "<name xsi:type=\"" + package + ":NamespaceOrTypeName\"" + serializeNodeAttributes(tag, _modifiable, _generated, startLine, startColumn, endLine, endColumn);
                typeElement = typeElement + " namespaces=\"System\">\n";
                if (argRawString != null) {
                        for (int loop = level+2; loop > 0; loop--) {
                                typeElement = typeElement + " ";
                        }
                        typeElement = typeElement + "<rawString>" + argRawString + "</rawString>\n";
                }
                else {
                        for (int loop = level+2; loop > 0; loop--) {
                                typeElement = typeElement + " ";
                        }
                        // With no raw string supplied, the nested name still gets a fixed
                        // rawString.
                        typeElement = typeElement + "<rawString>System.String</rawString>\n";
                }
                for (int loop = level+2; loop > 0; loop--) {
                        typeElement = typeElement + " ";
                }
                // A self-closing segment with a fixed identifier and kind.
                typeElement = typeElement + "<typeNameSegments xsi:type=\"" + package + ":TypeNameSegment\" identifier=\"String\" kind=\"CLASS\"/>\n";
                for (int loop = level+1; loop > 0; loop--) {
                        typeElement = typeElement + " ";
                }
                typeElement = typeElement + "</name>\n";
                result = result + typeElement;
                for (int loop = level; loop > 0; loop--) {
                        result = result + " ";
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes System.Object as a UserDefinedType.
        /*!
          This methods serializes System.Object as a UserDefinedType.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param rawString Value assigned to the rawString element.
          \return A string containing the serialization.
        */
        public String serializeSystemObjectType(String referenceName, int level, String tag, bool _modifiable, bool _generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelPropertiesSF, String argRawString) {
                // Same layout as the System.String form, but for Object. When argRawString is null
                // the nested rawString falls back to System.Object.
                String result = "";
                for (int loop = level; loop > 0; loop--) {
                        result = result + " ";
                }
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":UserDefinedType\"" + serializeNodeAttributes(tag, _modifiable, _generated, startLine, startColumn, endLine, endColumn);
                result = result + " kind=\"CLASS\">\n"; // kind = CLASS
                // Whatever model properties were sent in, just follow up with the system object type...
                String propertiesString = "";
                if (modelPropertiesSF != null) {
                        String modProps = concatenate(modelPropertiesSF, true);
                        if (modProps != null) {
                                propertiesString = propertiesString + modProps;
                        }
                }
                if (propertiesString != null) {
                        result = result + propertiesString;
                }
                if (argRawString != null) {
                        for (int loop = level+1; loop > 0; loop--) {
                                result = result + " ";
                        }
                        result = result + "<rawString>" + argRawString + "</rawString>\n";
                }
                String typeElement = "";
                for (int loop = level+1; loop > 0; loop--) {
                        typeElement = typeElement + " ";
                }
                typeElement = typeElement + "<name xsi:type=\"" + package + ":NamespaceOrTypeName\"" + serializeNodeAttributes(tag, _modifiable, _generated, startLine, startColumn, endLine, endColumn);
                typeElement = typeElement + " namespaces=\"System\">\n";
                if (argRawString != null) {
                        for (int loop = level+2; loop > 0; loop--) {
                                typeElement = typeElement + " ";
                        }
                        typeElement = typeElement + "<rawString>" + argRawString + "</rawString>\n";
                }
                else {
                        for (int loop = level+2; loop > 0; loop--) {
                                typeElement = typeElement + " ";
                        }
                        typeElement = typeElement + "<rawString>System.Object</rawString>\n";
                }
                for (int loop = level+2; loop > 0; loop--) {
                        typeElement = typeElement + " ";
                }
                typeElement = typeElement + "<typeNameSegments xsi:type=\"" + package + ":TypeNameSegment\" identifier=\"Object\" kind=\"CLASS\"/>\n";
                for (int loop = level+1; loop > 0; loop--) {
                        typeElement = typeElement + " ";
                }
                typeElement = typeElement + "</name>\n";
                result = result + typeElement;
                for (int loop = level; loop > 0; loop--) {
                        result = result + " ";
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes a System.{cs structType} as a UserDefinedType.
        /*!
          This methods serializes a System.{cs structType} as a UserDefinedType.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param rawString Value assigned to the rawString element.
          \param structName Value assigned to the identifier attribute.
          \return A string containing the serialization.
        */
        public String serializeSystemStructType(String referenceName, int level, String tag, bool _modifiable, bool _generated, int startLine, int startColumn, int endLine, int endColumn, List<string> modelPropertiesSF, String argRawString, String structName) {
                // Returns null when there is no struct name, so nothing is emitted for that child.
                if (structName == null) {
                        return null;
                }
                String result = "";
                for (int loop = level; loop > 0; loop--) {
                        result = result + " ";
                }
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":UserDefinedType\"" + serializeNodeAttributes(tag, _modifiable, _generated, startLine, startColumn, endLine, endColumn);
                // kind is fixed to STRUCT on the outer element and on the segment.
                result = result + " kind=\"STRUCT\">\n"; // kind = STRUCT
                // Whatever model properties were sent in, just follow up with the system type...
                String propertiesString = serializeNodeElements(modelPropertiesSF);
                if (propertiesString != null) {
                        result = result + propertiesString;
                }
                if (argRawString != null) {
                        for (int loop = level+1; loop > 0; loop--) {
                                result = result + " ";
                        }
                        result = result + "<rawString>" + argRawString + "</rawString>\n";
                }
                String typeElement = "";
                for (int loop = level+1; loop > 0; loop--) {
                        typeElement = typeElement + " ";
                }
                typeElement = typeElement + "<name xsi:type=\"" + package + ":NamespaceOrTypeName\"" + serializeNodeAttributes(tag, _modifiable, _generated, startLine, startColumn, endLine, endColumn);
                typeElement = typeElement + " namespaces=\"System\">\n";
                // Unlike the string and object forms, no fallback rawString is written when
                // argRawString is null.
                if (argRawString != null) {
                        for (int loop = level+2; loop > 0; loop--) {
                                typeElement = typeElement + " ";
                        }
                        typeElement = typeElement + "<rawString>" + argRawString + "</rawString>\n";
                }
                for (int loop = level+2; loop > 0; loop--) {
                        typeElement = typeElement + " ";
                }
                // The struct name is written verbatim as the segment identifier.
                typeElement = typeElement + "<typeNameSegments xsi:type=\"" + package + ":TypeNameSegment\" identifier=\"" + structName + "\" kind=\"STRUCT\"/>\n";
                for (int loop = level+1; loop > 0; loop--) {
                        typeElement = typeElement + " ";
                }
                typeElement = typeElement + "</name>\n";
                result = result + typeElement;
                for (int loop = level; loop > 0; loop--) {
                        result = result + " ";
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Serializes a map entry.
        /*!
          This methods serializes a map entry.
          \param referenceName Name of the tag to be used to enclose the model object.
          \param level Indentation level of the element to be generated.
          \param key Value assigned to the key element.
          \param value Value assigned to the value element.
          \return A string containing the serialization.
        */
        public String serializeMapEntry(String referenceName, int level, String key, String value) {
                // Returns null only when both key and value are null. If just one is null, it
                // becomes an empty element such as <value></value>.
                if ((key == null) && (value == null)) {
                        return null;
                }
                String result = "";
                int loop;
                for (loop = level; loop > 0; loop--) {
                        result = result + " ";
                }
                result = result + "<" + referenceName + " xsi:type=\"" + package + ":MapEntry\">\n";
                for (loop = level+1; loop > 0; loop--) {
                        result = result + " ";
                }
                // Key and value are wrapped in CDATA, indented one level deeper than the entry.
                result = result + "<key>" + normalizeMethodBody(key) + "</key>\n";
                for (loop = level+1; loop > 0; loop--) {
                        result = result + " ";
                }
                result = result + "<value>" + normalizeMethodBody(value) + "</value>\n";
                if (level > 0) {
                        for (loop = level; loop > 0; loop--) {
                                result = result + " ";
                        }
                }
                result = result + "</" + referenceName + ">\n";
                return result;
        }

        //! Initializes the serializer.
        /*!
          Initializes the serializer.
        */
        protected void initialize() {
                // Resets the same three values the constructor sets.
                xmlEncoding = "UTF-8";
                package = "model";
                nsURI = "com.ibm.xtools.cli.model";
        }

        //! Serializes the nodes' attributes.
        /*!
          This method serializes the xmi:id, modifiable, generated, startLine, startColumn, endLine, and endColumn attributes.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \return A string containing the serialization.
        */	
        protected String serializeNodeAttributes(String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn) {
                String result = "";

                // The tag is inserted verbatim as xmi:id, so it must not contain quotes, '&' or
                // '<'. A null tag omits the attribute entirely.
                if (tag != null) {
                        result = result + " xmi:id=\"" + tag + "\"";
                }
                // Unlike the position attributes, modifiable and generated are always written.
                result = result + " modifiable=\"" + serializeBool(modifiable) + "\"";
                result = result + " generated=\"" + serializeBool(generated) + "\"";

                // -1 means the position is unknown and the attribute is left out. Example:
                // startLine 3 and the rest -1, with both flags false, gives ' modifiable="false"
                // generated="false" startLine="3"'. Every attribute starts with a space so the
                // result can follow the element name directly.
                if (startLine != -1) {
                        result = result + " startLine=\"" + startLine + "\"";
                }
                if (startColumn != -1) {
                        result = result + " startColumn=\"" + startColumn + "\"";
                }
                if (endLine != -1) {
                        result = result + " endLine=\"" + endLine + "\"";
                }
                if (endColumn != -1) {
                        result = result + " endColumn=\"" + endColumn + "\"";
                }

                return result;
        }

        //! Serializes a declaration's attributes.
        /*!
          This method serializes an element's name, nodeID, modifiable, generated,
          startLine, startColumn, endLine, and endColumn attributes.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param name Name to be ascribed to the model object.
          \return A string containing the serialization.
        */	
        protected String serializeDeclarationAttributes(String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, String name) {
                String result = serializeNodeAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn);

                // An empty name is treated like null and omitted. A non-empty name is escaped
                // because it is user text placed inside a quoted attribute.
                if ((name != null) && (name.Length > 0)) {
                        result = result + " name=\"" + normalize(name) + "\"";
                }
                return result;
        }

        //! Serializes a namespace-member-declaration's attributes.
        /*!
          This method serializes an element's name, fullyQualifiedName, nodeID, modifiable,
          generated, startLine, startColumn, endLine, and endColumn attributes.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param name Name to be ascribed to the model object.
          \param fullyQualifiedName Value assigned to the fullyQualifiedName attribute.
          \return A string containing the serialization.
        */	
        protected String serializeNamespaceMemberDeclarationAttributes(String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, String name, String fullyQualifiedName) {
                String result = serializeDeclarationAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn, name);

                // Type argument lists are stripped but nothing is escaped, so "N.List<T>" is
                // written as fullyQualifiedName="N.List". An empty or null value omits the
                // attribute.
                if ((fullyQualifiedName != null) && (fullyQualifiedName.Length > 0)) {
                        result = result + " fullyQualifiedName=\"" + removeTypeParameters(fullyQualifiedName) + "\"";
                }
                return result;
        }

        //! Serializes a type-member-declaration's attributes.
        /*!
          This method serializes an element's name, nodeID, modifiable, generated,
          startLine, startColumn, endLine, and endColumn attributes.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param name Name to be ascribed to the model object.
          \param modifiers Value assigned to the modifiers attribute.
          \return A string containing the serialization.
        */	
        protected String serializeTypeMemberDeclarationAttributes(String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, String name, int modifiers) {
                // Modifiers are written as a plain decimal integer after the name, so 0 gives
                // modifiers="0".
                return serializeDeclarationAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn, name) +
                        " modifiers=\"" + modifiers + "\"";
        }

        //! Serializes a type-declaration's attributes.
        /*!
          This method serializes an element's name, fullyQualifiedName, nodeID, modifiable,
          generated, startLine, startColumn, endLine, and endColumn attributes.
          \param tag The value to be used as the xmi:id attribute's value. If this is null, xmi:id is not present in the generated XML.
          \param modifiable Value assigned to the modifiable attribute of AST nodes.
          \param generated Value assigned to the generated attribute of AST nodes.
          \param startLine Value assigned to the startLine attribute of AST nodes.
          \param startColumn Value assigned to the startColumn attribute of AST nodes.
          \param endLine Value assigned to the endLine attribute of AST nodes.
          \param endColumn Value assigned to the endColumn attribute of AST nodes.
          \param name Name to be ascribed to the model object.
          \param fullyQualifiedName Value assigned to the fullyQualifiedName attribute.
          \param modifiers Value assigned to the modifiers attribute.
          \return A string containing the serialization.
        */	
        protected String serializeTypeDeclarationAttributes(String tag, bool modifiable, bool generated, int startLine, int startColumn, int endLine, int endColumn, String name, String fullyQualifiedName, int modifiers) {
                // Same as the type member form, but fullyQualifiedName comes before modifiers.
                return serializeNamespaceMemberDeclarationAttributes(tag, modifiable, generated, startLine, startColumn, endLine, endColumn, name, fullyQualifiedName) +
                        " modifiers=\"" + modifiers + "\"";
        }

        //! Serializes a node's child elements.
        /*!
          This method serializes a node's child elements.
          \param modelProperties Value assigned to the modelProperty element.
          \return A string containing the serialization.
        */
        protected String serializeNodeElements(List<string> modelProperties) {
                // Same as concatenate, but returns an empty string instead of null, so the result
                // can be appended without a check. The list is emptied.
                String result = "";
                if (modelProperties != null) {
                        String propertiesString = concatenate(modelProperties, true);
                        if(propertiesString != null) {
                                result = result + propertiesString;
                        }
                }
                return result;
        }

        //! Serializes a declaration's child elements.
        /*!
          This method serializes an element's documentation and attributeSections child nodes.
          \param level Indentation level of the element to be generated.
          \param documentation Value assigned to the documentation element.
          \param attributeSections Value assigned to the element.
          \return A string containing the serialization.
        */	
        protected String serializeDeclarationElements(int level, List<string> modelProperties, String documentation, String attributeSections) {
                // Children are emitted in a fixed order: model properties as given, then
                // documentation, then attributeSections. Level is the indentation of these
                // children, so callers pass their own level + 1. With all three null the result is
                // empty.
                String result = "";
                String modelPropertyString = "";

                if (modelProperties != null) {
                        String modProps = concatenate(modelProperties, true);
                        if (modProps != null) {
                                modelPropertyString = modelPropertyString + modProps;
                        }
                }
                result = result + modelPropertyString;

                // Documentation is free text, so it goes into CDATA rather than being
                // entity-escaped.
                if (documentation != null) {
                        if (level > 0) {
                                for (int loop = level; loop > 0; loop--) {
                                        result = result + " ";
                                }
                        }
                        result = result + "<documentation>" + normalizeMethodBody(documentation) + "</documentation>\n";
                }
                // Attribute sections are raw source text and are wrapped in CDATA like
                // documentation.
                if (attributeSections != null) {
                        if (level > 0) {
                                for (int loop = level; loop > 0; loop--) {
                                        result = result + " ";
                                }
                        }
                        result = result + "<attributeSections>" + normalizeMethodBody(attributeSections) + "</attributeSections>\n";
                }

                return result;
        }

        //! Serializes a type node's child elements.
        /*!
          This method serializes a type node's rawString child node.
          \param level Indentation level of the element to be generated.
          \param rawString Value assigned to the element.
          \return A string containing the serialization.
        */
        protected String serializeTypeElements(int level, List<string> modelProperties, String rawString) {
                // Model properties first, then rawString in CDATA at the given level. With both
                // null the result is empty.
                String result = "";
                String propertiesString = "";

                if (modelProperties != null) {
                        String modProps = concatenate(modelProperties, true);
                        if (modProps != null) {
                                propertiesString = propertiesString + modProps;
                        }
                }
                result = result + propertiesString;

                if (rawString != null) {
                        if (level > 0) {
                                for (int loop = level; loop > 0; loop--) {
                                        result = result + " ";
                                }
                        }
                        result = result + "<rawString>" + normalizeMethodBody(rawString) + "</rawString>\n";
                }

                return result;
        }

        //! Serializes a method, destructor or operator-like element's child elements.
        /*!
          This method serializes a method, destructor or operator-like element's documentation, attributeSections, typeParameters,
          parameters, returnType, exceptionsList and body child nodes.
          \param level Indentation level of the element to be generated.
          \param documentation Value assigned to the documentation element.
          \param attributeSections Value assigned to the element.
          \param body Value assigned to the body element.
          \param typeParameters Value assigned to the childNode element.
          \param parameters Value assigned to the childNode element.
          \param returnType Value assigned to the childNode element.
          \param exceptionsList Value assigned to the childNode element.
          \param interfaceType Value assigned to the childNode element.
          \return A string containing the serialization.
        */	
        protected String serializeMethodElements(int level, List<string> modelProperties, String documentation, String attributeSections, String body, List<string> typeParameters, List<string> parameters, String returnType, String exceptionsList, String interfaceType) {
                // Order: declaration children, type parameters, parameters, return type,
                // exceptions list, interface type, and body last. All but the body are inserted as
                // already serialized strings.
                String result = "";
                result += serializeDeclarationElements(level, modelProperties, documentation, attributeSections);
                if (typeParameters != null) {
                        String typeParametersString = concatenate(typeParameters, true);
                        if (typeParametersString != null) {
                                result = result + typeParametersString;
                        }
                }
                if (parameters != null) {
                        String paramsString = concatenate(parameters, true);
                        if (paramsString != null) {
                                result = result + paramsString;
                        }
                }
                if (returnType != null) {
                        result = result + returnType;
                }
                if (exceptionsList != null) {
                        result = result + exceptionsList;
                }
                if (interfaceType != null) {
                        result = result + interfaceType;
                }
                // The body is the only child here that is wrapped in CDATA, so it can hold any
                // source text, including "]]>".
                if (body != null) {
                        if (level > 0) {
                                for (int loop = level; loop > 0; loop--) {
                                        result = result + " ";
                                }
                        }

                        result = result + "<body>" + normalizeMethodBody(body) + "</body>\n";
                }
                return result;
        }

        //! Serializes a variable element's child elements.
        /*!
          This method serializes a variable element's documentation, attributeSections, and type child nodes.
          \param level Indentation level of the element to be generated.
          \param documentation Value assigned to the documentation element.
          \param attributeSections Value assigned to the element.
          \param type Value assigned to the childNode element.
          \return A string containing the serialization.
        */
        protected String serializeVariableElements(int level, List<string> modelProperties, String documentation, String attributeSections, String type) {
                // Declaration children followed by the type element, which is inserted as given.
                String elements = "";
                elements = elements + serializeDeclarationElements(level, modelProperties, documentation, attributeSections);
                if (type != null) {
                        elements = elements + type;
                }
                return elements;
        }

        //! Serializes a boolean attribute's value.
        /*!
          This method serializes a boolean attribute's value.
          \param value Boolean value.
          \return The string value "true" or "false".
        */
        protected String serializeBool(bool value) {
                // Lowercase "true" and "false" are the XML Schema boolean literals.
                if (value) return "true"; else return "false";
        }

        //! Normalizes a string.
        /*!
          This method replaces all occurrances of ampersands, apostrophes, quotes, <, or >
          in the input with XML character entity references.
          \param s The string to be normalized.
          \return A string containing the normalized string.
        */
        protected String normalize(String s) {
                // Null passes through as null. Every caller in this class checks for null before
                // calling this.
                if (s == null) {
                        return null;
                }
                // The ampersand must be replaced first. Otherwise the '&' of entities added by
                // later replacements would be escaped again, turning "&lt;" into "&amp;lt;".
                // Example: a<b&"c" becomes a&lt;b&amp;&quot;c&quot;.
                return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("\'", "&apos;");
        }

        //! Normalizes a string.
        /*!
          This method replaces all occurrances of ]]> in the input with ]]]><![CDATA[]> and
          then puts <![CDATA[...]]> around the resulting string.
          \param s The string to be normalized.
          \return A string containing the normalized string.
        */
        protected String normalizeMethodBody(String s) {
                // Returns null for null input. Concatenating that null adds nothing, so a null
                // argument produces an empty element such as <key></key>.
                if (s == null) {
                        return null;
                }
                // CDATA cannot contain "]]>", so each occurrence is split across two CDATA
                // sections. Example: x]]>y becomes <![CDATA[x]]]><![CDATA[]>y]]>. The first
                // section holds "x]" and the second holds "]>y", and together they read back as
                // x]]>y.
                String result = s.Replace("]]>","]]]><![CDATA[]>");
                return ("<![CDATA[" + result + "]]>");
        }

        //! Provides indentation.
        /*!
          This methods provides indentation in the XML document to be generated.
        */
        protected void indent(ref String s, int level) {
                // Adds one space per level, so level 3 adds "   ". A level of 0 or less adds
                // nothing.
                if (level > 0) {
                        for (int loop = level; loop > 0; loop--) {
                                s = s + " ";
                        }
                }
                return;
        }

        //! Concatenates a list of strings.
        /*!
          This utility function takes a list of strings, concatenates them, and returns the resulting string.
          \param stringList List of strings to be concatenated.
          \param destroyList If this is true, the function destroys the input list as it concatenates the strings.
          \return The concatenated string.
        */
        protected String concatenate(List<string> stringList, bool destroyList) {
                // Joins the strings in list order into one string sized to their total length, and
                // null elements add nothing. Example: ["<a/>\n", null, "<b/>\n"] gives a
                // 10-character result. Returns null for a null or empty list. It also returns null
                // when anything throws, after printing the exception to the console. Every caller
                // treats null as nothing to append, so a failure drops that whole group of
                // children from the output.
                try {
                        if (stringList != null && stringList.Count > 0) {
                                int totalLength = 0;
                                foreach (string s in stringList) {
                                        totalLength = totalLength + (s == null ? 0 : s.Length);
                                }
                                // The array holds exactly the lengths counted above, and the copy
                                // loops visit the same elements, so resultIndex ends at
                                // totalLength.
                                char[] result = new char[totalLength];
                                int resultIndex = 0;
                                String nextElement;
                                int innerLoop;
                                // Every call in this class passes true, so each list that reaches
                                // this branch is empty afterwards. If an exception interrupts the
                                // loop, the list is left partly consumed.
                                if (destroyList) {
                                        // The first element is always read and then removed, so
                                        // the loop ends exactly when the list is empty.
                                        for (; stringList.Count > 0; ) {
                                                nextElement = stringList[0];
                                                if (nextElement != null) {
                                                        for (int j = 0; j < nextElement.Length; j++) {
                                                                result[resultIndex] = nextElement[j];
                                                                resultIndex++;
                                                        }
                                                }

                                                stringList.RemoveAt(0);
                                                nextElement = null;
                                        }
                                }
                                else {
                                        foreach (string element in stringList) {
                                                if (element != null) {
                                                        for (innerLoop = 0; innerLoop < element.Length; innerLoop++) {
                                                                result[resultIndex] = element[innerLoop];
                                                                resultIndex++;
                                                        }
                                                }                                      
                                        }
                                }
                                System.GC.Collect();
                                String resultString = new String(result);
                                result = null;
                                System.GC.Collect();
                                return resultString;
                        }
                }
                catch (Exception e) {
                        Console.WriteLine(e);
		}
                return null;
        }

        public static string separator = ";";
}
