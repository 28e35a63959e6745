using System;
using System.Collections.Generic;
using System.IO;

namespace QuickPasteItLib
{
    /// <summary>
    /// The user's settings, read from QuickPasteIt/qpi.config in the application data folder as
    /// lines Key=Value, and the pastebins known by name.
    /// </summary>
    public class QpiConfig
    {
        /// <summary>
        /// The pastebins, keyed by the name a user gives.
        /// </summary>
        public static readonly Dictionary<string, IPasteBin> pasteBinMap = new Dictionary<string, IPasteBin>
        {
            { "sprunge", new SprungePasteBin() }
        };

        /// <summary>
        /// The name of the pastebin that a file is sent to when none is given.
        /// </summary>
        public string PreferredPastebin = "sprunge";

        /// <summary>
        /// The name that a paste is sent under.
        /// </summary>
        public string Author            = Environment.UserName;

        /// <summary>
        /// Loads the config file; a missing file or key keeps the default.
        /// </summary>
        public QpiConfig()
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "QuickPasteIt", "qpi.config");
            if (!File.Exists(path)) return;

            foreach (string line in File.ReadAllLines(path))
            {
                string[] pair = line.Split(new[] { '=' }, 2);
                if (pair.Length != 2) continue;

                string key = pair[0].Trim();
                if (key == "PreferredPastebin") PreferredPastebin = pair[1].Trim();
                else if (key == "Author") Author = pair[1].Trim();
            }
        }

        /// <summary>
        /// Returns the pastebin of the given name; an unknown name throws an ArgumentException.
        /// </summary>
        public static IPasteBin GetPasteBin(string name)
        {
            IPasteBin bin;
            if (!pasteBinMap.TryGetValue(name, out bin))
            {
                throw new ArgumentException("Unknown pastebin: " + name);
            }
            return bin;
        }
    }
}
