using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation
{
    /// <summary>
    /// Base of the navigation of one module area. A navigation method opens the view it names, as a
    /// module registers it (module and view name). With a navigation context among the arguments the view
    /// opens as a dialog from that context; otherwise it opens as a top-level view of the shell. The other
    /// arguments become the view model's parameter: the one argument itself, or all of them as an array.
    /// </summary>
    public abstract class BaseModuleNavigation
    {
        private readonly IModuleService _moduleService;

        /// <summary>
        /// Creates the navigation of <paramref name="area"/>.
        /// </summary>
        protected BaseModuleNavigation(string area, IModuleService moduleService)
        {
            Area = area;
            _moduleService = moduleService ?? throw new ArgumentNullException(nameof(moduleService));
        }

        /// <summary>
        /// Gets the module area.
        /// </summary>
        public string Area { get; private set; }

        /// <summary>
        /// Opens the view <paramref name="viewName"/> registered by module <paramref name="moduleName"/>; returns
        /// whether it is registered.
        /// </summary>
        protected bool NavigateToView(string moduleName, string viewName, params object[] arguments)
        {
            var view = _moduleService.GetViewRegistration(moduleName, viewName);
            if (view == null)
            {
                Report(moduleName + "/" + viewName);
                return false;
            }

            var all = arguments ?? new object[0];
            var context = all.OfType<INavigationContext>().FirstOrDefault();
            var others = all.Where(a => !(a is INavigationContext)).ToArray();
            var parameter = others.Length == 0 ? null : others.Length == 1 ? others[0] : others;
            return Open(view, parameter, context, viewName);
        }

        /// <summary>
        /// Opens the view <paramref name="viewName"/> registered by module <paramref name="moduleName"/>, or the
        /// module's start view when no view is named (or the module doesn't register it), as a top-level view of
        /// the shell with <paramref name="parameter"/>; returns whether one was found.
        /// </summary>
        protected bool NavigateToModuleView(string moduleName, string viewName, object parameter)
        {
            var module = _moduleService.Modules.FirstOrDefault(m => string.Equals(m.Name, moduleName, StringComparison.OrdinalIgnoreCase));
            var registrations = module == null ? new List<ViewRegistration>() : _moduleService.GetViewRegistrations(module.Name).ToList();
            var view = registrations.FirstOrDefault(v => string.Equals(v.ViewName, viewName, StringComparison.OrdinalIgnoreCase))
                ?? (string.IsNullOrEmpty(viewName) || module != null ? null : _moduleService.Modules.SelectMany(m => _moduleService.GetViewRegistrations(m.Name)).FirstOrDefault(v => string.Equals(v.ViewName, viewName, StringComparison.OrdinalIgnoreCase)))
                ?? registrations.FirstOrDefault(v => string.Equals(v.ViewName, module.StartViewName ?? (_moduleService as Services.Default.ModuleService)?.GetStartViewName(module.Name), StringComparison.OrdinalIgnoreCase))
                ?? registrations.FirstOrDefault();
            if (view == null)
            {
                Report(moduleName + "/" + viewName);
                return false;
            }

            return Open(view, parameter, null, viewName);
        }

        private bool Open(ViewRegistration view, object parameter, INavigationContext context, string navigationName)
        {
            if (context != null)
            {
                Resolve<IDialogService>()?.ShowInContext(view.ModuleName, view.ViewName, parameter, context);
            }
            else
            {
                var shell = Resolve<IShellNavigation>();
                if (shell == null)
                {
                    Report(navigationName);
                    return false;
                }

                shell.OpenView(view.ModuleName, view.ViewName, parameter);
            }

            return true;
        }

        private static T Resolve<T>() where T : class
        {
            if (!ServiceLocator.IsLocationProviderSet)
            {
                return null;
            }

            try
            {
                return ServiceLocator.Current.GetInstance<T>();
            }
            catch (ActivationException)
            {
                return null;
            }
        }

        private void Report(string navigationName)
        {
            var message = "No view is registered for " + Area + "." + navigationName + ".";
            Resolve<ILoggerService>()?.ErrorWithoutAlert(message);
            Resolve<IDialogService>()?.AlertOnUI(MessageType.Warning, message);
        }
    }
}
