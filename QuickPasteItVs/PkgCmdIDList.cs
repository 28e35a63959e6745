// PkgCmdID.cs

namespace QuickPasteIt.QuickPasteItVs
{
    static class PkgCmdIDList
    {
        /// <summary>
        /// Both commands use this same number; they are told apart only by the command-set GUID
        /// each is paired with.
        /// </summary>
        public const uint cmdidQuickPasteIt = 0x0100;
        public const uint cmdidQuickPasteItEditor = 0x0100;
    };
}
