using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model;
using Unity.Injection;
using Unity.Resolution;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Keeps the modules and the views each one registers, and creates a registered view (with its
    /// view model) by module and view name.
    /// </summary>
    public interface IModuleService
    {
        /// <summary>
        /// Gets the version of the desktop application.
        /// </summary>
        string DesktopVersion { get; }

        /// <summary>
        /// Gets or sets the global settings of the installation.
        /// </summary>
        GlobalSettings GlobalSettings { get; set; }

        /// <summary>
        /// Gets the addresses of the web pages the modules show.
        /// </summary>
        ManifestConfiguration ManifestConfiguration { get; }

        /// <summary>
        /// Gets or sets the vessel the application runs for (its id is empty in the office).
        /// </summary>
        VesselDetails VesselDetails { get; set; }

        /// <summary>
        /// Gets or sets the signed-in user as the vessel's user list knows them.
        /// </summary>
        EvraTo.Contracts.DtoClasses.VesselUserMain VesselUserDetail { get; set; }

        /// <summary>
        /// Gets the permission of the control <paramref name="securityKey"/> in <paramref name="moduleName"/>.
        /// </summary>
        ControlPermission GetSecurityKey(string moduleName = null, string securityKey = null);

        /// <summary>
        /// Replaces the permissions of the signed-in user.
        /// </summary>
        void SetPermissions(IEnumerable<ControlPermission> permissions);

        /// <summary>
        /// Whether the user may run the report in <paramref name="fileName"/>.
        /// </summary>
        bool GetReportSecurityByFileName(string fileName);

        /// <summary>
        /// Replaces the reports the signed-in user may run.
        /// </summary>
        void SetReportPermissions(IEnumerable<ReportPermission> reportPermissions);

        /// <summary>
        /// Gets the modules available to the user, as the module list shows them.
        /// </summary>
        Task<List<EvraTo.DataServices.Shared.Contracts.Common.Module>> GetModules();

        /// <summary>
        /// Gets the modules in the order they were registered.
        /// </summary>
        IEnumerable<ModuleInfo> Modules { get; }

        /// <summary>
        /// Adds a module; a module registered again under the same name replaces the earlier one.
        /// </summary>
        void RegisterModule(ModuleInfo module);

        /// <summary>
        /// Gets the module named <paramref name="moduleName"/>, or null.
        /// </summary>
        ModuleInfo GetModule(string moduleName);

        /// <summary>
        /// Registers <typeparamref name="TView"/> under <paramref name="modulePath"/> and
        /// <paramref name="viewName"/>; the view sets up its own view model.
        /// </summary>
        void RegisterView<TView>(string modulePath, string viewName) where TView : class;

        /// <summary>
        /// Registers <typeparamref name="TView"/> with <typeparamref name="TViewModel"/> as its data
        /// context; <paramref name="injectionMembers"/> configure how the view model is built.
        /// </summary>
        void RegisterView<TView, TViewModel>(string modulePath, string viewName, params InjectionMember[] injectionMembers)
            where TView : class
            where TViewModel : class;

        /// <summary>
        /// Whether a view named <paramref name="viewName"/> is registered for the module.
        /// </summary>
        bool HasView(string modulePath, string viewName);

        /// <summary>
        /// Gets the registration of a view, or null.
        /// </summary>
        ViewRegistration GetViewRegistration(string modulePath, string viewName);

        /// <summary>
        /// Gets the views registered for a module, in registration order.
        /// </summary>
        IEnumerable<ViewRegistration> GetViewRegistrations(string modulePath);

        /// <summary>
        /// Creates the view model of a registered view, hands it the navigation context and the
        /// parameter, and returns it. A view registered without one gets the view model its name stands
        /// for in its own assembly ("XView" gives "XViewModel"); null when there is none.
        /// </summary>
        object CreateViewModel(string modulePath, string viewName, INavigationContext navigationContext, object parameter, params ResolverOverride[] overrides);

        /// <summary>
        /// Creates a registered view with its view model as data context; a view registered without a
        /// view model whose markup or constructor sets a data context keeps that one.
        /// </summary>
        object CreateView(string modulePath, string viewName, INavigationContext navigationContext, object parameter, params ResolverOverride[] overrides);
    }
}
