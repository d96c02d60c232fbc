/// <summary>
/// Exposes one braced GUID string as a shared, writable static field.
/// </summary>
internal class SolutionFolderKind
{
	public static string SOLUTION_FOLDER_KIND = "{66A26720-8FB5-11D2-AA7E-00C04F688DDE}";
}
