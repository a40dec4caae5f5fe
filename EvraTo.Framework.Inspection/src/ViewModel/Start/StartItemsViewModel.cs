/*
 * Drives the inspection side list. It holds the filter state (period dates, status, due-in days,
 * detention status, inspection types and vessel selection) and turns a navigation parameter into
 * loads of vessel, fleet and filter data before passing the parameters on to the base list
 * refresh. Refresh(object) is the main path. It runs after Initialise has built the period filter
 * and the side-list filter, and other views reach the list through MVVM Light messenger
 * registrations made in the navigation constructor. Commands and the Reports and OtherActions
 * menus are built on first read and then reused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Unity;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Vessel;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.CommonLinkFindingWizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Inspection.ViewModel.Data;
using static EvraTo.Framework.Inspection.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Extensions;


namespace EvraTo.Framework.Inspection.ViewModel.Start
{
    /// <summary>        
    /// Side list view model
    /// </summary>
    public sealed partial class StartItemsViewModel : SideListViewModel<VesselInspectionItemViewModel>
    {
        #region Declaration

        private const string _showDeletedIdentifier = "Deleted";
        private bool _isVesselInManagement;
        private MenuItemToggleButton _showVirTogg;
        private List<COCFilter> _cocFilterList;
        private MenuItemMultiSelection _cocFilter;
        private List<InspectionMaintainerAttributeDetail> _detentionStatusFilterList;
        private List<string> _detentionStatusList;
        /// <summary>
        /// Kept across refreshes and replaced only when a parameter carries a non-blank
        /// InspectionId.
        /// </summary>
        private string _inspectionId;
        private bool _vesselMappingEnabled;
        private MenuItemCheckbox _deletedCbItem;
        private MenuItemCheckbox _selectAllCbItem;
        private VesselCurrentFleetDetails _currentFleetDetails;
        /// <summary>
        /// When true, Refresh skips reloading inspection types and maintainer attributes and skips
        /// rebuilding the detention menu. Refresh clears it on each pass that gets past the
        /// null-parameter check, then sets it again just before opening the add-inspection dialog.
        /// </summary>
        private bool _isAdvanceSearchAppliedOrAddInspection;
        /// <summary>
        /// When set, Refresh first puts this filter back into DashboardSideView, replacing the one
        /// Initialise created.
        /// </summary>
        private SideListFilter _sideFilterDetails;
        private List<string> _selectedStatusList;
        private int _selectedDueCount;
        /// <summary>
        /// Built by Refresh when the start parameters carry an inspection type. A later refresh
        /// without a type only clears its type id, so its start and end dates remain.
        /// </summary>
        private InspectionsOverviewForVesselsRequest _searchParameters;
        private List<InspectionTypeDetail> _inspectionTypeFilterList;

        #endregion

        #region Properties

        private string _dueInDaysLabel;

        public string DueInDaysLabel
        {
            get => _dueInDaysLabel;
            set => Set(() => DueInDaysLabel, ref _dueInDaysLabel, value);
        }

        private MenuItem _detentionFilters;
        public MenuItem DetentionFilters
        {
            get => _detentionFilters;
            set => Set(() => DetentionFilters, ref _detentionFilters, value);
        }

        private MenuItem _otherActions;

        /// <summary>
        /// Built on first read and cached, so later reads return the same menu instance.
        /// </summary>
        public MenuItem OtherActions => _otherActions ?? (_otherActions = GetOtherActions());

        private MenuItemGroup _inspections;

        private bool _showDetainedVessels;
        private bool _showAtPort;
        private bool _showAtSea;
        private bool _showOverdue;
        private bool _showVirOnly;

        /// <summary>
        /// Last parameters seen by Refresh; never null once Refresh has run, because a missing or
        /// mistyped parameter is replaced by a default instance.
        /// </summary>
        private InspectionsStartParameters _startParameters;

        /// <summary>
        /// While true, changes to FromDate and ToDate still update the value and notify bindings
        /// but do not call Refresh.
        /// </summary>
        bool _blockPropertyChanged;
        /// <summary>
        /// Vessel chosen by Refresh from the parameters or the module service; when blank, the
        /// header load falls back to GetVesselId().
        /// </summary>
        private string _vesselId;

        private SideListFilter _dashboardSideView;

        public SideListFilter DashboardSideView
        {
            get => _dashboardSideView;
            set => Set(() => DashboardSideView, ref _dashboardSideView, value);
        }

        public MenuItemGroup Inspections
        {
            get => _inspections;
            set => Set(() => Inspections, ref _inspections, value);
        }

        private PathButtonTreeDropDownFilterViewModel _headerTypeInspectionTypeTree;
        public PathButtonTreeDropDownFilterViewModel HeaderTypeInspectionTypeTree
        {
            get => _headerTypeInspectionTypeTree;
            set => Set(() => HeaderTypeInspectionTypeTree, ref _headerTypeInspectionTypeTree, value);
        }

        private List<string> _inspectionTypeIdList;
        public List<string> InspectionTypeIdList
        {
            get => _inspectionTypeIdList;
            set => Set(() => InspectionTypeIdList, ref _inspectionTypeIdList, value);
        }

        private SpecialisedObservableCollection<object> _otherFilter;
        public SpecialisedObservableCollection<object> OtherFilter
        {
            get => _otherFilter;
            set => Set(() => OtherFilter, ref _otherFilter, value);
        }

        private List<InspectionOverviewFilterResponse> _dueInTypeList;
        public List<InspectionOverviewFilterResponse> DueInTypeList
        {
            get => _dueInTypeList;
            set => Set(() => DueInTypeList, ref _dueInTypeList, value);
        }
        private List<EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionsFilter> _statusFilter;
        public List<EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionsFilter> StatusFilter
        {
            get => _statusFilter;
            set => Set(() => StatusFilter, ref _statusFilter, value);
        }
        private MenuItemMultiSelection _statusFilterList;
        public MenuItemMultiSelection StatusFilterList
        {
            get => _statusFilterList;
            set => Set(() => StatusFilterList, ref _statusFilterList, value);
        }

        PeriodFilter _periodFilter;

        public PeriodFilter PeriodFilter
        {
            get => _periodFilter;
            set => Set(() => PeriodFilter, ref _periodFilter, value);
        }

        private DateTime? _fromDate;

        public DateTime? FromDate
        {
            get => _fromDate;
            set
            {
                // Set returns false when the value is unchanged, so assigning the same date never
                // reloads the list. A real change reloads only after the first parameterised
                // Refresh has finished and while changes are not blocked.
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    if (!_blockPropertyChanged && !_isInitialLoad)
                    {
                        Refresh();
                    }
                }
            }
        }

        private DateTime? _toDate;

        public DateTime? ToDate
        {
            get => _toDate;
            set
            {
                // Follows the same rule as FromDate: only a real change, outside the initial load
                // and while not blocked, triggers Refresh.
                if (Set(() => ToDate, ref _toDate, value))
                {
                    if (!_blockPropertyChanged && !_isInitialLoad)
                    {
                        Refresh();
                    }
                }
            }
        }

        private bool _isDateSelectEnabled;

        public bool IsDateSelectEnabled
        {
            get => _isDateSelectEnabled;
            set
            {
                // The result of Set is ignored, so the flag is mirrored onto the period filter's
                // control even when the value did not change; while PeriodFilter is null only the
                // property itself changes.
                Set(() => IsDateSelectEnabled, ref _isDateSelectEnabled, value);
                if (PeriodFilter != null)
                    PeriodFilter.Filter.IsEnabled = value;
            }
        }

        private MenuItem _reports;

        /// <summary>
        /// Built on first read and cached like OtherActions.
        /// </summary>
        public MenuItem Reports => _reports ?? (_reports = GetReports());

        #endregion

        private ProgressIndicator _progress;
        public ProgressIndicator Progress
        {
            get => _progress;
            set => Set(() => Progress, ref _progress, value);
        }
        private MenuItemMultiSelection _detentionStatusFilter;
        public MenuItemMultiSelection DetentionStatusFilter
        {
            get => _detentionStatusFilter;
            set => Set(() => DetentionStatusFilter, ref _detentionStatusFilter, value);
        }
        #region Constructors
        public StartItemsViewModel() : base()
        {
            // The flag is set before the sample dates below so that the FromDate and ToDate
            // setters do not call Refresh in design mode.
            _isInitialLoad = true;
            if (IsInDesignMode)
            {
                FromDate = DateTime.Today.AddMonths(-3);
                ToDate = DateTime.Today;
                GetInspectionList();
            }
        }

        /// <summary>
        /// True from construction until the first Refresh with a parameter finishes its loads; it
        /// suppresses the reloads that FromDate and ToDate would otherwise start.
        /// </summary>
        private bool _isInitialLoad;
        public StartItemsViewModel(INavigationContext navigationContext)
            : base(navigationContext, "Inspections")
        {
            // Set first so that any date assignment during setup does not trigger a reload.
            _isInitialLoad = true;
            // MVVM Light matches messages by both type and token, so the two "RefreshSideList"
            // registrations do not collide: an InspectionsStartParameters message goes to
            // FilterSideList and a string message goes to RefreshById.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<InspectionsStartParameters>(this, "RefreshSideList", FilterSideList);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<string>(this, "RefreshSideList", RefreshById);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<bool>(this, "RefreshInspectionSideList", RefreshInspectionSideListDetail);
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<string>(this, "RefreshSelectedInspection", RefreshSelectedInspectionDetail);
            OnRefreshComplete = RefreshComplete;
        }


        #endregion

        #region Commands

        private GalaSoft.MvvmLight.Command.RelayCommand<InspectionOverviewFilterResponse> _dueInDaysCommand;

        /// <summary>
        /// Each command is created on first read and reused, so bindings keep the same instance and
        /// its can-execute state.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand<InspectionOverviewFilterResponse> DueInDaysCommand =>
            _dueInDaysCommand ?? (_dueInDaysCommand =
                new GalaSoft.MvvmLight.Command.RelayCommand<InspectionOverviewFilterResponse>(FilterListWithDueDays));

        private GalaSoft.MvvmLight.Command.RelayCommand<EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionsFilter> _statusChangeCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand<EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionsFilter> StatusChangedCommand =>
            _statusChangeCommand ?? (_statusChangeCommand =
                new GalaSoft.MvvmLight.Command.RelayCommand<EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionsFilter>(FilterListWithStatus));

        /// <summary>
        /// Gets add inspection command
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _addInspectionCommand;
        /// <summary>
        /// CanAddInspection controls whether the command is enabled; Refresh checks the same
        /// predicate before opening the add dialog on its own.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand AddInspectionCommand => _addInspectionCommand ?? (_addInspectionCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ExecuteAddInspectionCommand, CanAddInspection));

        /// <summary>
        /// Gets advanced search command
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _advancedSearchCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand AdvancedSearchCommand => _advancedSearchCommand ?? (_advancedSearchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(AdvancedSearch, CanAdvancedSearch));

        private GalaSoft.MvvmLight.Command.RelayCommand _printSIREReportCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand PrintSIREReportCommand => _printSIREReportCommand ?? (_printSIREReportCommand = new GalaSoft.MvvmLight.Command.RelayCommand(PrintSIREReport, CanPrintSIREReport));

        private GalaSoft.MvvmLight.Command.RelayCommand _viewPlanningCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand ViewPlanningCommand => _viewPlanningCommand ?? (_viewPlanningCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ViewPlanning, CanViewPlanning));

        GalaSoft.MvvmLight.Command.RelayCommand _printSIRECausesReportCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand PrintSIRECausesReportCommand => _printSIRECausesReportCommand ?? (_printSIRECausesReportCommand = new GalaSoft.MvvmLight.Command.RelayCommand(PrintSIRECausesReport, CanPrintSIRECausesReport));

        GalaSoft.MvvmLight.Command.RelayCommand _printOutstandingDeficienciesReportCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand PrintOutstandingDeficienciesReportCommand => _printOutstandingDeficienciesReportCommand ?? (_printOutstandingDeficienciesReportCommand = new GalaSoft.MvvmLight.Command.RelayCommand(PrintOutstandingDeficienciesReport, CanPrintOutstandingDeficienciesReport));

        /// <summary>
        /// Clear filter command
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _clearFilterCommand;
        /// <summary>
        /// No can-execute predicate is given, so MVVM Light treats the command as always enabled.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand ClearFilterCommand => _clearFilterCommand ?? (_clearFilterCommand = new GalaSoft.MvvmLight.Command.RelayCommand(ResetFilter));

        /// <summary>
        ///To refresh the Inspection List Details
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _refreshVesselInspectionListCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand RefreshVesselInspectionListCommand => _refreshVesselInspectionListCommand ?? (_refreshVesselInspectionListCommand = new GalaSoft.MvvmLight.Command.RelayCommand(RefreshVesselInspectionList));

        #endregion

        #region Methods

        public override void Initialise()
        {
            // The period filter is set up before the side filter and before base.Initialise runs.
            SetupPeriodFilter();
            // The side filter is created with FilterChanged as a callback; Refresh later reads and
            // replaces its vessel selection.
            DashboardSideView = new SideListFilter(NavigationContext, FilterChanged);
            base.Initialise();
        }

        /// <summary>
        /// Create Actions 
        /// </summary>
        /// <returns>Create Actions <see cref="MenuItem"/></returns>
        protected override MenuItem CreateActions()
        {
            MenuItem actions = new MenuItem();
            // The single action goes through AddInspectionCommand, so its enabled state follows
            // CanAddInspection.
            MenuItem addInspection = new MenuItem("Inspection", "Add Inspections", "PlusGeometry", AddInspectionCommand) { DisplaySize = DisplaySize.Large24 };
            actions.Items.Add(addInspection);
            return actions;
        }

        /// <summary>
        /// Method SideListViewModel > CreateGroups
        /// </summary>
        /// <returns>Method SideListViewModel > CreateGroups <see cref="GroupDefinitionCollection"/></returns>
        protected override GroupDefinitionCollection CreateGroups()
        {
            // Group keys are property paths on the item view model: the first two read from the
            // wrapped Entity, while OverdueType is read from the item itself.
            return new GroupDefinitionCollection(new GroupDefinition[]
            {
                new GroupDefinition("Entity.InspectionTypeName", "Type"),
                new GroupDefinition("Entity.CompanyName", "Company"),
                new GroupDefinition("OverdueType", "Overdue"),
            });
        }

        /// <summary>
        /// Method SideListViewModel > CreateSorts
        /// </summary>
        /// <returns>Method SortDefinition > CreateSorts <see cref="SortDefinitionCollection"/></returns>
        protected override SortDefinitionCollection CreateSorts()
        {
            // Each sort starts with a null ListSortDirection, so none is preselected in either
            // direction.
            return new SortDefinitionCollection(new SortDefinition[]
            {
                 new SortDefinition("Entity.InspectionTypeName", "Type", default(ListSortDirection?)),
                 new SortDefinition("Entity.InspectionDate", "Date", default(ListSortDirection?)),
                 new SortDefinition("Entity.Location", "Location", default(ListSortDirection?)),
                 new SortDefinition("Entity.CompanyName", "Company Name", default(ListSortDirection?)),
                 new SortDefinition("Entity.OutstandingFindings", "Outstanding", default(ListSortDirection?)),
                 new SortDefinition("Entity.OverdueFindings", "Overdue", default(ListSortDirection?))
            });
        }

        /// <summary>
        /// This method call when refresh SideListView
        /// </summary>
        /// <param name="parameter">Get SideList navigate parameter</param>
        public override async void Refresh(object parameter)
        {
            // A stored side filter replaces the current DashboardSideView before anything else,
            // including on the early return below.
            if (_sideFilterDetails != null)
            {
                DashboardSideView = _sideFilterDetails;
            }
            // Dirty state is cleared on the list and on the navigation context even when no
            // parameter is given.
            base.ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            // A null parameter, or one of any other type, yields default start parameters, so the
            // later member accesses on _startParameters cannot hit null.
            _startParameters = parameter as InspectionsStartParameters ?? new InspectionsStartParameters();
            var token = GetCurrentCancellationToken();
            // With no parameter the method stops here: nothing is loaded, base.Refresh is not
            // called, and _isInitialLoad keeps its value.
            if (parameter == null)
            {
                return;
            }
            _inspectionId = !(_startParameters == null || string.IsNullOrWhiteSpace(_startParameters.InspectionId)) ? _startParameters.InspectionId : _inspectionId;
            // Daughter-craft vessel views take the vessel filter and id from the parameters.
            // Otherwise a vessel already loaded in the module service wins and is written back
            // into the parameters; only without one are the parameter's filter and vessel id used.
            if (IsVesselView && IsDaughterCraftApplicable && _startParameters != null && _startParameters.Filter != null)
            {
                DashboardSideView.SelectedVesselFilter = _startParameters.Filter;
                DashboardSideView.SetSelectedVesselName();
                _vesselId = _startParameters.VesselId;
            }
            else
            {
                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _startParameters.VesselId = VMService.ModuleService.VesselDetails.VesselId;
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                }
                else
                {
                    DashboardSideView.SelectedVesselFilter = _startParameters.Filter;
                    _vesselId = _startParameters.VesselId;
                }
            }
            // Example: a parameter with InspectionTypeId set builds a fresh request from its
            // FromDate, ToDate and type. A later parameter with a blank type keeps that request
            // and only nulls its type id.
            if (!string.IsNullOrWhiteSpace(_startParameters.InspectionTypeId))
            {
                _searchParameters = new InspectionsOverviewForVesselsRequest();
                _searchParameters.StartDate = _startParameters.FromDate;
                _searchParameters.EndDate = _startParameters.ToDate;
                _searchParameters.InspectiontypeId = _startParameters.InspectionTypeId;
            }
            else if (_searchParameters != null)
            {
                _searchParameters.InspectiontypeId = null;
            }

            // Vessel header and mapped fleet are fetched in parallel with the token taken above.
            // The header uses the resolved vessel id, or GetVesselId() when that id is blank.
            await Task.WhenAll(
                GetVesselHeaderDetail(!string.IsNullOrWhiteSpace(_vesselId) ? _vesselId : GetVesselId(), token),
                GetCurrentMappedFleetByVesId(token));
            // Filter data and menus are rebuilt only when the flag is false, which skips them on
            // the refresh that follows an advanced search or an added inspection.
            if (!_isAdvanceSearchAppliedOrAddInspection)
            {
                await Task.WhenAll(
                  GetInspectionTypeFilter(token),
                  GetInspectionMaintainerAttribute(token));
                CreateAdditionalFilters();
                // InDays defaults to 0 when absent.
                _selectedDueCount = _startParameters?.InDays ?? 0;
                // Date selection is enabled only when no InspectionFilter was passed: a null
                // InspectionFilter gives true, and any value gives false.
                IsDateSelectEnabled = (_startParameters == null || !_startParameters.InspectionFilter.HasValue);
                if (DetentionFilters != null)
                {
                    // The old menu is cleaned up before replacement. The backing field is then
                    // assigned directly and the change is raised unconditionally, without Set's
                    // equality check.
                    DetentionFilters.Cleanup();
                }
                _detentionFilters = GetDetentionFiltersMenus();
                RaisePropertyChanged(() => DetentionFilters);
            }
            RaiseCommandChange();
            // Reset here so only one refresh is skipped. _isInitialLoad then turns false, so later
            // date edits reload the list.
            _isAdvanceSearchAppliedOrAddInspection = false;
            _isInitialLoad = false;
            // Planning takes priority: when both dialog flags are set, only planning opens.
            if (_startParameters.OpenPanningDialog)
            {
                ViewPlanning();
            }
            else if (_startParameters.OpenAddInspectionDialog && CanAddInspection())
            {
                // The request flag is cleared so a later refresh with the same parameters does not
                // reopen the dialog. The skip flag is set so the next refresh does not rebuild the
                // filters.
                _startParameters.OpenAddInspectionDialog = false;
                EvraTo.Contracts.DtoClasses.Inspection newInspection = new EvraTo.Contracts.DtoClasses.Inspection();
                _isAdvanceSearchAppliedOrAddInspection = true;
                newInspection.VesselId = _startParameters.VesselId;
                newInspection.InspectionTypeId = _startParameters.InspectionTypeId;
                // The new inspection carries the vessel and type from the start parameters, and
                // RefreshSideList is passed along with it to the dialog.
                AddInspectionParameters inspectionParameters = new AddInspectionParameters(newInspection, RefreshSideList, false);
                VMService.ModuleNavigationService.Inspection.NavigateAddEditInspectionDialog(NavigationContext, inspectionParameters);
            }
            // Runs last on every path that passes the null check, receiving the normalised start
            // parameters.
            base.Refresh(_startParameters);
        }

        #endregion
    }
}
