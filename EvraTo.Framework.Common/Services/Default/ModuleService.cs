/*
 * Keeps the application's modules, its view registrations and the user's control and report
 * permissions, and builds views and view models through the Unity container. A view registration
 * is stored under a key made from module path and view name, so registering the same names again
 * replaces the earlier entry. CreateView resolves the view, settles on a view model (one handed in
 * as the parameter, the DataContext the view already has, or one made by CreateViewModel), sets it
 * and records both as the navigation context's current view. Permission checks with no entry fall
 * back to the "DefaultPermission" setting, which allows unless it reads "false". The module list,
 * the view tables and the control permissions each have their own lock, while the report set is
 * replaced whole rather than changed.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using Module = EvraTo.DataServices.Shared.Contracts.Common.Module;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Model;
using Unity;
using Unity.Injection;
using Unity.Resolution;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// The default module service: modules and views are kept by name (ignoring case) and created
    /// through the Unity container, so that their constructors get registered services.
    /// </summary>
    public partial class ModuleService : IModuleService
    {
        private readonly IUnityContainer _container;
        private readonly List<ModuleInfo> _modules = new List<ModuleInfo>();
        private readonly List<ViewRegistration> _views = new List<ViewRegistration>();
        /// <summary>
        /// Index over _views by Key(module, view), ignoring case; AddRegistration keeps both in
        /// step, so each key has exactly one entry in each, while _views keeps the order
        /// GetStartViewName's last fallback uses.
        /// </summary>
        private readonly Dictionary<string, ViewRegistration> _viewsByKey = new Dictionary<string, ViewRegistration>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Control id to allowed flag, filled by SetPermissions; ids not found here take the
        /// configured default.
        /// </summary>
        private readonly Dictionary<Guid, bool> _permissions = new Dictionary<Guid, bool>();
        /// <summary>
        /// File names (without folder, ignoring case) of the reports the user may open; it stays
        /// null until SetReportPermissions gets a list, and while null every report follows the
        /// default.
        /// </summary>
        private HashSet<string> _reportPermissions;

        /// <summary>
        /// Creates the service over <paramref name="container"/>.
        /// </summary>
        public ModuleService(IUnityContainer container)
        {
            _container = container ?? throw new ArgumentNullException(nameof(container));
        }

        /// <inheritdoc />
        public string DesktopVersion
        {
            get
            {
                // A non-blank setting is returned as it stands; otherwise the version of the entry
                // assembly is used, or of this assembly when there is no entry assembly.
                var configured = ConfigurationManager.AppSettings["DesktopVersion"];
                if (!string.IsNullOrWhiteSpace(configured))
                {
                    return configured;
                }

                var assembly = Assembly.GetEntryAssembly() ?? typeof(ModuleService).Assembly;
                return assembly.GetName().Version.ToString();
            }
        }

        /// <inheritdoc />
        public GlobalSettings GlobalSettings { get; set; } = new GlobalSettings();

        /// <inheritdoc />
        public VesselDetails VesselDetails { get; set; } = CreateConfiguredVessel();

        /// <inheritdoc />
        public ManifestConfiguration ManifestConfiguration { get; } = CreateManifestConfiguration();

        /// <inheritdoc />
        public EvraTo.Contracts.DtoClasses.VesselUserMain VesselUserDetail { get; set; } = new EvraTo.Contracts.DtoClasses.VesselUserMain();

        /// <inheritdoc />
        public ControlPermission GetSecurityKey(string moduleName = null, string securityKey = null)
        {
            // A key that fails to parse leaves controlId at its default value, which is then
            // looked up and returned like any other id.
            Guid.TryParse(securityKey, out var controlId);
            bool permission;
            lock (_permissions)
            {
                if (!_permissions.TryGetValue(controlId, out permission))
                {
                    // Keys the user's permission list does not name follow the configured default,
                    // which is to allow (an installation without a security server has no list).
                    permission = !string.Equals(ConfigurationManager.AppSettings["DefaultPermission"], "false", StringComparison.OrdinalIgnoreCase);
                }
            }

            return new ControlPermission { ControlId = controlId, Permission = permission };
        }

        /// <inheritdoc />
        public void SetPermissions(IEnumerable<ControlPermission> permissions)
        {
            lock (_permissions)
            {
                // Each call replaces the whole table; a null list leaves it empty so every control
                // takes the default, and for a repeated id the last entry wins.
                _permissions.Clear();
                foreach (var permission in permissions ?? Enumerable.Empty<ControlPermission>())
                {
                    _permissions[permission.ControlId] = permission.Permission;
                }
            }
        }

        /// <inheritdoc />
        public bool GetReportSecurityByFileName(string fileName)
        {
            // The field is read once so a concurrent SetReportPermissions cannot swap the set
            // between the null check and the lookup.
            var reports = _reportPermissions;
            if (reports == null)
            {
                // Without a list from the security service every report follows the configured default.
                return !string.Equals(ConfigurationManager.AppSettings["DefaultPermission"], "false", StringComparison.OrdinalIgnoreCase);
            }

            // Only the file-name part is compared, ignoring case, so "C:\Reports\Voyage.rpt"
            // matches an entry "voyage.rpt" from any folder; once a list exists, an empty name is
            // refused.
            return !string.IsNullOrEmpty(fileName) && reports.Contains(System.IO.Path.GetFileName(fileName));
        }

        /// <inheritdoc />
        public void SetReportPermissions(IEnumerable<ReportPermission> reportPermissions)
        {
            // A null list restores the default for all reports, while an empty list, or one with
            // only blank names, refuses every report; entries are cut to their file name to match
            // the check in GetReportSecurityByFileName.
            _reportPermissions = reportPermissions == null
                ? null
                : new HashSet<string>(reportPermissions.Where(r => !string.IsNullOrEmpty(r?.FileName)).Select(r => System.IO.Path.GetFileName(r.FileName)), StringComparer.OrdinalIgnoreCase);
        }

        /// <inheritdoc />
        public Task<List<EvraTo.DataServices.Shared.Contracts.Common.Module>> GetModules()
        {
            // Each registered module becomes one available, shown entry whose navigator text and
            // tooltip are its name and whose default view comes from GetStartViewName; the list is
            // built at once, so the returned task is already complete.
            var modules = Modules.Select(m => new EvraTo.DataServices.Shared.Contracts.Common.Module
            {
                ModuleName = m.Name,
                ModuleFilename = m.ModuleFilename,
                DefaultView = GetStartViewName(m.Name),
                NavigatorText = m.Name,
                NavigatorTooltip = m.Name,
                IsAvailable = true,
                IsShown = true
            }).ToList();
            return Task.FromResult(modules);
        }

        /// <inheritdoc />
        public IEnumerable<ModuleInfo> Modules
        {
            get
            {
                lock (_modules)
                {
                    // A copy is returned so callers can enumerate it while RegisterModule changes
                    // the list on another thread.
                    return _modules.ToList();
                }
            }
        }

        /// <inheritdoc />
        public void RegisterModule(ModuleInfo module)
        {
            if (module == null)
            {
                throw new ArgumentNullException(nameof(module));
            }

            lock (_modules)
            {
                // A module with the same name, ignoring case, is replaced rather than duplicated,
                // and the new one goes to the end.
                _modules.RemoveAll(m => string.Equals(m.Name, module.Name, StringComparison.OrdinalIgnoreCase));
                _modules.Add(module);
            }
        }

        /// <inheritdoc />
        public ModuleInfo GetModule(string moduleName)
        {
            lock (_modules)
            {
                return _modules.FirstOrDefault(m => string.Equals(m.Name, moduleName, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <inheritdoc />
        public void RegisterView<TView>(string modulePath, string viewName) where TView : class
        {
            AddRegistration(new ViewRegistration(modulePath, viewName, typeof(TView), null));
        }

        /// <inheritdoc />
        public void RegisterView<TView, TViewModel>(string modulePath, string viewName, params InjectionMember[] injectionMembers)
            where TView : class
            where TViewModel : class
        {
            if (injectionMembers != null && injectionMembers.Length > 0)
            {
                // The registration is named with the view's key, so these injection members apply
                // only when CreateViewModel resolves this view's model, not to other resolutions
                // of TViewModel.
                _container.RegisterType<TViewModel>(Key(modulePath, viewName), injectionMembers);
            }

            AddRegistration(new ViewRegistration(modulePath, viewName, typeof(TView), typeof(TViewModel)));
        }

        /// <inheritdoc />
        public bool HasView(string modulePath, string viewName)
        {
            return GetViewRegistration(modulePath, viewName) != null;
        }

        /// <inheritdoc />
        public ViewRegistration GetViewRegistration(string modulePath, string viewName)
        {
            lock (_views)
            {
                // The key's module and view parts match ignoring case, through the dictionary's
                // comparer.
                return _viewsByKey.TryGetValue(Key(modulePath, viewName), out var registration) ? registration : null;
            }
        }

        /// <inheritdoc />
        public IEnumerable<ViewRegistration> GetViewRegistrations(string modulePath)
        {
            lock (_views)
            {
                // Matches on the registration's module name, ignoring case, and returns a copy in
                // registration order.
                return _views.Where(v => string.Equals(v.ModuleName, modulePath, StringComparison.OrdinalIgnoreCase)).ToList();
            }
        }

        /// <summary>
        /// Gets the name of the view that opens a module: the name set on the module, else the view named
        /// after the module ("PlannedMaintenanceStartView"), else "StartView", else the first view whose
        /// name ends with "StartView", else the first registered view.
        /// </summary>
        public string GetStartViewName(string modulePath)
        {
            var module = GetModule(modulePath);
            if (!string.IsNullOrEmpty(module?.StartViewName))
            {
                return module.StartViewName;
            }

            var views = GetViewRegistrations(modulePath).ToList();
            // Keeps only letters and digits, so "Planned Maintenance" gives
            // "PlannedMaintenanceStartView"; a null path gives plain "StartView".
            var named = new string((modulePath ?? string.Empty).Where(char.IsLetterOrDigit).ToArray()) + "StartView";
            // The order sets priority: the module-named view beats "StartView", which beats any
            // name ending in "StartView", which beats the first view; with no views the result is
            // null.
            var start = views.FirstOrDefault(v => string.Equals(v.ViewName, named, StringComparison.OrdinalIgnoreCase))
                ?? views.FirstOrDefault(v => string.Equals(v.ViewName, "StartView", StringComparison.OrdinalIgnoreCase))
                ?? views.FirstOrDefault(v => v.ViewName.EndsWith("StartView", StringComparison.OrdinalIgnoreCase))
                ?? views.FirstOrDefault();
            return start?.ViewName;
        }

        /// <inheritdoc />
        public object CreateViewModel(string modulePath, string viewName, INavigationContext navigationContext, object parameter, params ResolverOverride[] overrides)
        {
            var registration = GetRegistrationOrThrow(modulePath, viewName);
            // An explicit view model type wins; otherwise one is looked up by the view's name, and
            // when neither exists no view model is made.
            var viewModelType = registration.ViewModelType ?? ViewModelTypeByName(registration.ViewType);
            if (viewModelType == null)
            {
                return null;
            }

            // Constructors get the context and the parameter by their types (a parameter typed object takes it
            // too); the caller's overrides come after these, so they win.
            var all = new List<ResolverOverride> { new DependencyOverride<INavigationContext>(navigationContext), new DependencyOverride<object>(parameter) };
            // A further override for the parameter's runtime type lets a constructor that asks for
            // that exact type receive the parameter too.
            if (parameter != null)
            {
                all.Add(new DependencyOverride(parameter.GetType(), parameter));
            }

            all.AddRange(overrides ?? new ResolverOverride[0]);
            var key = Key(modulePath, viewName);
            // The named registration made by RegisterView with injection members is used when
            // present; otherwise the type is resolved without a name.
            var viewModel = _container.IsRegistered(viewModelType, key)
                ? _container.Resolve(viewModelType, key, all.ToArray())
                : _container.Resolve(viewModelType, all.ToArray());
            ViewModelBinder.Attach(viewModel, navigationContext, parameter);
            return viewModel;
        }

        /// <inheritdoc />
        public object CreateView(string modulePath, string viewName, INavigationContext navigationContext, object parameter, params ResolverOverride[] overrides)
        {
            var registration = GetRegistrationOrThrow(modulePath, viewName);
            // The view is resolved without the caller's overrides, so its constructor gets only
            // registered services.
            var view = _container.Resolve(registration.ViewType);

            // A view model handed in as the parameter (a lookup builds its dialog's) is the view's view model;
            // a view registered without a view model keeps the DataContext its markup or constructor gives it.
            var handedIn = parameter as EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel;
            ViewModelBinder.Attach(handedIn, navigationContext, parameter);
            // When the registration names no view model and the view already has a DataContext,
            // none is created; CreateViewModel may also give null when no type is found by name,
            // leading to the else branch.
            var viewModel = handedIn ?? (registration.ViewModelType == null && ViewModelBinder.GetDataContext(view) != null
                ? null
                : CreateViewModel(modulePath, viewName, navigationContext, parameter, overrides));
            if (viewModel != null)
            {
                ViewModelBinder.SetDataContext(view, viewModel);
            }
            else
            {
                // With no new view model, the view's existing DataContext, which may be null, is
                // passed to Attach with the context and parameter instead.
                ViewModelBinder.Attach(ViewModelBinder.GetDataContext(view), navigationContext, parameter);
            }

            // The navigation info holds the view and whichever view model it ended with and
            // becomes the context's current view; with no context nothing is recorded, but the
            // view is still returned.
            navigationContext?.NavigateTo(new NavigationInfo(registration.ModuleName, registration.ViewName, parameter) { View = view, ViewModel = viewModel ?? ViewModelBinder.GetDataContext(view) });
            return view;
        }

        private static VesselDetails CreateConfiguredVessel()
        {
            // Read once when the service is created; a missing setting leaves VesselId null.
            return new VesselDetails { VesselId = ConfigurationManager.AppSettings["VesselId"] };
        }

        private static ManifestConfiguration CreateManifestConfiguration()
        {
            return new ManifestConfiguration { PurposeCodeMaintainerUrl = ConfigurationManager.AppSettings["PurposeCodeMaintainerUrl"], ReportDetailUrl = ConfigurationManager.AppSettings["ReportDetailUrl"] };
        }

        /// <summary>
        /// Gets the view model that a view's name stands for ("WorkBasketView" or "WorkBasket" gives
        /// "WorkBasketViewModel") in the view's own assembly, or null.
        /// </summary>
        private static Type ViewModelTypeByName(Type viewType)
        {
            // "WorkBasketView" loses its "View" suffix and gives "WorkBasketViewModel"; the suffix
            // check is case-sensitive, so "WorkBasketview" gives "WorkBasketviewViewModel".
            var name = (viewType.Name.EndsWith("View", StringComparison.Ordinal) ? viewType.Name.Substring(0, viewType.Name.Length - 4) : viewType.Name) + "ViewModel";
            Type[] types;
            try
            {
                types = viewType.Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // When some types fail to load, the ones that did are still searched; the failed
                // slots are null, hence the null check below.
                types = e.Types;
            }

            // The simple name must match exactly, with case, so the first concrete, non-generic
            // class of that name is taken whatever its namespace.
            return types.FirstOrDefault(t => t != null && t.Name == name && t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters);
        }

        private static string Key(string modulePath, string viewName)
        {
            // ("Vessel", "Crew") gives "Vessel/Crew"; null parts become empty, so (null, "Crew")
            // gives "/Crew".
            return (modulePath ?? string.Empty) + "/" + (viewName ?? string.Empty);
        }

        private void AddRegistration(ViewRegistration registration)
        {
            lock (_views)
            {
                var key = Key(registration.ModuleName, registration.ViewName);
                // The replaced entry is also taken out of _views, so the list holds one
                // registration per key and the new one moves to the end.
                if (_viewsByKey.TryGetValue(key, out var existing))
                {
                    _views.Remove(existing);
                }

                _viewsByKey[key] = registration;
                _views.Add(registration);
            }
        }

        private ViewRegistration GetRegistrationOrThrow(string modulePath, string viewName)
        {
            var registration = GetViewRegistration(modulePath, viewName);
            if (registration == null)
            {
                // Both CreateView and CreateViewModel come through here, so an unregistered view
                // fails before anything is resolved.
                throw new InvalidOperationException("No view '" + viewName + "' is registered for module '" + modulePath + "'.");
            }

            return registration;
        }
    }
}
