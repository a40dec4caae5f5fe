/*
 * Backs a planned-maintenance work-planning side filter panel. It loads lookup lists from data
 * services and turns each into a multi-select checkbox menu with an "All" entry. Dates, toggle
 * buttons and the vessel choice are written into a shared PlannedMaintenanceStartParameter, while
 * the checkbox menus keep their own state and are exposed through FilterList, WorkPlanningFilters
 * and WorkPlanningHistoryFilters. Menu-level callbacks, toggles and vessel changes call
 * RaiseFilterChange, which hands the parameter to ApplyFilterAction so the owner can re-query. The
 * constructor wires the parameter and the vessel sources, InitialiseFilters must then be awaited
 * to fetch the lists and build the menus, and Cleanup unhooks events and drops the held objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.Model;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using MaintenanceAttributeLookup = EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup;
using MaintenanceAttributeLookupCode = EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode;
using ResponsibleRankDetail = EvraTo.Contracts.Custom.PlannedMaintenance.ResponsibleRankDetail;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
    public class WorkPlanningSideFilterViewModel : BaseFilterViewModel
    {
        #region Private

        /// <summary>
        /// Job status lookups fetched by GetStatusListAsync. Both the "All" entry and the
        /// individual checkboxes of _statusList take their entities from this one list, so the All
        /// entry's Contains checks match the items by reference.
        /// </summary>
        private List<MaintenanceAttributeLookup> _filterStatusList;

        /// <summary>
        /// Planning-status lookups that feed _cowStatusFilter. The field is replaced only when a
        /// fetch returns at least one row, so an empty or cancelled fetch keeps the earlier list.
        /// </summary>
        private List<MaintenanceAttributeLookup> _cowStatusFilterList;

        /// <summary>
        /// Risk-factor lookups rebuilt by GetCOWRiskFactorFilterAsync as fresh copies of the
        /// service rows. The All entry and the item checkboxes of _cowRiskFactorFilter share these
        /// copies.
        /// </summary>
        private List<MaintenanceAttributeLookup> _cowRiskFactorFilterList;

        /// <summary>
        /// History planning-status lookups. They feed _cowStatusFilterForHistory, the only menu
        /// placed in WorkPlanningHistoryFilters.
        /// </summary>
        private List<MaintenanceAttributeLookup> _cowStatusFilterForHistoryList;

        /// <summary>
        /// Job status menu. SetupFilters places it in FilterList, so it must be built before
        /// SetupFilters runs.
        /// </summary>
        private MenuItemMultiSelection _statusList;

        private MenuItemMultiSelection _cowStatusFilter;

        private MenuItemMultiSelection _cowRiskFactorFilter;

        private MenuItemMultiSelection _cowStatusFilterForHistory;

        /// <summary>
        /// Set once by the constructor. When false, no responsibility ranks are fetched, the
        /// department tree is never built, and it is left out of FilterList and
        /// WorkPlanningFilters.
        /// </summary>
        private readonly bool _getResponsibilityFilter;

        private MenuItemMultiSelection _typeList;

        /// <summary>
        /// Job types from GetTypeListAsync. After that method runs this list is never null (it is
        /// set to an empty list when nothing comes back), which CreateAllType depends on because it
        /// calls ToArray on it without a null check.
        /// </summary>
        private List<Lookup> _filterTypeList;

        private MenuItemMultiSelection _priorityList;

        /// <summary>
        /// Toggle menu items kept in fields so that they can be placed into _additionalFilters
        /// after they are built.
        /// </summary>
        private MenuItemToggleButton _showDue;

        private MenuItemToggleButton _showPreviousMonthsOverdue;

        private MenuItemToggleButton _showCurrentMonthOverdue;

        /// <summary>
        /// Raw rank rows for the current vessel. They are null when the responsibility filter is
        /// off, when no vessel is chosen, or when the fetch was cancelled.
        /// GroupResponsibityByDepartment and GetResponsibilityRanks both read them.
        /// </summary>
        private List<ResponsibleRankDetail> _responsibilityRanks;

        private CommonVesselLookupControlViewModel _vesselLookup;

        private VesselFilters _vessels;

        /// <summary>
        /// The parameter object shared with the owner. Dates, toggles and vessel choice are written
        /// into it in place, and it is the argument passed to ApplyFilterAction.
        /// </summary>
        private PlannedMaintenanceStartParameter _filter;

        private bool _isVesselsOpen;

        private SpecialisedObservableCollection<object> _filtersList;

        /// <summary>
        /// Ids selected in the responsibility tree. They are refreshed from the tree after each
        /// rebuild and after each apply from the tree.
        /// </summary>
        private List<string> _responsibilityIdList;

        /// <summary>
        /// Built once on the first rank load and then reused. Each later load clears it and
        /// repopulates it instead of replacing it.
        /// </summary>
        private PathButtonTreeDropDownFilterViewModel _departmentResponsibilityTree;
        #endregion Private
        #region Properties

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get
            {
                return _vesselLookup;
            }
            set
            {
                Set(() => VesselLookup, ref _vesselLookup, value);
            }
        }
        public VesselFilters Vessels
        {
            get
            {
                return _vessels;
            }
        }
        public PlannedMaintenanceStartParameter Filter
        {
            get
            {
                return _filter;
            }
        }

        /// <summary>
        /// Setting this to true for the first time triggers lazy initialisation of the vessel tree.
        /// The tree is not loaded in Initialise.
        /// </summary>
        public bool IsVesselsOpen
        {
            get
            {
                return _isVesselsOpen;
            }
            set
            {
                // The hook runs only when Set reports that the value really changed, so setting
                // the same value again does not re-check initialisation.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        public SpecialisedObservableCollection<object> FilterList
        {
            get
            {
                return _filtersList;
            }
        }

        public List<string> ResponsibilityIdList
        {
            get
            {
                return _responsibilityIdList;
            }
            set
            {
                Set(() => ResponsibilityIdList, ref _responsibilityIdList, value);
            }
        }
        public PathButtonTreeDropDownFilterViewModel DepartmentResponsibilityTree
        {
            get
            {
                return _departmentResponsibilityTree;
            }
            set
            {
                Set(() => DepartmentResponsibilityTree, ref _departmentResponsibilityTree, value);
            }
        }
        private DateTime? _fromDate;
        /// <summary>
        /// The bound start date. A user change may pull ToDate forward and is copied into the
        /// filter. SetDates bypasses both of those steps.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                // OnFromDateChanged runs only on a real change. That keeps the range clamp and the
                // write-back to the filter from firing on a no-op assignment.
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    OnFromDateChanged();
                }
            }
        }
        private DateTime? _toDate;
        /// <summary>
        /// The bound end date. A user change may pull FromDate back and is copied into the filter
        /// through OnToDateChanged.
        /// </summary>
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                if (Set(() => ToDate, ref _toDate, value))
                {
                    OnToDateChanged();
                }
            }
        }

        private SpecialisedObservableCollection<object> _workPlanningFilters;
        /// <summary>
        /// Main panel menus. The collection is replaced as a whole by SetupWorkPlanningFilters, and
        /// the property change is raised so that bindings pick up the new instance.
        /// </summary>
        public SpecialisedObservableCollection<object> WorkPlanningFilters
        {
            get
            {
                return _workPlanningFilters;
            }
        }

        private SpecialisedObservableCollection<object> _workPlanningHistoryFilters;
        /// <summary>
        /// Holds only the history planning-status menu. It is rebuilt together with
        /// WorkPlanningFilters.
        /// </summary>
        public SpecialisedObservableCollection<object> WorkPlanningHistoryFilters
        {
            get
            {
                return _workPlanningHistoryFilters;
            }
        }

        private MenuItemGroup _additionalFilters;
        /// <summary>
        /// Group of the three Due/Overdue toggles. It is rebuilt on every GetFiltersAsync run.
        /// </summary>
        public MenuItemGroup AdditionalFilters
        {
            get
            {
                return _additionalFilters;
            }
        }
        #endregion

        #region Design Time

        /// <summary>
        /// Parameterless constructor for the designer. It fills sample vessel data only when
        /// IsInDesignMode is true, so at runtime the fields stay null and no data service is
        /// called.
        /// </summary>
        public WorkPlanningSideFilterViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                // A management-vessel tree with sample data, initialised right away so that the
                // designer has something to draw.
                _vessels = new VesselFilters(null, true, UserMenuItemType.ManagementVessel);
                _vessels.Initialise();

                // The lookup is given a preselected sample vessel detail so that the designer
                // shows a selected vessel.
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true)
                {
                    SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new EvraTo.DataServices.Shared.Contracts.Common.ManagementVesselDetail { VesselId = "SMPL001", VesselName = "Sample Vessel", AccountingCompanyId = "1492" }))
                };
            }
        }

        #endregion Design Time

        #region Construction & Destruction

        /// <summary>
        /// Stores the shared parameter, seeds the date pickers from it, subscribes to its change
        /// event and builds the vessel sources. Lookup menus are not built here, so
        /// InitialiseFilters must be awaited afterwards.
        /// </summary>
        public WorkPlanningSideFilterViewModel(PlannedMaintenanceStartParameter filter, INavigationContext context, bool getResponsibilityFilter = false)
            : base(context)
        {
            _filter = filter;
            this._getResponsibilityFilter = getResponsibilityFilter;

            if (_filter != null)
            {
                // SetDates writes the fields directly. The clamp and the write-back to the filter
                // therefore do not run, and the dates already in the filter are kept as they are.
                this.SetDates(_filter.StartDate, _filter.EndDate);
            }

            if (_filter != null)
            {
                // When something else raises the parameter's change event, the owner's
                // ApplyFilterAction is called as well. Cleanup removes this subscription.
                _filter.RaiseFilterChanged += RaiseFilterChange;
            }
            // Initialise runs even when filter is null. The vessel sources are then still created,
            // but the handlers that write to Filter would fail on a null Filter.
            Initialise();
        }

        #endregion Construction & Destruction

        #region Protected

        /// <summary>
        /// The single outlet for filter changes. The owner assigns it and receives the same
        /// parameter instance that the panel mutates. While it is null, changes are recorded in the
        /// parameter but nobody is told.
        /// </summary>
        public Action<PlannedMaintenanceStartParameter> ApplyFilterAction;

        /// <summary>
        /// Every path that applies a filter ends here: toggles, menu groups, vessel changes,
        /// responsibility applies and the parameter's own event. Cleanup sets _filter to null, so
        /// after Cleanup the action would receive null if it were still assigned, and Cleanup
        /// clears it for that reason.
        /// </summary>
        protected override void RaiseFilterChange()
        {
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction(_filter);
            }
        }

        /// <summary>
        /// Handles a pick in the vessel lookup control. It turns the lookup entity into a
        /// CompanyVessel menu item (or null when the entity is null) and stores it as the filter's
        /// vessel.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                Filter.MenuItem = VesselLookup.SelectedItem.Entity == null ? null : new UserMenuItem
                {
                    DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                    Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                    UserMenuItemType = UserMenuItemType.CompanyVessel
                };

                // Clears the tree's selection so that the tree and the lookup do not both show a
                // selected vessel. The choice just made in the lookup is the one that counts.
                if (Vessels != null && Vessels.SelectedItem != null)
                {
                    Vessels.SelectedItem.IsSelected = false;
                }
                // The rank reload starts without being awaited, so RaiseFilterChange below fires
                // before the responsibility tree reflects the new vessel.
                RaiseVesselChange();
                RaiseFilterChange();
            }
        }
        /// <summary>
        /// Lazy load of the vessel tree: it is initialised only once, on the first open. When
        /// initialisation finishes, the Initialised event leads to VesselTreeInitialisedAsync.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            if (_vessels != null && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }
        /// <summary>
        /// Handles a selection in the vessel tree. Only CompanyVessel entries replace
        /// Filter.MenuItem. Selecting a management-vessel or technical-office node keeps the
        /// previous vessel but still reloads ranks and raises a filter change.
        /// </summary>
        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null &&
                Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.CompanyVessel)
            {
                Filter.MenuItem = Vessels.SelectedItem.Entity;
            }

            // The rank reload starts without being awaited, as in the lookup handler, so the owner
            // is notified before the ranks arrive.
            RaiseVesselChange();

            RaiseFilterChange();
        }

        #endregion Protected

        #region Public

        #region With Parameters
        /// <summary>
        /// Creates the vessel tree, subscribes to it and creates the lookup control. The tree
        /// itself is only loaded later, when IsVesselsOpen becomes true.
        /// </summary>
        private void Initialise()
        {
            AddIsBusy();

            // The tree shows management vessels and technical offices. It also carries the
            // IsVesselWithoutCoyRequired setting as the code gives it.
            _vessels = new VesselFilters(null, true, UserMenuItemType.ManagementVessel, UserMenuItemType.TechnicalOffice)
            {
                IsVesselWithoutCoyRequired = 1
            };
            // Both handlers are removed in Cleanup before the tree is cleaned up, so the tree
            // cannot call back into this object after Cleanup.
            _vessels.ValueChanged += VesselsOnValueChanged;
            _vessels.Initialised += VesselTreeInitialised;

            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);

            RemoveIsBusy();
        }


        /// <summary>
        /// Event handlers cannot be awaited, so the async follow-up is started and discarded. An
        /// exception thrown inside it stays in the discarded task and does not reach this caller.
        /// </summary>
        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            _ = VesselTreeInitialisedAsync();
        }

        /// <summary>
        /// After the tree loads, it passes the tree to two shared helpers: a synchronous one that
        /// works on its office nodes and an awaited one that appends further nodes. The busy
        /// counter is held for the whole run.
        /// </summary>
        private async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();
            try
            {
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                // Released in finally so that the busy indicator cannot stay on if either helper
                // throws.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Only swaps the reference. The constructor's subscription to the old parameter's
        /// RaiseFilterChanged stays on that old object, the dates are not re-read, and the menus
        /// keep their current state until InitialiseFilters runs again.
        /// </summary>
        public void Refresh(PlannedMaintenanceStartParameter filter)
        {
            AddIsBusy();
            _filter = filter;
            RemoveIsBusy();
        }

        /// <summary>
        /// Reloads the responsibility tree for the vessel now in Filter.MenuItem. No cancellation
        /// token is passed, so this reload cannot be cancelled by GetFiltersAsync's token.
        /// </summary>
        private void RaiseVesselChange()
        {
            _ = SetupResponsibleRanksFilterAsync();
        }

        /// <summary>
        /// Raw setter for both dates. It writes the backing fields and raises change notifications,
        /// but skips the From/To clamp and does not copy the values into _filter.
        /// </summary>
        public void SetDates(DateTime? fromDate, DateTime? toDate)
        {
            _fromDate = fromDate;
            _toDate = toDate;

            RaisePropertyChanged(() => FromDate);
            RaisePropertyChanged(() => ToDate);
        }

        /// <summary>
        /// Keeps the range ordered. If the new From is later than To, To is moved up to equal From,
        /// so the range becomes a single day instead of being inverted. A null on either side skips
        /// the check. The filter is updated in every case.
        /// </summary>
        private void OnFromDateChanged()
        {
            if (_fromDate != null && _toDate != null && _fromDate > _toDate)
            {
                // Writes the field and raises the notification by hand instead of going through
                // the property setter. This keeps OnToDateChanged from running again.
                _toDate = _fromDate;
                RaisePropertyChanged(() => ToDate);
            }
            SetFilterDates();
        }

        /// <summary>
        /// The mirror of OnFromDateChanged. If the new To is earlier than From, From is moved back
        /// to equal To. A null on either side skips the clamp.
        /// </summary>
        private void OnToDateChanged()
        {
            if (_toDate != null && _fromDate != null && _toDate < _fromDate)
            {
                _fromDate = _toDate;
                RaisePropertyChanged(() => FromDate);
            }
            SetFilterDates();
        }

        /// <summary>
        /// Copies both dates into the shared parameter, nulls included. A cleared picker therefore
        /// also clears the filter's date. No filter change is raised here, so the new dates take
        /// effect on the next RaiseFilterChange.
        /// </summary>
        private void SetFilterDates()
        {
            if (_filter != null)
            {
                _filter.StartDate = _fromDate;
                _filter.EndDate = _toDate;
            }
        }

        #endregion

        #region Without Parameters

        /// <summary>
        /// Must be awaited after construction. It fetches every lookup list and builds all menu
        /// collections, so until it completes FilterList, WorkPlanningFilters and AdditionalFilters
        /// are null.
        /// </summary>
        public async Task InitialiseFilters()
        {
            await GetFiltersAsync();
        }
        /// <summary>
        /// FilterList order is: responsibility tree first (only when enabled), then the job status
        /// menu. The collection is rebuilt on every call and a property change is raised so that
        /// bindings switch to it.
        /// </summary>
        private void SetupFilters()
        {
            _filtersList = new SpecialisedObservableCollection<object>();
            if (_getResponsibilityFilter)
            {
                // DepartmentResponsibilityTree exists here because
                // SetupResponsibleRanksFilterAsync ran inside the WhenAll before this method, and
                // it builds the tree even when no ranks come back.
                _filtersList.Add(DepartmentResponsibilityTree);
            }
            _filtersList.Add(_statusList);

            RaisePropertyChanged(() => FilterList);
        }
        /// <summary>
        /// Builds the main and history collections in display order: planning status,
        /// responsibility tree (when enabled), job type, priority, risk factor. The history
        /// collection holds only the history status menu.
        /// </summary>
        private void SetupWorkPlanningFilters()
        {
            _workPlanningFilters = new SpecialisedObservableCollection<object>();
            _workPlanningHistoryFilters = new SpecialisedObservableCollection<object>();
            _workPlanningFilters.Add(_cowStatusFilter);
            _workPlanningHistoryFilters.Add(_cowStatusFilterForHistory);
            if (_getResponsibilityFilter)
            {
                _workPlanningFilters.Add(DepartmentResponsibilityTree);
            }
            _workPlanningFilters.Add(_typeList);
            _workPlanningFilters.Add(_priorityList);
            _workPlanningFilters.Add(_cowRiskFactorFilter);

            RaisePropertyChanged(() => WorkPlanningFilters);
            RaisePropertyChanged(() => WorkPlanningHistoryFilters);
        }
        /// <summary>
        /// Builds the three toggles from the filter's current flags. Turning any toggle on clears
        /// ShowAllScheduleTask. Turning a toggle off leaves ShowAllScheduleTask unchanged.
        /// </summary>
        private void SetUpAdditionalFilters()
        {
            _additionalFilters = new MenuItemGroup("");

            _showDue = new MenuItemToggleButton("Due", "DueGeometry", (item, isChecked) =>
            {
                // Filter here is the property rather than _filter, so a toggle used after Cleanup
                // (when _filter is null) would throw.
                Filter.ShowDue = isChecked;
                if (isChecked)
                {
                    Filter.ShowAllScheduleTask = false;
                }

                RaiseFilterChange();
            })
            {
                // The initial state comes from the parameter, and a missing parameter counts as
                // off. The lambda above does not run for this initial value.
                IsChecked = _filter?.ShowDue ?? false,
                DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Small
            };

            _showCurrentMonthOverdue = new MenuItemToggleButton("Overdue (Current Month)", "OverdueGeometry", (c, isChecked) =>
            {
                Filter.ShowCurrentMonthOverdue = isChecked;

                if (isChecked)
                {
                    Filter.ShowAllScheduleTask = false;
                }

                RaiseFilterChange();
            })
            {
                IsChecked = _filter?.ShowCurrentMonthOverdue ?? false,
                DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Small
            };

            _showPreviousMonthsOverdue = new MenuItemToggleButton("Overdue (Prior Months)", "OverdueGeometry", (o, isChecked) =>
            {
                Filter.ShowPreviousMonthsOverdue = isChecked;
                if (isChecked)
                {
                    Filter.ShowAllScheduleTask = false;
                }

                RaiseFilterChange();
            })
            {
                IsChecked = _filter?.ShowPreviousMonthsOverdue ?? false,
                DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Small
            };

            _additionalFilters.Items.Add(_showDue);
            _additionalFilters.Items.Add(_showCurrentMonthOverdue);
            _additionalFilters.Items.Add(_showPreviousMonthsOverdue);

            RaisePropertyChanged(() => AdditionalFilters);
        }
        /// <summary>
        /// Loads every lookup list at the same time under one cancellation token and then builds
        /// the menus. The build steps come after WhenAll because they read the fields that the
        /// fetches fill in.
        /// </summary>
        private async Task GetFiltersAsync()
        {
            // The previous token is released before a new one is taken, so each load works with
            // its own token.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                // Six fetches run in parallel. Each fetch catches its own cancellation. Any other
                // exception propagates out of WhenAll, and the menu build below is then skipped.
                await Task.WhenAll(GetStatusListAsync(token), SetupResponsibleRanksFilterAsync(token), GetTypeListAsync(token), GetCOWStatusFilterAsync(token), GetCOWRiskFactorFilterAsync(token), GetCOWStatusFilterForHistoryAsync(token));
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Runs even after a cancellation. The builders then use whatever the fields held
            // before, and the toggle group is recreated from the filter every time.
            SetUpAdditionalFilters();
            SetupFilters();
            SetupWorkPlanningFilters();
        }
        /// <summary>
        /// Fetches the history planning statuses. Cancellation or an empty result leaves the old
        /// list and the old menu in place. Only a non-empty result replaces the list and rebuilds
        /// the menu.
        /// </summary>
        private async Task GetCOWStatusFilterForHistoryAsync(System.Threading.CancellationToken token)
        {
            List<MaintenanceAttributeLookup> statusList = null;
            try
            {
                // Invoke API to fetch data for history planning status filter
                statusList = await VMService.DataService.VesselPMSService.GetCOWStatusFilterForHistory(token);
            }
            catch (OperationCanceledException)
            {
            }

            if (statusList != null && statusList.Any())
            {
                // Copied into a new list so that later changes to the service's list do not reach
                // the menu source.
                _cowStatusFilterForHistoryList = new List<MaintenanceAttributeLookup>(statusList);
                SetupCOWStatusFilterForHistory();
            }
        }
        /// <summary>
        /// Fetches the maintenance attributes for the single JobStatus lookup code. The status menu
        /// is rebuilt only when at least one row comes back.
        /// </summary>
        private async Task GetStatusListAsync(System.Threading.CancellationToken token)
        {
            List<MaintenanceAttributeLookup> statusList = null;
            List<MaintenanceAttributeLookupCode> lookupCode = new List<MaintenanceAttributeLookupCode>
            {
                MaintenanceAttributeLookupCode.JobStatus
            };

            try
            {
                // Invoke API to fetch data for filters
                statusList = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(lookupCode, token);
            }
            catch (OperationCanceledException)
            {
            }

            if (statusList != null && statusList.Any())
            {
                _filterStatusList = new List<MaintenanceAttributeLookup>(statusList);
                SetupStatusFilter();
            }
        }
        /// <summary>
        /// Fetches the planning statuses for the main panel. Cancellation or an empty result keeps
        /// the previous _cowStatusFilter.
        /// </summary>
        private async Task GetCOWStatusFilterAsync(System.Threading.CancellationToken token)
        {
            List<MaintenanceAttributeLookup> statusList = null;
            try
            {
                // Invoke API to fetch data for planning status filter
                statusList = await VMService.DataService.VesselPMSService.GetCOWStatusFilter(token);
            }
            catch (OperationCanceledException)
            {
            }

            if (statusList != null && statusList.Any())
            {
                _cowStatusFilterList = new List<MaintenanceAttributeLookup>(statusList);
                SetupCOWStatusFilter();
            }
        }

        /// <summary>
        /// Fetches the risk-factor attributes by lookup code through a different service, holding
        /// its own busy count on top of the one held by GetFiltersAsync.
        /// </summary>
        private async Task GetCOWRiskFactorFilterAsync(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            var request = new MaintenanceAttributeDetailRequest()
            {
                LookupCodes = new List<string>() { EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode.SecurityStatus) },
            };
            List<EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup> result = null;
            try
            {
                result = await VMService.DataService.SSMarineAPI.GetMaintenanceAttributeDetail(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Balances the AddIsBusy at the top of this method whether the call completes, is
                // cancelled or throws.
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                _cowRiskFactorFilterList = new List<MaintenanceAttributeLookup>();
                foreach (var item in result)
                {
                    // Each row is copied, and AttributeName is set from AttributeDescription. Menu
                    // labels are built from AttributeName, so risk-factor checkboxes show the
                    // description text.
                    _cowRiskFactorFilterList.Add(new MaintenanceAttributeLookup()
                    {
                        AttributeId = item.AttributeId,
                        AttributeDescription = item.AttributeDescription,
                        AttributeName = item.AttributeDescription,
                        LookupCode = item.LookupCode,
                        SortOrder = item.SortOrder,
                        PathButtonImage = item.PathButtonImage,
                        MlaParams = item.MlaParams
                    });
                }
                SetupCOWRiskFactorFilter();
            }
        }
        /// <summary>
        /// Fetches job types. Unlike the other fetches, it always leaves a non-null list (an empty
        /// one when nothing arrives) and always rebuilds both the type menu and the priority menu.
        /// The priority menu does not use this data and is built here anyway.
        /// </summary>
        private async Task GetTypeListAsync(System.Threading.CancellationToken token)
        {
            List<Lookup> typeList = null;
            try
            {
                // Invoke API to fetch data for filters
                typeList = await VMService.DataService.VesselServiceCoreAPI.GetJobType(null, token);
            }
            catch (OperationCanceledException)
            {
            }

            if (typeList != null && typeList.Any())
            {
                _filterTypeList = new List<Lookup>(typeList);
            }
            else
            {
                _filterTypeList = new List<Lookup>();
            }
            SetUpTypeFilter();
            SetupPriorityFilter();
        }

        /// <summary>
        /// Builds the priority menu from every WorkBasketPriority value with all items checked. It
        /// then narrows the selection from ShowCriticalWorkOrder and finally syncs the All entry to
        /// whether every item is checked.
        /// </summary>
        private void SetupPriorityFilter()
        {
            // The group-level callback is the one that notifies the owner. The per-item callbacks
            // below only keep the All entry in step with the items.
            _priorityList = new MenuItemMultiSelection(Constant.PriorityFilterName, item =>
            {
                RaiseFilterChange();
            }, CreateAllPriority())
            {
                DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Small,
                Icon = "FilterGeometry"
            };

            foreach (WorkBasketPriority workBasketPriority in Enum.GetValues(typeof(WorkBasketPriority)).OfType<WorkBasketPriority>())
            {
                // The label is the enum's metadata name followed by its key in brackets.
                _priorityList.Items.Add(new MenuItemCheckbox<WorkBasketPriority>($"{EnumValueConverter.GetEnumMetadata(workBasketPriority).Name} ({EnumsHelper.GetKeyValue(workBasketPriority)})", null, (item, b) =>
                {
                    if (_priorityList != null)
                    {
                        if (b)
                        {
                            // If this check leaves no item unchecked, the first multi-select entry
                            // (the All entry) is checked as well. Unchecking any item deselects
                            // the multi-select entries through UnSelectMulti.
                            if (!_priorityList.Items.Any(x => !x.IsChecked))
                            {
                                var itemToCheck = _priorityList.MultiSelectItems.FirstOrDefault();
                                itemToCheck?.Check();
                            }
                        }
                        else
                        {
                            _priorityList.UnSelectMulti();
                        }
                    }
                })
                { Entity = workBasketPriority, IsChecked = true });
            }

            // A null ShowCriticalWorkOrder leaves every priority checked. True keeps only Critical
            // checked and false keeps only NonCritical. Example: with true, Critical is checked
            // and NonCritical is not, so the sync below leaves All unchecked.
            if (_filter != null && _filter.ShowCriticalWorkOrder.HasValue)
            {
                if (_filter.ShowCriticalWorkOrder.Value)
                {
                    _priorityList.Items.ToList().Where(x => ((MenuItemCheckbox<WorkBasketPriority>)x).Entity == WorkBasketPriority.Critical).FirstOrDefault().IsChecked = true;
                    _priorityList.Items.ToList().Where(x => ((MenuItemCheckbox<WorkBasketPriority>)x).Entity == WorkBasketPriority.NonCritical).FirstOrDefault().IsChecked = false;
                }
                else
                {
                    _priorityList.Items.ToList().Where(x => ((MenuItemCheckbox<WorkBasketPriority>)x).Entity == WorkBasketPriority.Critical).FirstOrDefault().IsChecked = false;
                    _priorityList.Items.ToList().Where(x => ((MenuItemCheckbox<WorkBasketPriority>)x).Entity == WorkBasketPriority.NonCritical).FirstOrDefault().IsChecked = true;
                }
            }

            // Sets each multi-select entry to the AND of all item states. CreateAllPriority checks
            // All before the narrowing above, and this step corrects it.
            if (_priorityList.MultiSelectItems != null && _priorityList.MultiSelectItems.Any() && _priorityList.Items != null && _priorityList.Items.Any())
            {
                _priorityList.MultiSelectItems.ToList().ForEach(x => x.IsChecked = _priorityList.Items.All(y => y.IsChecked));
            }
        }

        /// <summary>
        /// The All entry covers every WorkBasketPriority value and starts checked.
        /// SetupPriorityFilter later unchecks it if the narrowing left any item unchecked.
        /// </summary>
        private MenuItemCheckbox CreateAllPriority()
        {
            var checkboxItem = CreateTypeMultiCheckBoxItemPriorityFilter(Constant.All, ((WorkBasketPriority[])Enum.GetValues(typeof(WorkBasketPriority))).Cast<WorkBasketPriority>().ToArray());
            checkboxItem.Check();
            return checkboxItem;
        }

        /// <summary>
        /// Builds a multi-select entry that carries a set of priorities. Checking it unchecks the
        /// other multi-select entries and makes the item checkboxes match the set exactly.
        /// Unchecking it unchecks every item. Example: with a set of {Critical}, Critical is
        /// checked and every other priority is unchecked.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemPriorityFilter(string name, params WorkBasketPriority[] priorities)
        {
            var result = new MenuItemCheckbox<List<WorkBasketPriority>>(name, null, (menuItem, isChecked) =>
            {
                // Captured when the callback runs, not when the entry is created, so it sees items
                // added after CreateAllPriority returns.
                var currentMenuItemCheckboxList = _priorityList.Items.OfType<MenuItemCheckbox<WorkBasketPriority>>().ToList();
                var menuItemCheckboxRemoveCurrentItem = _priorityList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var priorityList = ((MenuItemCheckbox<List<WorkBasketPriority>>)menuItem).Entity;

                if (isChecked)
                {
                    foreach (var item in menuItemCheckboxRemoveCurrentItem)
                    {
                        item.UnCheck();
                    }
                    foreach (var item in currentMenuItemCheckboxList)
                    {
                        if (priorityList.Contains(item.Entity))
                        {
                            item.Check();
                        }
                        else
                        {
                            item.UnCheck();
                        }
                    }
                }
                else
                {
                    foreach (var item in currentMenuItemCheckboxList)
                    {
                        item.UnCheck();
                    }
                }
            })
            {
                Entity = priorities.ToList()
            };
            return result;
        }

        /// <summary>
        /// Builds the job status menu from _filterStatusList, one checked item per status. If the
        /// parameter carries StatusIds, only the statuses whose AttributeId is in that list stay
        /// checked.
        /// </summary>
        private void SetupStatusFilter()
        {
            // CreateAllStatus runs before any item is added, but its callback reads
            // _statusList.Items only when the entry is toggled, by which time the items exist.
            _statusList = new MenuItemMultiSelection(Constant.StatusFilterName, item =>
            {
                RaiseFilterChange();
            }, CreateAllStatus())
            {
                DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Small,
                Icon = "FilterGeometry"
            };

            if (_filterStatusList != null)
            {
                _filterStatusList.ForEach(value =>
                {
                    _statusList.Items.Add(new MenuItemCheckbox<MaintenanceAttributeLookup>(value.AttributeName, null, (item, b) =>
                    {
                        if (_statusList != null)
                        {
                            if (b)
                            {
                                // When the last unchecked item gets checked, the All entry is
                                // checked too. Unchecking any item clears the multi-select
                                // entries.
                                if (!_statusList.Items.Any(x => !x.IsChecked))
                                {
                                    var itemToCheck = _statusList.MultiSelectItems.FirstOrDefault();
                                    if(itemToCheck != null)
                                    {
                                        itemToCheck.Check();
                                    }
                                }
                            }
                            else
                            {
                                _statusList.UnSelectMulti();
                            }
                        }
                    })
                    { Entity = value, IsChecked = true });
                });
            }

            // The All entry created above was checked regardless of StatusIds, and this loop
            // changes only the item checkboxes. Example: StatusIds {S2} against statuses S1, S2,
            // S3 leaves only S2 checked.
            if (_filter != null && _filter.StatusIds != null && _filter.StatusIds.Any())
            {
                foreach (MenuItem statusItem in _statusList.Items)
                {
                    statusItem.IsChecked = false;

                    if (statusItem is MenuItemCheckbox<MaintenanceAttributeLookup> selected)
                    {
                        statusItem.IsChecked = _filter.StatusIds.Any(x => x == selected.Entity.AttributeId);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the risk-factor menu in the same way, preselecting from RiskFactorIds. The All
        /// entry starts checked only when a parameter exists and has no risk-factor ids.
        /// </summary>
        private void SetupCOWRiskFactorFilter()
        {
            _cowRiskFactorFilter = new MenuItemMultiSelection(Constant.COWRiskFactorFilterName, item =>
            {
                RaiseFilterChange();
            }, CreateAllCOWRiskFactor())
            {
                DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Small,
                Icon = "FilterGeometry"
            };

            if (_cowRiskFactorFilterList != null)
            {
                _cowRiskFactorFilterList.ForEach(value =>
                {
                    _cowRiskFactorFilter.Items.Add(new MenuItemCheckbox<MaintenanceAttributeLookup>(value.AttributeName, null, (item, b) =>
                    {
                        if (_cowRiskFactorFilter != null)
                        {
                            if (b)
                            {
                                if (!_cowRiskFactorFilter.Items.Any(x => !x.IsChecked))
                                {
                                    var itemToSelect = _cowRiskFactorFilter.MultiSelectItems.FirstOrDefault();
                                    itemToSelect?.Check();
                                }
                            }
                            else
                            {
                                _cowRiskFactorFilter.UnSelectMulti();
                            }
                        }
                    })
                    { Entity = value, IsChecked = true });
                });
            }

            // Each item is first unchecked and then checked only if its AttributeId appears in
            // RiskFactorIds.
            if (_filter != null && _filter.RiskFactorIds != null && _filter.RiskFactorIds.Any())
            {
                foreach (MenuItem statusItem in _cowRiskFactorFilter.Items)
                {
                    statusItem.IsChecked = false;

                    if (statusItem is MenuItemCheckbox<MaintenanceAttributeLookup> selected)
                    {
                        statusItem.IsChecked = _filter.RiskFactorIds.Any(x => x == selected.Entity.AttributeId);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the main planning-status menu. It reads the same StatusIds as the job status and
        /// history menus, so one id list preselects all three.
        /// </summary>
        private void SetupCOWStatusFilter()
        {
            _cowStatusFilter = new MenuItemMultiSelection(Constant.PlanningStatusFilterName, item =>
            {
                RaiseFilterChange();
            }, CreateAllCOWStatus())
            {
                DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Small,
                Icon = "FilterGeometry"
            };

            if (_cowStatusFilterList != null)
            {
                _cowStatusFilterList.ForEach(value =>
                {
                    _cowStatusFilter.Items.Add(new MenuItemCheckbox<MaintenanceAttributeLookup>(value.AttributeName, null, (item, b) =>
                    {
                        if (_cowStatusFilter != null)
                        {
                            if (b)
                            {
                                if (!_cowStatusFilter.Items.Any(x => !x.IsChecked))
                                {
                                    var itemToSelect = _cowStatusFilter.MultiSelectItems.FirstOrDefault();
                                    itemToSelect?.Check();
                                }
                            }
                            else
                            {
                                _cowStatusFilter.UnSelectMulti();
                            }
                        }
                    })
                    { Entity = value, IsChecked = true });
                });
            }

            // An item whose AttributeId is not in StatusIds ends up unchecked, so ids from another
            // status list leave every item in this menu unchecked.
            if (_filter != null && _filter.StatusIds != null && _filter.StatusIds.Any())
            {
                foreach (MenuItem statusItem in _cowStatusFilter.Items)
                {
                    statusItem.IsChecked = false;

                    if (statusItem is MenuItemCheckbox<MaintenanceAttributeLookup> selected)
                    {
                        statusItem.IsChecked = _filter.StatusIds.Any(x => x == selected.Entity.AttributeId);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the history planning-status menu. Its All entry always starts checked, while the
        /// item checkboxes may be narrowed by StatusIds below.
        /// </summary>
        private void SetupCOWStatusFilterForHistory()
        {
            _cowStatusFilterForHistory = new MenuItemMultiSelection(Constant.HistoryPlanningStatusFilterName, item =>
            {
                RaiseFilterChange();
            }, CreateAllCOWStatusForHistory())
            {
                DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Small,
                Icon = "FilterGeometry"
            };

            if (_cowStatusFilterForHistoryList != null)
            {
                _cowStatusFilterForHistoryList.ForEach(value =>
                {
                    _cowStatusFilterForHistory.Items.Add(new MenuItemCheckbox<MaintenanceAttributeLookup>(value.AttributeName, null, (item, b) =>
                    {
                        if (_cowStatusFilterForHistory != null)
                        {
                            if (b)
                            {
                                if (!_cowStatusFilterForHistory.Items.Any(x => !x.IsChecked))
                                {
                                    var itemToSelect = _cowStatusFilterForHistory.MultiSelectItems.FirstOrDefault();
                                    itemToSelect?.Check();
                                }
                            }
                            else
                            {
                                _cowStatusFilterForHistory.UnSelectMulti();
                            }
                        }
                    })
                    { Entity = value, IsChecked = true });
                });
            }

            if (_filter != null && _filter.StatusIds != null && _filter.StatusIds.Any())
            {
                foreach (MenuItem statusItem in _cowStatusFilterForHistory.Items)
                {
                    statusItem.IsChecked = false;

                    if (statusItem is MenuItemCheckbox<MaintenanceAttributeLookup> selected)
                    {
                        statusItem.IsChecked = _filter.StatusIds.Any(x => x == selected.Entity.AttributeId);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the job type menu with labels in the form "LongDescription (Description)". If the
        /// parameter carries JobTypeIds, only the types whose Identifier is in that list stay
        /// checked.
        /// </summary>
        private void SetUpTypeFilter()
        {
            _typeList = new MenuItemMultiSelection(Constant.TypeFilterName, item =>
            {
                RaiseFilterChange();
            }, CreateAllType())
            {
                DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize.Small,
                Icon = "FilterGeometry"
            };

            if (_filterTypeList != null)
            {
                foreach (var type in _filterTypeList)
                {
                    _typeList.Items.Add(new MenuItemCheckbox<Lookup>($"{type.LongDescription} ({type.Description})", null, (item, b) =>
                    {
                        if (_typeList != null)
                        {
                            if (b)
                            {
                                if (!_typeList.Items.Any(x => !x.IsChecked))
                                {
                                    var itemToCheck = _typeList.MultiSelectItems.FirstOrDefault();
                                    if (itemToCheck != null)
                                    {
                                        itemToCheck.Check();
                                    }
                                }
                            }
                            else
                            {
                                _typeList.UnSelectMulti();
                            }
                        }
                    })
                    {
                        Entity = type,
                        IsChecked = true
                    });
                }

                // Preselection sits inside the null check on _filterTypeList, which
                // GetTypeListAsync always sets before this method runs. The cast assumes every
                // item is a Lookup checkbox, which holds because only those are added above.
                if (_filter != null && _filter.JobTypeIds != null && _filter.JobTypeIds.Any())
                {
                    _typeList.Items.ToList().ForEach(x =>
                    {
                        x.IsChecked = false;
                        var selected = x as MenuItemCheckbox<Lookup>;
                        x.IsChecked = _filter.JobTypeIds.Contains(selected.Entity.Identifier);
                    });
                }
            }
        }

        /// <summary>
        /// The All entry spans every fetched type. It starts checked only when there is no
        /// parameter or the parameter has no JobTypeIds, so that a saved type selection is not
        /// shown as "All".
        /// </summary>
        private MenuItemCheckbox CreateAllType()
        {
            var allOption = CreateTypeMultiCheckBoxItemTypeFilter(Constant.All, _filterTypeList.ToArray());
            if (_filter == null || _filter.JobTypeIds == null || !_filter.JobTypeIds.Any())
            {
                allOption.Check();
            }
            return allOption;
        }

        /// <summary>
        /// Same multi-select rule as for priorities: checking the entry checks exactly the types in
        /// its list and unchecks the other multi-select entries, and unchecking it unchecks every
        /// type. Contains compares Lookup instances, which matches because the entry and the items
        /// were built from the same list.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemTypeFilter(string name, params Lookup[] types)
        {
            var result = new MenuItemCheckbox<List<Lookup>>(name, null, (menuItem, isChecked) =>
            {
                var currentMenuItemCheckboxList = _typeList.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                var menuItemCheckboxRemoveCurrentItem = _typeList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var typeList = ((MenuItemCheckbox<List<Lookup>>)menuItem).Entity;

                if (isChecked)
                {
                    foreach (var item in menuItemCheckboxRemoveCurrentItem)
                    {
                        item.UnCheck();
                    }
                    foreach (var item in currentMenuItemCheckboxList)
                    {
                        if (typeList.Contains(item.Entity))
                        {
                            item.Check();
                        }
                        else
                        {
                            item.UnCheck();
                        }
                    }
                }
                else
                {
                    foreach (var item in currentMenuItemCheckboxList)
                    {
                        item.UnCheck();
                    }
                }
            })
            {
                Entity = types.ToList(),
            };
            return result;
        }

        /// <summary>
        /// The All entry always starts checked. With no fetched statuses its entity list is null,
        /// and checking the entry would then fail on typeList.Contains.
        /// </summary>
        private MenuItemCheckbox CreateAllStatus()
        {
            var allOption = CreateTypeMultiCheckBoxItemStatusFilter(Constant.All, _filterStatusList != null ? _filterStatusList.ToArray() : null);
            allOption.Check();
            return allOption;
        }

        /// <summary>
        /// Starts checked only when a parameter exists and has no StatusIds. With a null parameter
        /// the entry stays unchecked while every item is checked.
        /// </summary>
        private MenuItemCheckbox CreateAllCOWStatus()
        {
            var allOption = CreateTypeMultiCheckBoxItemCOWStatusFilter(Constant.All, _cowStatusFilterList != null ? _cowStatusFilterList.ToArray() : null);

            if (_filter != null && (_filter.StatusIds == null || !_filter.StatusIds.Any()))
            {
                allOption.Check();
            }
            return allOption;
        }

        /// <summary>
        /// Mirrors CreateAllCOWStatus but tests RiskFactorIds.
        /// </summary>
        private MenuItemCheckbox CreateAllCOWRiskFactor()
        {
            var allOption = CreateTypeMultiCheckBoxItemCOWRiskFactorFilter(Constant.All, _cowRiskFactorFilterList != null ? _cowRiskFactorFilterList.ToArray() : null);

            if (_filter != null && (_filter.RiskFactorIds == null || !_filter.RiskFactorIds.Any()))
            {
                allOption.Check();
            }
            return allOption;
        }

        /// <summary>
        /// Always starts checked, like CreateAllStatus, whether or not StatusIds narrow the items.
        /// </summary>
        private MenuItemCheckbox CreateAllCOWStatusForHistory()
        {
            var allOption = CreateTypeMultiCheckBoxItemCOWStatusFilterForHistory(Constant.All, _cowStatusFilterForHistoryList != null ? _cowStatusFilterForHistoryList.ToArray() : null);
            allOption.Check();
            return allOption;
        }

        /// <summary>
        /// Multi-select entry for job statuses. When checked, it checks the statuses in its list
        /// and unchecks the rest. Contains matches by reference because the entries and the items
        /// share the lookup instances from _filterStatusList.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemStatusFilter(string name, params MaintenanceAttributeLookup[] statusTypes)
        {
            var result = new MenuItemCheckbox<List<MaintenanceAttributeLookup>>(name, null, (menuItem, isChecked) =>
            {
                var currentMenuItemCheckboxList = _statusList.Items.OfType<MenuItemCheckbox<MaintenanceAttributeLookup>>().ToList();
                var menuItemCheckboxRemoveCurrentItem = _statusList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var typeList = ((MenuItemCheckbox<List<MaintenanceAttributeLookup>>)menuItem).Entity;

                if (isChecked)
                {
                    foreach (var item in menuItemCheckboxRemoveCurrentItem)
                    {
                        item.UnCheck();
                    }
                    foreach (var item in currentMenuItemCheckboxList)
                    {
                        if (typeList.Contains(item.Entity))
                        {
                            item.Check();
                        }
                        else
                        {
                            item.UnCheck();
                        }
                    }
                }
                else
                {
                    foreach (var item in currentMenuItemCheckboxList)
                    {
                        item.UnCheck();
                    }
                }
            })
            {
                Entity = statusTypes?.ToList(),
            };
            return result;
        }
        /// <summary>
        /// Multi-select entry for risk factors, with the same check and uncheck rules. Its list
        /// holds the copies made in GetCOWRiskFactorFilterAsync, the same instances the item
        /// checkboxes carry.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemCOWRiskFactorFilter(string name, params MaintenanceAttributeLookup[] statusTypes)
        {
            var result = new MenuItemCheckbox<List<MaintenanceAttributeLookup>>(name, null, (menuItem, isChecked) =>
            {
                var currentMenuItemCheckboxList = _cowRiskFactorFilter.Items.OfType<MenuItemCheckbox<MaintenanceAttributeLookup>>().ToList();
                var menuItemCheckboxRemoveCurrentItem = _cowRiskFactorFilter.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var typeList = ((MenuItemCheckbox<List<MaintenanceAttributeLookup>>)menuItem).Entity;

                if (isChecked)
                {
                    foreach (var item in menuItemCheckboxRemoveCurrentItem)
                    {
                        item.UnCheck();
                    }
                    foreach (var item in currentMenuItemCheckboxList)
                    {
                        if (typeList.Contains(item.Entity))
                        {
                            item.Check();
                        }
                        else
                        {
                            item.UnCheck();
                        }
                    }
                }
                else
                {
                    foreach (var item in currentMenuItemCheckboxList)
                    {
                        item.UnCheck();
                    }
                }
            })
            {
                Entity = statusTypes?.ToList(),
            };
            return result;
        }
        /// <summary>
        /// Multi-select entry for planning statuses, with the same rules. It reads _cowStatusFilter
        /// when toggled, so it works with whatever menu instance is current at that moment.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemCOWStatusFilter(string name, params MaintenanceAttributeLookup[] statusTypes)
        {
            var result = new MenuItemCheckbox<List<MaintenanceAttributeLookup>>(name, null, (menuItem, isChecked) =>
            {
                var currentMenuItemCheckboxList = _cowStatusFilter.Items.OfType<MenuItemCheckbox<MaintenanceAttributeLookup>>().ToList();
                var menuItemCheckboxRemoveCurrentItem = _cowStatusFilter.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var typeList = ((MenuItemCheckbox<List<MaintenanceAttributeLookup>>)menuItem).Entity;

                if (isChecked)
                {
                    foreach (var item in menuItemCheckboxRemoveCurrentItem)
                    {
                        item.UnCheck();
                    }
                    foreach (var item in currentMenuItemCheckboxList)
                    {
                        if (typeList.Contains(item.Entity))
                        {
                            item.Check();
                        }
                        else
                        {
                            item.UnCheck();
                        }
                    }
                }
                else
                {
                    foreach (var item in currentMenuItemCheckboxList)
                    {
                        item.UnCheck();
                    }
                }
            })
            {
                Entity = statusTypes?.ToList(),
            };
            return result;
        }

        /// <summary>
        /// Multi-select entry for history planning statuses, with the same rules applied to
        /// _cowStatusFilterForHistory.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemCOWStatusFilterForHistory(string name, params MaintenanceAttributeLookup[] statusTypes)
        {
            var result = new MenuItemCheckbox<List<MaintenanceAttributeLookup>>(name, null, (menuItem, isChecked) =>
            {
                var currentMenuItemCheckboxList = _cowStatusFilterForHistory.Items.OfType<MenuItemCheckbox<MaintenanceAttributeLookup>>().ToList();
                var menuItemCheckboxRemoveCurrentItem = _cowStatusFilterForHistory.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var typeList = ((MenuItemCheckbox<List<MaintenanceAttributeLookup>>)menuItem).Entity;

                if (isChecked)
                {
                    foreach (var item in menuItemCheckboxRemoveCurrentItem)
                    {
                        item.UnCheck();
                    }
                    foreach (var item in currentMenuItemCheckboxList)
                    {
                        if (typeList.Contains(item.Entity))
                        {
                            item.Check();
                        }
                        else
                        {
                            item.UnCheck();
                        }
                    }
                }
                else
                {
                    foreach (var item in currentMenuItemCheckboxList)
                    {
                        item.UnCheck();
                    }
                }
            })
            {
                Entity = statusTypes?.ToList(),
            };
            return result;
        }
        /// <summary>
        /// Reloads the ranks for the vessel in the filter and rebuilds the department tree from
        /// them. It does nothing when the responsibility filter is off. With no vessel identifier,
        /// or on cancellation, the tree is rebuilt empty.
        /// </summary>
        private async Task SetupResponsibleRanksFilterAsync(System.Threading.CancellationToken token = default)
        {
            if (!_getResponsibilityFilter)
            {
                return;
            }

            // Cleared first so that a failed or skipped fetch cannot leave the previous vessel's
            // ranks behind for GetResponsibilityRanks.
            _responsibilityRanks = null;

            // Build the responsibility filter
            try
            {
                if (_filter != null && _filter.MenuItem != null && !string.IsNullOrWhiteSpace(_filter.MenuItem.Identifier))
                {
                    _responsibilityRanks = await VMService.DataService.VesselServiceCoreAPI.GetVesselResponsibleRanks(Filter.MenuItem.Identifier, token);
                }
            }
            catch (OperationCanceledException) { }

            // Runs outside the try block, so the tree is rebuilt even after a cancellation, in
            // that case with no items.
            GroupResponsibityByDepartment(_responsibilityRanks);
        }

        /// <summary>
        /// Groups rank rows into a two-level tree: one node per distinct department name, with one
        /// child per rank. Example: ranks R1 and R2 in department D1 and R3 in D2 give node D1 with
        /// two children and node D2 with one.
        /// </summary>
        private void GroupResponsibityByDepartment(List<ResponsibleRankDetail> responsibilityRanks)
        {
            List<string> departments = null;

            List<TreeViewFilterItem> filterItems = new List<TreeViewFilterItem>();

            if (responsibilityRanks != null && responsibilityRanks.Any())
            {
                departments = responsibilityRanks.Select(x => x.DepartmentName).Distinct().ToList();
            }

            if(departments != null && departments.Any())
            {
                foreach(string departmentName in departments)
                {
                    string departmentId = null;
                    string departmentCode = null;

                    List<TreeViewFilterItem> childItems = new List<TreeViewFilterItem>();
                    if (responsibilityRanks.Where(x => x.DepartmentName == departmentName).Any())
                    {
                        // The department id and short code are taken from the first row carrying
                        // that name. Rows with the same name but different ids are merged under
                        // the first row's id.
                        departmentId = responsibilityRanks.Where(x => x.DepartmentName == departmentName).FirstOrDefault().DepartmentId;
                        departmentCode = responsibilityRanks.Where(x => x.DepartmentName == departmentName).FirstOrDefault().DepartmentShortCode;
                        // Child labels read "description (short code)", and each child's
                        // identifier is the crew rank id.
                        childItems.AddRange(responsibilityRanks.Where(x => x.DepartmentName == departmentName).Select(y => new TreeViewFilterItem(NavigationContext, null, $"{y.CrewRankDescription} ({y.CrewRankShortCode})", y.CrewRankId, TreeFilterNodeType.Value)).ToList());
                    }

                    filterItems.Add(new TreeViewFilterItem(NavigationContext, childItems, $"{departmentName} ({departmentCode})", departmentId, TreeFilterNodeType.Node));
                }
            }

            // The tree is created on the first load and reused afterwards. Cleanup followed by
            // CreateFilter swaps its contents without replacing the instance that the filter
            // collections hold.
            DepartmentResponsibilityTree = DepartmentResponsibilityTree ?? new PathButtonTreeDropDownFilterViewModel(NavigationContext, "Responsibility", "FilterGeometry", true);

            DepartmentResponsibilityTree.Cleanup();

            DepartmentResponsibilityTree.CreateFilter(filterItems);
            DepartmentResponsibilityTree.ApplyFilterAction += SetResponsibilityIdList;

            // A user with a department and a rank, who is not a head of department and whose rank
            // is not the Master rank key, defaults to their own rank. Everyone else, or a missing
            // user detail, gets every node selected.
            if(VMService.ModuleService != null && VMService.ModuleService.VesselUserDetail != null && 
                !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselUserDetail.DepId) && 
                !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselUserDetail.RankId) && 
                !(VMService.ModuleService.VesselUserDetail.IsHOD ?? false) && 
                !string.Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(OnBoardCrewRank.Master), VMService.ModuleService.VesselUserDetail.RankId, StringComparison.OrdinalIgnoreCase))
            {
                SelectDefaultResponsibility();
            }
            else
            {
                DepartmentResponsibilityTree.IsAllSelected = true;
            }

            // Takes the ids from the freshly set default selection without raising a filter
            // change. The owner is only notified when the tree's apply action fires.
            ResponsibilityIdList = DepartmentResponsibilityTree.GetSelectedFilterIds();
        }

        /// <summary>
        /// Looks for the top-level node whose identifier equals the user's department id. If it is
        /// found, the user's rank is picked inside it. If it is not found, the tree falls back to
        /// select-all.
        /// </summary>
        private void SelectDefaultResponsibility()
        {
            if (DepartmentResponsibilityTree == null)
            {
                return;
            }

            bool found = false;
            if (DepartmentResponsibilityTree.FilterItemsSource != null && DepartmentResponsibilityTree.FilterItemsSource.Any())
            {
                foreach(var department in DepartmentResponsibilityTree.FilterItemsSource)
                {
                    // Reads VesselUserDetail without a null check. The caller only reaches this
                    // method after checking that DepId and RankId are set.
                    if(department.Identifier == VMService.ModuleService.VesselUserDetail.DepId)
                    {
                        SelectDefaultRank(department);
                        found = true;
                        break;
                    }
                }
            }

            DepartmentResponsibilityTree.IsAllSelected = !found;
        }

        /// <summary>
        /// Checks the child whose identifier equals the user's rank id. If no child matches, the
        /// whole department node is checked instead. Either way the department is expanded so that
        /// the selection is visible.
        /// </summary>
        private void SelectDefaultRank(TreeViewFilterItem department)
        {
            bool found = false;
            foreach (var rank in department.ChildItems)
            {
                if (rank.Identifier == VMService.ModuleService.VesselUserDetail.RankId)
                {
                    rank.IsChecked = true;
                    found = true;
                    break;
                }
            }

            department.IsChecked = !found;
            department.IsExpanded = true;
        }

        /// <summary>
        /// Called by the tree's apply action. It refreshes ResponsibilityIdList from the current
        /// selection and then notifies the owner. RaiseFilterChange runs even when there is no
        /// tree.
        /// </summary>
        public void SetResponsibilityIdList()
        {
            if (DepartmentResponsibilityTree != null)
            {
                ResponsibilityIdList = DepartmentResponsibilityTree.GetSelectedFilterIds();
                var tempFilterItems = DepartmentResponsibilityTree.GetSelectedFilterItems();
                var rankFilterItems = DepartmentResponsibilityTree.GetSelectedFilterItems(true);

                var tempRankIdList = rankFilterItems != null ? rankFilterItems.Where(x => x.FilterType == TreeFilterNodeType.Value).Select(x => x.Identifier).ToList() : null;
            }
            RaiseFilterChange();
        }
        /// <summary>
        /// Returns every crew rank id loaded for the current vessel, regardless of what is selected
        /// in the tree. It returns null when ranks were never loaded, the fetch was skipped, or the
        /// responsibility filter is off.
        /// </summary>
        public List<string> GetResponsibilityRanks()
        {
            if(_responsibilityRanks == null)
            {
                return null;
            }
            return _responsibilityRanks.Select(x => x.CrewRankId).ToList();
        }
        #endregion

        #endregion

        #region Destruction

        /// <summary>
        /// Unhooks events before cleaning up the objects that raise them, then drops the
        /// references, so that no callback reaches this object afterwards. The base cleanup runs
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            if (_filter != null)
            {
                // The subscription made in the constructor is removed before the parameter is
                // cleaned up.
                _filter.RaiseFilterChanged -= RaiseFilterChange;
                _filter.Cleanup();
                _filter = null;
            }
            if (_vessels != null)
            {
                _vessels.ValueChanged -= VesselsOnValueChanged;
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.Cleanup();
                _vessels = null;
            }

            if (_filterStatusList != null)
            {
                _filterStatusList.Clear();
                _filterStatusList = null;
            }

            if (_statusList != null)
            {
                _statusList.Cleanup();
                _statusList = null;
            }
            if (_cowStatusFilterList != null)
            {
                _cowStatusFilterList.Clear();
                _cowStatusFilterList = null;
            }
            if (_cowStatusFilterForHistoryList != null)
            {
                _cowStatusFilterForHistoryList.Clear();
                _cowStatusFilterForHistoryList = null;
            }
            if (_cowStatusFilterForHistory != null)
            {
                _cowStatusFilterForHistory.Cleanup();
                _cowStatusFilterForHistory = null;
            }
            if (_cowStatusFilter != null)
            {
                _cowStatusFilter.Cleanup();
                _cowStatusFilter = null;
            }
            if (_responsibilityIdList != null)
            {
                _responsibilityIdList.Clear();
                _responsibilityIdList = null;
            }
            if (_departmentResponsibilityTree != null)
            {
                _departmentResponsibilityTree.Cleanup();
                _departmentResponsibilityTree = null;
            }
            if (_filtersList != null)
            {
                _filtersList.Cleanup();
                _filtersList = null;
            }
            // Clearing the owner's action means that any late RaiseFilterChange call does nothing
            // instead of reaching the owner.
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }
            if (_workPlanningFilters != null)
            {
                _workPlanningFilters.Cleanup();
                _workPlanningFilters = null;
            }
            if (_additionalFilters != null)
            {
                _additionalFilters.Cleanup();
                _additionalFilters = null;
            }
            base.Cleanup();
        }

        #endregion Destruction
    }
}
