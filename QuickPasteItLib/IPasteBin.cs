namespace QuickPasteItLib
{
    /// <summary>
    /// A pastebin service that text can be sent to.
    /// </summary>
    public interface IPasteBin
    {
        /// <summary>
        /// Sends the text, marked with its language, and returns the link to the paste, or "" when
        /// the paste failed.
        /// </summary>
        string SubmitPaste(string text, PasteLang lang, string author);
    }
}
