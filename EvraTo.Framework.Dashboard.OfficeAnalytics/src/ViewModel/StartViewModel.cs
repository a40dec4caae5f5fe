/*
 * View model for the office analytics dashboard start screen. It exposes a set of tile view
 * models, the ribbon menus and the commands the view binds to. Initialise registers two Messenger
 * handlers, seeds six tiles with placeholder OfficeTileViewModel instances, builds the analysis
 * menu, and starts loading module rights and the current user without waiting for them. Each valid
 * TechnicalManagerNavigationParameter message is normalised by UpdateRightSideSection and stored
 * in _navigationParameters, which every detailed tile built by MaximizingContentExecute then
 * reads; MinimizingContentExecute swaps a tile back to a cached placeholder. Menus are built on
 * the first read of their properties and are gated by security keys, and Cleanup unregisters the
 * handlers and cleans up and clears every held tile and menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Model.Notification;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Dashboard.OfficeAnalytics.Model;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel
{
    public class StartViewModel : BaseNavigationViewModel
    {
        #region Private Members
        /// <summary>
        /// Filled by GetModuleRights. It stays null until that fetch completes, and also stays null
        /// if the fetch is cancelled. It decides whether the overview menu gets its second item.
        /// </summary>
        private List<EvraTo.DataServices.Shared.Contracts.Common.Module> _moduleList;
        private RelayCommand _refreshCommand;
        private RelayCommand _vesselSearchCommand;
        private RelayCommand _assignVesselResponsibilitiesCommand;
        private RelayCommand _collapseSideCommand;
        private RelayCommand _vesselResponsibilitiesCommand;
        private MenuItem _otherFilter;
        private MenuItem _analysisActions;
        /// <summary>
        /// Static, so every instance of this view model shares the container resolved on first
        /// access through Container.
        /// </summary>
        private static Unity.IUnityContainer _container;
        private bool _showVesselResposibility;
        private MenuItem _overviewSectionMenu;

        /// <summary>
        /// The last message accepted by UpdateRightSideSection, with DisplayType and UserId filled
        /// in. Every detailed tile built in MaximizingContentExecute reads it. It is null until the
        /// first valid message arrives and is cleared again by Cleanup.
        /// </summary>
        private TechnicalManagerNavigationParameter _navigationParameters;
        /// <summary>
        /// Most tiles use three fields. The field behind the bound property holds whichever
        /// instance is shown. The Min field caches the placeholder tile. The Max field holds the
        /// last detailed view model that was built. The shown field is usually the same object as
        /// one of the other two.
        /// </summary>
        private BaseTileViewModel _hazocViewModel;
        private BaseTileViewModel _hazocMinViewModel;
        private BaseTileViewModel _hazocMaxViewModel;
        private BaseTileViewModel _certificateOverdueViewModel;
        private BaseTileViewModel _certificateMinViewModel;
        private BaseTileViewModel _certificateMaxViewModel;
        private BaseTileViewModel _officeViewModel;
        private BaseTileViewModel _defaultPerformanceViewModel;
        private BaseTileViewModel _PMSTechnicalViewModel;      
        private BaseTileViewModel _pmsTechnicalMinViewModel;
        private BaseTileViewModel _pmsTechnicalMaxViewModel;
        private BaseTileViewModel _pmsTechnicalDryDockViewModel;
        private BaseTileViewModel _pmsTechnicalDryDockMinViewModel;
        private BaseTileViewModel _pmsTechnicalDryDockMaxViewModel;
        private BaseTileViewModel _pmsTechAndInspOverdueDefectsViewModel;
        private BaseTileViewModel _pmsTechAndInspOverdueDefectsMinViewModel;
        private BaseTileViewModel _pmsTechAndInspOverdueDefectsMaxViewModel;
        private BaseTileViewModel _portStateControlDetentionViewModel;
        /// <summary>
        /// These follow the same Min and Max pattern as the fields above, without the ViewModel
        /// suffix.
        /// </summary>
        private BaseTileViewModel _portStateControlDetentionMin;
        private BaseTileViewModel _portStateControlDetentionMax;  
        private BaseTileViewModel _offHireViewModel;
        private BaseTileViewModel _offHireMinViewModel;
        private BaseTileViewModel _offHireMaxViewModel;
        private BaseTileViewModel _charterUnderPerformanceViewModel;
        private BaseTileViewModel _charterUnderPerformanceMaxViewModel;
        private BaseTileViewModel _charterUnderPerformanceMinViewModel;
        private BaseTileViewModel _technicalManagementMaxViewModel;
        private BaseTileViewModel _technicalManagementMinViewModel;
        private BaseTileViewModel _technicalManagementViewModel;
        private BaseTileViewModel _operationalExpenditureViewModel;
        private BaseTileViewModel _operationalExpenditureMaxViewModel;
        private BaseTileViewModel _operationalExpenditureMinViewModel;        
        private BaseTileViewModel _envTrainingComplianceViewModel;
        private BaseTileViewModel _envTrainingComplianceMaxViewModel;
        private BaseTileViewModel _envTrainingComplianceMinViewModel;
        private BaseTileViewModel _inspectionAndVettingViewModel;
        private BaseTileViewModel _inspectionAndVettingMinViewModel;        
        private BaseTileViewModel _inspectionAndVettingMaxViewModel;
        /// <summary>
        /// Set by UpdateRightSideSection to the view name it has just maximized.
        /// </summary>
        private string _maximizedContentKey;
        private EvraTo.Framework.Common.Module.ViewModel.Dashboard.AvailableDashboardsMenuViewModel _dashboard;
        /// <summary>
        /// FetchLTICount compares the incoming office id against this value. It is updated before
        /// the fetch is awaited.
        /// </summary>
        private string _selectedOfficeId = string.Empty;
        private MenuItem _fleets;
        private MenuItem _actions;
        private bool _isCollapseVisible;
        /// <summary>
        /// Null means either that no figure has been fetched yet or that FetchLTICount cleared it.
        /// </summary>
        private int? _lti;
        private bool _isShowExtendedVersion = false;
        /// <summary>
        /// Cached by GetUserData the first time it runs. It is copied into
        /// _navigationParameters.UserId for every accepted tile message.
        /// </summary>
        private string _userId;
        /// <summary>
        /// Only a detailed variant exists for this tile. MinimizingContentExecute has no case for
        /// its key, so a minimize request leaves the detailed view in place.
        /// </summary>
        private BaseTileViewModel _SeafarerDeclarationComplianceMaxViewModel;
        private BaseTileViewModel _seafarerDeclarationComplianceDetailsViewModel;
        private MenuItem _customerDashboardMenuItem;
        private MenuItem _correctiveActionPlansMenuItem;
        private MenuItem _reports;
        private MenuItem _keyCustomerMaintainerMenu;
        private MenuItem _maintainerMenu;
        private MenuItem _historicTrendsMenu;

        #endregion

        #region Public Members  
        /// <summary>
        /// Assigned in Initialise with a string parameter that carries the view key. It is null
        /// before Initialise runs and after Cleanup.
        /// </summary>
        public ICommand MaximizingContentCommand { get; private set; }
        public ICommand MinimizingContentCommand { get; private set; }
        /// <summary>
        /// Written by PrintReportAsync and read by SendRequestMessenger, so it must be set before
        /// the queue message is sent.
        /// </summary>
        private string _reportRequestId;

        public RelayCommand RefreshCommand
        {
            // Created on the first read and then reused. Cleanup nulls the backing field, so a
            // later read builds a fresh command.
            get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(() => Reload())); }
        }

        public RelayCommand VesselSearchCommand
        {
            get { return _vesselSearchCommand ?? (_vesselSearchCommand = new RelayCommand(() => NavigateToVesselSearch())); }
        }

        public RelayCommand AssignVesselResponsibilitiesCommand
        {
            get { return _assignVesselResponsibilitiesCommand ?? (_assignVesselResponsibilitiesCommand = new RelayCommand(() => NavigateToAssignVesselResponsibilities())); }
        }

        public RelayCommand CollapseSideCommand
        {
            get { return _collapseSideCommand ?? (_collapseSideCommand = new RelayCommand(() => CollapseSide())); }
        }

        public RelayCommand VesselResponsibilitiesCommand
        {
            get { return _vesselResponsibilitiesCommand ?? (_vesselResponsibilitiesCommand = new RelayCommand(() => VesselResposibilities())); }
        }

        public MenuItem OtherFilter
        {
            // Built once, on the first read. The permissions are evaluated at that moment, and
            // later permission changes are not picked up until Cleanup clears the field.
            get { return _otherFilter ?? (_otherFilter = GetOtherFilterAction()); }
        }

        public MenuItem AnalysisActions
        {
            // Replaced wholesale by InitAnalysisActions. The setter raises a change notification
            // so the bound menu updates.
            get { return _analysisActions; }
            set { Set(() => AnalysisActions, ref _analysisActions, value); }
        }

        private System.Globalization.CultureInfo _cultureToRestore;

        private static Unity.IUnityContainer Container
        {
            // Resolved from the common service locator on the first access and cached in the
            // static field. Every later instance uses that first container.
            get { return _container ?? (_container = CommonServiceLocator.ServiceLocator.Current.GetInstance<Unity.IUnityContainer>()); }
        }

        public bool ShowVesselResposibility
        {
            get { return _showVesselResposibility; }
            // Set raises PropertyChanged only when the new value differs from the stored one.
            set { Set(() => ShowVesselResposibility, ref _showVesselResposibility, value); }
        }

        #region Tiles

        /// <summary>
        /// Bound tile slot. Maximize and minimize swap the instance held here, and the notification
        /// from the setter makes the view pick up the new view model.
        /// </summary>
        public BaseTileViewModel HazocViewModel
        {
            get { return _hazocViewModel; }
            set { Set(() => HazocViewModel, ref _hazocViewModel, value); }
        }

        public BaseTileViewModel CertificateOverdueViewModel
        {
            get { return _certificateOverdueViewModel; }
            set { Set(() => CertificateOverdueViewModel, ref _certificateOverdueViewModel, value); }
        }

        public BaseTileViewModel OfficeViewModel
        {
            get { return _officeViewModel; }
            set { Set(() => OfficeViewModel, ref _officeViewModel, value); }
        }

        public BaseTileViewModel DefaultPerformanceViewModel
        {
            get { return _defaultPerformanceViewModel; }
            set { Set(() => DefaultPerformanceViewModel, ref _defaultPerformanceViewModel, value); }
        }

        public BaseTileViewModel PMSTechnicalViewModel
        {
            get { return _PMSTechnicalViewModel; }
            set { Set(() => PMSTechnicalViewModel, ref _PMSTechnicalViewModel, value); }
        }

        public BaseTileViewModel PMSTechnicalDryDockViewModel
        {
            get { return _pmsTechnicalDryDockViewModel; }
            set { Set(() => PMSTechnicalDryDockViewModel, ref _pmsTechnicalDryDockViewModel, value); }
        }

        public BaseTileViewModel PMSTechAndInspOverdueDefectsViewModel
        {
            get { return _pmsTechAndInspOverdueDefectsViewModel; }
            set { Set(() => PMSTechAndInspOverdueDefectsViewModel, ref _pmsTechAndInspOverdueDefectsViewModel, value); }
        }

        public BaseTileViewModel PortStateControlDetentionViewModel
        {
            get { return _portStateControlDetentionViewModel; }
            set { Set(() => PortStateControlDetentionViewModel, ref _portStateControlDetentionViewModel, value); }
        }

        public BaseTileViewModel OffHireViewModel
        {
            get { return _offHireViewModel; }
            set { Set(() => OffHireViewModel, ref _offHireViewModel, value); }
        }

        public BaseTileViewModel CharterUnderPerformanceViewModel
        {
            get { return _charterUnderPerformanceViewModel; }
            set { Set(() => CharterUnderPerformanceViewModel, ref _charterUnderPerformanceViewModel, value); }
        }

        public BaseTileViewModel OperationalExpenditureViewModel
        {
            get { return _operationalExpenditureViewModel; }
            set { Set(() => OperationalExpenditureViewModel, ref _operationalExpenditureViewModel, value); }
        }

        public BaseTileViewModel EnvTrainingComplianceViewModel
        {
            get
            { return _envTrainingComplianceViewModel; }
            set { Set(() => EnvTrainingComplianceViewModel, ref _envTrainingComplianceViewModel, value); }
        }

        public BaseTileViewModel TechnicalManagementViewModel
        {
            get { return _technicalManagementViewModel; }
            set { Set(() => TechnicalManagementViewModel, ref _technicalManagementViewModel, value); }
        }

        public BaseTileViewModel InspectionAndVettingViewModel
        {
            get { return _inspectionAndVettingViewModel; }
            set { Set(() => InspectionAndVettingViewModel, ref _inspectionAndVettingViewModel, value); }
        }

        /// <summary>
        /// Public auto-properties with no change notification. In this class they are only read and
        /// cleared by Cleanup.
        /// </summary>
        public BaseTileViewModel _performanceViewModel { get; set; }
        public BaseTileViewModel _performanceExtendedViewModel { get; set; }

        /// <summary>
        /// Records which content is currently maximized. UpdateRightSideSection sets it right after
        /// calling MaximizingContentExecute.
        /// </summary>
        public string MaximizedContentKey
        {
            get { return _maximizedContentKey; }
            set { Set(() => MaximizedContentKey, ref _maximizedContentKey, value); }
        }

        /// <summary>
        /// Starts as false. Nothing in this class changes it apart from bindings through the
        /// setter.
        /// </summary>
        public bool IsShowExtendedVersion
        {
            get { return _isShowExtendedVersion; }
            set { Set(() => IsShowExtendedVersion, ref _isShowExtendedVersion, value); }
        }
        #endregion
       
        public EvraTo.Framework.Common.Module.ViewModel.Dashboard.AvailableDashboardsMenuViewModel Dashboard
        {
            get { return _dashboard; }
            set { Set(() => Dashboard, ref _dashboard, value); }
        }

        public MenuItem Fleets
        {
            // Built by GetFleets on the first read and cached until Cleanup.
            get { return _fleets ?? (_fleets = GetFleets()); }
        }

        public MenuItem Actions
        {
            get { return _actions ?? (_actions = GetActions()); }
        }

        public bool IsCollapseVisible
        {
            get { return _isCollapseVisible; }
            set { Set(() => IsCollapseVisible, ref _isCollapseVisible, value); }
        }

        /// <summary>
        /// Written asynchronously by FetchLTICount when the tree selection message arrives.
        /// </summary>
        public int? LTI
        {
            get { return _lti; }
            set { Set(() => LTI, ref _lti, value); }
        }

        public BaseTileViewModel SeafarerDeclarationComplianceDetailsViewModel
        {
            get { return _seafarerDeclarationComplianceDetailsViewModel; }
            set { Set(() => SeafarerDeclarationComplianceDetailsViewModel, ref _seafarerDeclarationComplianceDetailsViewModel, value); }
        }

        /// <summary>
        /// The lowercase i in this property name must be matched exactly by any binding path.
        /// </summary>
        public MenuItem CustomerDashboardMenuitem
        {
            get { return _customerDashboardMenuItem ?? (_customerDashboardMenuItem = GetCustomerDashboardAction()); }
        }

        public MenuItem CorrectiveActionPlansMenuItem
        {
            get { return _correctiveActionPlansMenuItem ?? (_correctiveActionPlansMenuItem = GetCorrectiveActionPlans()); }
        }

        public MenuItem Reports
        {
            get { return _reports ?? (_reports = GetReports()); }
        }

        public MenuItem KeyCustomerMaintainerMenu
        {
            get { return _keyCustomerMaintainerMenu ?? (_keyCustomerMaintainerMenu = GetAddEditKeyCustomerMenu()); }
        }

        public MenuItem MaintainerMenu
        {
            get { return _maintainerMenu ?? (_maintainerMenu = GetMaintainerMenu()); }
        }

        public MenuItem HistorictrendsMenu
        {
            get { return _historicTrendsMenu ?? (_historicTrendsMenu = GetHistoricTrendsMenu()); }
        }

        /// <summary>
        /// Assigned only after GetModuleRights finishes its fetch, so bindings see null until then.
        /// </summary>
        public MenuItem OverviewSectionMenu
        {
            get { return _overviewSectionMenu; }
            set { Set(() => OverviewSectionMenu, ref _overviewSectionMenu, value); }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Passes only the title, description and icon to the base class. All the setup work is
        /// done in Initialise.
        /// </summary>
        public StartViewModel() :
            base("Office Analytics", "Office Analytics", new ResourceIcon("FinanceGeometry"))
        {

        }
        #endregion

        /// <summary>
        /// The order matters here. The handlers are registered first so that tile and selection
        /// messages are handled, the six tiles are seeded before anything reads them, and the
        /// asynchronous loads start last.
        /// </summary>
        protected override void Initialise()
        {
            Messenger.Default.Register<TechnicalManagerNavigationParameter>(this, UpdateRightSideSection);
            // This handler is registered under the token "DashboardTechnicalManagerFetchLTI", so
            // only messages sent with that token reach OnTreeSelectionChanged. Cleanup must
            // unregister with the same token.
            Messenger.Default.Register<EvraTo.DataServices.Shared.Contracts.Common.Lookup>(this, "DashboardTechnicalManagerFetchLTI", OnTreeSelectionChanged);
            MaximizingContentCommand = new RelayCommand<string>(MaximizingContentExecute);
            MinimizingContentCommand = new RelayCommand<string>(MinimizingContentExecute);
            this.Dashboard = new EvraTo.Framework.Common.Module.ViewModel.Dashboard.AvailableDashboardsMenuViewModel();

            // Each seeded tile starts with the shown field and the Min field pointing at one
            // placeholder instance. The port state control, off-hire, charter, technical
            // management, operational expenditure, environmental training and seafarer tiles are
            // not seeded and stay null until their first maximize or minimize.
            _pmsTechAndInspOverdueDefectsMinViewModel = new OfficeTileViewModel();
            _pmsTechAndInspOverdueDefectsViewModel = _pmsTechAndInspOverdueDefectsMinViewModel;

            _pmsTechnicalDryDockMinViewModel = new OfficeTileViewModel();
            _pmsTechnicalDryDockViewModel = _pmsTechnicalDryDockMinViewModel;

            _pmsTechnicalMinViewModel = new OfficeTileViewModel();
            _PMSTechnicalViewModel = _pmsTechnicalMinViewModel;

            _inspectionAndVettingMinViewModel = new OfficeTileViewModel();
            _inspectionAndVettingViewModel = _inspectionAndVettingMinViewModel;

            _certificateMinViewModel = new OfficeTileViewModel();
            _certificateOverdueViewModel = _certificateMinViewModel;

            _hazocMinViewModel = new OfficeTileViewModel();
            _hazocViewModel = _hazocMinViewModel;
            // Starts with the side section expanded. CollapseSide toggles it.
            IsCollapseVisible = true;
            // The permission is read synchronously once, at initialisation, and is not
            // re-evaluated afterwards.
            ShowVesselResposibility = VMService.ModuleService.GetSecurityKey("OfficeAnalyticsDashboard", "BE735788-463B-45CF-A95A-601AACB6F677").Permission;
            InitAnalysisActions();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Both loads run concurrently. The combined task is not awaited, so Initialise and
            // base.Initialise return while the loads are still in flight. Exceptions from them
            // stay inside that task.
            var t = Task.WhenAll(
                GetModuleRights(token),
                 GetUserData(token)
                ); 
            base.Initialise();
          
        }

        /// <summary>
        /// Reload passes null here. A fresh DefaultPerformanceViewModel replaces the old one each
        /// time, and it is refreshed with the same parameter before the base refresh runs.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            this.DefaultPerformanceViewModel = new DefaultPerformanceViewModel();
            this.DefaultPerformanceViewModel.Refresh(parameter);
            base.Refresh(parameter);
        }


        #region Top Level Menu 
        /// <summary>
        /// Creates the filter menu.
        /// </summary>
        /// <returns></returns>
        private MenuItem GetOtherFilterAction()
        {
            // Returns a container menu that can hold up to two items, one for each permission that
            // passes. It is empty when neither passes.
            MenuItem otherFilterMenu = new MenuItem();
            if (VMService.ModuleService.GetSecurityKey("OfficeAnalyticsDashboard", "C9020919-04FE-480E-B18A-9E8F77593865").Permission)
            {
                // This item uses the overload that takes the icon name as a string, not a
                // ResourceIcon.
                var operationalRiskAnalyzerMenu = new MenuItem("Operational Risk Analyzer", "Operational Risk Analyzer", "AlertGeometry", new RelayCommand(() => NavigateToOperationalRiskAnalyzer()))
                { DisplaySize = DisplaySize.Large };
                otherFilterMenu.Items.Add(operationalRiskAnalyzerMenu);
            }
            if (VMService.ModuleService.GetSecurityKey("OfficeAnalyticsDashboard", "AD758662-BFCE-4E85-A8F5-F2ED187AD7DC").Permission)
            {
                // The same key gates GetCorrectiveActionPlans, so this one permission shows the
                // item in both menus.
                var correctiveActionPlans = new MenuItem("Corrective Action Plans", "Corrective Action Plans", new ResourceIcon("DocumentGeometry"), new RelayCommand(() => NavigateToCorrectiveActionPlans()))
                { DisplaySize = DisplaySize.Large };
                otherFilterMenu.Items.Add(correctiveActionPlans);
            }
            return otherFilterMenu;
        }


        /// <summary>
        /// Navigates to the vessel responsibilities.
        /// </summary>
        private void VesselResposibilities()
        {
            // Calls the same navigation as NavigateToAssignVesselResponsibilities, so both
            // commands open the same view.
            VMService.ModuleNavigationService.ProcurementMaintenance.ProcurementMaintenanceNavigateVesselResponsibility();
        }

        /// <summary>
        /// Collapses the menu.
        /// </summary>
        public void CollapseSide()
        {
            // Toggles the flag, and the setter notifies the view. Repeated calls alternate between
            // collapsed and expanded.
            IsCollapseVisible = !IsCollapseVisible;
        }
        private MenuItem GetFleets()
        {
            // Holds one Favourites item. No permission check applies to it.
            MenuItem fleets = new MenuItem() { DisplaySize = DisplaySize.Minimal };
            var fleet = new MenuItem("Favourites", "Manage user favourite vessels fleets.", new ResourceIcon("MyGroupGeometry"), new RelayCommand(() => NavigateToUserFleet())) { DisplaySize = DisplaySize.Minimal };
            fleets.Items.Add(fleet);
            return fleets;
        }

        /// <summary>
        /// Gets the actions.
        /// </summary>
        /// <returns></returns>
        private MenuItem GetActions()
        {
            MenuItem actions = new MenuItem() { DisplaySize = DisplaySize.Minimal };
            // This Refresh item does not call Reload. It broadcasts true under the token
            // "SSDashboardTechnicalManagerOnRefresh" for whatever listens on that token. Nothing
            // in this class registers for it.
            var action = new MenuItem("Refresh", "Refresh the view.", new ResourceIcon("RefreshGeometry"), new RelayCommand(() => OnRefreshView())) { DisplaySize = DisplaySize.Minimal };
            actions.Items.Add(action);
            return actions;
        }

        private MenuItem GetCustomerDashboardAction()
        {
            MenuItem ssCustomerDashboards = new MenuItem();
            // Without this permission the returned menu has no items.
            if (VMService.ModuleService.GetSecurityKey("OfficeAnalyticsDashboard", "70BFEA16-101E-4566-8420-EFA29CA98B8C").Permission)
            {
                var customerDashboard = new EvraTo.Framework.Common.ViewModel.Menu.MenuItem("Customer Dashboard", "Customer Dashboard", new ResourceIcon("DocumentGeometry"), new RelayCommand(() => NavigateToCustomerDashboard()))
                { DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Minimal };
                ssCustomerDashboards.Items.Add(customerDashboard);
            }
            return ssCustomerDashboards;
        }

        private void NavigateToCustomerDashboard()
        {
            try
            {
                // Does nothing when the global settings are missing or the URL is blank.
                if (VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.VNetCustomerDashboardUrl))
                {
                    string vnetDashboardLink = Convert.ToString(VMService.ModuleService.GlobalSettings.VNetCustomerDashboardUrl);
                    System.Windows.Forms.WebBrowser webBrowser1 = new System.Windows.Forms.WebBrowser();
                    // Passing true as the second argument of WebBrowser.Navigate requests a new
                    // window, so the URL opens outside this application's view.
                    webBrowser1.Navigate(vnetDashboardLink, true);
                }
            }
            catch (Exception)
            { }

        }

        /// <summary>
        /// Same key as the second item in GetOtherFilterAction, but here the item uses Minimal
        /// display size instead of Large.
        /// </summary>
        private MenuItem GetCorrectiveActionPlans()
        {
            MenuItem correctiveActionPlansAction = new MenuItem();
            if (VMService.ModuleService.GetSecurityKey("OfficeAnalyticsDashboard", "AD758662-BFCE-4E85-A8F5-F2ED187AD7DC").Permission)
            {
                var action = new EvraTo.Framework.Common.ViewModel.Menu.MenuItem("Corrective Action Plans", "Corrective Action Plans", new ResourceIcon("DocumentGeometry"),
                   new RelayCommand(() => NavigateToCorrectiveActionPlans()))
                { DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Minimal };
                correctiveActionPlansAction.Items.Add(action);
            }
            return correctiveActionPlansAction;
        }

        private void NavigateToCorrectiveActionPlans()
        {
            try
            {
                // Same pattern as NavigateToCustomerDashboard, reading the corrective action plans
                // URL instead. Missing settings or a blank URL means nothing happens.
                if (VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.VNetCorrectiveActionPlansUrl))
                {
                    string vnetDashboardLink = Convert.ToString(VMService.ModuleService.GlobalSettings.VNetCorrectiveActionPlansUrl);
                    System.Windows.Forms.WebBrowser webBrowser1 = new System.Windows.Forms.WebBrowser();
                    webBrowser1.Navigate(vnetDashboardLink, true);
                }
            }
            catch (Exception)
            { }

        }

        private void OnRefreshView()
        {

            // The value true is only a payload. Receivers distinguish this message by its token.
            Messenger.Default.Send(true, "SSDashboardTechnicalManagerOnRefresh");
        }

        private void NavigateToUserFleet()
        {
            // Passes the current NavigationContext so the favourites view opens within this view's
            // context.
            VMService.ModuleNavigationService.Home.HomeNavigateUserFavourites(NavigationContext);
        }

        private void NavigateToVesselSearch()
        {
            VMService.ModuleNavigationService.Vessel.NavigateVessels(NavigationContext);
        }

        private void NavigateToAssignVesselResponsibilities()
        {
            VMService.ModuleNavigationService.ProcurementMaintenance.ProcurementMaintenanceNavigateVesselResponsibility();
        }
        private void NavigateToOperationalRiskAnalyzer()
        {
            VMService.ModuleNavigationService.OperationalRiskAnalyzer.NavigateOperationalRiskAnalyzerStartView();
        }

        /// <summary>
        /// Used by RefreshCommand and RefreshAfterSave. Passing null goes through Refresh, which
        /// rebuilds the default performance tile.
        /// </summary>
        private void Reload()
        {
            Refresh(null);
        }

        /// <summary>
        /// For each key, this builds a new detailed view model from _navigationParameters, puts it
        /// in the bound property and refreshes it with an empty parameter. The data reaches the
        /// view model through its constructor, not through Refresh. A key with no matching case
        /// does nothing.
        /// </summary>
        private void MaximizingContentExecute(string key)
        {
            switch (key)
            {
                case "PortStateControlDetentionView":
                    // _navigationParameters can still be null here, for example when no valid
                    // message has arrived yet. The constructors then receive null.
                    _portStateControlDetentionMax = new PortStateControlDetentionViewModel(_navigationParameters);
                    this.PortStateControlDetentionViewModel = _portStateControlDetentionMax;
                    this.PortStateControlDetentionViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "OffHireView":
                    _offHireMaxViewModel = new OffHireViewModel(_navigationParameters);
                    this.OffHireViewModel = _offHireMaxViewModel;
                    this.OffHireViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "CharterUnderPerformanceView":
                    // The second argument is true only when KeyValue equals the enum name
                    // CharterUnderperformanceSpeed. UpdateRightSideSection converts descriptions
                    // into these names before this compare. For example, a KeyValue converted to
                    // CharterUnderperformanceFuel yields false, and a null _navigationParameters
                    // also yields false.
                    _charterUnderPerformanceMaxViewModel =
                    
                        new CharterUnderPerformanceViewModel(_navigationParameters, _navigationParameters != null && _navigationParameters.KeyValue == Convert.ToString(EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount.CharterUnderperformanceSpeed));
                    this.CharterUnderPerformanceViewModel = _charterUnderPerformanceMaxViewModel;
                    this.CharterUnderPerformanceViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "TechnicalManagementView":
                    // Same name comparison as above, against LeftTechnicalManagement.
                    // NavigationContext is passed as well, unlike the other tiles.
                    _technicalManagementMaxViewModel =
                        new TechnicalManagementViewModel(_navigationParameters, _navigationParameters!= null && _navigationParameters.KeyValue == Convert.ToString(EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount.LeftTechnicalManagement), NavigationContext);
                    this.TechnicalManagementViewModel = _technicalManagementMaxViewModel;
                    this.TechnicalManagementViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "OperationalExpenditureView":
                    _operationalExpenditureMaxViewModel = new OperationalExpenditureViewModel(_navigationParameters);
                    this.OperationalExpenditureViewModel = _operationalExpenditureMaxViewModel;
                    this.OperationalExpenditureViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "EnvironmentalTrainingComplianceView":
                    _envTrainingComplianceMaxViewModel = new EnvironmentalTrainingComplianceViewModel(_navigationParameters);
                    EnvTrainingComplianceViewModel = _envTrainingComplianceMaxViewModel;
                    EnvTrainingComplianceViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "PMSTechAndInspOverdueDefectsView":
                    _pmsTechAndInspOverdueDefectsMaxViewModel = new PMSTechAndInspOverdueDefectsViewModel(_navigationParameters);
                    this.PMSTechAndInspOverdueDefectsViewModel = _pmsTechAndInspOverdueDefectsMaxViewModel;
                    this.PMSTechAndInspOverdueDefectsViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "PMSTechnicalDryDockView":
                    _pmsTechnicalDryDockMaxViewModel = new PMSTechnicalDryDockViewModel(_navigationParameters);
                    this.PMSTechnicalDryDockViewModel = _pmsTechnicalDryDockMaxViewModel;
                    this.PMSTechnicalDryDockViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "PMSTechnicalView":
                    _pmsTechnicalMaxViewModel = new PMSTechnicalViewModel(_navigationParameters);
                    this.PMSTechnicalViewModel = _pmsTechnicalMaxViewModel;
                    this.PMSTechnicalViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "InspectionAndVettingView":
                    _inspectionAndVettingMaxViewModel = new InspectionAndVettingViewModel(_navigationParameters);
                    this.InspectionAndVettingViewModel = _inspectionAndVettingMaxViewModel;
                    this.InspectionAndVettingViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "CertificateOverdueView":
                    _certificateMaxViewModel = new CertificateOverdueViewModel(_navigationParameters);
                    this.CertificateOverdueViewModel = _certificateMaxViewModel;
                    this.CertificateOverdueViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "HazocView":
                    _hazocMaxViewModel = new HazocMaxViewModel(_navigationParameters);
                    HazocViewModel = _hazocMaxViewModel;
                    HazocViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;
                // This view takes no navigation parameters. A new instance replaces whatever
                // default performance view model was shown before.
                case "DefaultPerformance":
                    this.DefaultPerformanceViewModel = new DefaultPerformanceViewModel();                    
                    this.DefaultPerformanceViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;
                // The detailed view is stored in the Max field only. The bound property's backing
                // field gets the same instance.
                case "SeafarerDeclarationComplianceDetailsView":
                    _SeafarerDeclarationComplianceMaxViewModel = new SeafarerDeclarationComplianceDetailsViewModel(_navigationParameters);
                    this.SeafarerDeclarationComplianceDetailsViewModel = _SeafarerDeclarationComplianceMaxViewModel;
                    this.SeafarerDeclarationComplianceDetailsViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;
            }
        }

        /// <summary>
        /// For most keys, this reuses the cached placeholder, creating it on first use, and
        /// refreshes it with an empty parameter. The charter tile is the exception: it rebuilds a
        /// detailed CharterUnderPerformanceViewModel. Keys with no case, such as the seafarer view,
        /// leave the tile unchanged.
        /// </summary>
        private void MinimizingContentExecute(string key)
        {
            switch (key)
            {
                case "PortStateControlDetentionView":
                    // A placeholder is created lazily here because Initialise does not seed this
                    // tile.
                    if (_portStateControlDetentionMin == null)
                    {
                        _portStateControlDetentionMin = new OfficeTileViewModel();
                    }
                    this.PortStateControlDetentionViewModel = _portStateControlDetentionMin;
                    this.PortStateControlDetentionViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "OffHireView":
                    if (_offHireMinViewModel == null)
                    {
                        _offHireMinViewModel = new OfficeTileViewModel();
                    }
                    this.OffHireViewModel = _offHireMinViewModel;
                    this.OffHireViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "CharterUnderPerformanceView":
                    // Minimizing the charter tile builds a new full
                    // CharterUnderPerformanceViewModel with the same speed flag as
                    // MaximizingContentExecute, not an OfficeTileViewModel placeholder.
                    _charterUnderPerformanceMinViewModel = new
                        CharterUnderPerformanceViewModel(_navigationParameters, _navigationParameters != null && _navigationParameters.KeyValue == Convert.ToString(EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount.CharterUnderperformanceSpeed));
                    this.CharterUnderPerformanceViewModel = _charterUnderPerformanceMinViewModel;
                    this.CharterUnderPerformanceViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "TechnicalManagementView":
                    if (_technicalManagementMinViewModel == null)
                    {
                        _technicalManagementMinViewModel = new OfficeTileViewModel();
                    }
                    this.TechnicalManagementViewModel = _technicalManagementMinViewModel;
                    this.TechnicalManagementViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "OperationalExpenditureView":
                    if (_operationalExpenditureMinViewModel == null)
                    {
                        _operationalExpenditureMinViewModel = new OfficeTileViewModel();
                    }
                    this.OperationalExpenditureViewModel = _operationalExpenditureMinViewModel;
                    this.OperationalExpenditureViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "EnvironmentalTrainingComplianceView":
                    if (_envTrainingComplianceMinViewModel == null)
                    {
                        _envTrainingComplianceMinViewModel = new OfficeTileViewModel();
                    }
                    EnvTrainingComplianceViewModel = _envTrainingComplianceMinViewModel;
                    EnvTrainingComplianceViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "PMSTechAndInspOverdueDefectsView":
                    if (_pmsTechAndInspOverdueDefectsMinViewModel == null)
                    {
                        _pmsTechAndInspOverdueDefectsMinViewModel = new OfficeTileViewModel();
                    }
                    this.PMSTechAndInspOverdueDefectsViewModel = _pmsTechAndInspOverdueDefectsMinViewModel;
                    this.PMSTechAndInspOverdueDefectsViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "PMSTechnicalDryDockView":
                    if (_pmsTechnicalDryDockMinViewModel == null)
                    {
                        _pmsTechnicalDryDockMinViewModel = new OfficeTileViewModel();
                    }
                    this.PMSTechnicalDryDockViewModel = _pmsTechnicalDryDockMinViewModel;
                    this.PMSTechnicalDryDockViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "PMSTechnicalView":

                    // This placeholder was seeded in Initialise. The null check only matters after
                    // Cleanup has cleared it.
                    if (_pmsTechnicalMinViewModel == null)
                    {
                        _pmsTechnicalMinViewModel = new OfficeTileViewModel();
                    }
                    this.PMSTechnicalViewModel = _pmsTechnicalMinViewModel;
                    this.PMSTechnicalViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "InspectionAndVettingView":
                    if (_inspectionAndVettingMinViewModel == null)
                    {
                        _inspectionAndVettingMinViewModel = new OfficeTileViewModel();
                    }
                    this.InspectionAndVettingViewModel = _inspectionAndVettingMinViewModel;
                    this.InspectionAndVettingViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;

                case "CertificateOverdueView":
                    if (_certificateMinViewModel == null)
                    {
                        _certificateMinViewModel = new OfficeTileViewModel();
                    }
                    this.CertificateOverdueViewModel = _certificateMinViewModel;
                    this.CertificateOverdueViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;
                case "HazocView":

                    if (_hazocMinViewModel == null)
                    {
                        _hazocMinViewModel = new OfficeTileViewModel();
                    }
                    HazocViewModel = _hazocMinViewModel;
                    HazocViewModel.Refresh(new TechnicalManagerNavigationParameter());
                    break;
                case "DefaultPerformance":
                    // A new instance is assigned but, unlike the other cases, it is not refreshed
                    // here.
                    this.DefaultPerformanceViewModel = new DefaultPerformanceViewModel();
                    break;
            }
        }
        #endregion



        #region Add Analysis Actions
        /// <summary>
        /// gets the applicable actions in Analysis
        /// </summary>
        private void InitAnalysisActions()
        {
            // Items are collected in a local list first and added in one AddRange call only if at
            // least one permission passed.
            List<EvraTo.Framework.Common.ViewModel.Menu.MenuItem> analysisActions = new List<EvraTo.Framework.Common.ViewModel.Menu.MenuItem>();

            // A new MenuItem replaces any previous one, so each call gives the bound property a
            // fresh instance.
            AnalysisActions = new MenuItem();
            if (AnalysisActions != null || AnalysisActions.Items.Any())
            {
                AnalysisActions.Items.Clear();
            }
            // Same key as the first item in GetOtherFilterAction. Here the analyzer item gets
            // Minimal display size instead of Large.
            if (VMService.ModuleService.GetSecurityKey("OfficeAnalyticsDashboard", "C9020919-04FE-480E-B18A-9E8F77593865").Permission)
            {
                analysisActions.Add(new MenuItem("Operational Risk Analyzer", "Operational Risk Analyzer", "AlertGeometry",
                        new RelayCommand(() => NavigateToOperationalRiskAnalyzer()))
                { DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Minimal });
            }
            if (analysisActions.Any())
            {
                AnalysisActions.Items.AddRange(analysisActions);
            }
        }
        #endregion

        #region Add/Edit Key Customer Maintainer Menu

        /// <summary>
        /// The Add/Edit Key Customer Maintainer view navigate.
        /// </summary>
        private EvraTo.Framework.Common.ViewModel.Menu.MenuItem GetAddEditKeyCustomerMenu()
        {
            // Returns a container with one Key Accounts item when the permission passes, and with
            // no items otherwise.
            EvraTo.Framework.Common.ViewModel.Menu.MenuItem addKeyCustomerCharterMenu = new EvraTo.Framework.Common.ViewModel.Menu.MenuItem();

            if (VMService.ModuleService.GetSecurityKey("OfficeAnalyticsDashboard", "7A521BCD-01E1-4848-BD1F-FC2A88523AF0").Permission)
            {
                var addKeyCustomerMenu = new EvraTo.Framework.Common.ViewModel.Menu.MenuItem("Key Accounts", "Key Accounts", "PlusGeometry",
                     new RelayCommand(() => NavigateCustomerMaintenarView()))
                { DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Minimal };
                addKeyCustomerCharterMenu.Items.Add(addKeyCustomerMenu);
            }

            return addKeyCustomerCharterMenu;
        }

        private void NavigateCustomerMaintenarView()
        {
            // Opens the key customer maintainer dialog within this view's NavigationContext.
            VMService.ModuleNavigationService.SSTechnicalManagerDashboardNavigation.NavigateKeyCustomerMaintainerDialogView(NavigationContext);
        }

        #endregion

        #region Maintainer Menu
        private EvraTo.Framework.Common.ViewModel.Menu.MenuItem GetMaintainerMenu()
        {
            EvraTo.Framework.Common.ViewModel.Menu.MenuItem maintainerMenu = new EvraTo.Framework.Common.ViewModel.Menu.MenuItem();

            // This key also gates the GHG Rating report in GetReports, so one permission controls
            // both entries.
            if (VMService.ModuleService.GetSecurityKey("OfficeAnalyticsDashboard", "1B17E4F0-9D32-469C-B8F6-263D39AFB338").Permission)
            {
                var RightShipMaintainer = new EvraTo.Framework.Common.ViewModel.Menu.MenuItem("RightShip", "RightShip", "PlusGeometry",
                     new RelayCommand(() => NavigateToRightShipView()))
                { DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Minimal };
                maintainerMenu.Items.Add(RightShipMaintainer);
            }

            // The Vessel Kpi item is added without any permission check, so this menu always holds
            // at least one item.
            var vesselKpiMaintainer = new EvraTo.Framework.Common.ViewModel.Menu.MenuItem("Vessel Kpi", "Vessel Kpi", new ResourceIcon("PlusGeometry"),
                     new RelayCommand(() => NavigateToVesselKpiView()))
            { DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Minimal };
            maintainerMenu.Items.Add(vesselKpiMaintainer);

            return maintainerMenu;
        }

        private void NavigateToRightShipView()
        {
            VMService.ModuleNavigationService.SSTechnicalManagerDashboardNavigation.NavigateRightShipVesselMaintainerDialogView(NavigationContext);
        }

        private void NavigateToVesselKpiView()
        {
            VMService.ModuleNavigationService.SSTechnicalManagerDashboardNavigation.NavigateVesselKpiMaintainerDialogView(NavigationContext);
        }



        #endregion

        #region HistoricTrends Menu
        private EvraTo.Framework.Common.ViewModel.Menu.MenuItem GetHistoricTrendsMenu()
        {
            // Always holds a single Historic Trends item. No permission applies to it.
            EvraTo.Framework.Common.ViewModel.Menu.MenuItem historicTrendsMenu = new EvraTo.Framework.Common.ViewModel.Menu.MenuItem();

            var HistoricTrends = new EvraTo.Framework.Common.ViewModel.Menu.MenuItem("Historic Trends", "Historic Trends", "VesselChartOfAccountsGeometry",
                     new RelayCommand(() => NavigateToHistoricTrendsView()))
            { DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Minimal };
            historicTrendsMenu.Items.Add(HistoricTrends);

            return historicTrendsMenu;
        }

        #endregion

        /// <summary>
        /// The busy counter is raised before the fetch and lowered in finally, so it is balanced on
        /// success, cancellation or error. Cancellation is swallowed. Other exceptions leave the
        /// task after finally and skip the menu building below.
        /// </summary>
        private async Task GetModuleRights(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _moduleList = await VMService.ModuleService.GetModules();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // The overview menu is rebuilt after the fetch even when it was cancelled. The
            // Customer item is always present and reuses NavigateToCustomerDashboard.
            OverviewSectionMenu = new MenuItem();
            var customerDashboardAction = new EvraTo.Framework.Common.ViewModel.Menu.MenuItem("Customer", "Customer", new ResourceIcon("DocumentGeometry"), new RelayCommand(() => NavigateToCustomerDashboard()))
                { DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Minimal };
            OverviewSectionMenu.Items.Add(customerDashboardAction);
            // This needs an exact, case-sensitive ModuleName match in the fetched list. A null
            // list, for example after cancellation, adds nothing.
            if (_moduleList != null && _moduleList.Any(x => x.ModuleName == "ShipsureSeniorManagersAndDirectorsDashboard"))
            {
                var item = new MenuItem("Fleet Performance", "Fleet Performance", new ResourceIcon("DocumentGeometry"), new RelayCommand(() => NavigateToStartView()))
                { DisplaySize = DisplaySize.Minimal };
                OverviewSectionMenu.Items.Add(item);
            }
            // A third item is added only when this permission passes.
            if (VMService.ModuleService.GetSecurityKey(string.Empty, "D066F519-EF70-48B5-B999-468267402FF4").Permission)
            {
                var sentinelDashboard = new MenuItem("Sentinel", "Link to the Sentinel dashboard.", new ResourceIcon("ShieldGeometry"), new RelayCommand(() => SentinelDashboard()))
                { DisplaySize = DisplaySize.Minimal };
                OverviewSectionMenu.Items.Add(sentinelDashboard);
            }
        }

        private MenuItem GetOverviewSectionMenu()
        {
            MenuItem overview = new MenuItem();

            return overview;
        }
        private void SentinelDashboard()
        {
            // Navigates with a new parameter object on which no values are set.
            EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard.SentinelDashboardNavigationParameter navigationParameters = new EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard.SentinelDashboardNavigationParameter();
            VMService.ModuleNavigationService.SentinelDashboard.NavigateSentinelDashboardStartView(NavigationContext, navigationParameters);
        }
        private void NavigateToStartView()
        {
            // Unlike the other navigations here, this call passes no NavigationContext.
            VMService.ModuleNavigationService.SSTechnicalManagerDashboardNavigation.NavigateStart();
        }
        private void NavigateToHistoricTrendsView()
        {
            VMService.ModuleNavigationService.SSTechnicalManagerDashboardNavigation.NavigateToHistoryTrendsGraphView(NavigationContext);
        }

        /// <summary>
        /// Reloads only on true. Cleanup unregisters this handler under the NavigationContext.ID
        /// token.
        /// </summary>
        private void RefreshAfterSave(bool value)
        {
            if (value)
            {
                Reload();
            }
        }

        #region Reports

        /// <summary>
        /// Each permitted report becomes one entry, and all of them are wrapped in a single Reports
        /// drop-down. If no permission passes, the returned menu has no items and no drop-down is
        /// shown.
        /// </summary>
        private MenuItem GetReports()
        {
            MenuItem reports = new MenuItem();
            List<MenuItem> menuItems = new List<EvraTo.Framework.Common.ViewModel.Menu.MenuItem>();


            if (VMService.ModuleService.GetSecurityKey("OfficeAnalyticsDashboard", "1571AE14-C2C4-4856-BA63-06C9B7699A1E").Permission)
            {
                //overall fleet performance
                menuItems.Add(new MenuItem("Overall Performance", "Overall Performance", null, new RelayCommand(() => GenereteOverallFleetPerformanceReport())));
            }

            if (VMService.ModuleService.GetSecurityKey("OfficeAnalyticsDashboard", "A4DEC3DF-D20F-439C-8B92-901EB81C0C98").Permission)
            {
                menuItems.Add(new MenuItem("Group KPIs", "Group KPIs", null, new RelayCommand(() => NavigateGroupKPIReport())));
            }

            if (VMService.ModuleService.GetSecurityKey("OfficeAnalyticsDashboard", "69A9E7A0-B3FF-4C54-A243-95BC0ED298CE").Permission)
            {
                menuItems.Add(new MenuItem("Office KPIs", "Office KPIs", null, new RelayCommand(() => NavigateOfficeKPIReport())));
            }
            if (VMService.ModuleService.GetSecurityKey("OfficeAnalyticsDashboard", "1B17E4F0-9D32-469C-B8F6-263D39AFB338").Permission)
            {
                menuItems.Add(new MenuItem("GHG Rating", "GHG Rating", null, new RelayCommand(() => NavigateGHGRatingReport())));
            }

            if (menuItems != null && menuItems.Any())
            {
                // ToArray copies the entries at this point, so later changes to the local list
                // would not reach the drop-down.
                reports.Items.Add(new MenuItemDropDownButton("Reports", "ManifestGeometry", menuItems.ToArray()) { DisplaySize = DisplaySize.Minimal });
            }

            return reports;
        }

        private void NavigateGHGRatingReport()
        {
            VMService.ModuleNavigationService.SSTechnicalManagerDashboardNavigation.NavigateGHGRatingReportDialogView(NavigationContext);
        }

        private void GenereteOverallFleetPerformanceReport()
        {
            VMService.ModuleNavigationService.SSTechnicalManagerDashboardNavigation.NavigateOverallFleetPerformanceDialogView(NavigationContext);
        }

        /// <summary>
        /// Async void, so the caller cannot await it or observe its exceptions. It prints the group
        /// KPI report through PrintReportAsync.
        /// </summary>
        private async void GenereteGroupKPIReport()
        {
            await PrintReportAsync(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ReportMaster.GroupBasedKPI);
        }

        private void NavigateOfficeKPIReport()
        {
            VMService.ModuleNavigationService.SSTechnicalManagerDashboardNavigation.NavigateOfficeKPIReportDialogView(NavigationContext);
        }

        private void NavigateGroupKPIReport()
        {
            VMService.ModuleNavigationService.SSTechnicalManagerDashboardNavigation.NavigateGroupKPIReportDialogView(NavigationContext);
        }


        /// <summary>
        /// Looks up the report by its key, asks the shared API to queue a print request, then tells
        /// the user the outcome. Each call starts from a new token from
        /// CreateCurrentCancelationToken.
        /// </summary>
        private async Task PrintReportAsync(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ReportMaster report)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            EvraTo.Contracts.DtoClasses.ReportLight reportRequest = null;

            AddIsBusy();
            try
            {
                // The enum member's key value serves as the filename for the lookup. A cancelled
                // lookup leaves reportRequest null, which leads to the "Report details not found."
                // alert.
                reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(report), token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (reportRequest != null)
            {
                // This call sits outside the try and the busy wrapper, so any exception from it,
                // cancellation included, leaves this method.
                _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateShipsureMIReportRequest(reportRequest, token);

                // A null, empty or whitespace id is treated as a failure, and no queue message is
                // sent.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Alert, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    // The queue message is sent before the confirmation alert. It reads the id
                    // that was just stored in _reportRequestId.
                    SendRequestMessenger();
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Message, "Report print request has been queued for processing.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Alert, "Report details not found.");
            }
        }

        /// <summary>
        /// Packages the stored request id with download messages and publishes it as an Add change.
        /// The message carries this view's NavigationContext.ID as its token, so NavigationContext
        /// must be set, and only receivers registered under that id get the message.
        /// </summary>
        private void SendRequestMessenger()
        {
            var queueRequest = new EvraTo.Framework.Common.Model.CustomQueueRequest();
            queueRequest.RequestId = _reportRequestId;
            queueRequest.ShowFileDownloadedMessage = true;
            queueRequest.SuccessMessage = "The report has been downloaded successfully.";
            queueRequest.FailureMessage = "The report has failed.";
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new EvraTo.Framework.Common.Messaging.EntityChangedMessage<EvraTo.Framework.Common.Model.CustomQueueRequest>(queueRequest, EvraTo.Framework.Common.Messaging.ChangeTypes.Add, this.NavigationContext.ID));
        }

        #endregion


        /// <summary>
        /// A null item is ignored and leaves LTI unchanged. LookupCode is used as the office id and
        /// Identifier as the user id.
        /// </summary>
        private void OnTreeSelectionChanged(EvraTo.DataServices.Shared.Contracts.Common.Lookup item)
        {
            if (item != null)
            {
                FetchLTICount(item.LookupCode, item.Identifier);
            }
        }

        /// <summary>
        /// Fetches only when a user id is present and the office differs from the last one
        /// requested. Otherwise LTI is cleared. For example, selecting office A fetches; selecting
        /// A again sets LTI to null; selecting B then fetches again. The request uses a default
        /// token and cannot be cancelled.
        /// </summary>
        private async void FetchLTICount(string officeId, string userId)
        {
            if (!string.IsNullOrWhiteSpace(userId) && officeId != _selectedOfficeId)
            {
                // Stored before the await, so a second call for the same office that arrives while
                // the first is pending takes the else branch.
                _selectedOfficeId = officeId;
                LTI = await VMService.DataService.VesselHazoccService.GetTMDBLTIFigure(new EvraTo.Framework.Common.Model.Marine.HazOcc.GetTMDBLTIFigureRequest() { OfficeId = officeId, UserId = userId }, default(CancellationToken));
            }
            else
            {
                LTI = null;
            }
        }

        /// <summary>
        /// Runs the lookup only while _userId is blank, so after the first success later calls do
        /// nothing. Cancellation is swallowed and leaves _userId unset.
        /// </summary>
        private async Task GetUserData(CancellationToken token)
        {
            if (string.IsNullOrWhiteSpace(_userId))
            {
                AddIsBusy();
                try
                {
                    var userData = await VMService.UserSessionData.GetCurrentUser();
                    _userId = userData.UserId;
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }


        /// <summary>
        /// Maps the tile key description to its key,
        /// shows the default performance view when the message is not valid
        /// and maximizes the view of the selected tile.
        /// </summary>
        /// <param name="message"></param>
        private void UpdateRightSideSection(TechnicalManagerNavigationParameter message)
        {
            // A message is accepted only when it is non-null, has DisplayText, and has a
            // VesselCount above zero. For example, a count of 0 falls to the else branch, which
            // shows DefaultPerformance.
            if (message != null && message.DisplayText != null && message.VesselCount > 0)
            {
                if (message.KeyValue != null)
                {

                    // Each check compares KeyValue with the description of one enum member and, on
                    // a match, replaces it with the member's name, which is what Convert.ToString
                    // of an enum returns. That lets Enum.Parse below succeed. The checks continue
                    // after a match, and members not listed here must already arrive as a name or
                    // a number.
                    if (message.KeyValue.Equals(Convert.ToString(global::EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount.OffHire))))
                    {
                        message.KeyValue = Convert.ToString(EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount.OffHire);
                    }

                    if (message.KeyValue.Equals(Convert.ToString(global::EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount.OffHireTechnical))))
                    {
                        message.KeyValue = Convert.ToString(EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount.OffHireTechnical);
                    }

                    if (message.KeyValue.Equals(Convert.ToString(global::EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount.CharterUnderperformanceFuel))))
                    {
                        message.KeyValue = Convert.ToString(EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount.CharterUnderperformanceFuel);
                    }

                    if (message.KeyValue.Equals(Convert.ToString(global::EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount.CharterUnderperformanceSpeed))))
                    {
                        message.KeyValue = Convert.ToString(EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount.CharterUnderperformanceSpeed);
                    }

                    if (message.KeyValue.Equals(Convert.ToString(global::EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount.InTechnicalManagement))))
                    {
                        message.KeyValue = Convert.ToString(EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount.InTechnicalManagement);
                    }

                    if (message.KeyValue.Equals(Convert.ToString(global::EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount.LeftTechnicalManagement))))
                    {
                        message.KeyValue = Convert.ToString(EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount.LeftTechnicalManagement);
                    }

                    if (message.KeyValue.Equals(Convert.ToString(global::EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount.OperationalExpenditure))))
                    {
                        message.KeyValue = Convert.ToString(EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount.OperationalExpenditure);
                    }

                    if (message.KeyValue.Equals(Convert.ToString(global::EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount.SeafarerDeclarationCompliance))))
                    {
                        message.KeyValue = Convert.ToString(EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount.SeafarerDeclarationCompliance);
                    }
                }

                // Enum.Parse is case-sensitive here. It throws ArgumentNullException when KeyValue
                // is null and ArgumentException when KeyValue is neither a member name nor a
                // number.
                var e1 = (EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount)Enum.Parse(typeof(EvraTo.Framework.Dashboard.OfficeAnalytics.Enumerations.Enumeration.TechnicalManagerVesselCount), message.KeyValue);
                _navigationParameters = new TechnicalManagerNavigationParameter();
                // _navigationParameters ends up as the message object itself, so the DisplayType
                // and UserId written next also change the sender's instance.
                _navigationParameters = message;
                // The key value of the parsed member is converted to an int. A key value that
                // cannot be converted throws here.
                _navigationParameters.DisplayType = Convert.ToInt32(global::EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(e1));
                // This is null if GetUserData has not finished yet, because it is copied at
                // message time and is not updated later.
                _navigationParameters.UserId = _userId;
            }
            else
            {
                message.ViewName = "DefaultPerformance";
            }

            // Maximizing runs after the parameters are stored, so the new view model's constructor
            // sees the message just received.
            MaximizingContentExecute(message.ViewName);
            MaximizedContentKey = message.ViewName;
        }



        /// <summary>
        /// Unregisters the handlers with the same tokens they were registered with, drops the
        /// commands, then cleans up and clears every tile and menu field. Because a shown field
        /// often points to the same instance as its Min or Max field, that instance's Cleanup can
        /// run more than once here.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<TechnicalManagerNavigationParameter>(this, UpdateRightSideSection);
            Messenger.Default.Unregister<EvraTo.DataServices.Shared.Contracts.Common.Lookup>(this, "DashboardTechnicalManagerFetchLTI", OnTreeSelectionChanged);
            // The refresh handler was keyed by the context id, so it can only be removed when
            // NavigationContext exists.
            if (NavigationContext != null)
            {
                Messenger.Default.Unregister<bool>(this, NavigationContext.ID, RefreshAfterSave);
            }
            _assignVesselResponsibilitiesCommand = null;
            _collapseSideCommand = null;
            _refreshCommand = null;
            _vesselSearchCommand = null;
            _vesselResponsibilitiesCommand = null;
            // The maximize and minimize commands are not lazy, so they stay null after this unless
            // Initialise runs again.
            MinimizingContentCommand = null;
            MaximizingContentCommand = null;

            // Clears the shown field first. The Min and Max fields below may hold the same
            // instance, which is then cleaned up again.
            if (_hazocViewModel != null)
            {
                _hazocViewModel.Cleanup();
                _hazocViewModel = null;
            }

            if (_certificateOverdueViewModel != null)
            {
                _certificateOverdueViewModel.Cleanup();
                _certificateOverdueViewModel = null;
            }

            if (_officeViewModel != null)
            {
                _officeViewModel.Cleanup();
                _officeViewModel = null;
            }

            if (_PMSTechnicalViewModel != null)
            {
                _PMSTechnicalViewModel.Cleanup();
                _PMSTechnicalViewModel = null;
            }

            if (_pmsTechnicalMinViewModel != null)
            {
                _pmsTechnicalMinViewModel.Cleanup();
                _pmsTechnicalMinViewModel = null;
            }

            if (_pmsTechnicalMaxViewModel != null)
            {
                _pmsTechnicalMaxViewModel.Cleanup();
                _pmsTechnicalMaxViewModel = null;
            }

            if (_pmsTechnicalDryDockViewModel != null)
            {
                _pmsTechnicalDryDockViewModel.Cleanup();
                _pmsTechnicalDryDockViewModel = null;
            }

            if (_pmsTechnicalDryDockMinViewModel != null)
            {
                _pmsTechnicalDryDockMinViewModel.Cleanup();
                _pmsTechnicalDryDockMinViewModel = null;
            }

            if (_pmsTechnicalDryDockMaxViewModel != null)
            {
                _pmsTechnicalDryDockMaxViewModel.Cleanup();
                _pmsTechnicalDryDockMaxViewModel = null;
            }

            if (_pmsTechAndInspOverdueDefectsViewModel != null)
            {
                _pmsTechAndInspOverdueDefectsViewModel.Cleanup();
                _pmsTechAndInspOverdueDefectsViewModel = null;
            }

            if (_pmsTechAndInspOverdueDefectsMinViewModel != null)
            {
                _pmsTechAndInspOverdueDefectsMinViewModel.Cleanup();
                _pmsTechAndInspOverdueDefectsMinViewModel = null;
            }

            if (_pmsTechAndInspOverdueDefectsMaxViewModel != null)
            {
                _pmsTechAndInspOverdueDefectsMaxViewModel.Cleanup();
                _pmsTechAndInspOverdueDefectsMaxViewModel = null;
            }

            if (_inspectionAndVettingViewModel != null)
            {
                _inspectionAndVettingViewModel.Cleanup();
                _inspectionAndVettingViewModel = null;
            }

            if (_inspectionAndVettingMinViewModel != null)
            {
                _inspectionAndVettingMinViewModel.Cleanup();
                _inspectionAndVettingMinViewModel = null;
            }

            if (_inspectionAndVettingMaxViewModel != null)
            {
                _inspectionAndVettingMaxViewModel.Cleanup();
                _inspectionAndVettingMaxViewModel = null;
            }

            if (_certificateMinViewModel != null)
            {
                _certificateMinViewModel.Cleanup();
                _certificateMinViewModel = null;
            }

            if (_certificateMaxViewModel != null)
            {
                _certificateMaxViewModel.Cleanup();
                _certificateMaxViewModel = null;
            }

            if (_hazocMinViewModel != null)
            {
                _hazocMinViewModel.Cleanup();
                _hazocMinViewModel = null;
            }

            if (_hazocMaxViewModel != null)
            {
                _hazocMaxViewModel.Cleanup();
                _hazocMaxViewModel = null;
            }



            // These auto-properties are set to null without change notification.
            if (_performanceViewModel != null)
            {
                _performanceViewModel.Cleanup();
                _performanceViewModel = null;
            }

            if (_performanceExtendedViewModel != null)
            {
                _performanceExtendedViewModel.Cleanup();
                _performanceExtendedViewModel = null;
            }

            if (_dashboard != null)
            {
                _dashboard.Cleanup();
                _dashboard = null;
            }

            // Reading Fleets goes through its lazy getter, which builds the menu with GetFleets if
            // it was never built. That makes _fleets non-null here, so this block always runs.
            if (Fleets != null)
            {
                _fleets.Cleanup();
                _fleets = null;
            }

            if (_offHireViewModel != null)
            {
                _offHireViewModel.Cleanup();
                _offHireViewModel = null;
            }

            if (_offHireMinViewModel != null)
            {
                _offHireMinViewModel.Cleanup();
                _offHireMinViewModel = null;
            }

            if (_offHireMaxViewModel != null)
            {
                _offHireMaxViewModel.Cleanup();
                _offHireMaxViewModel = null;
            }

            if (_charterUnderPerformanceViewModel != null)
            {
                _charterUnderPerformanceViewModel.Cleanup();
                _charterUnderPerformanceViewModel = null;
            }

            if (_charterUnderPerformanceMaxViewModel != null)
            {
                _charterUnderPerformanceMaxViewModel.Cleanup();
                _charterUnderPerformanceMaxViewModel = null;
            }

            if (_charterUnderPerformanceMinViewModel != null)
            {
                _charterUnderPerformanceMinViewModel.Cleanup();
                _charterUnderPerformanceMinViewModel = null;
            }

            if (_technicalManagementMaxViewModel != null)
            {
                _technicalManagementMaxViewModel.Cleanup();
                _technicalManagementMaxViewModel = null;
            }

            if (_technicalManagementMinViewModel != null)
            {
                _technicalManagementMinViewModel.Cleanup();
                _technicalManagementMinViewModel = null;
            }

            if (_technicalManagementViewModel != null)
            {
                _technicalManagementViewModel.Cleanup();
                _technicalManagementViewModel = null;
            }

            if (_operationalExpenditureMaxViewModel != null)
            {
                _operationalExpenditureMaxViewModel.Cleanup();
                _operationalExpenditureMaxViewModel = null;
            }

            if (_operationalExpenditureMinViewModel != null)
            {
                _operationalExpenditureMinViewModel.Cleanup();
                _operationalExpenditureMinViewModel = null;
            }

            // This goes through the property rather than the field, so setting it to null raises
            // PropertyChanged, unlike the field assignments around it.
            if (OperationalExpenditureViewModel != null)
            {
                OperationalExpenditureViewModel.Cleanup();
                OperationalExpenditureViewModel = null;
            }
            
            if (_envTrainingComplianceMinViewModel != null)
            {
                _envTrainingComplianceMinViewModel.Cleanup();
                _envTrainingComplianceMinViewModel = null;
            }

            if (_envTrainingComplianceMaxViewModel != null)
            {
                _envTrainingComplianceMaxViewModel.Cleanup();
                _envTrainingComplianceMaxViewModel = null;
            }

            if (_envTrainingComplianceViewModel != null)
            {
                _envTrainingComplianceViewModel.Cleanup();
                _envTrainingComplianceViewModel = null;
            }

            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }

            if (_seafarerDeclarationComplianceDetailsViewModel != null)
            {
                _seafarerDeclarationComplianceDetailsViewModel.Cleanup();
                _seafarerDeclarationComplianceDetailsViewModel = null;
            }

            if (_customerDashboardMenuItem != null)
            {
                _customerDashboardMenuItem.Cleanup();
                _customerDashboardMenuItem = null;
            }

            if (_correctiveActionPlansMenuItem != null)
            {
                _correctiveActionPlansMenuItem.Cleanup();
                _correctiveActionPlansMenuItem = null;
            }

            if (_reports != null)
            {
                _reports.Cleanup();
                _reports = null;
            }

            if (_keyCustomerMaintainerMenu != null)
            {
                _keyCustomerMaintainerMenu.Cleanup();
                _keyCustomerMaintainerMenu = null;
            }

            if (_maintainerMenu != null)
            {
                _maintainerMenu.Cleanup();
                _maintainerMenu = null;
            }
            if (_otherFilter != null)
            {
                _otherFilter.Cleanup();
                _otherFilter = null;
            }

            if (_historicTrendsMenu != null)
            {
                _historicTrendsMenu.Cleanup();
                _historicTrendsMenu = null;
            }

            if (_overviewSectionMenu != null)
            {
                _overviewSectionMenu.Cleanup();
                _overviewSectionMenu = null;
            }
            // Later tile messages start without parameters until UpdateRightSideSection accepts a
            // new valid one.
            _navigationParameters = null;
            _refreshCommand = null;
            _vesselSearchCommand = null;
            _assignVesselResponsibilitiesCommand = null;
            _collapseSideCommand = null;
            _vesselResponsibilitiesCommand = null;
            // The base cleanup runs last, after all fields of this class have been released.
            base.Cleanup();
        }
    }
}
