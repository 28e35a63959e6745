using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace QuickPasteIt.Tests
{
    [CollectionDefinition("sprunge")]
    public class SprungeCollection : ICollectionFixture<SprungeFixture>
    {
    }

    /// <summary>
    /// Starts the sprunge stand-in as the web proxy and points the config folder at a new folder.
    /// </summary>
    public sealed class SprungeFixture : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "qpi-tests-" + Guid.NewGuid().ToString("N"));
        private readonly Process sprunge;

        public SprungeFixture()
        {
            Directory.CreateDirectory(Path.Combine(Folder, "QuickPasteIt"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            sprunge = Process.Start(new ProcessStartInfo("python3", "sprunge.py 0")
            {
                UseShellExecute        = false,
                RedirectStandardOutput = true,
                WorkingDirectory       = AppDomain.CurrentDomain.BaseDirectory
            });
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + sprunge.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            sprunge.Kill();
            Directory.Delete(Folder, true);
        }

        /// <summary>
        /// Writes a file into the test folder and returns its path.
        /// </summary>
        public string File(string name, string text)
        {
            string path = Path.Combine(Folder, name);
            System.IO.File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// The first sprunge link in the text, and what the stand-in holds under it.
        /// </summary>
        public static string[] Paste(string text)
        {
            string link = Regex.Match(text, @"http://sprunge\.us/\S+").Value;
            return new[] { link, new WebClient().DownloadString(link) };
        }

        /// <summary>
        /// What the job writes to the console.
        /// </summary>
        public static string Output(Action job)
        {
            TextWriter   console = Console.Out;
            StringWriter output  = new StringWriter();
            Console.SetOut(output);
            try
            {
                job();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        /// <summary>
        /// Runs a Windows Forms job and closes each message box that it shows; returns each box's
        /// text with what the clipboard held while it was open.
        /// </summary>
        public static List<string[]> Boxes(Action job)
        {
            List<string[]> boxes = new List<string[]>();
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().ToList())
                    {
                        FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        boxes.Add(new[] { (string)text.GetValue(box), Clipboard.GetText() });
                        box.Close();
                    }
                };
                timer.Start();
                job();
            }
            return boxes;
        }
    }
}
