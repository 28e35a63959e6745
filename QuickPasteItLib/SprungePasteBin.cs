using System.Collections.Specialized;
using System.Net;
using System.Text;

namespace QuickPasteItLib
{
    /// <summary>
    /// The sprunge.us pastebin: the text is posted in the form field "sprunge" and the answer is
    /// the paste's URL.
    /// </summary>
    public class SprungePasteBin : IPasteBin
    {
        private const string SPRUNGE_URL = "http://sprunge.us";

        /// <summary>
        /// Posts the text and returns its URL with the language asked for as highlighting, or ""
        /// when the service could not be reached. Sprunge keeps no author.
        /// </summary>
        public string SubmitPaste(string text, PasteLang lang, string author)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    NameValueCollection form = new NameValueCollection { { "sprunge", text } };
                    string url = Encoding.UTF8.GetString(client.UploadValues(SPRUNGE_URL, form)).Trim();
                    return (url == "" || lang == PasteLang.Text) ? url : url + "?" + lang.ToString().ToLowerInvariant();
                }
            }
            catch (WebException)
            {
                return "";
            }
        }
    }
}
