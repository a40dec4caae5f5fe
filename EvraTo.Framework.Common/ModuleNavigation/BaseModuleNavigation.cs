using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CommonServiceLocator;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation
{
    /// <summary>
    /// Base of the navigation of one module area. A navigation method opens the registered view its
    /// name stands for: the name without its navigation words ("NavigateTo", "Dialog", "View", ...) is
    /// matched against the registered view names the same way, first exactly, then as part of a view
    /// name, then word by word, preferring the modules of the area; "NavigateToPlanCOWDialogView" opens
    /// the view registered as "PlanCOWDialogView" (or "PlanCOWView"). A registered view name itself opens that view. With a navigation
    /// context among the arguments the view opens as a dialog from that context; otherwise it opens as
    /// a top-level view of the shell. The other arguments become the view model's parameter: the one
    /// argument itself, or all of them as an array.
    /// </summary>
    public abstract class BaseModuleNavigation
    {
        private static readonly Regex Lead = new Regex("^.*?(NavigateTo|Navigate|Navigation)(?=[A-Z])", RegexOptions.Compiled);
        private static readonly Regex Prefix = new Regex("^(NavigateTo|Navigate|Navigation|OpenView|Open|ShowView|Show)", RegexOptions.Compiled);
        private static readonly Regex Suffix = new Regex("(DialogView|NavigationView|View|Dialog|Navigation|Navigate|Popup|Window)$", RegexOptions.Compiled);
        private static readonly Regex Word = new Regex("[A-Z]+(?![a-z])|[A-Z]?[a-z]+|[0-9]+", RegexOptions.Compiled);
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
        /// Finds the registered view that <paramref name="navigationName"/> opens, or null.
        /// </summary>
        public ViewRegistration FindView(string navigationName)
        {
            var views = _moduleService.Modules.SelectMany(m => _moduleService.GetViewRegistrations(m.Name))
                .OrderByDescending(v => Normalise(v.ModuleName).Contains(Normalise(Area)))
                .ToList();
            var stem = Stem(Lead.Replace(navigationName ?? string.Empty, string.Empty));
            if (stem.Length == 0)
            {
                return views.FirstOrDefault(v => string.Equals(v.ViewName, navigationName, StringComparison.OrdinalIgnoreCase));
            }

            var words = Words(stem);
            return views.FirstOrDefault(v => string.Equals(v.ViewName, navigationName, StringComparison.OrdinalIgnoreCase))
                ?? views.FirstOrDefault(v => string.Equals(Stem(v.ViewName), stem, StringComparison.OrdinalIgnoreCase))
                ?? views.FirstOrDefault(v => v.ViewName.IndexOf(stem, StringComparison.OrdinalIgnoreCase) >= 0)
                ?? (words.Count >= 2 ? views.Where(v => words.IsSubsetOf(Words(v.ViewName))).OrderBy(v => v.ViewName.Length).FirstOrDefault() : null)
                ?? views.FirstOrDefault(v => Stem(v.ViewName).Length * 5 >= stem.Length * 3 && stem.IndexOf(Stem(v.ViewName), StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>
        /// Opens the view that <paramref name="navigationName"/> stands for; returns whether one was found.
        /// </summary>
        protected bool Navigate(string navigationName, params object[] arguments)
        {
            var view = FindView(navigationName);
            if (view == null)
            {
                Report(navigationName);
                return false;
            }

            var all = arguments ?? new object[0];
            var context = all.OfType<INavigationContext>().FirstOrDefault();
            var others = all.Where(a => !(a is INavigationContext)).ToArray();
            var parameter = others.Length == 0 ? null : others.Length == 1 ? others[0] : others;
            return Open(view, parameter, context, navigationName);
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
                ?? (string.IsNullOrEmpty(viewName) || module != null ? null : FindView(viewName))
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

        private static string Stem(string name)
        {
            var stem = name ?? string.Empty;
            string previous = null;
            while (previous != stem)
            {
                previous = stem;
                stem = Suffix.Replace(Prefix.Replace(stem, string.Empty), string.Empty);
            }

            return stem;
        }

        private static HashSet<string> Words(string name)
        {
            return new HashSet<string>(Word.Matches(name).Cast<Match>().Select(m => m.Value.ToLowerInvariant()));
        }

        private static string Normalise(string name)
        {
            return new string((name ?? string.Empty).Where(char.IsLetterOrDigit).ToArray()).ToLowerInvariant();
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
