/*
 * Drives a dashboard screen whose side pane swaps each fleet technical area between a compact tile
 * and a detailed view. It also builds side menus for navigation, refresh and external links, some
 * of them shown only when a security key grants permission. A TechnicalManagerNavigationParameter
 * arriving on the default messenger goes to UpdateRightSideSection, which normalises its key,
 * stores it as the shared navigation state and then calls MaximizingContentExecute to build the
 * detailed view model that receives that state. A Lookup message starts an asynchronous LTI fetch,
 * and MinimizingContentExecute swaps a public property back to a cached tile. The constructor
 * registers both handlers and starts loading the user id, and Cleanup unregisters them and
 * releases the cached view models.
 */
using EvraTo.Contracts.Enums;
using EvraTo.DataServices.Shared.Enumerations;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Regions;
using CommonServiceLocator;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.Module.ViewModel.Dashboard;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.Dashboard.TechnicalManager.Enumerations.Enumeration;
using EvraTo.Framework.Dashboard.TechnicalManager.Model;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModel.Activities;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModel.VesselStatus;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModels;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

namespace EvraTo.Framework.Dashboard.TechnicalManager.ViewModel
{
  /// <summary>
  /// Derives from BaseNavigationViewModel, whose constructor takes a title, a description and an
  /// icon. The members NavigationContext, VMService, Refresh and the busy and cancellation helpers
  /// used below all come from that base.
  /// </summary>
  public class StartViewModel : BaseNavigationViewModel
  {

    #region Fields

    /// <summary>
    /// Context from the last tile message that UpdateRightSideSection accepted, passed to every
    /// detailed view model's constructor. It stays null until such a message arrives, so a maximize
    /// through the command before then builds views with a null parameter.
    /// </summary>
    private TechnicalManagerNavigationParameter _navigationParameters;

    /// <summary>
    /// Each tile area keeps a Min instance (the compact OfficeTileViewModel) and a Max instance
    /// (the detailed view). The matching field further down, exposed by a public property, points
    /// at whichever of the two is shown at the moment.
    /// </summary>
    private BaseTileViewModel _pmsTechnicalMinViewModel;
    private BaseTileViewModel _pmsTechnicalMaxViewModel;
    private BaseTileViewModel _pmsTechnicalDryDockMinViewModel;
    private BaseTileViewModel _pmsTechnicalDryDockMaxViewModel;

    private BaseTileViewModel _pmsTechAndInspOverdueDefectsMinViewModel;
    private BaseTileViewModel _pmsTechAndInspOverdueDefectsMaxViewModel;

    private BaseTileViewModel _inspectionAndVettingMinViewModel;
    private BaseTileViewModel _inspectionAndVettingMaxViewModel;

    private BaseTileViewModel _certificateMinViewModel;
    private BaseTileViewModel _certificateMaxViewModel;

    private BaseTileViewModel _hazocMinViewModel;
    private BaseTileViewModel _hazocMaxViewModel;

    /// <summary>
    /// The port state control pair is declared Max then Min, and both stay null until its key is
    /// first maximized or minimized.
    /// </summary>
    private BaseTileViewModel _portStateControlDetentionMax;
    private BaseTileViewModel _portStateControlDetentionMin;

    private BaseTileViewModel _offHireMinViewModel;
    private BaseTileViewModel _offHireMaxViewModel;

    private BaseTileViewModel _charterUnderPerformanceMaxViewModel;
    private BaseTileViewModel _charterUnderPerformanceMinViewModel;

    private BaseTileViewModel _technicalManagementMaxViewModel;
    private BaseTileViewModel _technicalManagementMinViewModel;

    private BaseTileViewModel _operationalExpenditureMinViewModel;
    private BaseTileViewModel _operationalExpenditureMaxViewModel;

    private BaseTileViewModel _envTrainingComplianceMaxViewModel;
    private BaseTileViewModel _envTrainingComplianceMinViewModel;

    /// <summary>
    /// Set by GetUserData after its await completes and copied into _navigationParameters.UserId. A
    /// message handled before that point carries a null user id.
    /// </summary>
    private string _userId;

    /// <summary>
    /// Written only by the SeafarerDeclarationComplianceDetailsView maximize case. Cleanup releases
    /// the object through the displayed field, SeafarerDeclarationComplianceDetailsViewModel.
    /// </summary>
    private BaseTileViewModel _SeafarerDeclarationComplianceMaxViewModel;
    private RelayCommand _refreshCommand;
    private RelayCommand _vesselSearchCommand;
    private RelayCommand _assignVesselResponsibilitiesCommand;
    private RelayCommand _collapseSideCommand;
    private RelayCommand _vesselResponsibilitiesCommand;
    private MenuItem _analysisActions;
    /// <summary>
    /// Static, so one container is shared by all instances once the Container property has resolved
    /// it.
    /// </summary>
    private static IUnityContainer _container;
    private bool _showVesselResposibility;
    private VesselStatusViewModel _vesselStatusMaxView;
    private VesselStatusViewModel _vesselStatusMinView;
    /// <summary>
    /// The vessel status view actually shown; it holds the same object as either
    /// _vesselStatusMaxView or _vesselStatusMinView.
    /// </summary>
    private VesselStatusViewModel _vesselStatusViewModel;

    /// <summary>
    /// Displayed instances: after each swap these fields hold the same object as their area's Min
    /// or Max field, and the public properties bound by the view read them.
    /// </summary>
    private BaseTileViewModel _hazocViewModel;
    private BaseTileViewModel _certificateOverdueViewModel;
    private BaseTileViewModel _officeViewModel;

    private BaseTileViewModel _PMSTechnicalViewModel;

    private BaseTileViewModel _pmsTechnicalDryDockViewModel;

    private BaseTileViewModel _pmsTechAndInspOverdueDefectsViewModel;

    private BaseTileViewModel _portStateControlDetentionViewModel;

    private BaseTileViewModel _offHireViewModel;

    private BaseTileViewModel _charterUnderPerformanceViewModel;

    private BaseTileViewModel _operationalExpenditureViewModel;

    private BaseTileViewModel _envTrainingComplianceViewModel;

    private BaseTileViewModel _technicalManagementViewModel;

    private BaseTileViewModel _inspectionAndVettingViewModel;

    /// <summary>
    /// Key of the view that UpdateRightSideSection last maximized. The command-driven maximize and
    /// minimize paths leave it unchanged.
    /// </summary>
    private string _maximizedContentKey;
    private OfficeSummaryViewModel _activitiesListViewModel;
    private AvailableDashboardsMenuViewModel _dashboard;
    private bool _isShowExtendedVersion = false;
    private MenuItem _fleets;

    private MenuItem _actions;
    /// <summary>
    /// Toggled by CollapseSide; the constructor sets it to true.
    /// </summary>
    private bool _isCollapseVisible;
    /// <summary>
    /// Lost time incident figure shown on the dashboard. It is null until fetched, and null again
    /// when a Lookup has no user id.
    /// </summary>
    private int? _lti;


    #endregion


    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="StartViewModel"/> class.
    /// </summary>
    public StartViewModel()
      : base("Fleet Performance Dashboard", "Fleet Performance Dashboard", new ResourceIcon("ReplicationDashboardGeometry"))
    {
      // Six areas start with a compact tile, and each displayed field aliases that tile. Port
      // state control, off hire, charter, technical management, operational expenditure,
      // environmental training and vessel status stay null until their key is first handled.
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
      // Registered without a token, so this handler receives TechnicalManagerNavigationParameter
      // messages sent without a token. Cleanup must unregister it with the same handler.
      Messenger.Default.Register<TechnicalManagerNavigationParameter>(this, UpdateRightSideSection);
      // Registered with a token, so only Lookup messages sent with that exact token reach
      // OnTreeSelectionChanged.
      Messenger.Default.Register<Lookup>(this, "DashboardTechnicalManagerFetchLTI", OnTreeSelectionChanged);
      // The tile tree: it sends the tile-open and LTI messages registered above and reloads on OnRefreshView.
      Overview = Container.Resolve<Overview.OverviewViewModel>();
      // Both commands take the view key as their parameter; the keys match the case labels in the
      // two switch methods.
      MaximizingContentCommand = new RelayCommand<string>(MaximizingContentExecute);
      MinimizingContentCommand = new RelayCommand<string>(MinimizingContentExecute);
      // The office pane starts on the extended performance view. _performanceViewModel stays null
      // until the Performance key is minimized.
      _performanceExtendedViewModel = new PerformanceExtendedViewModel();
      OfficeViewModel = _performanceExtendedViewModel;

      Dashboard = new AvailableDashboardsMenuViewModel();
      IsCollapseVisible = true;

      // Whether the vessel responsibility entry is shown follows the permission flag of a security
      // key lookup.
      ShowVesselResposibility = (VMService.ModuleService.GetSecurityKey("SeniorManagersAndDirectorsDashboard",
          "BE735788-463B-45CF-A95A-601AACB6F677")).Permission;
      // The menus are built after the container and dashboard are set up. InitAnalysisActions also
      // needs VMService for its permission check.
      InitAnalysisActions();
      // GetUserData is async void, so the constructor returns before _userId is set.
      GetUserData();
    }

    #endregion
    #region Properties

    /// <summary>
    /// Gets the maximizing content command. Used to expand the RadDocumentPane content.
    /// </summary>
    /// <value>
    /// The maximizing content command.
    /// </value>
    public ICommand MaximizingContentCommand { get; private set; }

    /// <summary>
    /// Gets the minimizing content command. Used to shrink the RadDocumentPane content.
    /// </summary>
    /// <value>
    /// The minimizing content command.
    /// </value>
    public ICommand MinimizingContentCommand { get; private set; }

    #region IDashBoard

    /// <summary>
    /// Each command is created on first read and cached. Cleanup nulls these fields, so a read
    /// after cleanup creates a new command.
    /// </summary>
    public RelayCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand(Reload));
    public RelayCommand VesselSearchCommand => _vesselSearchCommand ?? (_vesselSearchCommand = new RelayCommand(NavigateToVesselSearch));
    public RelayCommand AssignVesselResponsibilitiesCommand => _assignVesselResponsibilitiesCommand ?? (_assignVesselResponsibilitiesCommand = new RelayCommand(NavigateToAssignVesselResponsibilities));
    public RelayCommand CollapseSideCommand => _collapseSideCommand ?? (_collapseSideCommand = new RelayCommand(CollapseSide));
    /// <summary>
    /// Runs the same navigation as AssignVesselResponsibilitiesCommand.
    /// </summary>
    public RelayCommand VesselResponsibilitiesCommand => _vesselResponsibilitiesCommand ??
                                                           (_vesselResponsibilitiesCommand = new RelayCommand(VesselResposibilities));

    public MenuItem AnalysisActions
    {
      get { return _analysisActions; }
      set { Set(() => AnalysisActions, ref _analysisActions, value); }
    }

    /// <summary>
    /// Resolved from ServiceLocator.Current on first access, which must already be configured by
    /// then; later reads reuse the static field.
    /// </summary>
    private static IUnityContainer Container => _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());

    public bool ShowVesselResposibility
    {
      get { return _showVesselResposibility; }
      set { Set(() => ShowVesselResposibility, ref _showVesselResposibility, value); }
    }

    public VesselStatusViewModel VesselStatusMaxView
    {
      get { return _vesselStatusMaxView; }
      set { Set(() => VesselStatusMaxView, ref _vesselStatusMaxView, value); }
    }

    public VesselStatusViewModel VesselStatusMinView
    {
      get { return _vesselStatusMinView; }
      set { Set(() => VesselStatusMinView, ref _vesselStatusMinView, value); }
    }

    public VesselStatusViewModel VesselStatusViewModel
    {
      get { return _vesselStatusViewModel; }
      set { Set(() => VesselStatusViewModel, ref _vesselStatusViewModel, value); }
    }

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
      get { return _envTrainingComplianceViewModel; }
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
    /// A public auto-property despite its underscore name. It is written only by the Performance
    /// minimize case and holds the compact performance view, which is also a
    /// PerformanceExtendedViewModel.
    /// </summary>
    public BaseTileViewModel _performanceViewModel { get; set; }

    /// <summary>
    /// The detailed performance view, set in the constructor and replaced by every Performance
    /// maximize; OfficeViewModel points to it while it is shown.
    /// </summary>
    public BaseTileViewModel _performanceExtendedViewModel { get; set; }

    public string MaximizedContentKey
    {
      get { return _maximizedContentKey; }
      set { Set(() => MaximizedContentKey, ref _maximizedContentKey, value); }
    }

    public bool IsShowExtendedVersion
    {
      get { return _isShowExtendedVersion; }
      set { Set(() => IsShowExtendedVersion, ref _isShowExtendedVersion, value); }
    }

    /// <summary>
    ///   Gets or sets the activities list view model.
    /// </summary>
    /// <value>
    ///   The activities list view model.
    /// </value>
    public OfficeSummaryViewModel ActivitiesListViewModel
    {
      get { return _activitiesListViewModel; }
      set { Set(() => ActivitiesListViewModel, ref _activitiesListViewModel, value); }
    }

    public AvailableDashboardsMenuViewModel Dashboard
    {
      get { return _dashboard; }
      set { Set(() => Dashboard, ref _dashboard, value); }
    }

    /// <summary>
    /// Built on first read and cached, so the menu contents are fixed from then on.
    /// </summary>
    public MenuItem Fleets => _fleets ?? (_fleets = GetFleets());

    /// <summary>
    /// Cached like Fleets. Its single Refresh entry broadcasts a message instead of calling
    /// Refresh.
    /// </summary>
    public MenuItem Actions => _actions ?? (_actions = GetActions());

    public bool IsCollapseVisible
    {
      get { return _isCollapseVisible; }
      set { Set(() => IsCollapseVisible, ref _isCollapseVisible, value); }
    }

    /// <summary>
    /// Get-only and assigned once in the constructor; Cleanup calls its Cleanup.
    /// </summary>
    public Overview.OverviewViewModel Overview { get; }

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
    /// The permission is checked only when the property is first read, and the resulting menu is
    /// cached until Cleanup clears the field.
    /// </summary>
    public MenuItem CustomerDashboardMenuitem => _customerDashboardMenuItem ?? (_customerDashboardMenuItem = GetCustomerDashboardAction());
    private BaseTileViewModel _seafarerDeclarationComplianceDetailsViewModel;
    private MenuItem _customerDashboardMenuItem;
    /// <summary>
    /// Built and cached the same way as CustomerDashboardMenuitem, under a different security key.
    /// </summary>
    public MenuItem CorrectiveActionPlansMenuItem => _correctiveActionPlansMenuItem ?? (_correctiveActionPlansMenuItem = GetCorrectiveActionPlans());
    private MenuItem _correctiveActionPlansMenuItem;

    #endregion
    #endregion

    #region dashboard member function
    /// <summary>
    /// The office pane is refreshed with the same parameter before the base refresh runs.
    /// OfficeViewModel must be non-null here, and Cleanup sets it to null.
    /// </summary>
    protected override void Refresh(object parameter)
    {
      OfficeViewModel.Refresh(parameter);
      base.Refresh(parameter);
    }

    /// <summary>
    /// Bound through VesselResponsibilitiesCommand and navigates without passing a
    /// NavigationContext.
    /// </summary>
    private void VesselResposibilities()
    {
      VMService.ModuleNavigationService.ProcurementMaintenance.ProcurementMaintenanceNavigateVesselResponsibility();
    }

    /// <summary>
    /// CollapseSides this instance.
    /// </summary>
    public void CollapseSide()
    {
      // Flips the flag each time, so two calls restore the previous state.
      IsCollapseVisible = !IsCollapseVisible;
    }

    /// <summary>
    /// Returns a container item whose only child is the Favourites entry; that entry's command
    /// navigates to the user's favourite fleets.
    /// </summary>
    private MenuItem GetFleets()
    {
      MenuItem fleets = new MenuItem { DisplaySize = DisplaySize.Normal };

      MenuItem favoritesActions = new MenuItem("Favourites", "Manage user favourite vessels fleets.",
          new ResourceIcon("MyGroupGeometry"), new RelayCommand(NavigateToUserFleet)) { DisplaySize = DisplaySize.Normal };

      fleets.Items.Add(favoritesActions);
      return fleets;

    }

    /// <summary>
    /// Its Refresh entry calls OnRefreshView, which reloads through the messenger, whereas
    /// RefreshCommand refreshes the office pane directly.
    /// </summary>
    private MenuItem GetActions()
    {

      MenuItem actionsMenuItem = new MenuItem { DisplaySize = DisplaySize.Normal };


      MenuItem refreshAction = new MenuItem("Refresh", "Refresh the view.", new ResourceIcon("RefreshGeometry"),
          new RelayCommand(OnRefreshView)) { DisplaySize = DisplaySize.Normal };


      actionsMenuItem.Items.Add(refreshAction);


      return actionsMenuItem;
    }

    /// <summary>
    /// Always returns a MenuItem, so the binding never receives null. Without permission the item
    /// has no children.
    /// </summary>
    private MenuItem GetCustomerDashboardAction()
    {
      MenuItem actionsMenuItem = new MenuItem();

      #region Security Key Implementation
      // The child entry is added only when this security key grants permission.
      if ((VMService.ModuleService.GetSecurityKey("SeniorManagersAndDirectorsDashboard",
          "70BFEA16-101E-4566-8420-EFA29CA98B8C")).Permission)
      {

        MenuItem CustomerDashBoardAction = new MenuItem("Customer Dashboard", "Customer Dashboard",
             new ResourceIcon("DocumentGeometry"), new RelayCommand(NavigateToCustomerDashboard)) { DisplaySize = DisplaySize.Normal };
        actionsMenuItem.Items.Add(CustomerDashBoardAction);
      }
      #endregion

      return actionsMenuItem;
    }

    /// <summary>
    /// Opens the configured customer dashboard address in a new browser window. Nothing happens
    /// when the settings object is null or the address is blank.
    /// </summary>
    private void NavigateToCustomerDashboard()
    {
      try
      {
        if (VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.VNetCustomerDashboardUrl))
        {
          string URL = Convert.ToString(VMService.ModuleService.GlobalSettings.VNetCustomerDashboardUrl);
          // A WinForms WebBrowser is created only to call Navigate with newWindow set to true,
          // which opens the address outside this application.
          WebBrowser Web = new WebBrowser();
          Web.Navigate(URL, true);
        }
      }
      catch (Exception)
      {
        // Any exception while opening the address is caught, and the method returns with no
        // message to the user.
        return;
      }
    }

    /// <summary>
    /// Follows the same pattern as GetCustomerDashboardAction: an empty item without permission,
    /// one child entry with it.
    /// </summary>
    private MenuItem GetCorrectiveActionPlans()
    {
      MenuItem actionsMenuItem = new MenuItem();

      #region Security Key Implementation
      if ((VMService.ModuleService.GetSecurityKey("SeniorManagersAndDirectorsDashboard",
          "AD758662-BFCE-4E85-A8F5-F2ED187AD7DC")).Permission)
      {

        MenuItem CorrectiveActionPlansAction = new MenuItem("Corrective Action Plans", "Corrective Action Plans",
             new ResourceIcon("DocumentGeometry"), new RelayCommand(NavigateToCorrectiveActionPlans)) { DisplaySize = DisplaySize.Normal };
        actionsMenuItem.Items.Add(CorrectiveActionPlansAction);
      }
      #endregion

      return actionsMenuItem;
    }

    /// <summary>
    /// Same flow as NavigateToCustomerDashboard, but it reads the corrective action plans address.
    /// </summary>
    private void NavigateToCorrectiveActionPlans()
    {
      try
      {
        if (VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.VNetCorrectiveActionPlansUrl))
        {
          string URL = Convert.ToString(VMService.ModuleService.GlobalSettings.VNetCorrectiveActionPlansUrl);
          WebBrowser Web = new WebBrowser();
          Web.Navigate(URL, true);
        }
      }
      catch (Exception)
      {
        return;
      }

    }

    /// <summary>
    /// Sends true with the refresh token. Only recipients registered for bool messages with that
    /// token react to it.
    /// </summary>
    private void OnRefreshView()
    {
      Messenger.Default.Send(true, "DashboardTechnicalManagerOnRefresh");
    }

    /// <summary>
    /// Method handling the NavigateToUserFleet command action. Execute navigation on the view associated with it.
    /// </summary>
    private void NavigateToUserFleet()
    {
      // Passes the current NavigationContext so the target view can navigate back.
      VMService.ModuleNavigationService.Home.HomeNavigateUserFavourites(NavigationContext);
    }

    /// <summary>
    /// Method handling the NavigateToVesselSearch command action. Execute navigation on the view associated with it.
    /// </summary>
    private void NavigateToVesselSearch()
    {
      VMService.ModuleNavigationService.Vessel.NavigateVessels(NavigationContext);
    }

    /// <summary>
    /// Method handling the NavigateToAssignVesselResponsibilities command action. Execute navigation on the view associated with it.
    /// </summary>
    private void NavigateToAssignVesselResponsibilities()
    {
      // Performs the same navigation as VesselResposibilities.
      VMService.ModuleNavigationService.ProcurementMaintenance.ProcurementMaintenanceNavigateVesselResponsibility();
    }

    private void NavigateToOperationalRiskAnalyzer()
    {
      // Bound to the Operational Risk Analyzer entry, which InitAnalysisActions adds only with
      // permission.
      VMService.ModuleNavigationService.OperationalRiskAnalyzer.NavigateOperationalRiskAnalyzerStartView();
    }

    /// <summary>
    /// Reloads this instance.
    /// </summary>
    private void Reload()
    {
      // Passes null, so OfficeViewModel.Refresh and the base refresh both receive a null
      // parameter.
      Refresh(null);
    }

    #region IDashboard

    /// <summary>
    /// Maximizes the document pane when Command action is executed.
    /// </summary>
    /// <param name="key">The key.</param>
    private void MaximizingContentExecute(string key)
    {
      // Every maximize builds a new detailed view model from _navigationParameters, shows it and
      // refreshes it. A key that matches no case, including null, changes nothing.
      switch (key)
      {
        case "PortStateControlDetentionView":
          {
            // The context reaches the detailed view through its constructor; the Refresh below
            // gets an empty parameter object.
            _portStateControlDetentionMax =
                new PortStateControlDetentionViewModel(_navigationParameters);
            PortStateControlDetentionViewModel = _portStateControlDetentionMax;
            // The Refresh argument is a fresh parameter with default values, not the stored
            // navigation context.
            PortStateControlDetentionViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
          }
        case "OffHireView":
          {
            _offHireMaxViewModel =
               new OffHireViewModel(_navigationParameters);
            OffHireViewModel = _offHireMaxViewModel;
            OffHireViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
          }
        case "CharterUnderPerformanceView":
          {
            // The flag is true only when the stored key equals the enum name
            // CharterUnderperformanceSpeed. UpdateRightSideSection rewrites description text to
            // enum names, so a speed tile gives true and a fuel tile gives false.
            _charterUnderPerformanceMaxViewModel =
               new CharterUnderPerformanceViewModel(_navigationParameters, _navigationParameters != null && _navigationParameters.KeyValue == Convert.ToString(TechnicalManagerVesselCount.CharterUnderperformanceSpeed));
            CharterUnderPerformanceViewModel = _charterUnderPerformanceMaxViewModel;
            CharterUnderPerformanceViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
          }
        case "TechnicalManagementView":
          {
            // Technical management gets a similar flag for LeftTechnicalManagement, plus the
            // NavigationContext for further navigation.
            _technicalManagementMaxViewModel =
                new TechnicalManagementViewModel(_navigationParameters, _navigationParameters != null && _navigationParameters.KeyValue == Convert.ToString(TechnicalManagerVesselCount.LeftTechnicalManagement), NavigationContext);
            TechnicalManagementViewModel = _technicalManagementMaxViewModel;
            TechnicalManagementViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
          }
        case "OperationalExpenditureView":
          {
            _operationalExpenditureMaxViewModel =
             new OperationalExpenditureViewModel(_navigationParameters);
            OperationalExpenditureViewModel = _operationalExpenditureMaxViewModel;
            OperationalExpenditureViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;

          }
        case "EnvironmentalTrainingComplianceView":
          {
            _envTrainingComplianceMaxViewModel =
            new EnvironmentalTrainingComplianceViewModel(_navigationParameters);
            EnvTrainingComplianceViewModel = _envTrainingComplianceMaxViewModel;
            EnvTrainingComplianceViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
          }
        case "PMSTechAndInspOverdueDefectsView":
        {
            _pmsTechAndInspOverdueDefectsMaxViewModel =
            new PMSTechAndInspOverdueDefectsViewModel(_navigationParameters);
            PMSTechAndInspOverdueDefectsViewModel = _pmsTechAndInspOverdueDefectsMaxViewModel;
            PMSTechAndInspOverdueDefectsViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
        }
        case "PMSTechnicalDryDockView":
          {
            _pmsTechnicalDryDockMaxViewModel =
            new PMSTechnicalDryDockViewModel(_navigationParameters);
            PMSTechnicalDryDockViewModel = _pmsTechnicalDryDockMaxViewModel;
            PMSTechnicalDryDockViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
          }

        case "PMSTechnicalView":
          {
            _pmsTechnicalMaxViewModel =
                new PMSTechnicalViewModel(_navigationParameters);
            PMSTechnicalViewModel = _pmsTechnicalMaxViewModel;
            PMSTechnicalViewModel.Refresh(new TechnicalManagerNavigationParameter());

            break;
          }

        case "InspectionAndVettingView":
          {
            _inspectionAndVettingMaxViewModel =
                new InspectionAndVettingViewModel(_navigationParameters);
            InspectionAndVettingViewModel = _inspectionAndVettingMaxViewModel;
            InspectionAndVettingViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
          }

        case "CertificateOverdueView":
          {
            _certificateMaxViewModel = new CertificateOverdueViewModel(_navigationParameters);
            CertificateOverdueViewModel = _certificateMaxViewModel;
            CertificateOverdueViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
          }

        case "HazocView":
          {
            _hazocMaxViewModel = new HazocMaxViewModel(_navigationParameters);
            HazocViewModel = _hazocMaxViewModel;
            HazocViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
          }

        // Replaces _performanceExtendedViewModel with a new instance without cleaning up the
        // previous one.
        case "Performance":
          {
            _performanceExtendedViewModel = new PerformanceExtendedViewModel();
            OfficeViewModel = _performanceExtendedViewModel;
            this.OfficeViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
          }

        case "VesselStatus":
          {
            // Resolved from the container again on every maximize. No Refresh is called here,
            // unlike the other cases.
            _vesselStatusMaxView = Container.Resolve<VesselStatusViewModel>();
            VesselStatusViewModel = _vesselStatusMaxView;

            break;
          }
        case "SeafarerDeclarationComplianceDetailsView":
          {
            // Stored both in its own Max field and in the displayed field. Its key has no case in
            // MinimizingContentExecute.
            _SeafarerDeclarationComplianceMaxViewModel = new SeafarerDeclarationComplianceDetailsViewModel(_navigationParameters);
            SeafarerDeclarationComplianceDetailsViewModel = _SeafarerDeclarationComplianceMaxViewModel;
            SeafarerDeclarationComplianceDetailsViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
          }

      }
    }

    /// <summary>
    /// Minimizes the document pane when Command action is executed.
    /// </summary>
    /// <param name="key">The key.</param>
    private void MinimizingContentExecute(string key)
    {
      // Most cases reuse a cached compact tile, creating it only the first time, then show it and
      // refresh it with an empty parameter. A minimize therefore keeps one tile object per area
      // across repeated toggles.
      switch (key)
      {
        case "PortStateControlDetentionView":
          {
            // Example: the first minimize creates the tile, and every later one reuses it. The Max
            // instance built by the last maximize stays in its field until the next maximize or
            // Cleanup.
            if (_portStateControlDetentionMin == null)
            {
              _portStateControlDetentionMin = new OfficeTileViewModel();
            }
            PortStateControlDetentionViewModel = _portStateControlDetentionMin;
            PortStateControlDetentionViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
          }

        case "OffHireView":
          {
            if (_offHireMinViewModel == null)
            {
              _offHireMinViewModel = new OfficeTileViewModel();
            }
            OffHireViewModel = _offHireMinViewModel;
            OffHireViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
          }

        case "CharterUnderPerformanceView":
          {
            // This case builds a new CharterUnderPerformanceViewModel on every minimize, with the
            // same speed flag as the maximize case, rather than caching an OfficeTileViewModel.
            _charterUnderPerformanceMinViewModel =
              new CharterUnderPerformanceViewModel(_navigationParameters, _navigationParameters != null && _navigationParameters.KeyValue == Convert.ToString(TechnicalManagerVesselCount.CharterUnderperformanceSpeed));
            CharterUnderPerformanceViewModel = _charterUnderPerformanceMinViewModel;
            CharterUnderPerformanceViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
          }

        case "TechnicalManagementView":
          {
            if (_technicalManagementMinViewModel == null)
            {
              _technicalManagementMinViewModel = new OfficeTileViewModel();
            }
            TechnicalManagementViewModel = _technicalManagementMinViewModel;
            TechnicalManagementViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
          }

        case "OperationalExpenditureView":
          {
            if (_operationalExpenditureMinViewModel == null)
            {
              _operationalExpenditureMinViewModel = new OfficeTileViewModel();
            }
            OperationalExpenditureViewModel = _operationalExpenditureMinViewModel;
            OperationalExpenditureViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;

          }
        case "EnvironmentalTrainingComplianceView":
          {
            if (_envTrainingComplianceMinViewModel == null)
            {
              _envTrainingComplianceMinViewModel = new OfficeTileViewModel();
            }
            EnvTrainingComplianceViewModel = _envTrainingComplianceMinViewModel;
            EnvTrainingComplianceViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
          }

        case "PMSTechAndInspOverdueDefectsView":
        {
            if (_pmsTechAndInspOverdueDefectsMinViewModel == null)
            {
              _pmsTechAndInspOverdueDefectsMinViewModel = new OfficeTileViewModel();
            }
            PMSTechAndInspOverdueDefectsViewModel = _pmsTechAndInspOverdueDefectsMinViewModel;
            PMSTechAndInspOverdueDefectsViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
        }
        case "PMSTechnicalDryDockView":
          {
            if (_pmsTechnicalDryDockMinViewModel == null)
            {
              _pmsTechnicalDryDockMinViewModel = new OfficeTileViewModel();
            }
            PMSTechnicalDryDockViewModel = _pmsTechnicalDryDockMinViewModel;
            PMSTechnicalDryDockViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
          }

        case "PMSTechnicalView":
          {
            if (_pmsTechnicalMinViewModel == null)
            {
              _pmsTechnicalMinViewModel = new OfficeTileViewModel();
            }
            PMSTechnicalViewModel = _pmsTechnicalMinViewModel;
            PMSTechnicalViewModel.Refresh(new TechnicalManagerNavigationParameter());

            break;
          }

        case "InspectionAndVettingView":
          {
            if (_inspectionAndVettingMinViewModel == null)
            {
              _inspectionAndVettingMinViewModel = new OfficeTileViewModel();
            }
            InspectionAndVettingViewModel = _inspectionAndVettingMinViewModel;
            InspectionAndVettingViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
          }

        case "CertificateOverdueView":
          {
            if (_certificateMinViewModel == null)
            {
              _certificateMinViewModel = new OfficeTileViewModel();
            }
            CertificateOverdueViewModel = _certificateMinViewModel;
            CertificateOverdueViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
          }

        case "HazocView":
          {
            if (_hazocMinViewModel == null)
            {
              _hazocMinViewModel = new OfficeTileViewModel();
            }
            HazocViewModel = _hazocMinViewModel;
            HazocViewModel.Refresh(new TechnicalManagerNavigationParameter());
            break;
          }

        // Uses _performanceViewModel, a separate PerformanceExtendedViewModel from the one the
        // maximize case builds.
        case "Performance":
          {
            if (_performanceViewModel == null)
            {
              _performanceViewModel = new PerformanceExtendedViewModel();
            }
            OfficeViewModel = _performanceViewModel;
            OfficeViewModel.Refresh(new TechnicalManagerNavigationParameter());

            break;
          }

        // The compact vessel status view is resolved once and then reused.
        case "VesselStatus":
          {
            if (_vesselStatusMinView == null)
            {
              _vesselStatusMinView = Container.Resolve<VesselStatusViewModel>();
            }

            // No Refresh is called for the vessel status view.
            VesselStatusViewModel = _vesselStatusMinView;
            break;
          }
      }

    }

    #endregion

    #endregion

    #region privat functions
    /// <summary>
    /// Initializes the analysis actions.
    /// </summary>
    private void InitAnalysisActions()
    {
      // Entries are collected first and appended in one AddRange, so AnalysisActions gets only the
      // entries the user has permission for.
      var analysisList = new List<MenuItem>();

      // Replaces any earlier menu with a new, empty item.
      AnalysisActions = new MenuItem();
      if (AnalysisActions != null || AnalysisActions.Items.Any())
      {
        AnalysisActions.Items.Clear();
      }

      // The Operational Risk Analyzer entry depends on this security key's permission flag.
      if ((VMService.ModuleService.GetSecurityKey("SeniorManagersAndDirectorsDashboard",
          "C9020919-04FE-480E-B18A-9E8F77593865")).Permission)
      {
        analysisList.Add(new MenuItem("Operational Risk Analyzer", "Operational Risk Analyzer",
            "AlertGeometry", new RelayCommand(NavigateToOperationalRiskAnalyzer))
        { DisplaySize = DisplaySize.Normal });
      }

      // Without permission the menu stays empty, but it is still a non-null MenuItem.
      if (analysisList.Any())
      {
        AnalysisActions.Items.AddRange(analysisList);
      }
    }

    /// <summary>
    /// Handles the RedirectToOfficeDashBoardTreeSelectionChanged event.
    /// </summary>
    /// <param name="item">The item.</param>
    private void OnTreeSelectionChanged(Lookup item)
    {
      // A null Lookup is ignored, and LTI keeps its last value.
      if (item != null)
      {
        FetchLTICount(item.LookupCode, item.Identifier);
      }

    }

    /// <summary>
    /// Fetches the LTI count.
    /// </summary>
    /// <param name="officId">The office id.</param>
    /// <param name="userId">The user id.</param>
    private async void FetchLTICount(string officId, string userId)
    {
      // A blank or whitespace user id clears LTI instead of querying.
      if (!string.IsNullOrWhiteSpace(userId))
      {
        // The Lookup's LookupCode is sent as the office id and its Identifier as the user id. The
        // setter raises the change notification after the await resumes.
        LTI =
            await
                VMService.DataService.VesselHazoccService.GetTMDBLTIFigure(
                    new GetTMDBLTIFigureRequest { OfficeId = officId, UserId = userId });
      }
      else
      {
        // Clearing to null removes a figure that was fetched for an earlier selection.
        LTI = null;
      }

    }

    /// <summary>
    /// Gets the user data.
    /// </summary>
    private async void GetUserData()
    {
      // Releases the current cancellation token before starting the call, through a base helper.
      ReleaseCurrentCancelationToken();
      // Busy tracking is paired: every AddIsBusy here is matched by RemoveIsBusy in the finally
      // block.
      AddIsBusy();

      try
      {

        // The user id is read after the await, so any code that needs _userId may run before it is
        // set.
        User user = await VMService.UserSessionData.GetCurrentUser();
        _userId = user.UserId;

      }
      catch (OperationCanceledException)
      {
      }

      finally
      {
        // Runs on success, on cancellation and on any other exception, so the busy indicator is
        // always released.
        RemoveIsBusy();
      }
    }

    /// <summary>
    /// Updates the right side section.
    /// </summary>
    /// <param name="message">The message.</param>
    private void UpdateRightSideSection(TechnicalManagerNavigationParameter message)
    {
      // Only a message with display text, a key value and a vessel count above zero selects a
      // key-specific view. Any other message falls back to the "Performance" view.
      if (message != null && message.DisplayText != null && message.KeyValue != null && message.VesselCount > 0)
      {
        // A KeyValue that equals an enum member's description text is replaced by that member's
        // name so Enum.Parse below can read it. Any other value is left as it is.
        if (message.KeyValue != null)
        {
          // Example: if KeyValue holds the OffHire description, it becomes "OffHire", and
          // Enum.Parse then yields TechnicalManagerVesselCount.OffHire.
          if (message.KeyValue.Equals(Convert.ToString(TechnicalManagerVesselCount.OffHire.GetDescription())))
          {
            message.KeyValue = Convert.ToString(TechnicalManagerVesselCount.OffHire);
          }
          if (message.KeyValue.Equals(Convert.ToString(TechnicalManagerVesselCount.OffHireTechnical.GetDescription())))
          {
            message.KeyValue = Convert.ToString(TechnicalManagerVesselCount.OffHireTechnical);
          }
          if (message.KeyValue.Equals(Convert.ToString(TechnicalManagerVesselCount.CharterUnderperformanceFuel.GetDescription())))
          {
            message.KeyValue = Convert.ToString(TechnicalManagerVesselCount.CharterUnderperformanceFuel);
          }
          if (message.KeyValue.Equals(Convert.ToString(TechnicalManagerVesselCount.CharterUnderperformanceSpeed.GetDescription())))
          {
            message.KeyValue = Convert.ToString(TechnicalManagerVesselCount.CharterUnderperformanceSpeed);
          }
          if (message.KeyValue.Equals(Convert.ToString(TechnicalManagerVesselCount.InTechnicalManagement.GetDescription())))
          {
            message.KeyValue = Convert.ToString(TechnicalManagerVesselCount.InTechnicalManagement);
          }
          if (message.KeyValue.Equals(Convert.ToString(TechnicalManagerVesselCount.LeftTechnicalManagement.GetDescription())))
          {
            message.KeyValue = Convert.ToString(TechnicalManagerVesselCount.LeftTechnicalManagement);
          }
          if (message.KeyValue.Equals(Convert.ToString(TechnicalManagerVesselCount.OperationalExpenditure.GetDescription())))
          {
            message.KeyValue = Convert.ToString(TechnicalManagerVesselCount.OperationalExpenditure);
          }

          // Added to find right Tech Enum String Value
          if (message.KeyValue.Equals(Convert.ToString(TechnicalManagerVesselCount.SeafarerDeclarationCompliance.GetDescription())))
          {
            message.KeyValue = Convert.ToString(TechnicalManagerVesselCount.SeafarerDeclarationCompliance);
          }
        }
        // Enum.Parse is case-sensitive here and throws ArgumentException when KeyValue is neither
        // a member name nor a numeric value.
        var enumVal = (TechnicalManagerVesselCount)Enum.Parse(typeof(TechnicalManagerVesselCount), message.KeyValue);
        _navigationParameters = new TechnicalManagerNavigationParameter();
        _navigationParameters = message;
        // DisplayType comes from the parsed member's GetKeyValue result, converted to an int.
        _navigationParameters.DisplayType = Convert.ToInt32(enumVal.GetKeyValue());
        // The stored object is the sender's own message instance, so the DisplayType and UserId
        // written here are visible to the sender too.
        _navigationParameters.UserId = _userId;
      }
      else
      {
        // Any message that fails the check above is routed to the performance view.
        message.ViewName = "Performance";
      }
      // The detailed view model is built before MaximizedContentKey changes, so the view model
      // already exists when the key switches the visible view.
      MaximizingContentExecute(message.ViewName);

      // Only this path sets the key. The command-driven maximize and minimize leave it unchanged.
      MaximizedContentKey = message.ViewName;
    }
    #endregion

    #region Destructor/cleanup instances
    public override void Cleanup()
    {
      // The unregister calls must match the registrations in the constructor, including the token;
      // otherwise the messenger keeps delivering messages to this instance.
      Messenger.Default.Unregister<TechnicalManagerNavigationParameter>(this, UpdateRightSideSection);
      Messenger.Default.Unregister<Lookup>(this, "DashboardTechnicalManagerFetchLTI", OnTreeSelectionChanged);
      _assignVesselResponsibilitiesCommand = null;
      _collapseSideCommand = null;
      _refreshCommand = null;
      _vesselSearchCommand = null;
      _vesselResponsibilitiesCommand = null;
      MinimizingContentCommand = null;
      MaximizingContentCommand = null;
      // Overview was resolved in the constructor and is cleaned up here.
      Overview.Cleanup();

      // Each view model is cleaned up and its field nulled. Displayed fields alias Min or Max
      // fields, so one object can be reached through two fields.
      if (_vesselStatusMaxView != null)
      {
        _vesselStatusMaxView.Cleanup();
        _vesselStatusMaxView = null;
      }

      if (_vesselStatusMinView != null)
      {
        _vesselStatusMinView.Cleanup();
        _vesselStatusMinView = null;
      }

      if (_vesselStatusViewModel != null)
      {
        _vesselStatusViewModel.Cleanup();
        _vesselStatusViewModel = null;
      }

      // The tile areas follow: the displayed field first, then the area's Min and Max fields.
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

      if (_activitiesListViewModel != null)
      {
        _activitiesListViewModel.Cleanup();
        _activitiesListViewModel = null;
      }

      if (_dashboard != null)
      {
        _dashboard.Cleanup();
        _dashboard = null;
      }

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

      // This one goes through the property, so its setter raises a change notification when set to
      // null.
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

      // The navigation context and the cached commands are cleared, so nothing built from this
      // instance's earlier state is reused.
      _navigationParameters = null;
      _refreshCommand = null;
      _vesselSearchCommand = null;
      _assignVesselResponsibilitiesCommand = null;
      _collapseSideCommand = null;
      _vesselResponsibilitiesCommand = null;
      // The base cleanup runs last, after every field above has been released.
      base.Cleanup();
    }
    #endregion
  }
}
