// Stand-in for Visual Studio, the host of QuickPasteItVsPackage, which does not run here: it
// creates the package, sites it with SDTE and SVsUIShell, and clicks one of its commands by its
// CommandID, as Visual Studio does from the menu. The DTE objects answer only what the package
// asks of them; the shell prints the message that it is asked to show.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using Castle.DynamicProxy;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;
using QuickPasteIt.QuickPasteItVs;

namespace VsHost
{
    public static class Program
    {
        private const string USAGE = "Usage: VsHost.exe solution FILE... | VsHost.exe editor FILE [SELECTED_TEXT]";

        private static readonly ProxyGenerator generator = new ProxyGenerator();

        /// <summary>
        /// "solution FILE..." selects the files in Solution Explorer and clicks the package's
        /// Solution Explorer command; "editor FILE [SELECTED_TEXT]" opens FILE with the text
        /// selected and clicks the editor command. Clipboard.SetText needs a single-threaded
        /// apartment thread.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            object    dte;
            CommandID command;
            if (args.Length >= 1 && args[0] == "solution")
            {
                object[] selectedItems = args.Skip(1).Select(file =>
                    Fake<UIHierarchyItem>("get_Object", Fake<ProjectItem>("get_Properties",
                        Fake<Properties>("Item", Fake<Property>("get_Value", file))))).ToArray();
                dte     = Fake<DTE2>("get_ToolWindows", Fake<ToolWindows>("get_SolutionExplorer",
                              Fake<UIHierarchy>("get_SelectedItems", selectedItems)));
                command = new CommandID(GuidList.guidQuickPasteItVsCmdSet, (int)PkgCmdIDList.cmdidQuickPasteIt);
            }
            else if ((args.Length == 2 || args.Length == 3) && args[0] == "editor")
            {
                TextSelection selection = Fake<TextSelection>("get_Text", args.Length == 3 ? args[2] : "");
                dte     = Fake<DTE2>("get_ActiveDocument", Fake<Document>("get_FullName", args[1],
                              "get_Selection", selection, "Object", Fake<TextDocument>("get_Selection", selection)));
                command = new CommandID(GuidList.guidQuickPasteItVsCmdSetEditor, (int)PkgCmdIDList.cmdidQuickPasteItEditor);
            }
            else
            {
                Console.WriteLine(USAGE);
                return;
            }

            Func<IInvocation, object> showMessageBox = invocation =>
            {
                Console.WriteLine(invocation.Arguments[3]);
                invocation.SetArgumentValue(10, 1);
                return 0;
            };
            Services services = new Services
            {
                { typeof(SDTE),       dte },
                { typeof(SVsUIShell), Fake<IVsUIShell>("ShowMessageBox", showMessageBox) }
            };

            QuickPasteItVsPackage package = new QuickPasteItVsPackage();
            package.SetSite(services);
            IMenuCommandService menuCommands = (IMenuCommandService)((IServiceProvider)package).GetService(typeof(IMenuCommandService));
            menuCommands.GlobalInvoke(command);
        }

        /// <summary>
        /// Makes an object of the interface T (and, for DTE2, of DTE) that answers each member named
        /// with the value that follows its name, or with what a Func of the call returns.
        /// </summary>
        private static T Fake<T>(params object[] namesAndAnswers)
        {
            Type[] more = typeof(T) == typeof(DTE2) ? new[] { typeof(DTE) } : Type.EmptyTypes;
            return (T)generator.CreateInterfaceProxyWithoutTarget(typeof(T), more, new Answers(namesAndAnswers));
        }

        private class Answers : IInterceptor
        {
            private readonly Dictionary<string, object> answers = new Dictionary<string, object>();

            public Answers(object[] namesAndAnswers)
            {
                for (int i = 0; i < namesAndAnswers.Length; i += 2)
                {
                    answers[(string)namesAndAnswers[i]] = namesAndAnswers[i + 1];
                }
            }

            public void Intercept(IInvocation invocation)
            {
                object answer;
                answers.TryGetValue(invocation.Method.Name, out answer);
                Func<IInvocation, object> call = answer as Func<IInvocation, object>;
                invocation.ReturnValue = call != null ? call(invocation) : answer;
            }
        }

        private class Services : Dictionary<Type, object>, IServiceProvider
        {
            public object GetService(Type serviceType)
            {
                object service;
                TryGetValue(serviceType, out service);
                return service;
            }
        }
    }
}
