// Stand-in for Visual Studio's Microsoft.VisualStudio.Shell, whose served package cannot run
// without Visual Studio: the package base class, its menu command service and the attributes that
// QuickPasteItVsPackage wears, with only the members that it calls.
using System;
using System.ComponentModel.Design;

namespace Microsoft.VisualStudio.Shell
{
    /// <summary>
    /// The base of a package: it holds the host's services and starts the package when sited.
    /// </summary>
    public abstract class Package : IServiceProvider
    {
        private static IServiceProvider globalServices;
        private IServiceProvider        site;
        private OleMenuCommandService   menuCommandService;

        /// <summary>
        /// Takes the host's services, as Visual Studio sites a package, then initializes it.
        /// </summary>
        public void SetSite(IServiceProvider services)
        {
            site               = services;
            globalServices     = services;
            menuCommandService = new OleMenuCommandService(this);
            Initialize();
        }

        /// <summary>
        /// Where a package registers its commands.
        /// </summary>
        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// Returns the package's menu command service, or the host's service of that type.
        /// </summary>
        protected object GetService(Type serviceType)
        {
            return serviceType == typeof(IMenuCommandService) ? menuCommandService : site.GetService(serviceType);
        }

        object IServiceProvider.GetService(Type serviceType)
        {
            return GetService(serviceType);
        }

        /// <summary>
        /// Returns a service of the host that sited the package.
        /// </summary>
        public static object GetGlobalService(Type serviceType)
        {
            return globalServices.GetService(serviceType);
        }
    }

    /// <summary>
    /// The command service through which the host invokes a package's menu commands.
    /// </summary>
    public class OleMenuCommandService : MenuCommandService
    {
        public OleMenuCommandService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }

    /// <summary>
    /// Registers the package with the host.
    /// </summary>
    public sealed class PackageRegistrationAttribute : Attribute
    {
        public bool UseManagedResourcesOnly { get; set; }
    }

    /// <summary>
    /// The package's entry in the host's About box.
    /// </summary>
    public sealed class InstalledProductRegistrationAttribute : Attribute
    {
        public InstalledProductRegistrationAttribute(string productName, string productDetails, string productId)
        {
        }

        public int IconResourceID { get; set; }
    }

    /// <summary>
    /// Names the resource that places the package's commands in the host's menus.
    /// </summary>
    public sealed class ProvideMenuResourceAttribute : Attribute
    {
        public ProvideMenuResourceAttribute(string resourceID, int version)
        {
        }
    }
}
