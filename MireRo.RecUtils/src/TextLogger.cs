namespace MireRo.RecUtils
{
    /// <summary>
    /// Saves a block of text (an exception's text, say) to the program's log.
    /// </summary>
    public static class TextLogger
    {
        public static void Save(string text, string source)
        {
            Logger.SaveLog(text, source);
        }
    }
}
