using System;
using System.IO;
using System.Text;
using QuickPasteItLib;

namespace QuickPasteItCmd
{
    class Program
    {
        /* QuickPasteIt Command Line Tool v2.0.0 */
        private const string ERROR_MESSAGE       = "ERROR: Invalid file specified.";
        private const string PASTE_ERROR_MESSAGE = "ERROR: A problem occurred while communicating with the pastebin.";
        private const string HELP_MESSAGE        =
            @"
     Usage: qpi.exe FILE [PASTEBIN]

 Pastebins: sprunge
";

        public void Run(string[] args)
        {
            try
            {
                // Check to make sure the correct number of arguments have been provided.
                if (args.Length != 1 && args.Length != 2)
                {
                    // Caught below, which prints this message and then the help text.
                    throw new ArgumentException("Invalid arguments supplied.");
                }

                // Check for normal help screens
                if (args[0].ToLower() == "help" || args[0] == "?")
                {
                    ShowHelp();
                    // Exit ends the process here, so "help" or "?" is never treated as a file
                    // name.
                    System.Environment.Exit(0);
                }

                FileInfo file = new FileInfo(args[0]);

                // UTF-8 is only a default. For an existing file it is replaced by whatever
                // detection returns.
                Encoding fileEncoding = Encoding.UTF8;

                // Attempt to load the config file
                QpiConfig config = new QpiConfig();

                // && binds tighter than ||, so a file that exists is rejected only when no
                // encoding is detected and it also holds null bytes. Detection runs only for
                // existing files, and its result replaces the UTF-8 default.
                if (!file.Exists || (fileEncoding = FileTools.DetectFileEncoding(file)) == null && FileTools.FileHasNullBytes(file))
                {
                    Console.WriteLine(ERROR_MESSAGE);
                }
                else
                {
                    // At this point, we're pretty sure the file is acceptable.

                    // Determine pastebin
                    IPasteBin bin = (args.Length == 2)
                        ? QpiConfig.GetPasteBin(args[1])
                        : QpiConfig.GetPasteBin(config.PreferredPastebin);

                    // Read file contents using selected encoding
                    string fileBody = File.ReadAllText(file.FullName, fileEncoding ?? Encoding.UTF8);

                    // Send the paste to the specified bin
                    string result = bin.SubmitPaste(fileBody,
                                                    FileTools.GetPasteLangFromExtension(file.Extension),
                                                    config.Author);

                    // Check if we have a result
                    if (result != "")
                    {
                        // An empty string from SubmitPaste means the submission failed. Any other
                        // value is printed as the link.
                        Console.WriteLine("\nPastebinned at: {0}", result);
                    }
                    else
                    {
                        Console.WriteLine(PASTE_ERROR_MESSAGE);
                    }
                }
            }
            catch (ArgumentException ae)
            {
                Console.WriteLine("ERROR: " + ae.Message);
                ShowHelp();
            }
            catch (Exception e)
            {
                // Any other exception is unexpected, so print its message and stack trace.
                Console.WriteLine("Oops! That wasn't supposed to happen...\n");
                Console.WriteLine(e.Message);
                Console.WriteLine(e.StackTrace);
            }
        }

        private void ShowHelp()
        {
            Console.Write(HELP_MESSAGE);

            // Print out other supported pastebins as well.
            foreach (string name in QpiConfig.pasteBinMap.Keys)
            {
                // sprunge is already listed in HELP_MESSAGE, so skip it here to avoid printing it
                // twice.
                if (name == "sprunge") continue;
                // Twelve spaces match the width of " Pastebins: ", so extra names line up under
                // the first one.
                Console.WriteLine(new string(' ', 12) + name);
            }
        }

        private static void Main(string[] args)
        {
            new Program().Run(args);
        }
    }
}
