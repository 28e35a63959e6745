/*
 * Submits text or a file's contents to the user's preferred pastebin and reports the outcome in
 * message boxes. Both overloads create a fresh QpiConfig, get the pastebin implementation and
 * author from it, then submit the paste. A non-empty result URL is copied to the clipboard and
 * shown; an empty one is reported as a pastebin failure. The file overload first checks that the
 * file exists and looks like text, then takes the paste language from the file extension.
 */
using System.IO;
using System.Windows.Forms;
using QuickPasteItLib;

namespace QuickPasteIt.QuickPasteItVs
{
    class QuickPasteIt
    {
        const string ERROR_MESSAGE        = "QuickPasteIt Error: Invalid file specified";
        const string PASTE_ERROR_MESSAGE  = "QuickPasteIt Error: A problem occurred while communicating with the pastebin";
        const string COPIED_MESSAGE       = "Copied to clipboard: ";
        public void PasteBin(string text, PasteLang lang)
        {
            try
            {
                QpiConfig config              = new QpiConfig();
                IPasteBin  pastebin           = QpiConfig.GetPasteBin(config.PreferredPastebin);
                string     resultUrl          = pastebin.SubmitPaste(text, lang, config.Author);
                // An empty result URL counts as a failed submission.
                if (resultUrl != "")
                {
                    Clipboard.SetText(resultUrl);
                    MessageBox.Show(COPIED_MESSAGE + resultUrl, "QuickPasteIt", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    MessageBox.Show(PASTE_ERROR_MESSAGE, "QuickPasteIt", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch
            {
                // Any exception here, including one from the pastebin or the clipboard, shows the
                // invalid-file message.
                MessageBox.Show(ERROR_MESSAGE, "QuickPasteIt", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        public void PasteBin(string filepath)
        {
            try
            {
                FileInfo   file               = new FileInfo(filepath);
                // The check below overwrites this with the detection result, which can be null;
                // that is why the read falls back to UTF-8.
                System.Text.Encoding encoding = System.Text.Encoding.UTF8;
                QpiConfig  config             = new QpiConfig();
                // A file is accepted if an encoding is detected. If no encoding is detected, it is
                // accepted only when it has no null bytes. Short-circuiting skips the null-byte
                // scan once detection succeeds.
                if (file.Exists && ((encoding = FileTools.DetectFileEncoding(file)) != null || !FileTools.FileHasNullBytes(file)))
                {
                    IPasteBin  pastebin           = QpiConfig.GetPasteBin(config.PreferredPastebin);
                    string     fileContents       = File.ReadAllText(file.FullName, encoding ?? System.Text.Encoding.UTF8);
                    string     resultUrl          = pastebin.SubmitPaste(fileContents, FileTools.GetPasteLangFromExtension(file.Extension), config.Author);
                    if (resultUrl != "")
                    {
                        Clipboard.SetText(resultUrl);
                        MessageBox.Show(COPIED_MESSAGE + resultUrl, "QuickPasteIt", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show(PASTE_ERROR_MESSAGE, "QuickPasteIt", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }
                else
                {
                    MessageBox.Show(ERROR_MESSAGE, "QuickPasteIt", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch
            {
                MessageBox.Show(ERROR_MESSAGE, "QuickPasteIt", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
