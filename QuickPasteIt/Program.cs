/*
 * Takes exactly one file path, reads that file's text, submits it to the pastebin chosen in the
 * configuration with a language picked from the file extension and the configured author, and
 * copies the returned link to the clipboard. Each outcome is reported in a message box, and any
 * exception, including a wrong argument count, shows the invalid-file error.
 */
using System;
using System.IO;
using System.Windows.Forms;
using QuickPasteItLib;
using System.Text;

namespace QuickPasteIt
{
    class Program
    {
        const string ERROR_MESSAGE = "QuickPasteIt Error: Invalid file specified";
        const string PASTE_ERROR_MESSAGE = "QuickPasteIt Error: A problem occurred while communicating with the pastebin";
        const string COPIED_MESSAGE = "Copied to clipboard: ";

        /// <summary>
        /// Windows Forms clipboard access needs a single-threaded apartment, which
        /// Clipboard.SetText below relies on.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            (new Program()).Run(args);
        }

        public void Run(string[] args)
        {
            try
            {
                // Throwing here sends a wrong argument count to the catch below, so it gets the
                // same invalid-file message.
                if (args.Length != 1)
                    throw new InvalidOperationException("Invalid args supplied");

                FileInfo fi = new FileInfo(args[0]);
                Encoding e = Encoding.UTF8;
                QpiConfig config = new QpiConfig();

                // Only a file that exists is accepted. When no encoding is detected, e becomes
                // null and the file is rejected only if it has null bytes. Otherwise it is read as
                // UTF-8.
                if (!fi.Exists || (((e = FileTools.DetectFileEncoding(fi)) == null) && FileTools.FileHasNullBytes(fi)))
                {
                    MessageBox.Show(ERROR_MESSAGE, "QuickPasteIt", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                IPasteBin pb = QpiConfig.GetPasteBin(config.PreferredPastebin);
                string code = File.ReadAllText(fi.FullName, e ?? Encoding.UTF8);
                string link = pb.SubmitPaste(code, FileTools.GetPasteLangFromExtension(fi.Extension), config.Author);

                // An empty returned link is treated as a failed submission, so nothing is copied.
                if (link != "")
                {
                    Clipboard.SetText(link);
                    MessageBox.Show(COPIED_MESSAGE + link, "QuickPasteIt", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(PASTE_ERROR_MESSAGE, "QuickPasteIt", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch 
            { 
                MessageBox.Show(ERROR_MESSAGE, "QuickPasteIt", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
