using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace QuickPasteItLib
{
    /// <summary>
    /// Checks on the files that are to be pasted.
    /// </summary>
    public static class FileTools
    {
        private static readonly Dictionary<string, PasteLang> extensionLangs = new Dictionary<string, PasteLang>(StringComparer.OrdinalIgnoreCase)
        {
            { ".cs",   PasteLang.CSharp },
            { ".vb",   PasteLang.VbNet },
            { ".cpp",  PasteLang.Cpp },
            { ".c",    PasteLang.C },
            { ".xml",  PasteLang.Xml },
            { ".html", PasteLang.Html },
            { ".js",   PasteLang.JavaScript },
            { ".css",  PasteLang.Css },
            { ".sql",  PasteLang.Sql },
            { ".py",   PasteLang.Python },
            { ".java", PasteLang.Java }
        };

        /// <summary>
        /// Returns the encoding named by the file's byte-order mark; with no mark, UTF-8 for a file
        /// without NUL bytes and null for one with them.
        /// </summary>
        public static Encoding DetectFileEncoding(FileInfo file)
        {
            byte[] bom = new byte[4];
            int    read;
            using (FileStream stream = file.OpenRead())
            {
                read = stream.Read(bom, 0, bom.Length);
            }

            if (read == 4 && bom[0] == 0xFF && bom[1] == 0xFE && bom[2] == 0 && bom[3] == 0) return Encoding.UTF32;
            if (bom[0] == 0xEF && bom[1] == 0xBB && bom[2] == 0xBF) return Encoding.UTF8;
            if (bom[0] == 0xFF && bom[1] == 0xFE) return Encoding.Unicode;
            if (bom[0] == 0xFE && bom[1] == 0xFF) return Encoding.BigEndianUnicode;
            return FileHasNullBytes(file) ? null : Encoding.UTF8;
        }

        /// <summary>
        /// Tells whether the file holds a NUL byte, as binary files do.
        /// </summary>
        public static bool FileHasNullBytes(FileInfo file)
        {
            return Array.IndexOf(File.ReadAllBytes(file.FullName), (byte)0) >= 0;
        }

        /// <summary>
        /// Returns the language of a file extension such as ".cs", or Text for an unknown one.
        /// </summary>
        public static PasteLang GetPasteLangFromExtension(string extension)
        {
            PasteLang lang;
            return extensionLangs.TryGetValue(extension, out lang) ? lang : PasteLang.Text;
        }
    }
}
