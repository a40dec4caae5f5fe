/*
 * Backs the side filter panel of the spare forecast start screen, where the user picks a vessel
 * and narrows results by responsibility, priority, work order status and job type. Every pick is
 * written to or read from one shared PlannedMaintenanceStartParameter. Every change ends in
 * RaiseFilterChange, which hands that same object to ApplyFilterAction. Construction subscribes to
 * the filter's own change event, builds the vessel tree and lookup, then starts a load without
 * awaiting it: job types and statuses come first, then the three menus, and finally the controls
 * are published in SpareForecastFilters. Whenever the vessel changes, the ranks for that vessel
 * are fetched again and the department and rank tree is rebuilt with a default selection based on
 * the current user.
 */
using System;
using System.Linq;

using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.PlannedMaintenance.ViewModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.SpareForecast
{
    /// <summary>
    /// RaiseFilterChange is overridden here, so any call to it through the base class also reaches
    /// ApplyFilterAction.
    /// </summary>
    public class SpareForecastSideFilterViewModel : BaseFilterViewModel
    {
        #region Properties

        /// <summary>
        /// Set by the host screen; it receives the shared filter object each time a selection
        /// changes, and Cleanup clears it.
        /// </summary>
        public Action<PlannedMaintenanceStartParameter> ApplyFilterAction;
        /// <summary>
        /// Job types from the last successful load; it is replaced only when the service returns at
        /// least one entry.
        /// </summary>
        private List<Lookup> _filterTypeList;
        /// <summary>
        /// Work order statuses left after the excluded ones are removed in GetFilters; it feeds
        /// both the status menu items and its "All" entry.
        /// </summary>
        private List<Lookup> _filterStatusList;
        private MenuItemMultiSelection _priorityList;
        private MenuItemMultiSelection _statusList;
        private MenuItemMultiSelection _typeList;
        /// <summary>
        /// Number of rank records returned for the current vessel, or 0 when none were loaded.
        /// </summary>
        private int _totalResponsibilities;
        private CommonVesselLookupControlViewModel _vesselLookup;
        private VesselFilters _vessels;
        private PlannedMaintenanceStartParameter _filter;
        private bool _isVesselsOpen;
        /// <summary>
        /// Ids selected in the responsibility tree, refreshed after each rebuild, reset or apply of
        /// that tree.
        /// </summary>
        private List<string> _responsibilityIdList;
        private PathButtonTreeDropDownFilterViewModel _departmentResponsibilityTree;
        /// <summary>
        /// Holds the controls shown in the panel, in order: responsibility tree, priority, status,
        /// type. It stays empty until GetFilters completes.
        /// </summary>
        private SpecialisedObservableCollection<object> _spareForecastFilters;

        /// <summary>
        /// gets the _totalResponsibilities
        /// </summary>
        public int TotalResponsibilities
        {
            get { return _totalResponsibilities; }
        }

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set { Set(() => VesselLookup, ref _vesselLookup, value); }
        }

        /// <summary>
        /// gets the _vessels
        /// </summary>
        public VesselFilters Vessels
        {
            get { return _vessels; }
        }

        /// <summary>
        /// gets the _filter
        /// </summary>
        public PlannedMaintenanceStartParameter Filter
        {
            get { return _filter; }
        }

        /// <summary>
        /// gets or sets the IsVesselsOpen
        /// </summary>
        public bool IsVesselsOpen
        {
            get
            {
                return _isVesselsOpen;
            }
            set
            {
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        /// <summary>
        /// gets or sets the ResponsibilityIdList
        /// </summary>
        public List<string> ResponsibilityIdList
        {
            get { return _responsibilityIdList; }
            set { Set(() => ResponsibilityIdList, ref _responsibilityIdList, value); }
        }

        /// <summary>
        /// gets or sets the DepartmentResponsibilityTree
        /// </summary>
        public PathButtonTreeDropDownFilterViewModel DepartmentResponsibilityTree
        {
            get { return _departmentResponsibilityTree; }
            set { Set(() => DepartmentResponsibilityTree, ref _departmentResponsibilityTree, value); }
        }

        public SpecialisedObservableCollection<object> SpareForecastFilters => _spareForecastFilters;

        #endregion

        #region Constructor

        /// <summary>
        /// The passed filter is kept by reference, not copied, so the selections written here are
        /// visible to whoever supplied it. Cleanup later calls Cleanup on it.
        /// </summary>
        public SpareForecastSideFilterViewModel(PlannedMaintenanceStartParameter filter, INavigationContext context)
            : base(context)
        {
            _filter = filter;
            if (_filter != null)
            {
                // The filter object can raise its own change, and that change is passed on through
                // ApplyFilterAction too.
                _filter.RaiseFilterChanged += RaiseFilterChange;
            }

            // Runs even when filter is null. The vessel handlers later write to _filter.MenuItem
            // without a null check.
            Initialise();

        }

        /// <summary>
        /// Parameterless constructor for the designer, using a design navigation context; the
        /// sample vessel and tree are built only when IsInDesignMode is true.
        /// </summary>
        public SpareForecastSideFilterViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _vessels = new VesselFilters(null, true, UserMenuItemType.Fleet);
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, null, true)
                {
                    SelectedItem = new BaseScrollItem<VesselLookupWrapper>
                    {
                        Entity = new VesselLookupWrapper(new ManagementVesselDetail { VesselId = "DEMO001", VesselName = "Demo Vessel", AccountingCompanyId = "1492" })
                    }
                };
                _vessels.Initialise();
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Invoked with no subscriber is a no-op because of the null-conditional call.
        /// </summary>
        protected override void RaiseFilterChange()
        {
            ApplyFilterAction?.Invoke(_filter);
        }

        /// <summary>
        /// Loads the vessel tree lazily, the first time the vessels panel is opened, and not again
        /// once IsInitialised is true.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            if (_vessels != null
                && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }

        /// <summary>
        /// Fleet and Office nodes are ignored. Only a node typed Vessel becomes the filter's
        /// MenuItem, which is then followed by a rank reload and a filter change.
        /// </summary>
        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            if (Vessels != null
                && Vessels.SelectedItem != null
                && Vessels.SelectedItem.Entity != null
                && Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel)
            {
                // The tree's own menu item object is stored, unlike the lookup path, which builds
                // a new UserMenuItem.
                _filter.MenuItem = Vessels.SelectedItem.Entity;
                RaiseVesselChange();
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// The busy counter is released before the data arrives, because SetupSpareForecastFilters
        /// starts GetFilters without awaiting it.
        /// </summary>
        private void Initialise()
        {
            AddIsBusy();

            // The tree offers Fleet and Office grouping nodes as well as vessels, and includes
            // vessels without a company.
            _vessels = new VesselFilters(null, true, UserMenuItemType.Fleet, UserMenuItemType.Office)
            {
                IsVesselWithoutCoyRequired = (int)VesselDualCoyAccessType.AllVesselWithoutCoy
            };
            _vessels.ValueChanged += VesselsOnValueChanged;
            _vessels.Initialised += VesselTreeInitialised;

            // The lookup reports selections through VesselLookup_SelectedItemChanged, a second way
            // to set the vessel besides the tree.
            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);

            SetupSpareForecastFilters();

            RemoveIsBusy();
        }

        /// <summary>
        /// The event handler cannot be async-awaited, so the work is started and its task
        /// discarded.
        /// </summary>
        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            _ = VesselTreeInitialisedAsync();
        }

        /// <summary>
        /// After the vessel tree has loaded, its office node is replaced and extra nodes are
        /// fetched. The try/finally releases the busy counter even if that fetch throws.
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
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The argument is not used; the current VesselLookup.SelectedItem is read instead. When
        /// its Entity is null the vessel is cleared, and ranks and the filter are still refreshed.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null
                && VesselLookup.SelectedItem != null)
            {
                _filter.MenuItem = VesselLookup.SelectedItem.Entity != null ?
                    new UserMenuItem { DisplayText = VesselLookup.SelectedItem.Entity.VesselName, Identifier = VesselLookup.SelectedItem.Entity.VesselId, UserMenuItemType = UserMenuItemType.Vessel } : null;
                RaiseVesselChange();
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// Only the reference is swapped, inside a busy bracket. Menus and the responsibility tree
        /// are not rebuilt from the new filter.
        /// </summary>
        public void Refresh(PlannedMaintenanceStartParameter filter)
        {
            AddIsBusy();
            _filter = filter;
            RemoveIsBusy();
        }

        /// <summary>
        /// A new empty collection is created before the load starts, so bindings see an empty panel
        /// until GetFilters adds the controls.
        /// </summary>
        private void SetupSpareForecastFilters()
        {
            _spareForecastFilters = new SpecialisedObservableCollection<object>();
            if (DepartmentResponsibilityTree == null)
            {
                // Created up front so the tree exists before any rank load tries to fill it.
                DepartmentResponsibilityTree = new PathButtonTreeDropDownFilterViewModel(NavigationContext, "Responsibility", "FilterGeometry", true);
            }

            _ = GetFilters();
        }

        private async Task GetFilters()
        {
           // Both service calls share this token. On cancellation the exception is swallowed, the
           // lists stay null, and the menus are still built with only their "All" entries.
           var token = GetCurrentCancellationToken();

            List<Lookup> typeList = null;
            List<Lookup> status = null;
            var deptFilter = new DepartmentFilter { IsUsedInMarine = true };
            try
            {
                typeList = await VMService.DataService.VesselServiceCoreAPI.GetJobType(null, token);
                status = await VMService.DataService.VesselServiceCoreAPI
                    .GetWorkOrderStatusList(token);
            }
            catch (OperationCanceledException) { }

            // Loads ranks for whatever vessel the filter already holds, for example one supplied
            // by the caller before construction.
            RaiseVesselChange();
            if (typeList != null && typeList.Any()) { _filterTypeList = new List<Lookup>(typeList); }

            // After removal, only the remaining statuses reach _filterStatusList. If the service
            // returned only the excluded four, the list ends up empty rather than null.
            if (status != null && status.Any())
            {
                //As we dont show the completed ones
                status.RemoveAll(x => x.Identifier == JobStatus.InProgress.GetKeyValue()
                    || x.Identifier == JobStatus.Cancelled.GetKeyValue() || x.Identifier == JobStatus.Completed.GetKeyValue()
                    || x.Identifier == JobStatus.Overdue.GetKeyValue());

                _filterStatusList = new List<Lookup>(status);
            }

            // These must run after the lists above are set. Each "All" entry copies the current
            // list when it is created.
            SetupPriorityFilter();

            SetupStatusFilter();

            SetupTypeFilter();

            // Cleanup can set the collection to null while the service calls are awaited; in that
            // case nothing is published.
            if (_spareForecastFilters == null)
            {
                return;
            }
            _spareForecastFilters.Add(DepartmentResponsibilityTree);
            _spareForecastFilters.Add(_priorityList);
            _spareForecastFilters.Add(_statusList);
            _spareForecastFilters.Add(_typeList);
        }

        /// <summary>
        /// Fire-and-forget: callers continue at once, and TotalResponsibilities and the tree update
        /// when the rank call finishes.
        /// </summary>
        private void RaiseVesselChange()
        {
            _ = SetupResponsibleRanksFilter();
        }

        private async Task SetupResponsibleRanksFilter()
        {
            List<Contracts.Custom.PlannedMaintenance.ResponsibleRankDetail> responsibilityRanks = null;
            var token = GetCurrentCancellationToken();

            try
            {
                // Without a vessel identifier no request is made, so the count becomes 0 and the
                // tree is rebuilt empty.
                if (_filter != null && _filter.MenuItem != null && !string.IsNullOrWhiteSpace(_filter.MenuItem.Identifier))
                {
                    responsibilityRanks = await VMService.DataService.VesselServiceCoreAPI.GetVesselResponsibleRanks(Filter.MenuItem.Identifier, token);
                }
            }
            catch (OperationCanceledException) { }

            _totalResponsibilities = responsibilityRanks != null ? responsibilityRanks.Count : 0;
            RaisePropertyChanged(() => TotalResponsibilities);

            // Runs with null when loading was skipped or cancelled, which yields an empty tree.
            GroupResponsibityByDepartment(responsibilityRanks);
        }

        /// <summary>
        /// Builds one root per distinct department name, with each rank of that department as a
        /// leaf. Root id and short code come from the first record of that department. For example,
        /// two records in department "Deck" with short code "DK" produce the root "Deck (DK)" with
        /// two leaves labelled "description (short code)" and identified by CrewRankId.
        /// </summary>
        private void GroupResponsibityByDepartment(List<Contracts.Custom.PlannedMaintenance.ResponsibleRankDetail> responsibilityRanks)
        {
            List<string> departmentNames = null;
            List<TreeViewFilterItem> responsibilityTreeViewFilterItem = new List<TreeViewFilterItem>();

             if (responsibilityRanks != null && responsibilityRanks.Any())
            {
                departmentNames= responsibilityRanks.Select(x => x.DepartmentName).Distinct().ToList();
            }

            if (departmentNames != null && departmentNames.Any())
            {
                foreach (string departmentName in departmentNames)
                {
                    string departmentIdentifier = null; string departmentShortCode = null;
                    List<TreeViewFilterItem> responsibilityRanksFilterItems = new List<TreeViewFilterItem>();
                    if (responsibilityRanks.Where(x => x.DepartmentName == departmentName).Any())
                    {
                        departmentIdentifier = responsibilityRanks.Where(x => x.DepartmentName == departmentName).FirstOrDefault().DepartmentId;
                        departmentShortCode = responsibilityRanks.Where(x => x.DepartmentName == departmentName).FirstOrDefault().DepartmentShortCode;
                        responsibilityRanksFilterItems.AddRange(responsibilityRanks.Where(x => x.DepartmentName == departmentName).Select(y => new TreeViewFilterItem(NavigationContext, null, $"{y.CrewRankDescription} ({y.CrewRankShortCode})", y.CrewRankId, TreeFilterNodeType.Leaf)).ToList());
                    }

                    // Roots are added in the order the distinct names first appear in the service
                    // result.
                    responsibilityTreeViewFilterItem.Add(new TreeViewFilterItem(NavigationContext, responsibilityRanksFilterItems,
                        $"{departmentName} ({departmentShortCode})", departmentIdentifier, TreeFilterNodeType.Root));
                }
            }

            if (DepartmentResponsibilityTree == null)
            {
                DepartmentResponsibilityTree = new PathButtonTreeDropDownFilterViewModel(NavigationContext, "Responsibility", "FilterGeometry", true);
            }
            // Existing nodes are cleared before the new vessel's departments are loaded into the
            // same tree instance.
            DepartmentResponsibilityTree.Cleanup();
            DepartmentResponsibilityTree.CreateFilter(responsibilityTreeViewFilterItem);
            // Applying a selection in the tree updates ResponsibilityIdList and raises a filter
            // change.
            DepartmentResponsibilityTree.ApplyFilterAction += SetResponsibilityIdList;

            //If not HOD or Vessel Master, default the filter to the user's own dept and rank, else select all
            if (VMService.ModuleService != null 
                && VMService.ModuleService.VesselUserDetail != null
                && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselUserDetail.DepId)
                && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselUserDetail.RankId)
                && VMService.ModuleService.VesselUserDetail.IsHOD != true
                && !string.Equals(OnBoardCrewRank.Master.GetKeyValue(), VMService.ModuleService.VesselUserDetail.RankId, StringComparison.OrdinalIgnoreCase))
            {
                SelectDefaultResponsibility();
            }
            else
            {
                DepartmentResponsibilityTree.IsAllSelected = true;
            }
            
            // Read after the default selection so the list matches what the tree now shows.
            ResponsibilityIdList = DepartmentResponsibilityTree.GetSelectedFilterIds();
        }

        /// <summary>
        /// Looks for the root whose Identifier equals the user's DepId. When one is found, the
        /// selection is narrowed inside it and select-all is turned off; when none matches,
        /// select-all stays on.
        /// </summary>
        private void SelectDefaultResponsibility()
        {
            if (DepartmentResponsibilityTree == null)
                return;

            var userDepartmentRankSelected = false;
            if (DepartmentResponsibilityTree.FilterItemsSource != null
                && DepartmentResponsibilityTree.FilterItemsSource.Any())
            {
                //Check for user dept selected then their rank else def parent
                foreach (var responsibilityRoot in DepartmentResponsibilityTree.FilterItemsSource)
                {
                    // Compared with ordinary string equality, so case must match, unlike the
                    // Master rank check, which ignores case.
                    if (responsibilityRoot.Identifier == VMService.ModuleService.VesselUserDetail.DepId)
                    {
                        //Departments
                        SelectDefaultRank(responsibilityRoot);
                        userDepartmentRankSelected = true;
                        break;
                    }
                }

            }

            DepartmentResponsibilityTree.IsAllSelected = !userDepartmentRankSelected;
        }

        /// <summary>
        /// Checks only the leaf matching the user's RankId. If the department has no such leaf, the
        /// whole department root is checked instead. Either way the department is expanded so the
        /// choice is visible.
        /// </summary>
        private void SelectDefaultRank(TreeViewFilterItem department)
        {
            var ownRankSelected = false;
            //Ranks
            foreach (var rank in department.ChildItems)
            {
                if (rank.Identifier == VMService.ModuleService.VesselUserDetail.RankId)
                {
                    rank.IsChecked = true;
                    ownRankSelected = true;
                    break;
                }
            }
            department.IsChecked = !ownRankSelected;
            department.IsExpanded = true;
        }

        /// <summary>
        /// Public so it can be used as the tree's apply callback. The filter change is raised even
        /// when the tree is null.
        /// </summary>
        public void SetResponsibilityIdList()
        {
            if (DepartmentResponsibilityTree != null)
            { 
                ResponsibilityIdList = DepartmentResponsibilityTree.GetSelectedFilterIds();
                var selectedFilterItems = DepartmentResponsibilityTree.GetSelectedFilterItems();
                var selectedAllFilterItems = DepartmentResponsibilityTree.GetSelectedFilterItems(true);
                var leafResponsibilityIds = selectedAllFilterItems != null ? selectedAllFilterItems.Where(x => x.FilterType == TreeFilterNodeType.Leaf).Select(x => x.Identifier).ToList() : null;
            }
            RaiseFilterChange();
        }

        /// <summary>
        /// Builds the priority menu from every WorkBasketPriority value, all checked, with an "All"
        /// entry. Any change to the menu raises a filter change.
        /// </summary>
        private void SetupPriorityFilter()
        {
            _priorityList = new MenuItemMultiSelection(Constant.PriorityFilterName, item =>
            {
                RaiseFilterChange();
            }, CreateAllPriority())
            {
                DisplaySize = DisplaySize.Compact,
                Icon = "FilterGeometry"
            };

            foreach (WorkBasketPriority priority in Enum.GetValues(typeof(WorkBasketPriority)).OfType<WorkBasketPriority>())
            {
                // Labels combine the enum's metadata name with its key value in brackets.
                _priorityList.Items.Add(new MenuItemCheckbox<WorkBasketPriority>($"{priority.GetEnumMetadata().Name} ({priority.GetKeyValue()})", null,
                    (item, b) =>
                    {
                        // Checking an item when no item is left unchecked also checks the first
                        // multi-select entry, the "All" entry created here. Unchecking any item
                        // goes through UnSelectMulti.
                        if (_priorityList != null)
                        {
                            if (b)
                            {
                                if (!_priorityList.Items.Any(x => !x.IsChecked))
                                {
                                    var menuItem = _priorityList.MultiSelectItems.FirstOrDefault();
                                    menuItem?.Check();
                                }
                            }
                            else
                            {
                                _priorityList.UnSelectMulti();
                            }
                        }
                    })
                { Entity = priority, IsChecked = true });
            }

            // A ShowCritical value passed in overrides the default. For example, true leaves
            // Critical checked and NonCritical unchecked, false does the reverse; other priorities
            // stay checked.
            if (_filter != null && _filter.ShowCritical.HasValue)
            {
                var criticalMenu = _priorityList.Items
                    .ToList()
                    .FirstOrDefault(x => ((MenuItemCheckbox<WorkBasketPriority>)x).Entity == WorkBasketPriority.Critical);
                var nonCriticalMenu = _priorityList.Items
                    .ToList()
                    .FirstOrDefault(x => ((MenuItemCheckbox<WorkBasketPriority>)x).Entity == WorkBasketPriority.NonCritical);
                if (criticalMenu != null)
                {
                    criticalMenu.IsChecked = _filter.ShowCritical.Value;
                }
                if (nonCriticalMenu != null)
                {
                    nonCriticalMenu.IsChecked = !_filter.ShowCritical.Value;
                }
            }
        }

        /// <summary>
        /// The "All" entry's list holds every priority and it starts checked, matching the
        /// all-checked items.
        /// </summary>
        private MenuItemCheckbox CreateAllPriority()
        {
            var allMenu = CreateTypeMultiCheckBoxItemPriorityFilter(Constant.All, Enum.GetValues(typeof(WorkBasketPriority)).Cast<WorkBasketPriority>().ToArray());
            allMenu.Check();
            return allMenu;
        }

        /// <summary>
        /// Callback for a combined entry. Checking it unchecks the other combined entries, then
        /// checks exactly the items whose priority is in its list and unchecks the rest. For
        /// example, an entry holding only Critical leaves just Critical ticked. Unchecking it
        /// unchecks every item.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemPriorityFilter(string name,
            params WorkBasketPriority[] priorities)
        {
            return new MenuItemCheckbox<List<WorkBasketPriority>>(name, null, (menuItem, isChecked) =>
            {
                // The field is read when the callback runs, not when it is created, so it refers
                // to the menu built in SetupPriorityFilter.
                var items = _priorityList.Items.OfType<MenuItemCheckbox<WorkBasketPriority>>().ToList();
                var except = _priorityList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var checkbox = (MenuItemCheckbox<List<WorkBasketPriority>>)menuItem;

                if (isChecked)
                {
                    foreach (var item in except)
                    {
                        item.UnCheck();
                    }

                    foreach (var item in items)
                    {
                        if (checkbox.Entity.Contains(item.Entity)) { item.Check(); }
                        else { item.UnCheck(); }
                    }
                }
                else
                {
                    foreach (var item in items)
                    {
                        item.UnCheck();
                    }
                }

            })
            { Entity = priorities.ToList() };
        }

        /// <summary>
        /// Same pattern as the priority menu, but its items come from the loaded status lookups.
        /// With no statuses loaded, only the "All" entry exists.
        /// </summary>
        private void SetupStatusFilter()
        {
            _statusList = new MenuItemMultiSelection(Constant.StatusFilterName, item =>
            {
                RaiseFilterChange();
            }, CreateAllStatus())
            {
                DisplaySize = DisplaySize.Compact,
                Icon = "FilterGeometry"
            };

            if (_filterStatusList != null)
            {
                foreach (var status in _filterStatusList)
                {
                    _statusList.Items.Add(new MenuItemCheckbox<Lookup>($"{status.LongDescription} ({status.Description})", null,
                        (item, b) =>
                        {
                            if (_statusList != null)
                            {
                                if (b)
                                {
                                    if (!_statusList.Items.Any(x => !x.IsChecked))
                                    {
                                        var menuItem = _statusList.MultiSelectItems.FirstOrDefault();
                                        menuItem?.Check();
                                    }
                                }
                                else
                                {
                                    _statusList.UnSelectMulti();
                                }
                            }
                        })
                    { Entity = status, IsChecked = true });
                }

                // When the caller passed WorkOrderIds, each status is checked only if its
                // Identifier is in that list. For example, ids {"A"} leave just the status with
                // Identifier "A" ticked.
                if (_filter != null && _filter.WorkOrderIds != null && _filter.WorkOrderIds.Any())
                {
                    _statusList.Items.ToList().ForEach(x =>
                    {
                        x.IsChecked = false;

                        // Every item in Items was added above as MenuItemCheckbox<Lookup>, so the
                        // cast finds one here.
                        MenuItemCheckbox<Lookup> xCheckbox = x as MenuItemCheckbox<Lookup>;
                        {
                            x.IsChecked = _filter.WorkOrderIds.Contains(xCheckbox.Entity.Identifier);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// The entry copies the status list into an array at creation time, so statuses loaded
        /// later are not part of it.
        /// </summary>
        private MenuItemCheckbox CreateAllStatus()
        {
            var allMenu = CreateTypeMultiCheckBoxItemStatusFilter(Constant.All, (_filterStatusList ?? new List<Lookup>()).ToArray());
            allMenu.Check();
            return allMenu;
        }

        /// <summary>
        /// Same logic as the priority version. Contains finds the items because both the entry and
        /// the items were built from the same Lookup objects in _filterStatusList.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemStatusFilter(string name,
            params Lookup[] statuses)
        {
            return new MenuItemCheckbox<List<Lookup>>(name, null, (menuItem, isChecked) =>
            {
                var items = _statusList.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                var except = _statusList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var checkbox = (MenuItemCheckbox<List<Lookup>>)menuItem;

                if (isChecked)
                {
                    foreach (var item in except)
                    {
                        item.UnCheck();
                    }

                    foreach (var item in items)
                    {
                        if (checkbox.Entity.Contains(item.Entity)) { item.Check(); }
                        else { item.UnCheck(); }
                    }
                }
                else
                {
                    foreach (var item in items)
                    {
                        item.UnCheck();
                    }
                }

            })
            { Entity = statuses.ToList() };
        }

        /// <summary>
        /// Same pattern again for job types; the JobTypeIds passed by the caller preselect matching
        /// types by Identifier.
        /// </summary>
        private void SetupTypeFilter()
        {
            _typeList = new MenuItemMultiSelection(Constant.TypeFilterName, item =>
            {
                RaiseFilterChange();
            }, CreateAllType())
            {
                DisplaySize = DisplaySize.Compact,
                Icon = "FilterGeometry"
            };

            if (_filterTypeList != null)
            {
                foreach (var type in _filterTypeList)
                {
                    _typeList.Items.Add(new MenuItemCheckbox<Lookup>($"{type.LongDescription} ({type.Description})", null,
                        (item, b) =>
                        {
                            if (_typeList != null)
                            {
                                if (b)
                                {
                                    if (!_typeList.Items.Any(x => !x.IsChecked))
                                    {
                                        var menuItem = _typeList.MultiSelectItems.FirstOrDefault();
                                        menuItem?.Check();
                                    }
                                }
                                else
                                {
                                    _typeList.UnSelectMulti();
                                }
                            }
                        })
                    { Entity = type, IsChecked = true });
                }

                if (_filter != null && _filter.JobTypeIds != null && _filter.JobTypeIds.Any())
                {
                    _typeList.Items.ToList().ForEach(x =>
                    {
                        x.IsChecked = false;

                        MenuItemCheckbox<Lookup> xCheckbox = x as MenuItemCheckbox<Lookup>;
                        {
                            x.IsChecked = _filter.JobTypeIds.Contains(xCheckbox.Entity.Identifier);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Copies the current job type list into the entry's array, or uses an empty one when no
        /// types are loaded.
        /// </summary>
        private MenuItemCheckbox CreateAllType()
        {
            var allMenu = CreateTypeMultiCheckBoxItemTypeFilter(Constant.All, (_filterTypeList ?? new List<Lookup>()).ToArray());
            allMenu.Check();
            return allMenu;
        }

        /// <summary>
        /// Same checking rules as the status entry, applied to _typeList items.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemTypeFilter(string name,
            params Lookup[] types)
        {
            return new MenuItemCheckbox<List<Lookup>>(name, null, (menuItem, isChecked) =>
            {
                var items = _typeList.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                var except = _typeList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                var checkbox = (MenuItemCheckbox<List<Lookup>>)menuItem;

                if (isChecked)
                {
                    foreach (var item in except)
                    {
                        item.UnCheck();
                    }

                    foreach (var item in items)
                    {
                        if (checkbox.Entity.Contains(item.Entity)) { item.Check(); }
                        else { item.UnCheck(); }
                    }
                }
                else
                {
                    foreach (var item in items)
                    {
                        item.UnCheck();
                    }
                }

            })
            { Entity = types.ToList() };
        }

        /// <summary>
        /// Checks every item and every multi-select entry in all three menus, then reapplies the
        /// user-based responsibility default. It does not call RaiseFilterChange itself.
        /// </summary>
        public void ResetFilters()
        {
            if (_typeList != null)
            {
                if (_typeList.Items != null && _typeList.Items.Any())
                {
                    _typeList.Items.ToList().ForEach(x => x.IsChecked = true);
                }

                if (_typeList.MultiSelectItems != null && _typeList.MultiSelectItems.Any())
                {
                    _typeList.MultiSelectItems.ToList().ForEach(x => x.IsChecked = true);
                }
            }

            if (_priorityList != null)
            {
                if (_priorityList.Items != null && _priorityList.Items.Any())
                {
                    _priorityList.Items.ToList().ForEach(x => x.IsChecked = true);
                }

                if (_priorityList.MultiSelectItems != null && _priorityList.MultiSelectItems.Any())
                {
                    _priorityList.MultiSelectItems.ToList().ForEach(x => x.IsChecked = true);
                }
            }

            if (_statusList != null)
            {
                if (_statusList.Items != null && _statusList.Items.Any())
                {
                    _statusList.Items.ToList().ForEach(x => x.IsChecked = true);

                    // Here the multi-select entries are reset only when the status menu has items,
                    // unlike the type and priority menus.
                    if (_statusList.MultiSelectItems != null && _statusList.MultiSelectItems.Any())
                    {
                        _statusList.MultiSelectItems.ToList().ForEach(x => x.IsChecked = true);
                    }
                }
            }
            //If not HOD or Vessel Master, default the filter to the user's own dept and rank, else select all
            if (VMService.ModuleService != null
                && VMService.ModuleService.VesselUserDetail != null
                && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselUserDetail.DepId)
                && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselUserDetail.RankId)
                && VMService.ModuleService.VesselUserDetail.IsHOD != true
                && !string.Equals(OnBoardCrewRank.Master.GetKeyValue(), VMService.ModuleService.VesselUserDetail.RankId, StringComparison.OrdinalIgnoreCase))
            {
                SelectDefaultResponsibility();
            }
            else
            {
                DepartmentResponsibilityTree.IsAllSelected = true;
            }

            // Same as the last step of GroupResponsibityByDepartment, so ResponsibilityIdList
            // matches the reset tree.
            ResponsibilityIdList = DepartmentResponsibilityTree.GetSelectedFilterIds();
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Unsubscribes from every event subscribed in the constructor and Initialise before
        /// releasing objects, so later events from them no longer reach this instance. The filter
        /// passed in is cleaned up here too.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselLookup != null)
            {
                VesselLookup.Cleanup();
                VesselLookup = null;
            }

            if (_filter != null)
            {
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

            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }

            if (_filterTypeList != null)
            {
                _filterTypeList.Clear();
                _filterTypeList = null;
            }

            if (_filterStatusList != null)
            {
                _filterStatusList.Clear();
                _filterStatusList = null;
            }

            if (_priorityList != null)
            {
                _priorityList = null;
            }

            if (_statusList != null)
            {
                _statusList = null;
            }

            if (_typeList != null)
            {
                _typeList = null;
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
            if (_spareForecastFilters != null)
            {
                _spareForecastFilters.Cleanup();
                _spareForecastFilters = null;
            }

            // Runs last, after every field of this class has been released.
            base.Cleanup();
        }
        #endregion
    }
}
