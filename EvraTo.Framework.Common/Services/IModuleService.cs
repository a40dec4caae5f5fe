using System.Collections.Generic;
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
        /// parameter, and returns it; null when the view has no registered view model.
        /// </summary>
        object CreateViewModel(string modulePath, string viewName, INavigationContext navigationContext, object parameter, params ResolverOverride[] overrides);

        /// <summary>
        /// Creates a registered view with its view model as data context.
        /// </summary>
        object CreateView(string modulePath, string viewName, INavigationContext navigationContext, object parameter, params ResolverOverride[] overrides);
    }
}
