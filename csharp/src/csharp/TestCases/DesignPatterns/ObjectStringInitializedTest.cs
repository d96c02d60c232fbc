using System.Collections;

/// <summary>
/// The escapes below are C# source escapes: \' yields one apostrophe and \" one double quote, so
/// "\'\'" holds two characters. The stored values contain no backslashes.
/// </summary>
class ObjectStringInitializedTest {
    // object type with initialization
    private object objectField = null;

    // string type with various different initializations to test out
    // proper escape of the string.
    private string stringField_helloworld = "hello world";

    // 1 apos preceeded by escape character
    private string stringField_apos = "\'";

    // 2 apos preceeded by escape character
    private string stringField_apos_apos = "\'\'";

    // escape quote characte = 1
    private string stringField_esc_quote = "\"";

    // 2 esc quotes
    private string stringField_esc_quote_esc_quote = "\"\"";

    // one apos & one quote
    private string stringField_apos_and_quote = "this string has \'apos\' and \"quotes\"";

    // empty string
    private string emptyStringField = "";

    // whitespace chars 
    private string stringWithWhitespaceChars = "  \n   \t   some characters  ";

    // string with the value "null"
    private string stringWithNullContent = "null";

    // XML escape chars
    private string stringWithXMLCData = "<method><body><![CDATA[ 1 is < 2 ]]</body></method>";

    // test Object initialization
    private ArrayList a = new ArrayList();
}
