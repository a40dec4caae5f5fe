/*
 * Drives the hazardous-occurrence dashboard: a per-vessel statistics table for a date range, a
 * detail listing under the table that opens when a cell is clicked, and the menus, exports and
 * navigation around them. Refreshes run through RefreshLandingPageDetails, which settles the
 * vessel and dates in _filter, then awaits the table load (with sentinel scores), the twelve-month
 * graph summaries and the medical-manager flag in turn. Each table row calls back into
 * DisplayTotal, which uses the clicked cell's type to open another view, expand a listing or
 * collapse it, keeping _prevVesselId to toggle on repeated clicks. Date edits, period picks,
 * side-view filter changes and the refresh command all pass the last parameter dictionary,
 * _parameters, back in. Messenger registrations made in the constructor are removed in Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Model.Marine.HazOcc;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Model.Widget;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.HazOcc;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Reports;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModel.Voyage;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.HazOcs.ViewModel.Data;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using System.Threading;
using EvraTo.Framework.Common.Model.Sentinel;
using HazOccDashboardHeaderDetailViewModel = EvraTo.Framework.Common.Module.ViewModel.HazOcc.HazOccDashboardHeaderDetailViewModel;
using HazoccDashboardResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.HazOcc.HazoccDashboardResponseViewModel;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;
namespace EvraTo.Framework.HazOcs.ViewModel.Start
{
    /// <summary>
    /// Navigation page whose state is shared across its methods: _filter and _vesselId decide what
    /// every request, export and navigation targets, while FromDate and ToDate bound every date
    /// range it sends.
    /// </summary>
    public class LandingPageViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Vessel id of the row whose listing is expanded, or null when collapsed. DisplayTotal
        /// compares it with _vesselId: a click on another vessel expands, and a repeat click on the
        /// same vessel without an arrow collapses.
        /// </summary>
        private string _prevVesselId;
        private string _selectedVesselName;
        /// <summary>
        /// The parameter dictionary last accepted by RefreshLandingPageDetails. Date edits, period
        /// picks, side-view changes and the refresh command pass it back in, and because it is the
        /// same reference the dates it carries are not applied again.
        /// </summary>
        private Dictionary<string, object> _parameters;
        /// <summary>
        /// Vessel ids of the rows in the last non-empty listing response; the twelve-month summary
        /// requests send this list, and graphs are loaded only while it holds ids.
        /// </summary>
        private List<string> _vesselIds;

        /// <summary>
        /// Vessel name put into navigation parameters for new reports and defects; filled by
        /// GetVesselHeaderDetail from the header lookup or by GetVesselId from the filter's display
        /// text.
        /// </summary>
        private string _vesselName;
        /// <summary>
        /// Last vessel header result; CreateReportAsync reads its management start and end to
        /// decide whether a report may be added.
        /// </summary>
        private VesselPreview _vesselDetail;
        /// <summary>
        /// Request behind the most recent footer listing; navigation from a listed report reuses
        /// its status, severity, type and classification lists so the opened view shows the same
        /// subset.
        /// </summary>
        private HazOccPreviewRequest _previewRequest;
        /// <summary>
        /// Unfiltered copies of the daughter craft actions and reports, taken when a load
        /// completes; the vessel chips refill the shown collections from these snapshots.
        /// </summary>
        private SpecialisedObservableCollection<DaughterCraftHazoccActionsDetailsResponseViewModel> _allDaughterCraftHazOccActionsDetails;
        private SpecialisedObservableCollection<DaughterCraftHazoccReportDetailsResponseViewModel> _allDaughterCraftHazOccReportsDetails;
        private MenuItemGroup _hazOccAnalyticsButtons;
        private MenuItemGroup _actionGroup;
        private bool _showThirdParty;
        private bool _showPassengerParty;
        private MenuItem _otherFilters;
        private HazOccDashboardHeaderDetailViewModel _headerStatistics;
        private DashboardSideViewModel _dashboardSideView;
        private HazoccReportCollectionViewModel _hazoccReports;
        private string _vesselId;
        private bool _isInitialLoad;
        private bool _isOPACSelected;
        private bool _isThirdPartySelected;
        private bool _isPassengerAccSelected;
        private bool _isOPINSelected;
        private bool _isSTATSelected;
        private bool _isOPENSelected;
        private bool _isDaughterCraftOpenSelected;
        private bool _isCLASSelected;
        private SpecialisedObservableCollection<HazoccDashboardResponseViewModel> _hazoccReportList;
        private HazoccDashboardResponseViewModel _selectedItem;
        /// <summary>
        /// Filled by GetVesselReports and dropped by CleanupVesselIncidents.
        /// </summary>
        private SpecialisedObservableCollection<IncidentPreviewViewModel> _vesselIncidentList;
        private SpecialisedObservableCollection<IncidentPreviewViewModel> _vesselIncidentListFiltered;
        private HazOccPreviewResponseViewModel _selectedReportItem;
        private ProgressIndicator _progress;
        private LandingPageDetails _selectedDetails;
        /// <summary>
        /// Holds the dates, vessel ids and menu selection that requests, exports and navigation in
        /// this class are built from; it is assigned in the constructor and set to null only in
        /// Cleanup.
        /// </summary>
        private IncidentFilter _filter;
        private bool _isDaysValueNegative;
        private Visibility _isAccListVisible;
        private string _header;
        private DateTime _fromDate;
        private DateTime _toDate;
        private VesselPostionViewModel _vesselNextPosition;
        private PeriodFilter _periodFilter;
        private SpecialisedObservableCollection<MenuItem> _summaryAction;
        private List<MarineLookup> _accidentClassifications;
        private bool _isMedicalFatalitySelected;
        private bool _isIllnessClassificationSelected;
        private bool _showIllnessStatistics;
        private bool _showWorkRelatedColumn;
        private MenuItem _reports;
        private bool _isActionCountSelected;
        private ViewPendingActionsScrollCollectionViewModel _pendingActions;
        private DaughterCraftHazoccOverviewActionDetailsCollectionViewModel _daughterCraftHazOccOpenActionsDetails;
        private DaughterCraftHazoccOverviewReportsDetailsCollectionViewModel _daughterCraftHazOccOpenReportsDetails;
        /// <summary>
        /// Whatever the footer area currently shows: the report listing, the pending actions or one
        /// of the daughter craft collections, typed as object because it holds any of these.
        /// </summary>
        private object _dashboardDetails;
        private SpecialisedObservableCollection<DaughterCraftFilterViewModel> _daughterCraftHazOccActionsFilters;
        private SpecialisedObservableCollection<DaughterCraftFilterViewModel> _daughterCraftHazOccReportsFilters;
        private bool _showWorkRelatedText;
        private RelayCommand _navigateVesselCommand;
        private RelayCommand _navigateIncidentReportingCommand;
        private RelayCommand<object> _navigateDaughterCraftIncidentReportCommand;
        private RelayCommand<string> _navigateShipRefIncidentReportingCommand;
        private RelayCommand<string> _navigateVesselIncidentReportingCommand;
        private RelayCommand _createReportCommand;
        private RelayCommand _exportToExcelCommand;
        private RelayCommand _analysisReportCommand;
        private RelayCommand<object> _vesselDetailsCommand;
        private RelayCommand<object> _navigatePositionListCommand;
        private RelayCommand _refreshCommand;
        private RelayCommand _showThirdPartyCommand;
        private RelayCommand _showPassengerCommand;
        private RelayCommand _hazOccInvestigatorsCommand;
        private RelayCommand _viewPendingActionsCommand;
        private RelayCommand<DaughterCraftFilterViewModel> _filterDaughterCraftHazOccReportsCommand;
        private RelayCommand<DaughterCraftFilterViewModel> _filterDaughterCraftHazOccActionsCommand;

        #endregion

        #region Constructors

        /// <summary>
        /// Wires the side view to FilterChanged, subscribes to messages addressed with this page's
        /// ID, reads the analysis permission and sets a default range and filter. The Messenger
        /// types and tokens here must match those in Cleanup, or the page stays registered after
        /// teardown.
        /// </summary>
        public LandingPageViewModel()
            : base("HazOcc", "HazOcc Reporting", new ResourceIcon("AlertGeometry"))
        {
            // The side view calls FilterChanged whenever its vessel or fleet selection changes,
            // which rebuilds the filter selection and starts a refresh.
            DashboardSideView = new DashboardSideViewModel(NavigationContext, FilterChanged);


            // Two registrations share the plain ID token and differ only in message type; the
            // other two append a suffix to the token, so the hierarchy explorer's dictionary
            // messages never reach NavigateAddDefect, which listens for dictionaries on the plain
            // ID.
            Messenger.Default.Register<HazOccReportViewModel>(this, ID, AddHazOccReport);
            Messenger.Default.Register<Dictionary<string, object>>(this, ID + "NavigateToHierarchyExplorer", NavigateToHierarchyExplorer);
            Messenger.Default.Register<AddDefectNavigationViewParameters>(this, ID + "NavigateToAddDefect", NavigateToCreateDefect);
            Messenger.Default.Register<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            // Analysis is never offered in the single-vessel view, whatever the permission says;
            // the security key is passed through as it stands.
            AnalysisPermission = VMService.ModuleService.GetSecurityKey("HazOcs", "B6D3DA16-0E48-4AA3-8787-1E3A479A8893").Permission && !IsVesselView;

            // The default range covers twelve months ending today: if today is the 15th, FromDate
            // is the 16th of the same month a year earlier. The fields are written directly so the
            // property setters' clamping and refresh do not run during construction.
            _fromDate = DateTime.Now.Date.AddMonths(-12).AddDays(+1);
            _toDate = DateTime.Now;
            RaisePropertyChanged(() => FromDate);
            RaisePropertyChanged(() => ToDate);
            PropertyChanged += LandingPageViewModel_PropertyChanged;

            // Default selection is the user's responsibility vessels, whose display text later
            // becomes the header. _vesselId is still null here, so VesselIds holds one null entry
            // until a refresh or filter change replaces the list.
            _filter = new IncidentFilter();
            _filter.UserMenuItem.UserMenuItemType = UserMenuItemType.ResponsibileVessel;
            _filter.UserMenuItem.DisplayText = "Responsibilities";
            _filter.VesselIds = new List<string>() { _vesselId };

        }

        #endregion

        #region Properties

        public MenuItemGroup HazOccAnalyticsButtons
        {
            // Built on first read; when the permission is missing the builder returns null, so the
            // permission check repeats on every read until it succeeds.
            get { return _hazOccAnalyticsButtons ?? (_hazOccAnalyticsButtons = GetHazOccAnalyticsButtons()); }
        }

        public MenuItemGroup ActionGroup
        {
            // Created once and kept until Cleanup disposes it and clears the field.
            get { return _actionGroup ?? (_actionGroup = CreateActionGroup()); }
        }

        /// <summary>
        /// Read by the Excel export as a report parameter; changed from the Other Filters toggle or
        /// through ShowThirdPartyCommand.
        /// </summary>
        public bool ShowThirdParty
        {
            get { return _showThirdParty; }
            set { Set(() => ShowThirdParty, ref _showThirdParty, value); }
        }

        public bool ShowPassengerParty
        {
            get { return _showPassengerParty; }
            set { Set(() => ShowPassengerParty, ref _showPassengerParty, value); }
        }
        /// <summary>
        /// Toggle buttons created by GetOtherFiltersMenus. The show commands flip these, so the
        /// commands have no effect until OtherFilters has been read once.
        /// </summary>
        MenuItemToggleButton _showThirdPartyTogg = null;
        MenuItemToggleButton _showPassengerTogg = null;

        public MenuItem OtherFilters
        {
            get { return _otherFilters ?? (_otherFilters = GetOtherFiltersMenus()); }
        }

        public HazOccDashboardHeaderDetailViewModel HeaderStatistics
        {
            get { return _headerStatistics; }
            set { Set(() => HeaderStatistics, ref _headerStatistics, value); }
        }

        /// <summary>
        /// Set once in the constructor from the analysis security key and the vessel view flag.
        /// </summary>
        public bool AnalysisPermission
        {
            get;
            set;
        }

        public MenuItem FiltersGroup
        {
            get;
            set;
        }

        public DashboardSideViewModel DashboardSideView
        {
            get { return _dashboardSideView; }
            set { Set(() => DashboardSideView, ref _dashboardSideView, value); }
        }

        public HazoccReportCollectionViewModel HazoccReports
        {
            get { return _hazoccReports; }
            set { Set(() => HazoccReports, ref _hazoccReports, value); }
        }

        public String VesselId
        {
            get { return _vesselId; }
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        public bool IsInitialLoad
        {
            get { return _isInitialLoad; }
            set
            {
                Set(() => IsInitialLoad, ref _isInitialLoad, value);
            }
        }

        /// <summary>
        /// This and the other Is...Selected column flags are written together by
        /// SetColumHeadersSelection for the clicked cell's type and are all cleared when the cell
        /// carries no arrow.
        /// </summary>
        public bool IsOPACSelected
        {
            get { return _isOPACSelected; }
            set
            {
                Set(() => IsOPACSelected, ref _isOPACSelected, value);
            }
        }
        public bool IsThirdPartySelected
        {
            get { return _isThirdPartySelected; }
            set
            {
                Set(() => IsThirdPartySelected, ref _isThirdPartySelected, value);
            }
        }

        public bool IsPassengerAccSelected
        {
            get { return _isPassengerAccSelected; }
            set
            {
                Set(() => IsPassengerAccSelected, ref _isPassengerAccSelected, value);
            }
        }
        public bool IsOPINSelected
        {
            get { return _isOPINSelected; }
            set
            {
                Set(() => IsOPINSelected, ref _isOPINSelected, value);
            }
        }

        public bool IsSTATSelected
        {
            get { return _isSTATSelected; }
            set
            {
                Set(() => IsSTATSelected, ref _isSTATSelected, value);
            }
        }
        public bool IsOPENSelected
        {
            get { return _isOPENSelected; }
            set
            {
                Set(() => IsOPENSelected, ref _isOPENSelected, value);
            }
        }

        public bool IsDaughterCraftOpenSelected
        {
            get
            {
                return _isDaughterCraftOpenSelected;
            }
            set { Set(() => IsDaughterCraftOpenSelected, ref _isDaughterCraftOpenSelected, value); }
        }

        public bool IsCLASSelected
        {
            get { return _isCLASSelected; }
            set
            {
                Set(() => IsCLASSelected, ref _isCLASSelected, value);
            }
        }

        /// <summary>
        /// Rows of the statistics table, one per vessel returned by the dashboard call.
        /// CleanupHazocc sets it to null before a reload, and every path through
        /// GetHazoccListingAsync then assigns a new, possibly empty, collection.
        /// </summary>
        public SpecialisedObservableCollection<HazoccDashboardResponseViewModel> HazoccReportList
        {
            get { return _hazoccReportList; }
            set { Set(() => HazoccReportList, ref _hazoccReportList, value); }
        }

        /// <summary>
        /// Row whose listing is expanded; GetVesselPosition reads its vessel id and name, so it
        /// must be set before a position fetch starts.
        /// </summary>
        public HazoccDashboardResponseViewModel SelectedItem
        {
            get { return _selectedItem; }
            set { Set(() => SelectedItem, ref _selectedItem, value); }
        }

        public SpecialisedObservableCollection<IncidentPreviewViewModel> VesselIncidentListFiltered
        {
            get { return _vesselIncidentListFiltered; }
            set { Set(() => VesselIncidentListFiltered, ref _vesselIncidentListFiltered, value); }
        }

        public HazOccPreviewResponseViewModel SelectedReportItem
        {
            get { return _selectedReportItem; }
            set { Set(() => SelectedReportItem, ref _selectedReportItem, value); }
        }




        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// Copy of the last clicked cell made by CopyLandingPageDetails; CollapseFooterListing
        /// clears its arrow flag.
        /// </summary>
        public LandingPageDetails SelectedDetails
        {
            get { return _selectedDetails; }
            set { Set(() => SelectedDetails, ref _selectedDetails, value); }
        }

        public bool IsDaysValueNegative
        {
            get { return _isDaysValueNegative; }
            set { Set(() => IsDaysValueNegative, ref _isDaysValueNegative, value); }
        }

        public Visibility IsAccListVisible
        {
            get
            {
                return _isAccListVisible;
            }
            set { Set(() => IsAccListVisible, ref _isAccListVisible, value); }
        }

        public string Header
        {
            get { return _header; }
            set { Set(() => Header, ref _header, value); }
        }

        public DateTime FromDate
        {
            get { return _fromDate; }
            set
            {
                // Only a real change clamps ToDate and starts a refresh; writing _fromDate
                // directly, as the constructor and OnPeriodFilter do, skips both.
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    OnFromDateChanged();
                }
            }
        }

        public DateTime ToDate
        {
            get { return _toDate; }
            set
            {
                // Only a real change clamps FromDate and starts a refresh.
                if (Set(() => ToDate, ref _toDate, value))
                {
                    OnToDateChanged();
                }
            }
        }

        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set
            {
                // RemainingDaysStatus is derived from this value, so it is re-announced with every
                // change.
                if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                {
                    RaisePropertyChanged(() => RemainingDaysStatus);
                }
            }
        }

        /// <summary>
        /// Text for the days until arrival at the next position: zero or fewer days gives
        /// "Arrived", 1 gives "1 Day to go", 4 gives "4 Days to go". An empty string is returned
        /// while no position or no position entity is loaded.
        /// </summary>
        public string RemainingDaysStatus
        {
            get
            {
                if (VesselNextPosition != null)
                {
                    if (VesselNextPosition.Entity != null)
                    {
                        if (VesselNextPosition.Entity.RemainingDaysforArrival <= 0)
                        {
                            return "Arrived";
                        }

                        if (VesselNextPosition.Entity.RemainingDaysforArrival == 1)
                        {
                            return string.Format("{0} Day to go", VesselNextPosition.Entity.RemainingDaysforArrival);
                        }

                        return string.Format("{0} Days to go", VesselNextPosition.Entity.RemainingDaysforArrival);
                    }
                }
                return "";
            }
        }

        public bool ShowAddButton
        {
            get
            {
                // These four getters query the security key on every read; nothing here caches the
                // result.
                var permission = VMService.ModuleService.GetSecurityKey("HazOcs", "EB23E867-C205-49FC-A178-70F3497F51C7").Permission;
                return (permission);
            }
        }

        public string AddButtonText
        {
            get
            {
                var permission = VMService.ModuleService.GetSecurityKey("HazOcs", "EB23E867-C205-49FC-A178-70F3497F51C7").Permission;
                return permission ? "Add" : "";
            }
        }

        public bool ShowAnalButton
        {
            get
            {
                var permission = VMService.ModuleService.GetSecurityKey("HazOcs", "EB23E867-C205-49FC-A178-70F3497F51C7").Permission;
                // Uses the same key as the Add button and is additionally false in the
                // single-vessel view.
                return permission && !IsVesselView;
            }
        }

        public string AnalysisButtonText
        {
            get
            {
                var permission = VMService.ModuleService.GetSecurityKey("HazOcs", "EB23E867-C205-49FC-A178-70F3497F51C7").Permission;
                return permission ? "Analytics" : "";
            }
        }

        public PeriodFilter PeriodFilter
        {
            get { return _periodFilter; }
            set { Set(() => PeriodFilter, ref _periodFilter, value); }
        }

        public SpecialisedObservableCollection<MenuItem> SummaryAction
        {
            get { return _summaryAction; }
            set
            {
                Set(() => SummaryAction, ref _summaryAction, value);
            }
        }

        /// <summary>
        /// Classification lookups from the last dashboard response;
        /// GetClassificationIdsFromShortCode searches them by identifier and expands a match's
        /// Description into ids.
        /// </summary>
        public List<MarineLookup> AccidentClassifications
        {
            get { return _accidentClassifications; }
            set
            {
                Set(() => AccidentClassifications, ref _accidentClassifications, value);
            }
        }

        public bool IsMedicalFatalitySelected
        {
            get { return _isMedicalFatalitySelected; }
            set
            {
                Set(() => IsMedicalFatalitySelected, ref _isMedicalFatalitySelected, value);
            }
        }
        public bool IsIllnessClassificationSelected
        {
            get { return _isIllnessClassificationSelected; }
            set
            {
                Set(() => IsIllnessClassificationSelected, ref _isIllnessClassificationSelected, value);
            }
        }

        /// <summary>
        /// Mirrors _hasAccessToMedicalManager after each GetVesselAccessList call; with no setter,
        /// its change notice is raised by hand there.
        /// </summary>
        public bool ShowIllnessStatistics
        {
            get
            {
                return _showIllnessStatistics;
            }
        }

        /// <summary>
        /// Recomputed per clicked cell in GetFooterListingRequest, which raises the change.
        /// </summary>
        public bool ShowWorkRelatedColumn
        {
            get
            {
                return _showWorkRelatedColumn;
            }
        }


        public MenuItem Reports
        {
            get { return _reports ?? (_reports = GetReports()); }
        }

        /// <summary>
        /// Set only when the pending actions cell is clicked; DisplayTotal clears it at the start
        /// of every click.
        /// </summary>
        public bool IsActionCountSelected
        {
            get { return _isActionCountSelected; }
            set
            {
                Set(() => IsActionCountSelected, ref _isActionCountSelected, value);
            }
        }

        public ViewPendingActionsScrollCollectionViewModel PendingActions
        {
            get
            {
                return _pendingActions;
            }
            set { Set(() => PendingActions, ref _pendingActions, value); }
        }

        public DaughterCraftHazoccOverviewActionDetailsCollectionViewModel DaughterCraftHazOccOpenActionsDetails
        {
            get
            {
                return _daughterCraftHazOccOpenActionsDetails;
            }
            set { Set(() => DaughterCraftHazOccOpenActionsDetails, ref _daughterCraftHazOccOpenActionsDetails, value); }
        }

        public DaughterCraftHazoccOverviewReportsDetailsCollectionViewModel DaughterCraftHazOccOpenReportsDetails
        {
            get
            {
                return _daughterCraftHazOccOpenReportsDetails;
            }
            set { Set(() => DaughterCraftHazOccOpenReportsDetails, ref _daughterCraftHazOccOpenReportsDetails, value); }
        }

        public object DashboardDetails
        {
            get
            {
                return _dashboardDetails;
            }
            set { Set(() => DashboardDetails, ref _dashboardDetails, value); }
        }


        public SpecialisedObservableCollection<DaughterCraftFilterViewModel> DaughterCraftHazOccActionsFilters
        {
            get
            {
                return _daughterCraftHazOccActionsFilters;
            }
            set { Set(() => DaughterCraftHazOccActionsFilters, ref _daughterCraftHazOccActionsFilters, value); }
        }

        public SpecialisedObservableCollection<DaughterCraftFilterViewModel> DaughterCraftHazOccReportsFilters
        {
            get
            {
                return _daughterCraftHazOccReportsFilters;
            }
            set { Set(() => DaughterCraftHazOccReportsFilters, ref _daughterCraftHazOccReportsFilters, value); }
        }

        /// <summary>
        /// Initialise sets it to true when the global work-related LTI setting is on; nothing in
        /// this class sets it back to false.
        /// </summary>
        public bool ShowWorkRelatedText
        {
            get
            {
                return _showWorkRelatedText;
            }
            set { Set(() => ShowWorkRelatedText, ref _showWorkRelatedText, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each command is created on first read and cached in its field. Cleanup clears some of
        /// these fields, so a read after Cleanup builds a fresh command.
        /// </summary>
        public RelayCommand NavigateVesselCommand
        {
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }

        }

        public RelayCommand NavigateIncidentReportingCommand { get { return _navigateIncidentReportingCommand ?? (_navigateIncidentReportingCommand = new RelayCommand((NavigateIncidentReport))); } }
        public RelayCommand<object> NavigateDaughterCraftIncidentReportCommand { get { return _navigateDaughterCraftIncidentReportCommand ?? (_navigateDaughterCraftIncidentReportCommand = new RelayCommand<object>((NavigateDaughterCraftIncidentReport))); } }

        public RelayCommand<string> NavigateShipRefIncidentReportingCommand
        {
            get { return _navigateShipRefIncidentReportingCommand ?? (_navigateShipRefIncidentReportingCommand = new RelayCommand<string>(NavigateShipRefIncidentReport)); }
        }


        public RelayCommand<string> NavigateVesselIncidentReportingCommand
        {
            get { return _navigateVesselIncidentReportingCommand ?? (_navigateVesselIncidentReportingCommand = new RelayCommand<string>(NavigateVesselIncidentReport)); }
        }

        public RelayCommand CreateReportCommand
        {
            get { return _createReportCommand ?? (_createReportCommand = new RelayCommand(CreateReportAction)); }
        }



        public RelayCommand ExportToExcelCommand
        {
            // CanExportToExcel always returns true, so this command is always enabled.
            get { return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand(ExportToExcel, CanExportToExcel)); }
        }

        public RelayCommand AnalysisReportCommand
        {
            get { return _analysisReportCommand ?? (_analysisReportCommand = new RelayCommand(AnalysisReportAction)); }
        }

        public RelayCommand<object> VesselDetailsCommand { get { return _vesselDetailsCommand ?? (_vesselDetailsCommand = new RelayCommand<object>(NavigateVesselDetails)); } }
        public RelayCommand<object> NavigatePositionListCommand { get { return _navigatePositionListCommand ?? (_navigatePositionListCommand = new RelayCommand<object>(NavigatePositionList)); } }

        public RelayCommand RefreshCommand { get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshPageDetails)); } }

        public RelayCommand ShowThirdPartyCommand { get { return _showThirdPartyCommand ?? (_showThirdPartyCommand = new RelayCommand(ShowThirdPartyMethod)); } }
        public RelayCommand ShowPassengerCommand { get { return _showPassengerCommand ?? (_showPassengerCommand = new RelayCommand(ShowPassengerMethod)); } }
        /// <summary>
        /// Opens the export format chooser for the investigators report, not a listing.
        /// </summary>
        public RelayCommand HazOccInvestigatorsCommand { get { return _hazOccInvestigatorsCommand ?? (_hazOccInvestigatorsCommand = new RelayCommand(HazzOccDetails)); } }

        public RelayCommand ViewPendingActionsCommand { get { return _viewPendingActionsCommand ?? (_viewPendingActionsCommand = new RelayCommand(ViewPendingActions)); } }

        public RelayCommand<DaughterCraftFilterViewModel> FilterDaughterCraftHazOccReportsCommand
        {
            get { return _filterDaughterCraftHazOccReportsCommand ?? (_filterDaughterCraftHazOccReportsCommand = new RelayCommand<DaughterCraftFilterViewModel>(FilterDaughterCraftHazOccReports)); }
        }

        public RelayCommand<DaughterCraftFilterViewModel> FilterDaughterCraftHazOccActionsCommand
        {
            get { return _filterDaughterCraftHazOccActionsCommand ?? (_filterDaughterCraftHazOccActionsCommand = new RelayCommand<DaughterCraftFilterViewModel>(FilterDaughterCraftHazOccActions)); }
        }
        #endregion

        #region Commands methods
        /// <summary>
        /// Starts true and is overwritten on each refresh by GetVesselAccessList; CreateReportAsync
        /// passes it to the add-report dialog.
        /// </summary>
        private bool _hasAccessToMedicalManager = true;
        /// <summary>
        /// The analytics group holds a single small menu item that runs AnalysisReportCommand;
        /// without the permission the result is null.
        /// </summary>
        private MenuItemGroup GetHazOccAnalyticsButtons()
        {

            if (VMService.ModuleService.GetSecurityKey("HazOcs", "D99F1551-0F42-4B2B-8742-29ADF329C442").Permission)
            {
                var analyticGroup = new MenuItemGroup("Analytics");
                analyticGroup.Items.Add(new MenuItem("HazOcc", "HazOcc Analysis", "ReportGeometry", AnalysisReportCommand) { DisplaySize = DisplaySize.Small, EllipseSize = 18 });
                return analyticGroup;
            }
            else
                return null;
        }

        /// <summary>
        /// Refresh is always present; View Pending Actions is added only with its permission.
        /// </summary>
        private MenuItemGroup CreateActionGroup()
        {
            var actionGroup = new MenuItemGroup("Actions");
            actionGroup.Items.Add(new MenuItem("Refresh", "Refresh", "RefreshGeometry", RefreshCommand) { DisplaySize = DisplaySize.Small });
            if (VMService.ModuleService.GetSecurityKey("HazOcs", "F61ED64F-6662-4A39-9A4B-212067100516").Permission)
            {
                actionGroup.Items.Add(new MenuItem("View Pending Actions", "View Pending Actions", "NotesGeometry", ViewPendingActionsCommand) { DisplaySize = DisplaySize.Small });
            }
            return actionGroup;
        }

        #region Toggle Buttons

        /// <summary>
        /// Flips the toggle button and copies its new state into ShowPassengerParty; clicking the
        /// toggle itself does the same copy through its own click action.
        /// </summary>
        private void ShowPassengerMethod()
        {
            if (_showPassengerTogg != null)
            {
                _showPassengerTogg.IsChecked = !_showPassengerTogg.IsChecked;
                ShowPassengerParty = _showPassengerTogg.IsChecked;
            }
        }

        /// <summary>
        /// Same as ShowPassengerMethod for the third party toggle and ShowThirdParty.
        /// </summary>
        private void ShowThirdPartyMethod()
        {
            if (_showThirdPartyTogg != null)
            {
                _showThirdPartyTogg.IsChecked = !_showThirdPartyTogg.IsChecked;
                ShowThirdParty = _showThirdPartyTogg.IsChecked;
            }
        }
        #endregion

        /// <summary>
        /// Handles the report-type message sent with this page's ID by opening the add dialog for
        /// the matching type. Matching compares Identifier with each enum's key string; an
        /// identifier matching none of the eight types does nothing. The shared parameter object
        /// carries the vessel, this page as parent and the link-child flag.
        /// </summary>
        private void AddHazOccReport(HazOccReportViewModel selectedReportType)
        {
            var navParameters = new HazOcsParameter
            {
                VesselId = _vesselId,
                VesselName = _vesselName,
                ParentId = ID,
                CanLinkChildHazoccReports = selectedReportType.EnableLinkChildReport
            };
            if (selectedReportType.Identifier == EnumsHelper.GetKeyValue(HazOccReportType.Accident))
            {
                VMService.ModuleNavigationService.HazOcs.NavigateAddAccidentReportDialog(NavigationContext, navParameters);
            }
            else if (selectedReportType.Identifier == EnumsHelper.GetKeyValue(HazOccReportType.Incident))
            {
                VMService.ModuleNavigationService.HazOcs.NavigateAddIncidentReportDialog(NavigationContext, navParameters);
            }
            else if (selectedReportType.Identifier == EnumsHelper.GetKeyValue(HazOccReportType.NearMiss))
            {
                VMService.ModuleNavigationService.HazOcs.NavigateAddNearMissDialog(NavigationContext, navParameters);
            }
            else if (selectedReportType.Identifier == EnumsHelper.GetKeyValue(HazOccReportType.SafeAct))
            {
                // Only the Safe Act dialog also receives the chosen report type id.
                navParameters.ReportId = selectedReportType.ReportTypeId;
                VMService.ModuleNavigationService.HazOcs.NavigateAddSafeActDialog(NavigationContext, navParameters);
            }
            else if (selectedReportType.Identifier == EnumsHelper.GetKeyValue(HazOccReportType.SafeCondition))
            {
                // The Safe Condition and Illness dialogs take just the page ID and a vessel id,
                // falling back to GetVesselId when no vessel is selected, so they can receive null
                // in fleet views.
                VMService.ModuleNavigationService.HazOcs.NavigateAddSafeConditionDialog(NavigationContext, ID, (!string.IsNullOrWhiteSpace(_vesselId)) ? _vesselId : GetVesselId());
            }
            else if (selectedReportType.Identifier == EnumsHelper.GetKeyValue(HazOccReportType.UnsafeAct))
            {
                VMService.ModuleNavigationService.HazOcs.NavigateAddUnsafeActDialog(NavigationContext, navParameters);
            }
            else if (selectedReportType.Identifier == EnumsHelper.GetKeyValue(HazOccReportType.UnsafeCondition))
            {
                VMService.ModuleNavigationService.HazOcs.NavigateAddUnsafeConditionDialog(NavigationContext, navParameters);
            }
            else if (selectedReportType.Identifier == EnumsHelper.GetKeyValue(HazOccReportType.Illness))
            {
                VMService.ModuleNavigationService.HazOcs.NavigateAddIllnessDialog(NavigationContext, ID, (!string.IsNullOrWhiteSpace(_vesselId)) ? _vesselId : GetVesselId());
            }
        }
        #endregion

        #region Command Methods

        private void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        private void LandingPageViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Keeps the range ordered: moving FromDate past ToDate drags ToDate to the same value.
        /// ToDate is written through its field so OnToDateChanged does not also run and start a
        /// second refresh.
        /// </summary>
        private void OnFromDateChanged()
        {
            if (_fromDate.Date > _toDate.Date)
            {
                _toDate = _fromDate;
                RaisePropertyChanged(() => ToDate);
            }
            // The refresh is started and not awaited. Passing _parameters means a dictionary
            // already applied does not overwrite the dates just chosen.
            var task = RefreshLandingPageDetails(_parameters);
        }

        private void OnToDateChanged()
        {
            // Mirror of OnFromDateChanged: moving ToDate before FromDate drags FromDate back to
            // it.
            if (_toDate.Date < _fromDate.Date)
            {
                _fromDate = _toDate;
                RaisePropertyChanged(() => FromDate);
            }
            var task = RefreshLandingPageDetails(_parameters);
        }
        #endregion

        #region Methods

        private MenuItem GetOtherFiltersMenus()
        {
            // Both party flags are reset to false before the toggles are built, so each rebuilt
            // menu starts unchecked and the flags match it.
            ShowThirdParty = ShowPassengerParty = false;
            // Clicking the toggle passes its checked state here, which becomes ShowThirdParty;
            // ShowThirdPartyMethod keeps the same pairing when the command is used instead.
            Action<MenuItem, bool> clickAction = (MenuItem menuItem, bool isChecked) =>
            {
                ShowThirdParty = isChecked;
            };
            _showThirdPartyTogg = new MenuItemToggleButton("Show Third Party Accident", "HazoccTPAGeometry", clickAction)
            {
                DisplaySize = DisplaySize.Mini,
                IsChecked = ShowThirdParty
            };
            Action<MenuItem, bool> clickActionPassenger = (MenuItem menuItem, bool isChecked) =>
            {
                ShowPassengerParty = isChecked;
            };
            _showPassengerTogg = new MenuItemToggleButton("Show Passenger Accident", "HazoccPaxGeometry", clickActionPassenger)
            {
                DisplaySize = DisplaySize.Mini,
                IsChecked = ShowPassengerParty
            };

            var menuItems = new List<MenuItem>()
            {
                _showThirdPartyTogg,
                _showPassengerTogg
            };

            var result = new MenuItem();
            result.Items.AddRange(menuItems);
            return result;
        }

        /// <summary>
        /// Central refresh. It stamps the current dates on the filter, settles the vessel from the
        /// vessel view, a navigation dictionary or the filter's own selection, clears and reloads
        /// the table, loads graphs when vessel ids exist, hides the side view and finally reloads
        /// the medical-manager flag. The busy mark is removed in finally, so an exception still
        /// clears it.
        /// </summary>
        private async Task RefreshLandingPageDetails(object parameter)
        {
            AddIsBusy();
            try
            {

            if (_filter != null)
            {
                _filter.StartDateTime = FromDate.Date;
                // The end of the range is 23:59 on the ToDate day: a ToDate at 10:15 on some day
                // becomes 23:59:00 on that day.
                _filter.EndDateTime = ToDate.Date.AddHours(23).AddMinutes(59);
                // In the vessel view the module's current vessel always overrides whatever the
                // filter held.
                if (IsVesselView)
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    _filter.VesselIds = new List<string>() { _vesselId };
                    _filter.UserMenuItem.UserMenuItemType = UserMenuItemType.DirectVessel;
                    _filter.UserMenuItem.Identifier = _vesselId;
                    await GetVesselHeaderDetail();
                }
                else
                {
                    // A dictionary parameter must carry FromDate, ToDate, VesselId and VesselName;
                    // a missing key or a value of another type throws from the index or the cast.
                    if (parameter != null && parameter is Dictionary<string, object>)
                    {
                        var parameters = parameter as Dictionary<string, object>;
                        // Dates are read from a dictionary only the first time it is seen. Later
                        // refreshes pass the same reference back through _parameters, so dates
                        // changed in the meantime survive, while the vessel fields below are
                        // reapplied every time.
                        if (!ReferenceEquals(parameters, _parameters))
                        {
                            _parameters = parameters;
                            _fromDate = (DateTime)parameters["FromDate"];
                            _toDate = (DateTime)parameters["ToDate"];
                            // These dates go into the filter exactly as carried in the dictionary,
                            // without the day-end adjustment applied above.
                            _filter.StartDateTime = (DateTime)parameters["FromDate"];
                            _filter.EndDateTime = (DateTime)parameters["ToDate"];
                        }
                        _vesselId = (string)parameters["VesselId"];
                        _filter.VesselIds = new List<string>() { _vesselId };
                        _filter.UserMenuItem.UserMenuItemType = UserMenuItemType.DirectVessel;
                        _filter.UserMenuItem.Identifier = _vesselId;
                        _filter.UserMenuItem.DisplayText = (string)parameters["VesselName"];
                        RaisePropertyChanged(() => FromDate);
                        RaisePropertyChanged(() => ToDate);
                        Header = (string)parameters["VesselName"];
                    }
                    else
                    {
                        // Without a dictionary the header is the filter's display text, or the
                        // description of its menu type when the text is blank.
                        Header = string.Empty;
                        if (_filter.UserMenuItem != null)
                        {
                            Header = !string.IsNullOrWhiteSpace(_filter.UserMenuItem.DisplayText) ? _filter.UserMenuItem.DisplayText : EnumsHelper.GetDescription(_filter.UserMenuItem.UserMenuItemType);
                        }
                    }
                }
                // The old rows are released before the reload; GetHazoccListingAsync then always
                // assigns a new collection, empty when nothing comes back.
                CleanupHazocc();
                await GetHazoccListingAsync();
                // Graph summaries are keyed by the vessel ids the listing has just produced.
                if (_vesselIds != null && _vesselIds.Any())
                {
                    await GetGraphDataAsync();
                }
                DashboardSideView.IsVisible = false;
            }
            // Runs even when the filter is null, so the medical-manager flag is refreshed on every
            // call.
            await GetVesselAccessList();
            RemoveIsDirty();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Returns the side view selection's identifier as a fleet id when the selection is
        /// anything but a single vessel; a direct-vessel selection, or no side view or selection,
        /// gives an empty string.
        /// </summary>
        private string GetFleetId()
        {
            if (DashboardSideView != null && DashboardSideView.SelectedVesselFilter != null && DashboardSideView.SelectedVesselFilter.UserMenuItemType != UserMenuItemType.DirectVessel)
            {
                return (DashboardSideView.SelectedVesselFilter.Identifier);
            }
            return string.Empty;
        }

        /// <summary>
        /// Loads the statistics table for the current range and selection. The request spans
        /// midnight of FromDate to 23:59:59 of ToDate and sends the ratings Active, Fair and Good.
        /// A cancellation is swallowed and leaves response null, which yields an empty table and
        /// blank header statistics, so bindings never receive null from here.
        /// </summary>
        private async Task GetHazoccListingAsync()
        {
            // Each loader marks busy and swaps the cancellation token before its request, with the
            // matching RemoveIsBusy in finally.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();

            HazOccDashboardDetail response = null;
            var request = new HazoccDashboardRequest()
            {
                EndDate = new DateTime(ToDate.Year, ToDate.Month, ToDate.Day, 23, 59, 59),
                Item = _filter.UserMenuItem,
                StartDate = new DateTime(FromDate.Year, FromDate.Month, FromDate.Day),
                MenuType = GetVesselMenuType(),
                FleetId = GetFleetId(),
                VesselId = (!string.IsNullOrWhiteSpace(_vesselId)) ? _vesselId : GetVesselId(),
                VesselRatings = new List<string> { EnumsHelper.GetKeyValue(VesselRating.Active), EnumsHelper.GetKeyValue(VesselRating.Fair), EnumsHelper.GetKeyValue(VesselRating.Good) }
            };

            try
            {
                response = await VMService.DataService.SSMarineAPI.GetHazoccDashboardDetail(request, cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                if (response.HazOccDashboardList != null && response.HazOccDashboardList.Any())
                {
                    // Each row gets DisplayTotal as its cell action, which is how a click inside
                    // the table reaches this page.
                    HazoccReportList = new SpecialisedObservableCollection<HazoccDashboardResponseViewModel>(NavigationContext,
                    response.HazOccDashboardList.Select(x => new HazoccDashboardResponseViewModel(x, NavigationContext, false) { ActionCommandMethod = DisplayTotal }));
                    // Ids are taken in row order with duplicates kept; sentinel scores are awaited
                    // before this method returns, so they are on the rows before graphs load.
                    _vesselIds = response.HazOccDashboardList.Select(x => x.VesselId).ToList();
                    await GetVesselSentinelValue(_vesselIds);
                }
                else
                {
                    HazoccReportList = new SpecialisedObservableCollection<HazoccDashboardResponseViewModel>(NavigationContext);
                }
                if (response.HeaderDetail != null)
                {
                    HeaderStatistics = new HazOccDashboardHeaderDetailViewModel(response.HeaderDetail, NavigationContext);
                }
                else HeaderStatistics = new HazOccDashboardHeaderDetailViewModel(NavigationContext);
                // Classifications are replaced only when a response arrives, so a cancelled load
                // keeps the previous lookups.
                AccidentClassifications = response.AccidentClassifications;
            }
            else
            {
                HeaderStatistics = new HazOccDashboardHeaderDetailViewModel(NavigationContext);
                HazoccReportList = new SpecialisedObservableCollection<HazoccDashboardResponseViewModel>(NavigationContext);
            }
        }

        /// <summary>
        /// Fetches the three twelve-month summaries in parallel under one token, then asks each row
        /// to rebuild its graph. Each fetch writes a different row property, so their completion
        /// order does not matter.
        /// </summary>
        private async Task GetGraphDataAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();
            try
            {
                await Task.WhenAll(GetNearMissLtmData(cancellationToken),
                                    GetUnsafeActAndConditionLtmData(cancellationToken),
                                    GetSafeActAndConditionLtmData(cancellationToken));
            }
            finally
            {
                RemoveIsBusy();
            }

            HazoccReportList.ForEach(vessel =>
            {
                vessel.SetGraphPlotting();
            });
        }

        /// <summary>
        /// Requests twelve monthly near-miss counts for the listed vessels and gives each row the
        /// first summary with its vessel id. Rows without a match keep their value, and a cancelled
        /// or empty result leaves every row untouched.
        /// </summary>
        private async Task GetNearMissLtmData(CancellationToken cancelToken)
        {
            List<IncidentMonthSummary> nearMissSummary = null;
            var request = new HazoccLastTwelveMonthSummaryRequest
            {
                VesselIds = _vesselIds,
                ReportTypeId = EnumsHelper.GetKeyValue(HazOccTypeCodes.Near_Miss),
                Months = 12
            };
            try
            {
                nearMissSummary = await VMService.DataService.SSMarineAPI.GetHazoccLastTwelveMonthSummary(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            if (HazoccReportList != null && HazoccReportList.Any() && nearMissSummary != null && nearMissSummary.Any())
            {
                HazoccReportList.ForEach(vessel =>
                {
                    if (nearMissSummary.Exists(x => x.VesselId == vessel.VesselId))
                    {
                        vessel.NearMissSummary = nearMissSummary.FirstOrDefault(x => x.VesselId == vessel.VesselId);
                    }
                });
            }
        }

        /// <summary>
        /// Same pattern as GetNearMissLtmData for unsafe act and condition counts, stored in each
        /// row's UnSafeSummary.
        /// </summary>
        private async Task GetUnsafeActAndConditionLtmData(CancellationToken cancelToken)
        {
            List<IncidentMonthSummary> unsafeActAndConditionSummary = null;
            var request = new HazoccLastTwelveMonthSummaryRequest
            {
                VesselIds = _vesselIds,
                ReportTypeId = EnumsHelper.GetKeyValue(HazOccTypeCodes.Unsafe_Actand_Condition),
                Months = 12
            };
            try
            {
                unsafeActAndConditionSummary = await VMService.DataService.SSMarineAPI.GetHazoccLastTwelveMonthSummary(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            if (HazoccReportList != null && HazoccReportList.Any() && unsafeActAndConditionSummary != null && unsafeActAndConditionSummary.Any())
            {
                HazoccReportList.ForEach(vessel =>
                {
                    if (unsafeActAndConditionSummary.Exists(x => x.VesselId == vessel.VesselId))
                    {
                        vessel.UnSafeSummary = unsafeActAndConditionSummary.FirstOrDefault(x => x.VesselId == vessel.VesselId);
                    }
                });
            }
        }

        /// <summary>
        /// Same pattern as GetNearMissLtmData for safe act and condition counts, stored in each
        /// row's SafeSummary.
        /// </summary>
        private async Task GetSafeActAndConditionLtmData(CancellationToken cancelToken)
        {
            List<IncidentMonthSummary> safeActAndConditionSummary = null;
            var request = new HazoccLastTwelveMonthSummaryRequest
            {
                VesselIds = _vesselIds,
                ReportTypeId = EnumsHelper.GetKeyValue(HazOccTypeCodes.Safe_Act_and_Condition),
                Months = 12
            };
            try
            {
                safeActAndConditionSummary = await VMService.DataService.SSMarineAPI.GetHazoccLastTwelveMonthSummary(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            if (HazoccReportList != null && HazoccReportList.Any() && safeActAndConditionSummary != null && safeActAndConditionSummary.Any())
            {
                HazoccReportList.ForEach(vessel =>
                {
                    if (safeActAndConditionSummary.Exists(x => x.VesselId == vessel.VesselId))
                    {
                        vessel.SafeSummary = safeActAndConditionSummary.FirstOrDefault(x => x.VesselId == vessel.VesselId);
                    }
                });
            }
        }

        /// <summary>
        /// Cell click handler for table rows. It clears the pending-action highlight, makes sure
        /// the report listing exists, sets column highlights, keeps a copy of the cell and takes
        /// its vessel as the current one. Example: clicking a cell of vessel A expands A's listing;
        /// clicking A again without an arrow collapses it and clears _prevVesselId, so a third
        /// click expands again.
        /// </summary>
        private void DisplayTotal(LandingPageDetails details)
        {
            IsActionCountSelected = false;
            InitialiseHazoccReports();
            SetColumHeadersSelection(details);
            // The arrow flag is captured before the vessel is read and arrows are hidden, and
            // written back afterwards, so the branches below test the clicked cell's own flag.
            bool arrowFlag = details.ArrowFlag;
            SelectedDetails = CopyLandingPageDetails(details);
            AddIsBusy();

            ExtractVesselDetails(details);
            HideAllArrows();
            details.ArrowFlag = arrowFlag;
            // A Show more cell, or a passenger cell with a zero count, leaves for the MExpHs view
            // instead of expanding a listing.
            if (details.Type != null && ((details.Type.Equals(HazoccType.Showmore))
                || (details.Type.Equals(HazoccType.ReportedPassengerCases) && details.IsZero)))
            {
                // _prevVesselId is set here but CollapseFooterListing clears it right after, so
                // the next click on any vessel expands.
                _prevVesselId = _vesselId;
                ClearFooterListing();
                CollapseFooterListing();
                NavigateMExpHsCommand();
            }
            else if (_vesselId != _prevVesselId || details.ArrowFlag)
            {
                _prevVesselId = _vesselId;
                ExpandFooterListing(details);
                // Pending actions and the daughter craft types each have their own collection;
                // every other type goes through the shared report listing with a request built
                // from the cell.
                if (details.Type != null && details.Type.Equals(HazoccType.PendingActionCount))
                {
                    IsActionCountSelected = true;
                    RefreshPendingActions();
                }
                else if (details.Type != null && details.Type.Equals(HazoccType.DaughterCraftOpenActions))
                {
                    RefreshDaughterCraftHazOccOpenActionsDetails();
                }
                else if (details.Type != null && (details.Type.Equals(HazoccType.DaughterCraftOpenOfficeReview) || details.Type.Equals(HazoccType.DaughterCraftOpenSoon)))
                {
                    RefreshDaughterCraftHazOccOpenReportsDetails(details);
                }
                else
                {
                    RefreshFooterListing(GetFooterListingRequest(details));
                }

            }
            else
            {
                ClearFooterListing();
                CollapseFooterListing();
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Builds the daughter craft reports collection for the current vessel and range, ending
        /// 23:59:59 of ToDate, with one of two pending flags chosen by the cell type, and shows it
        /// in the footer. The vessel chips are built only once that collection reports its refresh
        /// as complete.
        /// </summary>
        private void RefreshDaughterCraftHazOccOpenReportsDetails(LandingPageDetails details)
        {
            var request = new DaughterCraftHazoccReportDetailsRequest()
            {
                VesselId = _vesselId,
                StartDate = FromDate,
                EndDate = ToDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59)
            };

            if (details.Type.Equals(HazoccType.DaughterCraftOpenOfficeReview))
            {
                request.ShowDaughterOpenPendingOfficeRev = true;
            }
            else if (details.Type.Equals(HazoccType.DaughterCraftOpenSoon))
            {
                request.ShowDaughterOpenPendingItems = true;
            }

            DaughterCraftHazOccOpenReportsDetails = new DaughterCraftHazoccOverviewReportsDetailsCollectionViewModel(NavigationContext, request)
            {
                OnRefreshComplete = InitialiseDaughterCraftHazOccReportsFilters
            };
            DashboardDetails = DaughterCraftHazOccOpenReportsDetails;
        }

        /// <summary>
        /// Same as the reports version for open daughter craft actions, with no extra flags; its
        /// chips are built when its refresh completes.
        /// </summary>
        private void RefreshDaughterCraftHazOccOpenActionsDetails()
        {
            var request = new DaughterCraftHazoccActionsDetailsRequest()
            {
                VesselId = _vesselId,
                StartDate = FromDate,
                EndDate = ToDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59)
            };

            DaughterCraftHazOccOpenActionsDetails = new DaughterCraftHazoccOverviewActionDetailsCollectionViewModel(NavigationContext, request)
            {
                OnRefreshComplete = InitialiseDaughterCraftHazOccActionsFilters
            };
            DashboardDetails = DaughterCraftHazOccOpenActionsDetails;

        }

        /// <summary>
        /// Snapshots the loaded actions and builds the chips: an "All" chip selected by default,
        /// then one chip per distinct vessel id in order of first appearance. Example: rows for
        /// vessels A, A, B give All, A, B. An empty load rebuilds nothing, so chips from an earlier
        /// load remain.
        /// </summary>
        private void InitialiseDaughterCraftHazOccActionsFilters()
        {
            if (DaughterCraftHazOccOpenActionsDetails != null && DaughterCraftHazOccOpenActionsDetails.Any())
            {
                _allDaughterCraftHazOccActionsDetails = new SpecialisedObservableCollection<DaughterCraftHazoccActionsDetailsResponseViewModel>(NavigationContext);
                _allDaughterCraftHazOccActionsDetails.AddRange(DaughterCraftHazOccOpenActionsDetails);
                DaughterCraftHazOccActionsFilters = new SpecialisedObservableCollection<DaughterCraftFilterViewModel>(NavigationContext)
                {
                    new DaughterCraftFilterViewModel(NavigationContext)
                    {
                        Identifier = "All",
                        DisplayName = "All",
                        IsSelected = true
                    }
                };
                foreach (var item in DaughterCraftHazOccOpenActionsDetails)
                {
                    if (!DaughterCraftHazOccActionsFilters.Any(x => x.Identifier == item.VesselId))
                    {
                        DaughterCraftHazOccActionsFilters.Add(new DaughterCraftFilterViewModel(NavigationContext)
                        {
                            Identifier = item.VesselId,
                            DisplayName = item.VesselName
                        });
                    }
                }
                SetHazOccActionsFilterCount();
            }
        }

        /// <summary>
        /// Sets each chip's count: All gets the full row count, a vessel chip the number of rows
        /// with its id. With rows A, A, B that is All 3, A 2, B 1. Counts come from the collection
        /// as shown, which at this point still holds every row.
        /// </summary>
        private void SetHazOccActionsFilterCount()
        {
            if (DaughterCraftHazOccActionsFilters != null && DaughterCraftHazOccActionsFilters.Any())
            {
                foreach (var item in DaughterCraftHazOccActionsFilters)
                {
                    if (item.Identifier == "All")
                    {
                        item.Count = DaughterCraftHazOccOpenActionsDetails.Count;
                    }
                    if (DaughterCraftHazOccOpenActionsDetails.Any(x => x.VesselId == item.Identifier))
                    {
                        item.Count = DaughterCraftHazOccOpenActionsDetails.Where(x => x.VesselId == item.Identifier).Count();
                    }
                }
            }
        }

        /// <summary>
        /// Same as the actions version for daughter craft reports, snapshotting into
        /// _allDaughterCraftHazOccReportsDetails.
        /// </summary>
        private void InitialiseDaughterCraftHazOccReportsFilters()
        {
            if (DaughterCraftHazOccOpenReportsDetails != null && DaughterCraftHazOccOpenReportsDetails.Any())
            {
                _allDaughterCraftHazOccReportsDetails = new SpecialisedObservableCollection<DaughterCraftHazoccReportDetailsResponseViewModel>(NavigationContext);
                _allDaughterCraftHazOccReportsDetails.AddRange(DaughterCraftHazOccOpenReportsDetails);

                DaughterCraftHazOccReportsFilters = new SpecialisedObservableCollection<DaughterCraftFilterViewModel>(NavigationContext)
                {
                    new DaughterCraftFilterViewModel(NavigationContext)
                    {
                        Identifier = "All",
                        DisplayName = "All",
                        IsSelected = true
                    }
                };
                foreach (var item in DaughterCraftHazOccOpenReportsDetails)
                {
                    if (!DaughterCraftHazOccReportsFilters.Any(x => x.Identifier == item.VesselId))
                    {
                        DaughterCraftHazOccReportsFilters.Add(new DaughterCraftFilterViewModel(NavigationContext)
                        {
                            Identifier = item.VesselId,
                            DisplayName = item.VesselName
                        });
                    }
                }

                SetHazOccReportsFilterCount();
            }
        }

        /// <summary>
        /// Same counting as SetHazOccActionsFilterCount, over the shown reports.
        /// </summary>
        private void SetHazOccReportsFilterCount()
        {
            if (DaughterCraftHazOccReportsFilters != null && DaughterCraftHazOccReportsFilters.Any())
            {
                foreach (var item in DaughterCraftHazOccReportsFilters)
                {
                    if (item.Identifier == "All")
                    {
                        item.Count = DaughterCraftHazOccOpenReportsDetails.Count;
                    }
                    if (DaughterCraftHazOccOpenReportsDetails.Any(x => x.VesselId == item.Identifier))
                    {
                        item.Count = DaughterCraftHazOccOpenReportsDetails.Where(x => x.VesselId == item.Identifier).Count();
                    }
                }
            }
        }
        /// <summary>
        /// Filters in place: every chip is deselected and the chosen one selected, then the shown
        /// collection is emptied and refilled from the snapshot, fully for All or with that
        /// vessel's rows only. Refilling the same collection keeps DashboardDetails pointing at it.
        /// </summary>
        private void FilterDaughterCraftHazOccReports(DaughterCraftFilterViewModel selectedFilter)
        {
            if (selectedFilter != null && DaughterCraftHazOccOpenReportsDetails != null)
            {
                DaughterCraftHazOccReportsFilters.ForEach(x => x.IsSelected = false);
                selectedFilter.IsSelected = true;
                if (selectedFilter.Identifier == "All")
                {
                    DaughterCraftHazOccOpenReportsDetails.Clear();
                    DaughterCraftHazOccOpenReportsDetails.AddRange(_allDaughterCraftHazOccReportsDetails);
                }
                else
                {
                    DaughterCraftHazOccOpenReportsDetails.Clear();
                    DaughterCraftHazOccOpenReportsDetails.AddRange(_allDaughterCraftHazOccReportsDetails.Where(x => x.VesselId == selectedFilter.Identifier));
                }
            }

        }

        /// <summary>
        /// Same in-place filtering for the daughter craft actions, refilled from
        /// _allDaughterCraftHazOccActionsDetails.
        /// </summary>
        private void FilterDaughterCraftHazOccActions(DaughterCraftFilterViewModel selectedFilter)
        {
            if (selectedFilter != null && DaughterCraftHazOccOpenActionsDetails != null)
            {
                DaughterCraftHazOccActionsFilters.ForEach(x => x.IsSelected = false);
                selectedFilter.IsSelected = true;
                if (selectedFilter.Identifier == "All")
                {
                    DaughterCraftHazOccOpenActionsDetails.Clear();
                    DaughterCraftHazOccOpenActionsDetails.AddRange(_allDaughterCraftHazOccActionsDetails);
                }
                else
                {
                    DaughterCraftHazOccOpenActionsDetails.Clear();
                    DaughterCraftHazOccOpenActionsDetails.AddRange(_allDaughterCraftHazOccActionsDetails.Where(x => x.VesselId == selectedFilter.Identifier));
                }
            }

        }

        /// <summary>
        /// Chooses the column header to highlight for the clicked cell type, then clears every
        /// highlight unless the cell has an arrow. Example: a NearMiss cell with an arrow leaves
        /// only IsCLASSelected true; without an arrow all flags end false. A LostTimeInjuryCases
        /// cell sets both IsOPENSelected and IsOPACSelected. A null details or type changes
        /// nothing.
        /// </summary>
        private void SetColumHeadersSelection(LandingPageDetails details)
        {
            if (details != null && details.Type != null)
            {
                var arrowFlag = details.ArrowFlag;
                IsOPENSelected = details.Type == null || details.Type.Equals(HazoccType.LostTimeInjuryCases);
                if (details.Type != null)
                {
                    IsOPACSelected = details.Type.Equals(HazoccType.LostTimeInjuryCases);
                    IsOPINSelected = details.Type.Equals(HazoccType.Safe_Act_and_Condition);
                    IsCLASSelected = details.Type.Equals(HazoccType.NearMiss) || details.Type.Equals(HazoccType.Accident) || details.Type.Equals(HazoccType.Incident) || details.Type.Equals(HazoccType.Unsafe_Actand_Condition);
                    IsSTATSelected = details.Type.Equals(HazoccType.InjuryAccident) || details.Type.Equals(HazoccType.Showmore) || details.Type.Equals(HazoccType.FatalityAccident);
                    IsMedicalFatalitySelected = details.Type.Equals(HazoccType.MedicalOrFatalityCase);
                    IsThirdPartySelected = details.Type.Equals(HazoccType.ReportedThirdPartyCases);
                    IsPassengerAccSelected = details.Type.Equals(HazoccType.ReportedPassengerCases);
                    IsIllnessClassificationSelected = details.Type.Equals(HazoccType.DaughterCraftObservationCount);
                    IsDaughterCraftOpenSelected = details.Type.Equals(HazoccType.DaughterCraftOpenSoon) || details.Type.Equals(HazoccType.DaughterCraftOpenActions) || details.Type.Equals(HazoccType.DaughterCraftOpenOfficeReview);
                }

                IsOPENSelected = arrowFlag && IsOPENSelected;
                IsOPACSelected = arrowFlag && IsOPACSelected;
                IsOPINSelected = arrowFlag && IsOPINSelected;
                IsCLASSelected = arrowFlag && IsCLASSelected;
                IsSTATSelected = arrowFlag && IsSTATSelected;
                IsThirdPartySelected = arrowFlag && IsThirdPartySelected;
                IsPassengerAccSelected = arrowFlag && IsPassengerAccSelected;
                IsMedicalFatalitySelected = arrowFlag && IsMedicalFatalitySelected;
                IsIllnessClassificationSelected = arrowFlag && IsIllnessClassificationSelected;
                IsDaughterCraftOpenSelected = arrowFlag && IsDaughterCraftOpenSelected;
            }
        }

        /// <summary>
        /// Opens the MExpHs view for the current vessel using the filter's stored range, which each
        /// refresh sets from the date pickers.
        /// </summary>
        private void NavigateMExpHsCommand()
        {
            var parameter = new HazOcsParameter { VesselId = _vesselId, StartDate = _filter.StartDateTime, EndDate = _filter.EndDateTime };
            VMService.ModuleNavigationService.Common.NavigateMexpHrsView(NavigationContext, parameter);
        }

        /// <summary>
        /// The cell's parameters must contain non-null VesselId and VesselName entries; this
        /// replaces the page's current vessel, so later requests target the clicked row.
        /// </summary>
        private void ExtractVesselDetails(LandingPageDetails details)
        {
            _vesselId = details.ParametersData["VesselId"].ToString();
            _selectedVesselName = details.ParametersData["VesselName"].ToString();
        }

        /// <summary>
        /// The copy takes Description from the cell's ToolTip and shares its ParametersData
        /// dictionary; fields such as Id and IsZero are not copied. Listing requests are still
        /// built from the original cell, not this copy.
        /// </summary>
        private LandingPageDetails CopyLandingPageDetails(LandingPageDetails details)
        {
            return new LandingPageDetails()
            {
                ArrowFlag = details.ArrowFlag,
                Description = details.ToolTip,
                ValueData = details.ValueData,
                Type = details.Type,
                ParametersData = details.ParametersData
            };

        }

        private void HideAllArrows()
        {
            if (HazoccReportList != null && HazoccReportList.Any())
            {
                // ToList takes a snapshot of the rows before each one hides its arrows.
                HazoccReportList.ToList().ForEach(vessel => vessel.HideAllArrows());
            }
        }

        /// <summary>
        /// Marks only the clicked vessel row as selected, moves its arrows to the clicked cell and
        /// loads the vessel's next position. If the vessel is not in the current table, the
        /// selection does not change.
        /// </summary>
        private void ExpandFooterListing(LandingPageDetails details)
        {
            if ((!string.IsNullOrWhiteSpace(_vesselId)) && (HazoccReportList != null && HazoccReportList.Any(vessel => vessel.VesselId == _vesselId)))
            {
                HazoccReportList.ForEach(vessel => vessel.IsSelected = false);
                var responseViewModel = HazoccReportList.FirstOrDefault(vessel => vessel.VesselId == _vesselId);
                if (responseViewModel != null)
                {
                    responseViewModel.IsSelected = true;
                    responseViewModel.SetArrowsPointers(details);
                    SelectedItem = responseViewModel;
                    // Started without awaiting, using the current cancellation token; the position
                    // updates RemainingDaysStatus when it arrives.
                    var vesselPositionTask = GetVesselPosition(GetCurrentCancellationToken());
                }
            }
        }


        /// <summary>
        /// Acts only once InitialiseHazoccReports has created the listing; the same collection
        /// object gets new parameters, is refreshed and becomes the footer content.
        /// </summary>
        private void RefreshFooterListing(HazOccPreviewRequest request)
        {
            if (_hazoccReports != null)
            {
                HazoccReports.SetParameters(request);
                HazoccReports.Refresh();
                DashboardDetails = HazoccReports;
            }
        }
        /// <summary>
        /// Creates a new pending-actions collection for the vessel, fleet and menu type, refreshes
        /// it and shows it in the footer. The range ends at 23:59:59 of ToDate.
        /// </summary>
        private void RefreshPendingActions()
        {
            var filterRequest = new HazOccPendingActionRequest
            {
                VesselId = _vesselId,
                Identifier = GetFleetId(),
                MenuType = GetVesselMenuType(),
                FromDate = FromDate,
                ToDate = ToDate.Date.AddHours(23).AddMinutes(59).AddSeconds(59)
            };
            PendingActions = new ViewPendingActionsScrollCollectionViewModel(NavigationContext, filterRequest);
            if (PendingActions != null)
            {
                PendingActions.Refresh();
            }
            DashboardDetails = PendingActions;
        }
        /// <summary>
        /// Created once per page and reused for every later cell click; its refresh-complete
        /// callback is forwarded through OnAllDataLoaded.
        /// </summary>
        private void InitialiseHazoccReports()
        {
            if (_hazoccReports == null)
            {
                HazoccReports = new HazoccReportCollectionViewModel(NavigationContext)
                {
                    OnRefreshComplete = OnAllDataLoaded
                };
            }
        }

        private void OnAllDataLoaded()
        {
            if (_hazoccReports != null)
            {
                _hazoccReports.OnAllDataLoaded();
            }
        }

        /// <summary>
        /// Empties the listing's items and contents while the collection object itself stays for
        /// reuse.
        /// </summary>
        private void ClearFooterListing()
        {
            if (_hazoccReports != null)
            {
                _hazoccReports.CleanupItems();
                _hazoccReports.Clear();
            }
        }

        /// <summary>
        /// Builds the listing request for a clicked cell. The base covers FromDate to 23:59:59 of
        /// ToDate for the current vessel. Incident types come from the type lookups, tried in
        /// order, then per-type adjustments may replace them and add classification ids, severities
        /// or statuses and decide whether the work-related column shows. Types with no branch keep
        /// the previous column setting; a cell without a type asks for reports pending
        /// investigation review.
        /// </summary>
        private HazOccPreviewRequest GetFooterListingRequest(LandingPageDetails details)
        {
            if (_previewRequest != null)
            {
                _previewRequest = null;
            }
            _previewRequest = new HazOccPreviewRequest
            {
                StartDate = FromDate,
                EndDate = new DateTime(ToDate.Year, ToDate.Month, ToDate.Day, 23, 59, 59),
                VesselId = _vesselId
            };

            if (details != null)
            {
                // The first mapping that matches wins: report codes, then HazOcc type codes, then
                // the six-type list for lost-time days, then incident type codes. A type matching
                // none leaves IncidentType unset.
                if (GetDetailsType(details) != null)
                {
                    _previewRequest.IncidentType = new List<string>() { EnumsHelper.GetKeyValue(GetDetailsType(details).Value) };
                }
                else if (GetHazOccTypeCodes(details) != null)
                {
                    _previewRequest.IncidentType = new List<string>() { EnumsHelper.GetKeyValue(GetHazOccTypeCodes(details).Value) };
                }
                else if (details.Type != null && details.Type.Equals(HazoccType.ShowLostTimeInjuryDays))
                {
                    _previewRequest.IncidentType = new List<string>() { EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.Accident),
                                                                        EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.Incident),
                                                                        EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.Illness),
                                                                        EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.ThirdPartyILoss),
                                                                        EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.PassengerLoss),
                                                                        EnumsHelper.GetKeyValue(HazoccIncidentTypeCodes.IllnessLoss),
                                                                        };
                }
                else if (GetIncidentTypeCodes(details) != null)
                {
                    _previewRequest.IncidentType = new List<string>() { EnumsHelper.GetKeyValue(GetIncidentTypeCodes(details).Value) };
                }


                if (details.Type != null)
                {

                    if (details.Type.Equals(HazoccType.InjuryAccident) || details.Type.Equals(HazoccType.FatalityAccident))
                    {
                        // The cell's Description is the short code looked up in
                        // AccidentClassifications; an unknown or blank code gives an empty id
                        // list.
                        _previewRequest.ClassificationIds = GetClassificationIdsFromShortCode(details.Description);
                        // When the global LTI setting is on, injury and fatality cells request
                        // only work-related reports.
                        if (VMService.ModuleService.GlobalSettings != null && VMService.ModuleService.GlobalSettings.CheckHazoccWorkRelatedFlagForLTI)
                        {
                            _previewRequest.IsWorkRelated = true;
                        }
                        _showWorkRelatedColumn = true;
                    }
                    else if (details.Type.Equals(HazoccType.LostTimeInjuryCases))
                    {
                        _previewRequest.ClassificationIds = GetClassificationIdsFromShortCode(details.Description);
                        _showWorkRelatedColumn = true;
                    }
                    else if (details.Type.Equals(HazoccType.Safe_Act_and_Condition))
                    {
                        _previewRequest.IncidentSeverity = new List<string>() { details.Id };
                        _showWorkRelatedColumn = false;
                    }
                    else if (details.Type.Equals(HazoccType.OpenThirdPartyInjuryCount))
                    {
                        _showWorkRelatedColumn = false;
                    }
                    else if (details.Type.Equals(HazoccType.Accident))
                    {
                        // Example: an Accident cell finds no report code, takes the HazOcc type
                        // code from GetHazOccTypeCodes as its incident type, and here adds the
                        // S_LT_Accident classification with the work-related column hidden.
                        _previewRequest.ClassificationIds = new List<string>() { EnumsHelper.GetKeyValue(HazOccClassCodes.S_LT_Accident) };
                        _showWorkRelatedColumn = false;
                    }
                    else if (details.Type.Equals(HazoccType.Incident))
                    {
                        _previewRequest.ClassificationIds = new List<string>() { EnumsHelper.GetKeyValue(HazOccClassCodes.S_LT_Incident) };
                        _showWorkRelatedColumn = false;
                    }
                    else if (details.Type.Equals(HazoccType.ReportedThirdPartyCases))
                    {
                        // This branch replaces the incident type chosen above with third party
                        // injury.
                        _previewRequest.IncidentType = new List<string>() { EnumsHelper.GetKeyValue(HazOccTypeCodes.ThirdPartyInjury) };
                        _previewRequest.ClassificationIds = GetClassificationIdsFromShortCode(details.Description);
                        _showWorkRelatedColumn = true;
                    }
                    else if (details.Type.Equals(HazoccType.ReportedPassengerCases))
                    {
                        _previewRequest.IncidentType = new List<string>() { EnumsHelper.GetKeyValue(HazOccTypeCodes.PassengerInjury) };
                        _previewRequest.ClassificationIds = GetClassificationIdsFromShortCode(details.Description);
                        _showWorkRelatedColumn = false;
                    }
                    else if (details.Type.Equals(HazoccType.InvestigationsPending))
                    {
                        // Pending investigations include those awaiting review, so both statuses
                        // are sent.
                        _previewRequest.IncidentStatus = new List<string>() { EnumsHelper.GetKeyValue(HazOccReportStatus.Pending), EnumsHelper.GetKeyValue(HazOccReportStatus.InvestigationReviewPending) };
                        _showWorkRelatedColumn = false;
                    }
                    else if (details.Type.Equals(HazoccType.InvestigationReviewPending))
                    {
                        _previewRequest.IncidentStatus = new List<string>() { EnumsHelper.GetKeyValue(HazOccReportStatus.InvestigationReviewPending) };
                        _showWorkRelatedColumn = false;
                    }
                    else if (details.Type.Equals(HazoccType.MedicalOrFatalityCase))
                    {
                        _previewRequest.IncidentType = new List<string>() { EnumsHelper.GetKeyValue(HazOccTypeCodes.Illness) };
                        _previewRequest.ClassificationIds = new List<string>() { EnumsHelper.GetKeyValue(HazOccClassCodes.S_LT_Illness) };
                        _showWorkRelatedColumn = true;
                    }
                    else if (details.Type.Equals(HazoccType.DaughterCraftObservationCount))
                    {
                        //Passing report code in incidentType
                        string reportDocumentId = null;
                        // A ReportId entry in the cell's parameters wins over the default daughter
                        // craft safe observation code; the cell's Id is sent as the classification
                        // in both cases.
                        if (details.ParametersData != null && details.ParametersData.Any()
                            && details.ParametersData.ContainsKey("ReportId"))

                        {
                            reportDocumentId = (details.ParametersData["ReportId"] as String);
                            _previewRequest.IncidentType = new List<string>() { reportDocumentId };
                        }
                        else
                        {
                            _previewRequest.IncidentType = new List<string>() { EnumsHelper.GetKeyValue(HazOccReportCodes.DaughterCraftSafeObservation) };
                        }
                        _previewRequest.ClassificationIds = new List<string>() { details.Id };

                        _showWorkRelatedColumn = false;
                    }
                }
                else
                {
                    _showWorkRelatedColumn = false;
                    _previewRequest.IncidentStatus = new List<string>() { EnumsHelper.GetKeyValue(HazOccReportStatus.InvestigationReviewPending) };
                }

                // Raised even when a branch left the value unchanged; skipped only for a null
                // details.
                RaisePropertyChanged(() => ShowWorkRelatedColumn);
            }
            return _previewRequest;
        }

        /// <summary>
        /// Looks up the trimmed short code case-insensitively against each classification's trimmed
        /// Identifier and splits the first match's Description on commas. Example: code " ab "
        /// matching identifier "AB" with Description "1,2" gives "1" and "2"; pieces are not
        /// trimmed, so "1, 2" gives "1" and " 2". Blank codes, missing lookups or no match give an
        /// empty list.
        /// </summary>
        private List<string> GetClassificationIdsFromShortCode(string shortCode)
        {
            var classificationIds = new List<string>();
            if (string.IsNullOrWhiteSpace(shortCode))
            {
                return classificationIds;
            }
            shortCode = shortCode.Trim();
            if (AccidentClassifications != null && AccidentClassifications.Any())
            {
                var classification = AccidentClassifications.FirstOrDefault(x => x.Identifier.Trim().ToLower() == shortCode.ToLower());
                if (classification != null)
                {
                    classificationIds.AddRange(classification.Description.Split(','));
                }
            }
            return classificationIds;
        }

        /// <summary>
        /// Maps cell types to HazOcc type codes for the listing request; GetFooterListingRequest
        /// consults this only when GetDetailsType returned null. Unmapped types return null.
        /// </summary>
        private HazOccTypeCodes? GetHazOccTypeCodes(LandingPageDetails details)
        {
            if (details != null && details.Type != null)
            {
                if (details.Type.Equals(HazoccType.NearMiss))
                {
                    return HazOccTypeCodes.Safe_Act_and_Condition;
                }
                if (details.Type.Equals(HazoccType.LostTimeInjuryCases))
                {
                    return HazOccTypeCodes.Illness;
                }
                if (details.Type.Equals(HazoccType.InjuryAccident) || details.Type.Equals(HazoccType.FatalityAccident))
                {
                    return HazOccTypeCodes.Accident_investigation;
                }
                if (details.Type.Equals(HazoccType.Accident) || details.Type.Equals(HazoccType.Incident))
                {
                    return HazOccTypeCodes.Unsafe_Actand_Condition;
                }
            }
            return null;
        }

        /// <summary>
        /// Consulted first by GetFooterListingRequest; only two cell types map to report codes,
        /// every other type returns null.
        /// </summary>
        private HazOccReportCodes? GetDetailsType(LandingPageDetails details)
        {
            if (details != null && details.Type != null)
            {
                if (details.Type.Equals(HazoccType.Unsafe_Actand_Condition))
                {
                    return HazOccReportCodes.SafetyReport;
                }

                if (details.Type.Equals(HazoccType.Safe_Act_and_Condition))
                {
                    return HazOccReportCodes.SafeObservation;
                }
            }
            return null;
        }

        /// <summary>
        /// Last of the lookups, reached only when the others and the lost-time days case did not
        /// match; three open-count types map, the rest return null.
        /// </summary>
        private HazoccIncidentTypeCodes? GetIncidentTypeCodes(LandingPageDetails details)
        {
            if (details != null && details.Type != null)
            {
                if (details.Type.Equals(HazoccType.OpenThirdPartyInjuryCount))
                {
                    return HazoccIncidentTypeCodes.ThirdPartyInjuryCount;
                }
                if (details.Type.Equals(HazoccType.OpenPassengerInjuryCount))
                {
                    return HazoccIncidentTypeCodes.PassengerInjuryCount;
                }
                if (details.Type.Equals(HazoccType.OpenIllnessInjuryCount))
                {
                    return HazoccIncidentTypeCodes.IllnessCount;
                }
            }

            return null;
        }

        /// <summary>
        /// Clears the selected row and _prevVesselId so the next cell click expands again, and
        /// drops the arrow flag on the stored copy.
        /// </summary>
        private void CollapseFooterListing()
        {
            SelectedItem = null;
            _prevVesselId = null;
            if (SelectedDetails != null)
            {
                SelectedDetails.ArrowFlag = false;
            }

        }

        /// <summary>
        /// Fetches the header for _vesselId and sets both Header and _vesselName from its name.
        /// With no vessel id, or on cancellation, _vesselDetail keeps its earlier value and that
        /// value still sets the header.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    _vesselDetail = await VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(_vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (_vesselDetail != null)
            {
                _vesselName = Header = _vesselDetail.Name;
            }
        }

        /// <summary>
        /// Does nothing until VesselId has been set; its public setter is the only writer of that
        /// property here.
        /// </summary>
        private void NavigateVessel()
        {
            if (VesselId != null)
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(VesselId);
            }
        }

        /// <summary>
        /// Opens the report listing at the selected preview item with the same range and vessel.
        /// When a footer request exists, its status and severity carry over and its first incident
        /// type becomes the parent of each classification id. Example: types [T] with
        /// classifications [c1, c2] give entries (c1, T) and (c2, T); with no classifications one
        /// entry with parent T is sent.
        /// </summary>
        private void NavigateIncidentReport()
        {
            if (SelectedReportItem != null)
            {
                var navParams = new HazOcsParameter();
                navParams.IncidentFilter.StartDateTime = _fromDate;
                navParams.IncidentFilter.EndDateTime = _toDate;
                navParams.SelectedIncidentId = SelectedReportItem.Identifier;
                navParams.IncidentFilter.VesselIds = new List<string>() { _vesselId };
                if (_previewRequest != null)
                {
                    navParams.IncidentFilter.IncidentStatus = _previewRequest.IncidentStatus;
                    navParams.IncidentFilter.IncidentSeverity = _previewRequest.IncidentSeverity;
                    if (_previewRequest.IncidentType != null && _previewRequest.IncidentType.Any())
                    {
                        var reportId = _previewRequest.IncidentType.FirstOrDefault();
                        navParams.TypeClassificationIds = new List<HazOccTypeDetailResponse>();
                        if (_previewRequest.ClassificationIds != null && _previewRequest.ClassificationIds.Any())
                        {
                            navParams.TypeClassificationIds.AddRange(_previewRequest.ClassificationIds.Select(x => new HazOccTypeDetailResponse { Identifier = x, ParentId = reportId }));
                        }
                        else
                        {
                            navParams.TypeClassificationIds.Add(new HazOccTypeDetailResponse { ParentId = reportId });
                        }

                    }
                }
                VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(navParams);
            }
        }

        /// <summary>
        /// Handles both daughter craft row kinds: report rows navigate by Identifier and
        /// ShipReferenceNumber, action rows by ImrId and ShipRefNo. Each uses the row's own vessel
        /// rather than the page's current one.
        /// </summary>
        private void NavigateDaughterCraftIncidentReport(object selectedItem)
        {
            if (selectedItem != null)
            {
                if (selectedItem is DaughterCraftHazoccReportDetailsResponseViewModel)
                {
                    var vesselReport = selectedItem as DaughterCraftHazoccReportDetailsResponseViewModel;

                    var navParams = new HazOcsParameter();
                    navParams.IncidentFilter.StartDateTime = _fromDate;
                    navParams.IncidentFilter.EndDateTime = _toDate;
                    navParams.SelectedIncidentId = vesselReport.Identifier;
                    navParams.IncidentFilter.VesselIds = new List<string>() { vesselReport.VesselId };
                    navParams.VesselId = vesselReport.VesselId;
                    navParams.HazOccSearchText = vesselReport.ShipReferenceNumber;
                    VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(navParams);
                }
                if (selectedItem is DaughterCraftHazoccActionsDetailsResponseViewModel)
                {
                    var vesselReport = selectedItem as DaughterCraftHazoccActionsDetailsResponseViewModel;

                    var navParams = new HazOcsParameter();
                    navParams.IncidentFilter.StartDateTime = _fromDate;
                    navParams.IncidentFilter.EndDateTime = _toDate;
                    navParams.SelectedIncidentId = vesselReport.ImrId;
                    navParams.IncidentFilter.VesselIds = new List<string>() { vesselReport.VesselId };
                    navParams.VesselId = vesselReport.VesselId;
                    navParams.HazOccSearchText = vesselReport.ShipRefNo;
                    VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(navParams);
                }
            }
        }

        /// <summary>
        /// Like NavigateIncidentReport but keyed by a ship reference id. When the footer request
        /// carried several incident types, as the lost-time days cell does, the parent type comes
        /// from the listed report's CategoryId instead of the first type.
        /// </summary>
        private void NavigateShipRefIncidentReport(string incidentId)
        {
            if (!string.IsNullOrWhiteSpace(incidentId))
            {
                var navParams = new HazOcsParameter();
                navParams.IncidentFilter.StartDateTime = _fromDate;
                navParams.IncidentFilter.EndDateTime = _toDate;
                navParams.SelectedIncidentId = incidentId;
                navParams.IncidentFilter.VesselIds = new List<string>() { _vesselId };
                if (_previewRequest != null)
                {
                    navParams.IncidentFilter.IncidentStatus = _previewRequest.IncidentStatus;
                    navParams.IncidentFilter.IncidentSeverity = _previewRequest.IncidentSeverity;
                    if (_previewRequest.IncidentType != null && _previewRequest.IncidentType.Any())
                    {
                        var reportId = _previewRequest.IncidentType.FirstOrDefault();
                        if (_previewRequest.IncidentType.Count() > 1)
                        {
                            reportId = GetTypeClassificationId(incidentId);
                        }
                        navParams.TypeClassificationIds = new List<HazOccTypeDetailResponse>();
                        if (_previewRequest.ClassificationIds != null && _previewRequest.ClassificationIds.Any())
                        {
                            navParams.TypeClassificationIds.AddRange(_previewRequest.ClassificationIds.Select(x => new HazOccTypeDetailResponse { Identifier = x, ParentId = reportId }));
                        }
                        else
                        {
                            navParams.TypeClassificationIds.Add(new HazOccTypeDetailResponse { ParentId = reportId });
                        }
                    }
                }
                VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(navParams);
            }
        }

        /// <summary>
        /// Returns the CategoryId of the listed report with this identifier, or null for a blank
        /// id, no listing or no match.
        /// </summary>
        private string GetTypeClassificationId(string incidentId)
        {
            if ((string.IsNullOrWhiteSpace(incidentId)) ||
                (_hazoccReports == null || !_hazoccReports.Any(r => r.Identifier == incidentId)))
            {
                return null;
            }
            var hazoccListing = _hazoccReports.FirstOrDefault(r => r.Identifier == incidentId);
            if (hazoccListing == null) return null;
            return hazoccListing.CategoryId;
        }

        /// <summary>
        /// Opens the vessel's reports with a direct-vessel filter over the current range; a null id
        /// does nothing, while an empty one still navigates.
        /// </summary>
        private void NavigateVesselIncidentReport(string vesId)
        {
            if (vesId != null)
            {
                var navParams = new HazOcsParameter();
                navParams.IncidentFilter.UserMenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
                {
                    UserMenuItemType = UserMenuItemType.DirectVessel,
                    Identifier = vesId
                };
                navParams.IncidentFilter.VesselIds = new List<string>() { vesId };
                navParams.IncidentFilter.StartDateTime = _fromDate;
                navParams.IncidentFilter.EndDateTime = _toDate;
                VMService.ModuleNavigationService.HazOcs.NavigateVesselStartExisting(navParams);
            }
        }

        /// <summary>
        /// Accepts any object whose text form is a non-blank vessel id.
        /// </summary>
        private void NavigateVesselDetails(object vesselId)
        {
            if (vesselId != null && !string.IsNullOrWhiteSpace(vesselId.ToString()))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(vesselId.ToString());
            }
        }

        /// <summary>
        /// Only table rows with a vessel id open the position list; any other object is ignored.
        /// </summary>
        private void NavigatePositionList(object incident)
        {
            HazoccDashboardResponseViewModel hazoccIncident = incident as HazoccDashboardResponseViewModel;
            if (hazoccIncident != null && !string.IsNullOrWhiteSpace(hazoccIncident.VesselId))
            {
                VMService.ModuleNavigationService.PositionList.NavigateVesselPosition(hazoccIncident.VesselId.ToString(), hazoccIncident.VesselName.ToString());
            }

        }
        /// <summary>
        /// Loads incident previews for the current vessel and range, ending 23:59 of ToDate, into
        /// _vesselIncidentList, then starts a position fetch without awaiting it. A null response
        /// keeps the old list; GetVesselPosition reads SelectedItem, so a row must be selected.
        /// </summary>
        private async Task GetVesselReports(IncidentFilter filter)
        {
            try
            {
                CancellationToken token = CreateCurrentCancelationToken();

                List<IncidentPreview> bizResponse = await VMService.DataService.VesselHazoccService.GetIncidentByVesselIds(new List<string>() { _vesselId }, FromDate.Date, ToDate.Date.AddHours(23).AddMinutes(59), null, token);
                if (bizResponse != null)
                {
                    _vesselIncidentList = new SpecialisedObservableCollection<IncidentPreviewViewModel>(NavigationContext, bizResponse.Select(x => new IncidentPreviewViewModel(x, NavigationContext)));
                }
                var vesselPositionTask = GetVesselPosition(token);
            }
            catch (OperationCanceledException) { }

        }

        private void CreateReportAction()
        {
            // Starts the asynchronous check and does not await it, since the command action
            // returns void.
            var task = CreateReportAsync();
        }


        /// <summary>
        /// For a chosen vessel, reloads its header and blocks the add dialog when both management
        /// dates are missing, the end has passed or the start lies ahead. Example: a start in the
        /// past with no end allows adding. With no vessel selected the dialog opens directly. The
        /// medical-manager flag from the last GetVesselAccessList goes along.
        /// </summary>
        private async Task CreateReportAsync()
        {
            bool canAddReport = true;
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                await GetVesselHeaderDetail();

                if (_vesselDetail != null && ((_vesselDetail.MangagementEnd == null && _vesselDetail.MangagementStart == null)
                                || (_vesselDetail.MangagementEnd != null && _vesselDetail.MangagementEnd < System.DateTime.Now)
                                || (_vesselDetail.MangagementStart != null && _vesselDetail.MangagementStart > System.DateTime.Now)))
                {
                    canAddReport = false;
                    VMService.DialogService.Alert("To add Hazocc report, vessel management should be full management or technical management, and in active state.");
                }
            }
            if (canAddReport)
            {
                var parameter = new HazOcsParameter
                {
                    ParentId = ID,
                    HasAccessToMedicalManager = _hasAccessToMedicalManager
                };
                VMService.ModuleNavigationService.HazOcs.NavigateAddHazOccDialog(NavigationContext, parameter);
            }
        }

        private bool CanExportToExcel()
        {
            return true;
        }

        private void ExportToExcel()
        {
            var task = ExportToExcelAsync();
        }

        /// <summary>
        /// Exports the dashboard report as Excel. The report definition is found by file name, then
        /// each parameter whose name contains a known marker receives a value; others stay as the
        /// definition returned them. The progress indicator is released in finally and also on
        /// completion; the cleanup checks for null, so the second release does nothing.
        /// </summary>
        private async Task ExportToExcelAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UserLoginLogDetail currentUser = VMService.SecurityService.UserLoginLogDetail;

            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(GetReportFileName(), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Excel;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVesselId"))
                        {
                            // Prefers the selected vessel, then the vessel view or a direct-vessel
                            // filter, otherwise an empty string.
                            reportParameter.ValueToSet = new List<object> { (!string.IsNullOrWhiteSpace(_vesselId)) ? _vesselId : GetVesselIdForReports() };
                        }

                        if (reportParameter.ParameterName.Contains("@dFromDate"))
                        {
                            reportParameter.ValueToSet = new List<object> { new DateTime(_fromDate.Year, _fromDate.Month, _fromDate.Day) };
                        }

                        if (reportParameter.ParameterName.Contains("@dToDate"))
                        {
                            // The end is one second before the next midnight, so any ToDate gives
                            // 23:59:59 of that day.
                            reportParameter.ValueToSet = new List<object> { new DateTime(_toDate.Year, _toDate.Month, _toDate.Day).AddDays(1).AddSeconds(-1) };
                        }

                        // The user id is set only when a login detail exists.
                        if (reportParameter.ParameterName.Contains("@sUserId") && currentUser != null)
                        {
                            reportParameter.ValueToSet = new List<object> { currentUser.UserId };
                        }
                        if (reportParameter.ParameterName.Contains("@sFleetId"))
                        {
                            reportParameter.ValueToSet = new List<object> { GetFleetId() };
                        }
                        if (reportParameter.ParameterName.Contains("@sMenuType"))
                        {
                            reportParameter.ValueToSet = new List<object> { GetVesselMenuType() };
                        }
                        // The party flags come from the Other Filters toggles.
                        if (reportParameter.ParameterName.Contains("ShowThirdParty"))
                        {
                            reportParameter.ValueToSet = new List<object> { ShowThirdParty };
                        }
                        if (reportParameter.ParameterName.Contains("ShowPassenger"))
                        {
                            reportParameter.ValueToSet = new List<object> { ShowPassengerParty };
                        }
                    }
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// A direct-vessel selection uses the filtered listing report; any other selection, or no
        /// filter, uses the general one.
        /// </summary>
        private string GetReportFileName()
        {
            if (_filter != null && _filter.UserMenuItem != null && _filter.UserMenuItem.UserMenuItemType == UserMenuItemType.DirectVessel)
            {
                return EnumsHelper.GetKeyValue(ReportMaster.CRPTLisitingHazoccFilters);
            }
            return EnumsHelper.GetKeyValue(ReportMaster.CRPTLisitingHazocc);
        }

        /// <summary>
        /// Reuses an existing indicator; a new one is wired to release itself when progress
        /// completes.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Returns the vessel view's vessel, or the filter's identifier when a single vessel is
        /// chosen (copying its display text into _vesselName on the way), or null for fleet
        /// selections.
        /// </summary>
        private string GetVesselId()
        {
            if (IsVesselView)
            {
                return VMService.ModuleService.VesselDetails.VesselId;
            }
            else if (_filter != null && _filter.UserMenuItem != null && _filter.UserMenuItem.UserMenuItemType == UserMenuItemType.DirectVessel)
            {
                _vesselName = _filter.UserMenuItem.DisplayText;
                return _filter.UserMenuItem.Identifier;
            }
            return null;
        }

        /// <summary>
        /// Same choice as GetVesselId without touching _vesselName, and returns an empty string
        /// instead of null.
        /// </summary>
        private string GetVesselIdForReports()
        {
            if (IsVesselView)
            {
                return VMService.ModuleService.VesselDetails.VesselId;
            }
            else if (_filter != null && _filter.UserMenuItem != null && _filter.UserMenuItem.UserMenuItemType == UserMenuItemType.DirectVessel)
            {
                return _filter.UserMenuItem.Identifier;
            }
            return string.Empty;
        }

        /// <summary>
        /// The analysis view receives the page's own filter object, not a copy, so changes made
        /// there are seen here.
        /// </summary>
        private void AnalysisReportAction()
        {
            var parameters = new HazOcsParameter();
            parameters.IncidentFilter = _filter;

            VMService.ModuleNavigationService.HazOcs.NavigateAnalysis(NavigationContext, parameters);
        }


        /// <summary>
        /// Called by the side view when its selection changes. The filter takes the vessel lookup's
        /// selection when it has one, else the selected vessel group, else falls back to
        /// Responsibilities. _vesselId is kept only for direct-vessel selections and cleared
        /// otherwise, then a refresh starts without being awaited.
        /// </summary>
        public void FilterChanged()
        {
            if (DashboardSideView != null)
            {
                // Dates are copied without the end-of-day adjustment; RefreshLandingPageDetails
                // reapplies it.
                _filter.StartDateTime = FromDate;
                _filter.EndDateTime = ToDate;
                if (DashboardSideView.VesselLookup != null && DashboardSideView.VesselLookup.SelectedItem != null && DashboardSideView.SelectedVesselFilter != null)
                {
                    _filter.UserMenuItem = DashboardSideView.SelectedVesselFilter;
                }
                else if (DashboardSideView.Vessels != null && DashboardSideView.Vessels.SelectedItem != null)
                {
                    _filter.UserMenuItem = DashboardSideView.Vessels.SelectedItem.Entity;
                }
                else if (DashboardSideView.Vessels != null && DashboardSideView.Vessels.SelectedItem == null)
                {
                    // This fallback edits in place the UserMenuItem already held by the filter,
                    // which may be an object taken from the side view by an earlier call.
                    _filter.UserMenuItem.UserMenuItemType = UserMenuItemType.ResponsibileVessel;
                    _filter.UserMenuItem.DisplayText = "Responsibilities";
                }
                _vesselId = (_filter != null && _filter.UserMenuItem != null && _filter.UserMenuItem.UserMenuItemType == UserMenuItemType.DirectVessel) ? _filter.UserMenuItem.Identifier : null;
                var task = RefreshLandingPageDetails(_parameters);
            }
        }

        /// <summary>
        /// Takes the position with the earliest arrival date among the vessel's current positions.
        /// On cancellation or when none come back it builds a placeholder from the selected row's
        /// id and name. SelectedItem must be non-null when this runs.
        /// </summary>
        private async Task GetVesselPosition(CancellationToken cancelToken)
        {
            VesselPosition vesselNextPosition = null;
            try
            {
                vesselNextPosition = (await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new[] { SelectedItem.VesselId }, cancelToken)).OrderBy(x => x.DateOfArrival).FirstOrDefault();
            }
            catch (OperationCanceledException)
            {
            }
            VesselNextPosition = vesselNextPosition != null
                      ? new VesselPostionViewModel(vesselNextPosition, NavigationContext)
                      : new VesselPostionViewModel(NavigationContext, SelectedItem.VesselId, SelectedItem.VesselName);
        }



        private void RefreshPageDetails()
        {
            var task = RefreshLandingPageDetails(_parameters);
        }


        #endregion

        #region private Methods

        /// <summary>
        /// Opens the module summary with the range, menu type, user id and either a fleet or a
        /// vessel id depending on whether a single vessel is chosen; the other id goes as an empty
        /// string. SelectedVesselFilter must be set, which RefreshAsync ensures when it finds none.
        /// </summary>
        private void ShowSummaryDetails()
        {
            var parameter = new Dictionary<string, object> {
            {"@dFrom", new DateTime(FromDate.Year, FromDate.Month, FromDate.Day)},
                {"@dTo", new DateTime(ToDate.Year, ToDate.Month, ToDate.Day, 23, 59, 59)},
                {"@MENUTYPE", GetVesselMenuType()},
                {"@USR_ID", VMService.ModuleService.VesselUserDetail != null ? VMService.ModuleService.VesselUserDetail.UsrId : ""},
                {"@FLT_ID", DashboardSideView.SelectedVesselFilter.UserMenuItemType != UserMenuItemType.DirectVessel ? DashboardSideView.SelectedVesselFilter.Identifier ?? "" : ""}
                ,{"@sVES_ID", DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.DirectVessel ? DashboardSideView.SelectedVesselFilter.Identifier ?? "" : ""}
            };
            VMService.ModuleNavigationService.Reports.NavigateToModuleSummary("MRAA00000127", parameter,NavigationContext);
        }

        /// <summary>
        /// Converts the side view's current selection type into the menu type string sent with
        /// requests and reports.
        /// </summary>
        private string GetVesselMenuType()
        {
            var selectedType = FindSelectedItemType();
            var menuType = SharedFunctions.GetSelectedUserMenuType(selectedType);
            return menuType;
        }


        /// <summary>
        /// Finds the selection type in this order: a direct-vessel filter; a selected top-level
        /// group, or the filter's own type when there are no groups; the first group with a
        /// selected child; the first group with a selected grandchild; otherwise TotalDepartment.
        /// Example: nothing selected at the top but a grandchild under the second group gives that
        /// group's type.
        /// </summary>
        private UserMenuItemType FindSelectedItemType()
        {

            UserMenuItemType selectedType;
            if (DashboardSideView.SelectedVesselFilter.UserMenuItemType == UserMenuItemType.DirectVessel)
            {
                selectedType = DashboardSideView.SelectedVesselFilter.UserMenuItemType;
            }
            else if (DashboardSideView.Vessels.Any(r => r.IsSelected) || DashboardSideView.Vessels.Count == 0)
            {
                if (DashboardSideView.Vessels.Count == 0)
                {
                    selectedType = _filter.UserMenuItem.UserMenuItemType;
                }
                else
                {
                    selectedType = DashboardSideView.Vessels.Where(r => r.IsSelected).Select(x => x.Entity.UserMenuItemType).First();
                }
            }
            else
            {
                foreach (var v in DashboardSideView.Vessels)
                {
                    if (v.Items.Any(r => r.IsSelected))
                    {
                        selectedType = v.Entity.UserMenuItemType;
                        return selectedType;
                    }
                }
                foreach (var v in DashboardSideView.Vessels)
                {
                    foreach (var d in v.Items)
                    {
                        if (d.Items != null && d.Items.Any(r => r.IsSelected))
                        {
                            selectedType = v.Entity.UserMenuItemType;
                            return selectedType;
                        }
                    }
                }
                selectedType = UserMenuItemType.TotalDepartment;
            }
            return selectedType;
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// The Summary entry exists only with its permission; without it SummaryAction stays null.
        /// </summary>
        private void InitialiseSummaryActions()
        {
            var summaries = new List<MenuItem>();
            if (VMService.ModuleService.GetSecurityKey("HazOcs", "66A2F677-818B-405E-B8E3-00A65931919D").Permission)
            {
                summaries.Add(new MenuItem("Summary", "Summary", "ReportGeometry", new RelayCommand(ShowSummaryDetails)) { DisplaySize = DisplaySize.Small });
                SummaryAction = new SpecialisedObservableCollection<MenuItem>(summaries);
            }
        }

        /// <summary>
        /// Reads the vessel's medical-manager attribute and sets _hasAccessToMedicalManager from
        /// its boolean value. With no vessel id, on cancellation, or when the attribute is absent
        /// the flag becomes false, which also hides illness statistics; a refresh with no vessel
        /// selected therefore leaves both false.
        /// </summary>
        private async Task GetVesselAccessList()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var permissionList = new List<VesselSpecificAttributeType>()
                    {
                        VesselSpecificAttributeType.MedicaManager
                    };
            List<VesselSpecificAttribute> attributeList = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    attributeList = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(
                        new GetVesselSpecificAttributesRequest { VesselId = _vesselId, AttributeType = permissionList }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (attributeList != null && attributeList.Any(attribute => attribute.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.MedicaManager)))
            {
                var medicalManager = attributeList.FirstOrDefault(attribute => attribute.VlkIdLookupCode == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.MedicaManager));
                _hasAccessToMedicalManager = medicalManager != null && medicalManager.AttributeDetail != null
                                              && medicalManager.AttributeDetail.AttributeBoolValue;
            }
            else
            {
                _hasAccessToMedicalManager = false;
            }

            _showIllnessStatistics = _hasAccessToMedicalManager;
            RaisePropertyChanged(() => ShowIllnessStatistics);
        }

        private void SetupPeriodFilter()
        {
            PeriodFilter = new PeriodFilter(OnPeriodFilter);
        }

        /// <summary>
        /// Writes the range through the fields so the date setters' clamping and their own
        /// refreshes do not run; one refresh starts after both notifications.
        /// </summary>
        private void OnPeriodFilter(Period period)
        {
            _fromDate = period.FromDate;
            _toDate = period.ToDate;
            RaisePropertyChanged(() => FromDate);
            RaisePropertyChanged(() => ToDate);
            var task = RefreshLandingPageDetails(_parameters);
        }



        #endregion

        #region Messages
        /// <summary>
        /// Forwards the message's dictionary unchanged to the component tree view.
        /// </summary>
        private void NavigateToHierarchyExplorer(Dictionary<string, object> parameter)
        {
            VMService.ModuleNavigationService.Common.NavigateSystemAreaComponentTreeView(NavigationContext, parameter);
        }

        #endregion


        #region Methods For Add Defect

        /// <summary>
        /// Opens the add-defect form prefilled from the message; the form name falls back to TEC01
        /// when the global setting is missing or blank.
        /// </summary>
        private void NavigateToCreateDefect(AddDefectNavigationViewParameters defectParameters)
        {
            VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefectFromInspection(NavigationContext,
                defectParameters.SystemAreaId, defectParameters.ComponentId, defectParameters.VesselId, defectParameters.VesselName, null,
                VMService.ModuleService != null && VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName)
                    ? VMService.ModuleService.GlobalSettings.DefectFormName : "TEC01",
                defectParameters.ParentComponentIdKey, false, defectParameters.Description, defectParameters.Rank,
                defectParameters.RankId, defectParameters.AssignedTo, defectParameters.DateIssued,
                defectParameters.DateDue, defectParameters.FindingsId, ID, defectParameters.HazoccId);
        }

        /// <summary>
        /// Expects ComponentTreeResponse, ComponentSelectionMandatory and HazOccId keys; a missing
        /// key or a non-bool flag throws. The form opens only with a selected vessel and a
        /// component tree response.
        /// </summary>
        private void NavigateAddDefect(Dictionary<string, object> parameterValue)
        {
            if (parameterValue != null)
            {
                var componentCategoryTreeResponse = parameterValue["ComponentTreeResponse"] as ComponentCategoryTreeResponseViewModel;
                var isComponentSelectionMandatory = (bool)parameterValue["ComponentSelectionMandatory"];
                var hazOccId = (string)parameterValue["HazOccId"];
                string formName = string.Empty;
                if (VMService != null && VMService.ModuleService != null && VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.DefectFormName))
                {
                    formName = VMService.ModuleService.GlobalSettings.DefectFormName;
                }
                else
                {
                    formName = Constant.Tec01;
                }
                if (!string.IsNullOrWhiteSpace(_vesselId) && componentCategoryTreeResponse != null)
                {
                    VMService.ModuleNavigationService.DefectManager.NavigateAddEditDefect(NavigationContext, ID, componentCategoryTreeResponse.CategoryId, componentCategoryTreeResponse.ComponentId, _vesselId, _vesselName, null, formName, componentCategoryTreeResponse.ParentComponentId, isComponentSelectionMandatory, false, hazOccId);
                }
            }
        }
        #endregion

        /// <summary>
        /// Both dropdown entries run commands of this page: the Excel dashboard export and the
        /// investigators report chooser.
        /// </summary>
        private MenuItem GetReports()
        {
            var result = new MenuItem();
            MenuItemDropDownButton reports = null;
            if (IsVesselView)
            {
                reports = new MenuItemDropDownButton("HazOcc Reporting", "PrintGeometry",
                new MenuItem("Dashboard Excel Report", "Dashboard Excel Report", null, ExportToExcelCommand),
                new MenuItem("Investigators List Report", "Investigators List Report", null, HazOccInvestigatorsCommand))
                { DisplaySize = DisplaySize.Small, EllipseSize = 18 };
            }
            else
            {
                reports = new MenuItemDropDownButton("HazOcc Reporting", "PrintGeometry",
                new MenuItem("Dashboard Excel Report", "Dashboard Excel Report", null, ExportToExcelCommand),
                new MenuItem("Investigators List Report", "Investigators List Report", null, HazOccInvestigatorsCommand))
                { DisplaySize = DisplaySize.Small, EllipseSize = 18 };
            }
            result.Items.Add(reports);
            return result;
        }

        /// <summary>
        /// Offers printed PDF and Excel; the chosen format comes back through
        /// ExportToPdfAndExcelFormat.
        /// </summary>
        private void HazzOccDetails()
        {
            VMService.ModuleNavigationService.Common.NavigateHazOcsToExportToPdfAndExcelView(NavigationContext, "HazzOccDetailsPdfExcReport", new List<ReportExportTypes>() { ReportExportTypes.PdfPrinted, ReportExportTypes.Excel }, ExportToPdfAndExcelFormat);
        }

        /// <summary>
        /// Adds sentinel scores to table rows in fleet views only; the vessel view returns before
        /// any request. Each row takes the first score with its vessel id, and rows without a score
        /// keep theirs.
        /// </summary>
        private async Task GetVesselSentinelValue(List<string> vesselIds)
        {
            if (IsVesselView)
            {
                return;
            }

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();
            List<VesselSentinelScoreResponse> vesselSentinelValues = null;
            try
            {
                if (vesselIds != null && vesselIds.Any())
                {
                    vesselSentinelValues = await VMService.DataService.SSSentinelAPI.GetVesselSentinelScore(vesselIds, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselSentinelValues != null && vesselSentinelValues.Any() && HazoccReportList != null && HazoccReportList.Any())
            {
                foreach (var vessel in HazoccReportList)
                {
                    var vesselSentinelValue = vesselSentinelValues.FirstOrDefault(x => x.VesselId == vessel.VesselId);
                    if (vesselSentinelValue != null)
                    {
                        vessel.VesselSentinelValue = new VesselSentinelScoreResponseViewModel(vesselSentinelValue, NavigationContext);
                    }
                }
            }
        }

        /// <summary>
        /// The pending actions popup uses the page header as its title and the same vessel, fleet
        /// and menu type as the other requests.
        /// </summary>
        private void ViewPendingActions()
        {
            var parameter = new HazOcsParameter
            {
                VesselId = (!string.IsNullOrWhiteSpace(_vesselId)) ? _vesselId : GetVesselId(),
                MenuType = GetVesselMenuType(),
                FleetId = GetFleetId(),
                PopupTitle = Header
            };
            VMService.ModuleNavigationService.HazOcs.NavigateViewPendingActionsView(NavigationContext, parameter);
        }

        #region Overrides

        /// <summary>
        /// One-time setup: period filter, summary menu, and the work-related text flag from global
        /// settings.
        /// </summary>
        protected override void Initialise()
        {
            IsInitialLoad = true;
            SetupPeriodFilter();
            InitialiseSummaryActions();
            if (VMService.ModuleService.GlobalSettings != null && VMService.ModuleService.GlobalSettings.CheckHazoccWorkRelatedFlagForLTI)
            {
                _showWorkRelatedText = true;
                RaisePropertyChanged(() => ShowWorkRelatedText);
            }
        }

        /// <summary>
        /// Makes sure the side view has a selection, defaulting to Responsibilities, takes a vessel
        /// from a string navigation parameter, loads its header and refreshes. Example: a string
        /// parameter naming vessel V sets a direct-vessel filter for V with V's header name as its
        /// text; since a string is not a dictionary, the refresh keeps that filter and shows the
        /// text as the header.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (DashboardSideView != null)
            {
                DashboardSideView.IsVesselsOpen = false;
                if (DashboardSideView.SelectedVesselFilter == null)
                {
                    DashboardSideView.SelectedVesselFilter = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
                    {
                        DisplayText = "Responsibilities",
                        UserMenuItemType = UserMenuItemType.ResponsibileVessel
                    };
                }
            }
            if (parameter != null && parameter is string)
            {
                // The transform turns the string into a HazOcsParameter; a result without a vessel
                // id leaves the current selection as it was.
                var navigationParam = await ViewModelLocator.ParameterTransform.Transform<HazOcsParameter>(parameter);
                if (navigationParam != null && !string.IsNullOrWhiteSpace(navigationParam.VesselId) && _filter != null)
                {
                    _vesselId = navigationParam.VesselId;
                    _filter.UserMenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
                    {
                        Identifier = navigationParam.VesselId,
                        UserMenuItemType = UserMenuItemType.DirectVessel
                    };
                }
            }

            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                await GetVesselHeaderDetail();
                if (_filter != null && _filter.UserMenuItem != null && _filter.UserMenuItem.UserMenuItemType == UserMenuItemType.DirectVessel)
                {
                    _filter.UserMenuItem.DisplayText = _vesselName;
                }
            }

            await RefreshLandingPageDetails(parameter);
        }

        public override void RaiseCommandChanges()
        {
            base.RaiseCommandChanges();
        }

        #endregion


        private void ExportToPdfAndExcelFormat(ReportExportTypes reportType)
        {
            // Starts the print without awaiting, since the chooser callback returns void.
            var task = HazOccListingReportsPrintAsynk(reportType);
        }

        /// <summary>
        /// Same parameter filling as ExportToExcelAsync with unprefixed marker names. Excel picks
        /// one report definition and any other format the other; the user id is read only after the
        /// definition arrives.
        /// </summary>
        private async Task HazOccListingReportsPrintAsynk(ReportExportTypes reportType)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(reportType == ReportExportTypes.Excel ? EnumsHelper.GetKeyValue(ReportMaster.CRPTHazoccDtlsPdfAndExl)
                                                                                                                        : EnumsHelper.GetKeyValue(ReportMaster.HazoccAndExlReport), token);

                UserLoginLogDetail currentUser = VMService.SecurityService.UserLoginLogDetail;
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = reportType;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@VesselId"))
                        {
                            reportParameter.ValueToSet = new List<object> { (!string.IsNullOrWhiteSpace(_vesselId)) ? _vesselId : GetVesselIdForReports() };
                        }

                        if (reportParameter.ParameterName.Contains("@FromDate"))
                        {
                            reportParameter.ValueToSet = new List<object> { new DateTime(_fromDate.Year, _fromDate.Month, _fromDate.Day) };
                        }

                        if (reportParameter.ParameterName.Contains("@ToDate"))
                        {
                            reportParameter.ValueToSet = new List<object> { new DateTime(_toDate.Year, _toDate.Month, _toDate.Day).AddDays(1).AddSeconds(-1) };
                        }

                        if (reportParameter.ParameterName.Contains("@UserId") && currentUser != null)
                        {
                            reportParameter.ValueToSet = new List<object> { currentUser.UserId };
                        }

                        if (reportParameter.ParameterName.Contains("@FleetId"))
                        {
                            reportParameter.ValueToSet = new List<object> { GetFleetId() };
                        }

                        if (reportParameter.ParameterName.Contains("@MenuType"))
                        {
                            reportParameter.ValueToSet = new List<object> { GetVesselMenuType() };
                        }
                    }
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        #region Cleanup

        private void CleanupVesselIncidents()
        {
            if (_vesselIncidentList != null)
            {
                _vesselIncidentList = null;
            }
        }

        /// <summary>
        /// Releases the rows and clears the daughter craft highlight before the next load; a null
        /// list leaves the highlight as it is.
        /// </summary>
        private void CleanupHazocc()
        {
            if (HazoccReportList != null)
            {
                IsDaughterCraftOpenSelected = false;
                HazoccReportList.Cleanup();
                HazoccReportList = null;
            }
        }

        private void CleanupDashboardSideView()
        {
            if (DashboardSideView != null)
            {
                DashboardSideView.Cleanup();
                DashboardSideView = null;
            }
        }

        /// <summary>
        /// Unhooks the completion handler before dropping the indicator, so it cannot call back
        /// into this page.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Unregisters the same four handlers and tokens registered in the constructor, then
        /// releases collections, menus and commands. base.Cleanup runs last, after this page's own
        /// state is gone.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<HazOccReportViewModel>(this, ID, AddHazOccReport);
            Messenger.Default.Unregister<Dictionary<string, object>>(this, ID + "NavigateToHierarchyExplorer", NavigateToHierarchyExplorer);
            Messenger.Default.Unregister<AddDefectNavigationViewParameters>(this, ID + "NavigateToAddDefect", NavigateToCreateDefect);
            Messenger.Default.Unregister<Dictionary<string, object>>(this, ID, NavigateAddDefect);
            VesselIncidentListFiltered = null;
            _filter = null;
            _previewRequest = null;
            _refreshCommand = null;
            _navigateIncidentReportingCommand = null;
            _navigateShipRefIncidentReportingCommand = null;
            CleanupDashboardSideView();
            CleanupVesselIncidents();
            CleanupHazocc();
            CleanupProgess();
            if (_hazOccAnalyticsButtons != null)
            {
                _hazOccAnalyticsButtons.Cleanup();
                _hazOccAnalyticsButtons = null;
            }
            if (_actionGroup != null)
            {
                _actionGroup.Cleanup();
                _actionGroup = null;
            }

            if (SelectedDetails != null)
            {
                SelectedDetails.Cleanup();
                SelectedDetails = null;
            }

            if (SummaryAction != null)
            {
                SummaryAction.Cleanup();
                SummaryAction = null;
            }
            if (_headerStatistics != null)
            {
                _headerStatistics.Cleanup();
                _headerStatistics = null;
            }
            if (AccidentClassifications != null)
            {
                AccidentClassifications.Clear();
                AccidentClassifications = null;
            }

            if (_daughterCraftHazOccActionsFilters != null)
            {
                _daughterCraftHazOccActionsFilters.Cleanup();
                _daughterCraftHazOccActionsFilters = null;
            }
            if (_daughterCraftHazOccOpenActionsDetails != null)
            {
                _daughterCraftHazOccOpenActionsDetails.Cleanup();
                _daughterCraftHazOccOpenActionsDetails = null;
            }

            if (_daughterCraftHazOccOpenReportsDetails != null)
            {
                _daughterCraftHazOccOpenReportsDetails.Cleanup();
                _daughterCraftHazOccOpenReportsDetails = null;
            }

            if (_daughterCraftHazOccReportsFilters != null)
            {
                _daughterCraftHazOccReportsFilters.Cleanup();
                _daughterCraftHazOccReportsFilters = null;
            }

            if (_allDaughterCraftHazOccActionsDetails != null)
            {
                _allDaughterCraftHazOccActionsDetails.Cleanup();
                _allDaughterCraftHazOccActionsDetails = null;
            }

            if (_allDaughterCraftHazOccReportsDetails != null)
            {
                _allDaughterCraftHazOccReportsDetails.Cleanup();
                _allDaughterCraftHazOccReportsDetails = null;
            }

            _filterDaughterCraftHazOccActionsCommand = null;
            _filterDaughterCraftHazOccReportsCommand = null;
            base.Cleanup();
        }

        #endregion

    }
}
