/*
 * Visual Studio package that adds two menu commands for sending code to a pastebin through
 * QuickPasteIt. Initialize wires one handler to the Solution Explorer command and one to the
 * editor command, each identified by its command-set GUID. The editor handler pastes the current
 * selection, or the whole file on disk when nothing is selected. The Solution Explorer handler
 * pastes the single selected file. Package-level errors go through the shell's message box, while
 * paste results are reported by QuickPasteIt itself.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.ComponentModel.Design;
using System.IO;
using Microsoft.Win32;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;
using EnvDTE;
using EnvDTE80;
using Project = EnvDTE.Project;
using Process = System.Diagnostics.Process;
using QuickPasteItLib;

namespace QuickPasteIt.QuickPasteItVs
{
    [PackageRegistration(UseManagedResourcesOnly = true)]
    [InstalledProductRegistration("#110", "#112", "1.0", IconResourceID = 400)] // Info on this package for Help/About
    [ProvideMenuResource("Menus.ctmenu", 1)]
    [Guid(GuidList.guidQuickPasteItVsPkgString)]
    public sealed class QuickPasteItVsPackage : Package
    {
        public QuickPasteItVsPackage()
        {
         
        }



        protected override void Initialize()
        {
            base.Initialize();
            OleMenuCommandService mcs = GetService(typeof(IMenuCommandService)) as OleMenuCommandService;

            // Without the menu command service, neither command gets a handler.
            if (null != mcs)
            {
                CommandID menuCommandID = new CommandID(GuidList.guidQuickPasteItVsCmdSet, (int)PkgCmdIDList.cmdidQuickPasteIt);
                MenuCommand menuItem = new MenuCommand(new EventHandler(SolExplorerMenuItemCallback), menuCommandID );
                mcs.AddCommand( menuItem );

                // Uses the same numeric ID as the Solution Explorer command; the separate
                // command-set GUID keeps the two apart.
                CommandID menuCommandID2 = new CommandID(GuidList.guidQuickPasteItVsCmdSetEditor, (int)PkgCmdIDList.cmdidQuickPasteItEditor);
                MenuCommand menuItem2 = new MenuCommand(new EventHandler(EditorMenuItemCallback), menuCommandID2);
                mcs.AddCommand(menuItem2);
            }
        }

        
        private void EditorMenuItemCallback(object sender, EventArgs e)
        {
            DTE dte = GetService(typeof(SDTE)) as DTE;
            QuickPasteIt quickPasteIt = new QuickPasteIt();
            try
            {
                // A non-empty selection, read through the TextDocument automation object, takes
                // priority over pasting the whole file. Its language comes from the active
                // document's extension, so a selection in a .cs file uses the language mapped to
                // ".cs".
                if (dte.ActiveDocument != null && dte.ActiveDocument.Selection != null && ((TextDocument)dte.ActiveDocument.Object("TextDocument")).Selection.Text != "")
                {
                    FileInfo file           = new FileInfo(dte.ActiveDocument.FullName);
                    PasteLang     lang         = FileTools.GetPasteLangFromExtension(file.Extension);
                    quickPasteIt.PasteBin(((TextDocument)dte.ActiveDocument.Object("TextDocument")).Selection.Text, lang);
                }
                else if (dte.ActiveDocument != null && dte.ActiveDocument.FullName != null && File.Exists(dte.ActiveDocument.FullName))
                {
                    // Reached when nothing is selected; a document with no file on disk gets
                    // neither a paste nor a message.
                    quickPasteIt.PasteBin(dte.ActiveDocument.FullName);    
                }
            }
            catch
            {
                // Catches failures in reaching the document or its selection; QuickPasteIt catches
                // its own paste errors.
                ShowMessage("An error occurred while attempting to make the paste", true);
            }
        }

        private void SolExplorerMenuItemCallback(object sender, EventArgs e)
        {
            DTE2 _applicationObject = (DTE2)Package.GetGlobalService(typeof(SDTE));
            UIHierarchy uih = _applicationObject.ToolWindows.SolutionExplorer;

            Array selectedItems = uih.SelectedItems as Array;
            // Zero items, or several, are refused before any paste is attempted.
            if (selectedItems == null || selectedItems.Length != 1)
            {
                ShowMessage("You can only pastebin one file at a time.", true);
                return;
            }

            string selectionPath = "";
            // Runs once, given the single-item check above.
            foreach (UIHierarchyItem uiHierarchyItem in selectedItems)
            {
                ProjectItem pi = uiHierarchyItem.Object as ProjectItem;
                // FullPath gives the item's path on disk, which the file overload of PasteBin then
                // reads.
                selectionPath = pi.Properties.Item("FullPath").Value.ToString();
            }
            QuickPasteIt quickPasteIt = new QuickPasteIt();
            quickPasteIt.PasteBin(selectionPath);
            return;
        }



        /// <summary>
        /// Shows a modal OK box through the Visual Studio shell; passing error picks the critical
        /// icon, otherwise the information icon.
        /// </summary>
        private void ShowMessage(string message, bool error)
        {
            OLEMSGICON type = OLEMSGICON.OLEMSGICON_INFO;
            if (error)
            {
                type = OLEMSGICON.OLEMSGICON_CRITICAL;
            }

            IVsUIShell uiShell = (IVsUIShell)GetService(typeof(SVsUIShell));
            Guid clsid = Guid.Empty;
            int result;
            // ThrowOnFailure turns a failing HRESULT from the shell into an exception for the
            // caller.
            Microsoft.VisualStudio.ErrorHandler.ThrowOnFailure(uiShell.ShowMessageBox(
                       0,
                       ref clsid,
                       "",
                       message,
                       string.Empty,
                       0,
                       OLEMSGBUTTON.OLEMSGBUTTON_OK,
                       OLEMSGDEFBUTTON.OLEMSGDEFBUTTON_FIRST,
                       type,
                       0,       // false
                       out result));
        }


    }
}
