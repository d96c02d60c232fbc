// The process's tag counter: Module1.getNewTag() counts xmi:id values on it.
internal class CGlobalUtil
{
    /// <summary>
    /// Starts at 0, so the first tag getNewTag hands out is "X1".
    /// </summary>
    public static int s_tagCounter = 0;
}
