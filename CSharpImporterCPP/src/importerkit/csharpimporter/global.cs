/// <summary>
/// Holds a shared, writable static COM ProgID string.
/// </summary>
internal class GlobalObject
{
	public static string vsProgID = "VisualStudio.DTE.8.0";
}
