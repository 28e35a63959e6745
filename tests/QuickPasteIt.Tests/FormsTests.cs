using System.Collections.Generic;
using System.IO;
using Xunit;

namespace QuickPasteIt.Tests
{
    /// <summary>
    /// QuickPasteIt.exe and the Visual Studio package's commands clicked on its host stand-in: each
    /// puts the link on the clipboard and shows it in a message box.
    /// </summary>
    [Collection("sprunge")]
    public class FormsTests
    {
        private readonly SprungeFixture sprunge;

        public FormsTests(SprungeFixture sprunge)
        {
            this.sprunge = sprunge;
        }

        /// <summary>
        /// Checks that the job showed one box with the link that the clipboard held, and returns
        /// the link and the text pasted under it.
        /// </summary>
        private static string[] CopiedPaste(List<string[]> boxes)
        {
            string[] box   = Assert.Single(boxes);
            string[] paste = SprungeFixture.Paste(box[0]);
            Assert.Equal("Copied to clipboard: " + paste[0], box[0]);
            Assert.Equal(paste[0], box[1]);
            return paste;
        }

        [Fact]
        public void FormsToolCopiesTheLinkOfTheFile()
        {
            string   file  = sprunge.File("p.py", "print(1)\n");
            string[] paste = CopiedPaste(SprungeFixture.Boxes(() => new Program().Run(new[] { file })));

            Assert.EndsWith("?python", paste[0]);
            Assert.Equal("print(1)\n", paste[1]);
        }

        [Fact]
        public void FormsToolShowsAnErrorForAMissingFile()
        {
            string[] box = Assert.Single(SprungeFixture.Boxes(() => new Program().Run(new[] { Path.Combine(sprunge.Folder, "none.py") })));

            Assert.Equal("QuickPasteIt Error: Invalid file specified", box[0]);
        }

        [Fact]
        public void SolutionExplorerCommandPastesTheOneSelectedFile()
        {
            string file = sprunge.File("s.cs", "class S { }\n");

            Assert.Equal("class S { }\n", CopiedPaste(SprungeFixture.Boxes(() => VsHost.Program.Main(new[] { "solution", file })))[1]);
            Assert.Equal("You can only pastebin one file at a time." + System.Environment.NewLine,
                         SprungeFixture.Output(() => VsHost.Program.Main(new[] { "solution", file, file })));
        }

        [Fact]
        public void EditorCommandPastesTheSelectionOrElseTheWholeFile()
        {
            string   file      = sprunge.File("e.cs", "class E { }\n");
            string[] selection = CopiedPaste(SprungeFixture.Boxes(() => VsHost.Program.Main(new[] { "editor", file, "int a = 1;" })));

            Assert.EndsWith("?csharp", selection[0]);
            Assert.Equal("int a = 1;", selection[1]);
            Assert.Equal("class E { }\n", CopiedPaste(SprungeFixture.Boxes(() => VsHost.Program.Main(new[] { "editor", file })))[1]);
        }
    }
}
