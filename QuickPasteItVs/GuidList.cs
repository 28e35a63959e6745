/*
 * Holds the identifiers the package registers under: the package GUID as a string for its
 * attribute, and two command-set GUIDs, each parsed once into a Guid for building command IDs.
 */
using System;

namespace QuickPasteIt.QuickPasteItVs
{
    static class GuidList
    {
        public const string guidQuickPasteItVsPkgString = "6936592b-07b5-436f-9755-0faf58b2a68d";
        public const string guidQuickPasteItVsCmdSetString = "133b1386-7221-4e60-a66a-64fb59fdaf80";
        public const string guidQuickPasteItVsCmdSetStringEditor = "14d65c42-7cdf-4993-83a5-d883512ba701";

        public static readonly Guid guidQuickPasteItVsCmdSet = new Guid(guidQuickPasteItVsCmdSetString);
        public static readonly Guid guidQuickPasteItVsCmdSetEditor = new Guid(guidQuickPasteItVsCmdSetStringEditor);
    };
}
