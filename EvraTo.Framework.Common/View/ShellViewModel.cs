using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.View
{
    /// <summary>
    /// The shell's view model: lists the modules and opens each one's start view (or any registered
    /// view) as a tab with its own navigation context; under each module the list also offers every
    /// other view the module registers.
    /// </summary>
    public class ShellViewModel : ViewModelBase, IShellNavigation
    {
        private readonly IModuleService _moduleService;
        private readonly IDialogService _dialogService;
        private readonly INavigationService _navigationService;
        private ShellTab _selectedTab;
        private string _status;

        /// <summary>
        /// Creates the view model over the registered modules.
        /// </summary>
        public ShellViewModel(IModuleService moduleService, IDialogService dialogService, INavigationService navigationService)
        {
            _navigationService = navigationService;
            _moduleService = moduleService ?? throw new ArgumentNullException(nameof(moduleService));
            _dialogService = dialogService;
            Modules = new ObservableCollection<ModuleInfo>(moduleService.Modules.OrderBy(m => m.Name, StringComparer.CurrentCultureIgnoreCase)
                .SelectMany(m => new[] { m }.Concat(GetOtherViews(m))));
            Tabs = new ObservableCollection<ShellTab>();
            OpenModuleCommand = new RelayCommand<ModuleInfo>(OpenModule, m => m != null);
            CloseTabCommand = new RelayCommand<ShellTab>(CloseTab, t => t != null);
            Status = moduleService.Modules.Count() + " modules";
        }

        /// <summary>
        /// Gets the title of the main window.
        /// </summary>
        public string Title
        {
            get { return "EvraTo " + _moduleService.DesktopVersion; }
        }

        /// <summary>
        /// Gets the modules, by name, each followed by its other registered views (entries whose
        /// <see cref="ModuleInfo.StartViewName"/> names the view).
        /// </summary>
        public ObservableCollection<ModuleInfo> Modules { get; private set; }

        /// <summary>
        /// Gets the open views.
        /// </summary>
        public ObservableCollection<ShellTab> Tabs { get; private set; }

        /// <summary>
        /// Gets or sets the tab shown.
        /// </summary>
        public ShellTab SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                if (Set(() => SelectedTab, ref _selectedTab, value))
                {
                    if (_navigationService != null)
                    {
                        _navigationService.ActiveContext = value?.NavigationContext;
                    }

                    value?.NavigationContext.Activate();
                }
            }
        }

        /// <summary>
        /// Gets the status line.
        /// </summary>
        public string Status
        {
            get { return _status; }
            private set { Set(() => Status, ref _status, value); }
        }

        /// <summary>
        /// Gets the command that opens a module's start view.
        /// </summary>
        public RelayCommand<ModuleInfo> OpenModuleCommand { get; private set; }

        /// <summary>
        /// Gets the command that closes a tab.
        /// </summary>
        public RelayCommand<ShellTab> CloseTabCommand { get; private set; }

        /// <summary>
        /// Opens the start view of <paramref name="module"/> (the one its entry names, if any).
        /// </summary>
        public void OpenModule(ModuleInfo module)
        {
            if (module == null)
            {
                throw new ArgumentNullException(nameof(module));
            }

            var startView = module.StartViewName ?? ((_moduleService as ModuleService)?.GetStartViewName(module.Name))
                ?? _moduleService.GetViewRegistrations(module.Name).Select(v => v.ViewName).FirstOrDefault();
            if (startView == null)
            {
                Status = module.Name + " registers no view.";
                return;
            }

            OpenView(module.Name, startView, null);
        }

        /// <inheritdoc />
        public INavigationContext OpenView(string modulePath, string viewName, object parameter)
        {
            var context = new NavigationContext(modulePath, viewName);
            try
            {
                var view = _moduleService.CreateView(modulePath, viewName, context, parameter);
                var tab = new ShellTab(modulePath + " - " + viewName, context, view);
                context.Closed += (sender, e) => Tabs.Remove(tab);
                context.Activated += (sender, e) => SelectedTab = tab;
                Tabs.Add(tab);
                SelectedTab = tab;
                Status = "Opened " + viewName;
            }
            catch (Exception ex) when (!(ex is OutOfMemoryException))
            {
                Status = "Could not open " + viewName + ": " + ex.Message;
                _dialogService?.AlertOnUI(MessageType.Error, Status);
                context.Close();
            }

            return context;
        }

        /// <summary>
        /// Gets an entry for each view registered by <paramref name="module"/> other than the one the module
        /// opens with, in the order of registration: the program's own list of the module's screens.
        /// </summary>
        private IEnumerable<ModuleInfo> GetOtherViews(ModuleInfo module)
        {
            var startView = (_moduleService as ModuleService)?.GetStartViewName(module.Name);
            return _moduleService.GetViewRegistrations(module.Name)
                .Where(v => !string.Equals(v.ViewName, startView, StringComparison.OrdinalIgnoreCase))
                .Select(v => new ModuleInfo(module.Name, module.Icon, module.LayoutAnchorable) { StartViewName = v.ViewName });
        }

        private void CloseTab(ShellTab tab)
        {
            if (tab.NavigationContext.IsDirty && _dialogService != null)
            {
                _dialogService.Confirm("Discard the unsaved changes of " + tab.Title + "?", result =>
                {
                    if (result == true)
                    {
                        tab.NavigationContext.Close();
                    }
                });
                return;
            }

            tab.NavigationContext.Close();
        }
    }
}
