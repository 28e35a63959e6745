/*
 * Runs qpi in-process through QuickPasteItCmd.Program.Run and checks what it prints, with the
 * console captured by SprungeFixture.Output. The shared "sprunge" collection fixture routes web
 * requests to its local sprunge server and makes its folder the config home. SprungeFixture.Paste
 * fetches back what was stored under the printed link. FileToolsTests checks the encoding and
 * language helpers directly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using QuickPasteItLib;
using Xunit;

namespace QuickPasteIt.Tests
{
    /// <summary>
    /// qpi.exe and the config that it reads.
    /// </summary>
    [Collection("sprunge")]
    public class CmdTests
    {
        private readonly SprungeFixture sprunge;

        public CmdTests(SprungeFixture sprunge)
        {
            this.sprunge = sprunge;
        }

        private static string Qpi(params string[] args)
        {
            return SprungeFixture.Output(() => new QuickPasteItCmd.Program().Run(args));
        }

        [Fact]
        public void FileIsPastedWithTheLanguageOfItsExtension()
        {
            string   output = Qpi(sprunge.File("a.cs", "class A { }\n"));
            string[] paste  = SprungeFixture.Paste(output);

            Assert.Contains("Pastebinned at: " + paste[0], output);
            // ".cs" maps to PasteLang.CSharp, which SprungePasteBin lower-cases into the "?csharp"
            // suffix.
            Assert.EndsWith("?csharp", paste[0]);
            Assert.Equal("class A { }\n", paste[1]);
        }

        [Fact]
        public void NamedPastebinIsUsedAndAnUnknownOneIsRefusedWithTheHelp()
        {
            string sql = sprunge.File("q.sql", "select 1;");

            // The second argument names the pastebin; "sprunge" is the only key in
            // QpiConfig.pasteBinMap.
            Assert.EndsWith("?sql", SprungeFixture.Paste(Qpi(sql, "sprunge"))[0]);
            string output = Qpi(sql, "nosuch");
            Assert.StartsWith("ERROR: Unknown pastebin: nosuch", output);
            Assert.Contains("Usage: qpi.exe FILE [PASTEBIN]", output);
        }

        [Fact]
        public void HelpIsPrintedAndWrongArgumentsAreRefused()
        {
            // The help text from a separate mono run of qpi.exe becomes the expected tail of the
            // output for no arguments.
            Process qpi = Process.Start(new ProcessStartInfo("mono", "qpi.exe help")
            {
                UseShellExecute        = false,
                RedirectStandardOutput = true,
                WorkingDirectory       = AppDomain.CurrentDomain.BaseDirectory
            });
            string help = qpi.StandardOutput.ReadToEnd();

            Assert.Contains("Pastebins: sprunge", help);
            Assert.Equal("ERROR: Invalid arguments supplied." + Environment.NewLine + help, Qpi());
        }

        [Fact]
        public void MissingOrBinaryFileIsRefused()
        {
            string error = "ERROR: Invalid file specified." + Environment.NewLine;

            Assert.Equal(error, Qpi(Path.Combine(sprunge.Folder, "none.cs")));
            // "MZ\0\0" has no byte-order mark and holds NUL bytes, so DetectFileEncoding returns
            // null and the file is refused.
            Assert.Equal(error, Qpi(sprunge.File("b.bin", "MZ\0\0")));
        }

        [Fact]
        public void UnreachablePastebinGivesThePastebinError()
        {
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // The default proxy is process-wide, so pointing it at port 1 on the local machine
            // makes the upload fail here. It must be restored in finally for the other tests that
            // share the fixture.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
            try
            {
                Assert.StartsWith("ERROR: A problem occurred", Qpi(sprunge.File("c.cs", "class C { }")));
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }
        }

        [Fact]
        public void ConfigFileSetsThePreferredPastebinAndAuthor()
        {
            // The fixture's folder is the application data folder on Mono, so QpiConfig reads this
            // file. With no pastebin argument, qpi falls back to PreferredPastebin and rejects
            // "nosuch". Deleting the file restores the defaults for later tests.
            string config = sprunge.File(Path.Combine("QuickPasteIt", "qpi.config"), "PreferredPastebin=nosuch\nAuthor=Ann\n");
            try
            {
                Assert.Equal("Ann", new QpiConfig().Author);
                Assert.StartsWith("ERROR: Unknown pastebin: nosuch", Qpi(sprunge.File("d.cs", "class D { }")));
            }
            finally
            {
                File.Delete(config);
            }
        }
    }

    /// <summary>
    /// The checks that decide whether a file is pasted, and with what language.
    /// </summary>
    public class FileToolsTests
    {
        /// <summary>
        /// Bytes are given as dash-separated hex. FF-FE-00-00 needs all four bytes read to count as
        /// UTF-32; FF-FE-61-00 falls through to UTF-16.
        /// </summary>
        [Theory]
        [InlineData("EF-BB-BF-61", "utf-8")]
        [InlineData("FF-FE-61-00", "utf-16")]
        [InlineData("FE-FF-00-61", "utf-16BE")]
        [InlineData("FF-FE-00-00-61-00-00-00", "utf-32")]
        [InlineData("61-62", "utf-8")]
        [InlineData("61-00-62", null)]
        public void EncodingComesFromTheByteOrderMarkAndNulBytesGiveNone(string bytes, string encoding)
        {
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, Array.ConvertAll(bytes.Split('-'), b => Convert.ToByte(b, 16)));

            // A null encoding has no WebName, so the NUL-byte case compares null with null.
            Assert.Equal(encoding, FileTools.DetectFileEncoding(new FileInfo(path))?.WebName);
            File.Delete(path);
        }

        /// <summary>
        /// ".SQL" passes only because the extension map uses StringComparer.OrdinalIgnoreCase.
        /// </summary>
        [Theory]
        [InlineData(".SQL", PasteLang.Sql)]
        [InlineData(".xyz", PasteLang.Text)]
        public void LanguageComesFromTheExtensionInAnyCase(string extension, PasteLang lang)
        {
            Assert.Equal(lang, FileTools.GetPasteLangFromExtension(extension));
        }
    }
}
