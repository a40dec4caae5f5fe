/*
 * Drives the work-history side filter panel, keeping one PlannedMaintenanceStartParameter up to
 * date and passing it to ApplyFilterAction each time the user changes a vessel, daughter craft,
 * toggle, job type, reschedule reason or rank selection. The vessel comes from one of two sources,
 * chosen in Initialise: a daughter craft tree in vessel view when daughter craft apply, or
 * otherwise a VesselFilters tree together with a vessel lookup. Either path writes Filter.MenuItem
 * and then raises the filter change. GetFilters loads job types and reschedule reasons and builds
 * the WorkHistoryFilters collection. GetResponsibilityAndHistoryRankFilter loads ranks for
 * Filter.MenuItem.Identifier, so a vessel must be selected before it runs. Cleanup unhooks every
 * event this class subscribes to before releasing its children and the filter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    public class WorkHistorySideFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Receives the shared filter object on every change; the owning screen sets it, and
        /// Cleanup clears it so later events reach no one.
        /// </summary>
        public Action<PlannedMaintenanceStartParameter> ApplyFilterAction;
        /// <summary>
        /// Multi-select for reschedule reasons, holding an "All" item plus one checkbox per entry
        /// of _rescheduleTypes.
        /// </summary>
        private MenuItemMultiSelection _rescheduleTypeList;
        private List<Lookup> _typeFilterList;
        /// <summary>
        /// Fetched reschedule reasons plus one extra "Work Order" entry, or null when nothing was
        /// fetched.
        /// </summary>
        private List<MaintenanceAttributeLookup> _rescheduleTypes;
        /// <summary>
        /// Raw responsibility ranks fetched for the current vessel; these are grouped by department
        /// to build DepartmentResponsibilityTree.
        /// </summary>
        private List<ResponsibleRankDetail> _responsibilityFilterList;
        /// <summary>
        /// Raw ranks returned by the work order history service; these are grouped the same way to
        /// build DoneByRankDepartmentTree.
        /// </summary>
        private List<ResponsibleRankDetail> _workOrderHistoryRanks;
        private CommonVesselLookupControlViewModel _vesselLookup;
        /// <summary>
        /// Only created outside the daughter craft path, so it is null in vessel view when daughter
        /// craft apply.
        /// </summary>
        private VesselFilters _vessels;
        private PlannedMaintenanceStartParameter _filter;
        private bool _isVesselsOpen;
        private MenuItemGroup _additionalFilters;
        private SpecialisedObservableCollection<object> _workHistoryFilters;
        private MenuItemMultiSelection _responsibilityList;
        private MenuItemMultiSelection _typeList;
        private MenuItemToggleButton _showCritical;
        private PathButtonTreeDropDownFilterViewModel _departmentResponsibilityTree;
        private List<string> _responsibilityIdList;
        private int _totalResponsibilities;
        private MenuItemMultiSelection _doneByRankList;
        private PathButtonTreeDropDownFilterViewModel _doneByRankDepartmentTree;
        private List<string> _doneByRankIdList;
        private int _totalWorkOrderHistoryRanks;
        private MenuItemToggleButton _showUnplannedTasks;
        private DaughterCraftTreeViewModel _daughterTree;
        private MenuItemToggleButton _showHistoryWithReportedEform;

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get => _vesselLookup;
            set => Set(() => VesselLookup, ref _vesselLookup, value);
        }
        public VesselFilters Vessels => _vessels;
        public PlannedMaintenanceStartParameter Filter => _filter;

        /// <summary>
        /// Opening the vessel dropdown is what triggers the first load of the vessel tree.
        /// </summary>
        public bool IsVesselsOpen
        {
            get => _isVesselsOpen;
            set
            {
                // Set returns true only when the value actually changes, so reopening an already
                // open panel does not repeat the check.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        public MenuItemGroup AdditionalFilters => _additionalFilters;

        public SpecialisedObservableCollection<object> WorkHistoryFilters => _workHistoryFilters;

        public PathButtonTreeDropDownFilterViewModel DepartmentResponsibilityTree
        {
            get => _departmentResponsibilityTree;
            set => Set(() => DepartmentResponsibilityTree, ref _departmentResponsibilityTree, value);
        }

        /// <summary>
        /// Identifiers selected in the responsibility tree, refreshed whenever that tree applies a
        /// selection.
        /// </summary>
        public List<string> ResponsibilityIdList
        {
            get => _responsibilityIdList;
            set => Set(() => ResponsibilityIdList, ref _responsibilityIdList, value);
        }

        /// <summary>
        /// Number of responsibility ranks fetched for the vessel, or 0 when the call returned
        /// nothing or was cancelled.
        /// </summary>
        public int TotalResponsibilities => _totalResponsibilities;

        public PathButtonTreeDropDownFilterViewModel DoneByRankDepartmentTree
        {
            get => _doneByRankDepartmentTree;
            set => Set(() => DoneByRankDepartmentTree, ref _doneByRankDepartmentTree, value);
        }

        /// <summary>
        /// Identifiers selected in the done-by-rank tree, refreshed whenever that tree applies a
        /// selection.
        /// </summary>
        public List<string> DoneByRankIdList
        {
            get => _doneByRankIdList;
            set => Set(() => DoneByRankIdList, ref _doneByRankIdList, value);
        }

        public int TotalWorkOrderHistoryRanks => _totalWorkOrderHistoryRanks;

        public DaughterCraftTreeViewModel DaughterTree
        {
            get => _daughterTree;
            set => Set(() => DaughterTree, ref _daughterTree, value);
        }

        /// <summary>
        /// The filter may be null; toggles then start unchecked. Any handlers that write to Filter,
        /// however, expect it to be set by the time they run.
        /// </summary>
        public WorkHistorySideFilterViewModel(PlannedMaintenanceStartParameter filter, INavigationContext context) :
            base(context)
        {
            _filter = filter;
            if (_filter != null)
            {
                // Changes raised by the filter object itself go through the same path as changes
                // made in the panel.
                _filter.RaiseFilterChanged += RaiseFilterChange;
            }

            // Runs after the subscription so the vessel sources and toggle buttons are built
            // around the filter just stored.
            Initialise();
        }

        /// <summary>
        /// Design-time constructor: it only fills sample vessel data when the designer is running
        /// and leaves every runtime member unset.
        /// </summary>
        public WorkHistorySideFilterViewModel() :
            base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _vessels = new VesselFilters(null, true, UserMenuItemType.Vessel);
                _vessels.Initialise();
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);
                VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(
                    new ManagementVesselDetail()
                    {
                        VesselId = "DEMO001",
                        VesselName = "Sample Vessel",
                        AccountingCompanyId = "1492"
                    }
                ));
            }
        }

        /// <summary>
        /// Passes the same filter instance each time, not a copy, so receivers see the latest
        /// values of every field.
        /// </summary>
        protected override void RaiseFilterChange()
        {
            ApplyFilterAction?.Invoke(_filter);
        }

        /// <summary>
        /// Callback from the vessel lookup; it reads VesselLookup.SelectedItem rather than the
        /// argument it is given.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                // A selected row with no entity clears the vessel filter; otherwise the lookup row
                // becomes a Vessel-type menu item built from its name and id.
                Filter.MenuItem = VesselLookup.SelectedItem.Entity == null
                    ? null
                    : new UserMenuItem()
                    {
                        DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                        Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    };

                // Clears the tree's highlighted vessel so the tree and the lookup do not both
                // appear to hold the active choice.
                if (Vessels != null && Vessels.SelectedItem != null)
                {
                    Vessels.SelectedItem.IsSelected = false;
                }

                RaiseVesselChange();
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// Called from the daughter craft tree; it assumes the tree always passes a non-null item,
        /// because the item is dereferenced whenever Filter is set.
        /// </summary>
        public void OnSelectedCraftChanged(DaughterCraftTreeResponseViewModel selectedItem)
        {
            if (Filter != null)
            {
                Filter.MenuItem = selectedItem.GetUserMenuItemFromObject();
            }

            RaiseVesselChange();
            RaiseFilterChange();
        }

        /// <summary>
        /// The tree is initialised at most once; later opens find IsInitialised already true and
        /// skip the load.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            if (_vessels != null && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }

        /// <summary>
        /// Handles a selection in the vessel tree. In vessel view with daughter craft, the first
        /// event only builds the daughter craft tree. Outside vessel view, only Vessel-type nodes
        /// update the filter, so technical office nodes are ignored here.
        /// </summary>
        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            if (IsVesselView && IsDaughterCraftApplicable && DaughterTree == null)
            {
                // Built lazily the first time it is needed and kept afterwards, because the
                // DaughterTree == null check stops it being rebuilt.
                DaughterTree = new DaughterCraftTreeViewModel(NavigationContext,(selectedIte) =>
                {
                    OnSelectedCraftChanged(selectedIte);
                } );
                DaughterTree.Initialise();
            }
            else if (Vessels != null && Vessels.SelectedItem != null &&
                Vessels.SelectedItem.Entity != null &&
                Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel &&
                !IsVesselView)
            {
                Filter.MenuItem = Vessels.SelectedItem.Entity;
                RaiseVesselChange();
                RaiseFilterChange();
            }
        }

        private void RaiseVesselChange()
        {
        }

        /// <summary>
        /// Runs the two rank loads one after the other; both read Filter.MenuItem.Identifier, so
        /// Filter and its MenuItem must already be set.
        /// </summary>
        public async Task GetResponsibilityAndHistoryRankFilter()
        {
            await SetupResponsibleRanksFilter();
            await SetupWorkHistoryRanksFilter();
        }


        private async Task SetupResponsibleRanksFilter()
        {
            // A cancelled request is swallowed, and the method goes on with whatever list the
            // field held before, which may be null.
            var token = GetCurrentCancellationToken();
            try
            {
                _responsibilityFilterList = await VMService.DataService.VesselServiceCoreAPI.GetVesselResponsibleRanks(Filter.MenuItem.Identifier, token);
            }
            catch (OperationCanceledException)
            { }

            // Drops any old responsibility multi-select from the shared filter collection before
            // the tree is rebuilt.
            if (_workHistoryFilters != null)
            {
                _workHistoryFilters.Remove(_responsibilityList);
            }
            _responsibilityList = null;
            _totalResponsibilities = _responsibilityFilterList != null ? _responsibilityFilterList.Count : 0;
            RaisePropertyChanged(() => TotalResponsibilities);

            List<TreeViewFilterItem> departmentsList = GroupResponsibityByDepartment(_responsibilityFilterList);
            // Reuses the tree instance GetFilters may already have put into WorkHistoryFilters, so
            // the panel keeps showing the same object once it is refilled.
            if (DepartmentResponsibilityTree == null)
            {
                DepartmentResponsibilityTree = new PathButtonTreeDropDownFilterViewModel(NavigationContext, "Responsibility", "FilterGeometry", true);
            }
            // Clears the previous vessel's nodes before new ones are created.
            DepartmentResponsibilityTree.Cleanup();
            DepartmentResponsibilityTree.CreateFilter(departmentsList);
            DepartmentResponsibilityTree.ApplyFilterAction += SetResponsibilityIdList;
            // Every rank starts selected, and the id list is then read back so it matches the new
            // tree before the user changes anything.
            DepartmentResponsibilityTree.IsAllSelected = true;
            ResponsibilityIdList = DepartmentResponsibilityTree.GetSelectedFilterIds();

        }

        private async Task SetupWorkHistoryRanksFilter()
        {
            // Same load-and-rebuild sequence as the responsibility filter, driven by the work
            // order history rank service and the done-by-rank tree.
            var token = GetCurrentCancellationToken();
            try
            {
                _workOrderHistoryRanks = await VMService.DataService.VesselPMSService.GetWorkOrderHistoryRanks(Filter.MenuItem.Identifier, token);
            }
            catch (OperationCanceledException)
            { }

            if (_workHistoryFilters != null)
            {
                _workHistoryFilters.Remove(_doneByRankList);
            }
            _doneByRankList = null;
            _totalWorkOrderHistoryRanks = _workOrderHistoryRanks != null ? _workOrderHistoryRanks.Count : 0;
            RaisePropertyChanged(() => TotalWorkOrderHistoryRanks);

            // The history ranks come back as ResponsibleRankDetail, so the same department
            // grouping is used.
            List<TreeViewFilterItem> departmentsList = GroupResponsibityByDepartment(_workOrderHistoryRanks);
            if (DoneByRankDepartmentTree== null)
            {
                DoneByRankDepartmentTree = new PathButtonTreeDropDownFilterViewModel(NavigationContext, "Done By Rank", "FilterGeometry", true);
            }
            DoneByRankDepartmentTree.Cleanup();
            DoneByRankDepartmentTree.CreateFilter(departmentsList);
            DoneByRankDepartmentTree.ApplyFilterAction += SetDoneByRankList;
            DoneByRankDepartmentTree.IsAllSelected = true;
            DoneByRankIdList = DoneByRankDepartmentTree.GetSelectedFilterIds();
        }

        /// <summary>
        /// Builds a two-level tree: one parent node per distinct DepartmentName, with one child per
        /// rank in that department. A null or empty input gives an empty list.
        /// </summary>
        private List<TreeViewFilterItem> GroupResponsibityByDepartment(List<ResponsibleRankDetail> ranks)
        {
            List<string> deptNames = null;
            List<TreeViewFilterItem> departmentsList = new List<TreeViewFilterItem>();
            if((ranks != null) && ranks.Any())
            {
                // Distinct keeps the first-seen order of departments, so the tree follows the
                // order the service returned.
                deptNames = ranks.Select(x=>x.DepartmentName).Distinct().ToList();
            }
            if ((deptNames != null) && deptNames.Any())
            {
                foreach (string departmentName in deptNames)
                {
                    string deptId = null;
                    string deptCode = null;
                    List<TreeViewFilterItem> children = new List<TreeViewFilterItem>();
                    // This always holds for a name taken from the same list; the department id and
                    // short code come from the first rank carrying that name.
                    if (ranks.Where(x => x.DepartmentName == departmentName).Any())
                    {
                        deptId = ranks.Where(x => x.DepartmentName == departmentName).FirstOrDefault().DepartmentId;
                        deptCode = ranks.Where(x => x.DepartmentName == departmentName).FirstOrDefault().DepartmentShortCode;
                        // Example: ranks (Deck, DK, Master, MST) and (Deck, DK, Chief Officer,
                        // C/O) give a parent "Deck (DK)" with children "Master (MST)" and "Chief
                        // Officer (C/O)", each child keyed by its CrewRankId.
                        children.AddRange(ranks.Where(x => x.DepartmentName == departmentName)
                            .Select(y => new TreeViewFilterItem(NavigationContext, null, $"{y.CrewRankDescription} ({y.CrewRankShortCode})", y.CrewRankId, TreeFilterNodeType.SafetyTypeDisplay)));
                    }
                    // Parent nodes are keyed by DepartmentId and marked SafetyMajorDisplay;
                    // children are marked SafetyTypeDisplay, which is how leaf ranks are told
                    // apart later.
                    departmentsList.Add(new TreeViewFilterItem(NavigationContext, children, $"{departmentName} ({deptCode})", deptId, TreeFilterNodeType.SafetyMajorDisplay));                   
                }
            }

            return departmentsList ?? new List<TreeViewFilterItem>();

        }

        /// <summary>
        /// Subscribed to the responsibility tree's ApplyFilterAction; it stores the selected ids
        /// and then pushes the filter out.
        /// </summary>
        public void SetResponsibilityIdList()
        {
            if (DepartmentResponsibilityTree != null)
            {
                // GetSelectedFilterIds is the only result kept in a property; the parent and child
                // item lists read below are not stored.
                ResponsibilityIdList = DepartmentResponsibilityTree.GetSelectedFilterIds();
                List<TreeViewFilterItem> deptList = DepartmentResponsibilityTree.GetSelectedFilterItems();
                List<TreeViewFilterItem> children = DepartmentResponsibilityTree.GetSelectedFilterItems(true);
                List<string> responsibility = children?.Where(x=>x.FilterType == TreeFilterNodeType.SafetyTypeDisplay).Select(x => x.Identifier).ToList();
            }
            RaiseFilterChange();
        }

        /// <summary>
        /// Subscribed to the done-by-rank tree's ApplyFilterAction; it mirrors
        /// SetResponsibilityIdList for the done-by-rank selection.
        /// </summary>
        public void SetDoneByRankList()
        {
            if (DoneByRankDepartmentTree != null)
            {
                DoneByRankIdList = DoneByRankDepartmentTree.GetSelectedFilterIds();
                List<TreeViewFilterItem> deptList = DoneByRankDepartmentTree.GetSelectedFilterItems();
                List<TreeViewFilterItem> children = DoneByRankDepartmentTree.GetSelectedFilterItems(true);
                List<string> responsibility = children?.Where(x=>x.FilterType == TreeFilterNodeType.SafetyTypeDisplay).Select(x => x.Identifier).ToList();
            }
            RaiseFilterChange();
        }


        /// <summary>
        /// The busy indicator wraps the synchronous setup of the vessel sources, the lookup and the
        /// toggle buttons.
        /// </summary>
        private void Initialise()
        {
            AddIsBusy();

            // Exactly one vessel source is built: the daughter craft tree in vessel view with
            // daughter craft, otherwise the VesselFilters tree, which offers vessels and technical
            // offices.
            if (IsVesselView && IsDaughterCraftApplicable)
            {
                DaughterTree = new DaughterCraftTreeViewModel(NavigationContext,(selectedIte) =>
                {
                    OnSelectedCraftChanged(selectedIte);
                } );
                DaughterTree.Initialise();
            }
            else
            {
                _vessels = new VesselFilters(null, true, UserMenuItemType.Vessel
                    , UserMenuItemType.TechnicalOffice);
                _vessels.IsVesselWithoutCoyRequired = 1;
                // The tree loads lazily when opened, and the extra nodes are added only once its
                // Initialised event fires.
                _vessels.ValueChanged += VesselsOnValueChanged;
                _vessels.Initialised += VesselTreeInitialised;
            }
            
            // The vessel lookup is built on both paths.
            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);
            InitialiseAdditionalFilters();
            RemoveIsBusy();
        }
        /// <summary>
        /// Syncs a craft chosen elsewhere back into the panel: outside vessel view it becomes the
        /// lookup's selected vessel, while in vessel view the daughter tree selects the matching
        /// vessel id. A null item is ignored.
        /// </summary>
        public void OnSelectedCraftChanged(CraftHeaderDetailsResponseViewModel selectedItem)
        {
            if (!IsVesselView && VesselLookup != null && selectedItem != null)
            {
                // Only the vessel id and name are carried over; no other fields of the detail are
                // filled.
                VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>()
                {
                    Entity = new VesselLookupWrapper(new ManagementVesselDetail()
                    {
                        VesselId = selectedItem.VesselId,
                        VesselName = selectedItem.VesselName
                    })
                };
            }
            else if (selectedItem != null && IsVesselView && IsDaughterCraftApplicable &&
                     DaughterTree != null && DaughterTree.DaughterCraftTree != null)
            {
                DaughterTree.SetSelectedItemFromVesselId(selectedItem.VesselId);
            }
        }
        /// <summary>
        /// Event handlers cannot be awaited here, so the async work runs on its own and handles its
        /// busy state itself.
        /// </summary>
        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            VesselTreeInitialisedAsync();
        }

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

        private void InitialiseAdditionalFilters()
        {
            // Holds the three boolean toggles. Each one writes straight into Filter and raises a
            // change, and each starts from the matching filter value, or unchecked when there is
            // no filter.
            _additionalFilters = new MenuItemGroup("");
            _showCritical = new MenuItemToggleButton("Critical", new ResourceIcon("CriticalWorkOrderGeometry"), (item, isChecked) =>
            {
                Filter.ShowCritical = isChecked;
                RaiseFilterChange();
            })
            { IsChecked = _filter?.ShowCritical ?? false };

            _showUnplannedTasks = new MenuItemToggleButton("Unplanned Tasks", new ResourceIcon("ReportWorkDoneGeometry"), (item, isChecked) =>
            {
                Filter.ShowUnplannedTasks = isChecked;
                RaiseFilterChange();
            }){ IsChecked = _filter?.ShowUnplannedTasks ?? false };

            _showHistoryWithReportedEform =new MenuItemToggleButton("Reported E-form", new ResourceIcon("ViewReportEformGeometry"), (item, isChecked) =>
            {
                Filter.ShowHistoryWithReportedEform = isChecked;
                RaiseFilterChange();
            }){ IsChecked = _filter?.ShowHistoryWithReportedEform ?? false };
                
            _additionalFilters.Items.Add(_showCritical);
            _additionalFilters.Items.Add(_showUnplannedTasks);
            _additionalFilters.Items.Add(_showHistoryWithReportedEform);
        }

        /// <summary>
        /// Loads job types and reschedule reasons, builds their multi-selects, and publishes a new
        /// WorkHistoryFilters collection holding, in this order, the responsibility tree, types,
        /// reschedule reasons and done-by-rank tree.
        /// </summary>
        public async Task GetFilters()
        {
            var token = GetCurrentCancellationToken();
            // Only the reschedule-reason attribute group is requested.
            List<MaintenanceAttributeLookup> rescheduleTypeIds = null;
            List<MaintenanceAttributeLookupCode> lookupCode = new List<MaintenanceAttributeLookupCode>()
                { MaintenanceAttributeLookupCode.RescheduleReason };
            DepartmentFilter deptFilter = new DepartmentFilter() { IsUsedInMarine = true };
            try
            {
                // If either call is cancelled, the remaining setup continues with the earlier or
                // null results.
                _typeFilterList = await VMService.DataService.VesselServiceCoreAPI.GetJobType(null, token);
                rescheduleTypeIds = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(lookupCode, token);
            }
            catch (OperationCanceledException)
            {
            }

            // Created here if the rank loads have not run yet, so the collection has an instance
            // that the rank loaders fill later.
            if (DepartmentResponsibilityTree == null)
            {
                DepartmentResponsibilityTree = new PathButtonTreeDropDownFilterViewModel(NavigationContext, "Responsibility", "FilterGeometry", true);
            }

            if (DoneByRankDepartmentTree == null)
            {
                DoneByRankDepartmentTree = new PathButtonTreeDropDownFilterViewModel(NavigationContext, "Done By Rank", "FilterGeometry", true);
            }

            // The extra "None" / "Work Order" entry is appended after the fetched reasons, and
            // only when at least one reason came back; otherwise _rescheduleTypes keeps its
            // earlier value.
            if (rescheduleTypeIds != null && rescheduleTypeIds.Any())
            {
                _rescheduleTypes = new List<MaintenanceAttributeLookup>(rescheduleTypeIds)
                    { new MaintenanceAttributeLookup(){AttributeId = "None",AttributeName = "Work Order",AttributeDescription = "Work Order"} };
            }
            // Both setups read the lists prepared above, so they have to run after the fetches and
            // before the collection is assembled.
            SetupTypeFilter();
            SetupRescheduleFilter();
            _workHistoryFilters = new SpecialisedObservableCollection<object>
            {
                DepartmentResponsibilityTree,
                _typeList,
                _rescheduleTypeList,
                DoneByRankDepartmentTree
            };
            // The collection is replaced rather than edited, so the notification is needed for
            // bound views to pick up the new instance.
            RaisePropertyChanged(() => WorkHistoryFilters);
        }

        /// <summary>
        /// Replaces the filter object that later handlers and toggles write to.
        /// </summary>
        public void Refresh(PlannedMaintenanceStartParameter filter)
        {
            AddIsBusy();
            _filter = filter;
            RaiseVesselChange();
            RemoveIsBusy();
        }

        private void SetupRescheduleFilter()
        {
            // The "All" item is passed in at construction, and every reschedule entry is then
            // added as a checkbox that starts checked.
            _rescheduleTypeList = new MenuItemMultiSelection(Constant.RescheduleFilterName,
                (item) =>
                {
                    RaiseFilterChange();
                },
                CreateAllReschedule()
            )
            { DisplaySize = DisplaySize.TreeView, Icon = "FilterGeometry" };
            if (_rescheduleTypes != null)
            {
                _rescheduleTypes.ForEach(
                    (value) =>
                    {
                        _rescheduleTypeList.Items.Add(new MenuItemCheckbox<MaintenanceAttributeLookup>(
                            value.AttributeName,
                            null,
                            (item, b) =>
                            {
                                // Keeps "All" consistent with the children: ticking a child when
                                // no checkbox in Items is left unchecked re-checks the first
                                // multi-select item, and unticking any child clears the multi
                                // selection.
                                if (_rescheduleTypeList != null)
                                {
                                    if (b)
                                    {
                                        if (!_rescheduleTypeList.Items.Any((x) => !x.IsChecked))
                                        {
                                            MenuItem firstItem = _rescheduleTypeList.MultiSelectItems.FirstOrDefault();
                                            if (firstItem != null)
                                                firstItem.Check();
                                        }
                                    }
                                    else
                                    {
                                        _rescheduleTypeList.UnSelectMulti();
                                    }
                                }
                            })
                        { Entity = value, IsChecked = true });
                    });
            }
        }

        /// <summary>
        /// The combined item's entity lists every reschedule entry, or nothing when none were
        /// loaded, and it starts checked to match the all-checked children.
        /// </summary>
        private MenuItemCheckbox CreateAllReschedule()
        {
            MenuItemCheckbox item = CreateTypeMultiCheckBoxItemRescheduleFilter(Constant.All, (_rescheduleTypes ?? new List<MaintenanceAttributeLookup>()).ToArray());
            item.Check();
            return item;
        }

        /// <summary>
        /// Checking this item unchecks the other multi-select items and checks exactly the children
        /// whose entity is in its list; unchecking it unchecks every child.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemRescheduleFilter(string name, params MaintenanceAttributeLookup[] rescheduleTypes)
        {
            MenuItemCheckbox<List<MaintenanceAttributeLookup>> item = new MenuItemCheckbox<List<MaintenanceAttributeLookup>>
                              (name,
                              null,
                              (menuItem, isChecked) =>
                              {
                                  List<MenuItemCheckbox<MaintenanceAttributeLookup>> childs =
                                      _rescheduleTypeList.Items.OfType<MenuItemCheckbox<MaintenanceAttributeLookup>>().ToList();
                                  List<MenuItem> otherItems = _rescheduleTypeList.MultiSelectItems.Where((x) => !Equals(x, menuItem)).ToList();
                                  // The entity comes from the item that raised the callback, so
                                  // the same handler works for any combined item built here.
                                  List<MaintenanceAttributeLookup> selectedValues = ((MenuItemCheckbox<List<MaintenanceAttributeLookup>>)menuItem).Entity;
                                  if (isChecked)
                                  {
                                      foreach (MenuItem otherItem in otherItems)
                                      {
                                          otherItem.UnCheck();
                                      }
                                      foreach (MenuItemCheckbox<MaintenanceAttributeLookup> child in childs)
                                      {
                                          // Contains compares the lookup objects themselves, and
                                          // this matches because the children were built from the
                                          // same instances in _rescheduleTypes.
                                          if (selectedValues.Contains(child.Entity))
                                          {
                                              child.Check();
                                          }
                                          else
                                          {
                                              child.UnCheck();
                                          }
                                      }
                                  }
                                  else
                                  {
                                      foreach (MenuItemCheckbox<MaintenanceAttributeLookup> child in childs)
                                      {
                                          child.UnCheck();
                                      }
                                  }
                              })
            { Entity = rescheduleTypes.ToList() };
            return item;
        }

        private void SetupTypeFilter()
        {
            // No job types means no type selector is built, and _typeList keeps its earlier value.
            if (_typeFilterList != null && _typeFilterList.Any())
            {
                _typeList = new MenuItemMultiSelection(Constant.TypeFilterName,
                    (item) =>
                    {
                        RaiseFilterChange();
                    },
                    CreateAllType()
                )
                { DisplaySize = DisplaySize.TreeView, Icon = "FilterGeometry" };
                if (_typeFilterList != null)
                {
                    foreach (Lookup value in _typeFilterList)
                    {
                        // Each job type is labelled "LongDescription (Description)" and starts
                        // checked, matching the checked "All" item.
                        _typeList.Items.Add(new MenuItemCheckbox<Lookup>(
                            $"{value.LongDescription} ({value.Description})",
                            null,
                            (item, b) =>
                            {
                                if (_typeList != null)
                                {
                                    if (b)
                                    {
                                        // Same rule as the reschedule children: a fully ticked
                                        // list re-checks the first multi-select item, and any
                                        // untick clears the multi selection.
                                        if (!_typeList.Items.Any((x) => !x.IsChecked))
                                        {
                                            MenuItem firstItem = _typeList.MultiSelectItems.FirstOrDefault();
                                            if (firstItem != null)
                                                firstItem.Check();
                                        }
                                    }
                                    else
                                    {
                                        _typeList.UnSelectMulti();
                                    }
                                }
                            })
                        { Entity = value, IsChecked = true });
                    }
                }
            }
        }

        /// <summary>
        /// Only called from SetupTypeFilter after _typeFilterList has been checked to be non-empty,
        /// so ToArray runs on a real list.
        /// </summary>
        private MenuItemCheckbox CreateAllType()
        {
            MenuItemCheckbox item = CreateTypeMultiCheckBoxItemTypeFilter("All", _typeFilterList.ToArray());
            item.Check();
            return item;
        }

        /// <summary>
        /// Type-filter twin of the reschedule combined item, with the same check and uncheck rules
        /// applied to Lookup entries.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemTypeFilter(string name, params Lookup[] types)
        {
            MenuItemCheckbox<List<Lookup>> item = new MenuItemCheckbox<List<Lookup>>
                              (name,
                              null,
                              (menuItem, isChecked) =>
                              {
                                  List<MenuItemCheckbox<Lookup>> childs =
                                      _typeList.Items.OfType<MenuItemCheckbox<Lookup>>().ToList();
                                  List<MenuItem> otherItems = _typeList.MultiSelectItems.Where((x) => !Equals(x, menuItem)).ToList();
                                  List<Lookup> selectedValues = ((MenuItemCheckbox<List<Lookup>>)menuItem).Entity;
                                  if (isChecked)
                                  {
                                      foreach (MenuItem otherItem in otherItems)
                                      {
                                          otherItem.UnCheck();
                                      }
                                      foreach (MenuItemCheckbox<Lookup> child in childs)
                                      {
                                          // Matches by reference against the Lookup objects the
                                          // type children were created from.
                                          if (selectedValues.Contains(child.Entity))
                                          {
                                              child.Check();
                                          }
                                          else
                                          {
                                              child.UnCheck();
                                          }
                                      }
                                  }
                                  else
                                  {
                                      foreach (MenuItemCheckbox<Lookup> child in childs)
                                      {
                                          child.UnCheck();
                                      }
                                  }
                              })
            { Entity = types.ToList() };
            return item;
        }

        /// <summary>
        /// Releases child view models, lists and event subscriptions, then hands off to the base
        /// class. The filter passed in is cleaned up here as well.
        /// </summary>
        public override void Cleanup()
        {
            if (_showCritical != null)
            {
                _showCritical.Cleanup();
                _showCritical = null;
            }

            if (ResponsibilityIdList != null)
            {
                ResponsibilityIdList.Clear();
                ResponsibilityIdList = null;
            }

            if (_additionalFilters != null)
            {
                _additionalFilters.Cleanup();
                _additionalFilters = null;
            }

            // Unsubscribing before cleaning the filter stops its events reaching this instance
            // during teardown.
            if (_filter != null)
            {
                _filter.RaiseFilterChanged -= RaiseFilterChange;
                _filter.Cleanup();
                _filter = null;
            }

            // Both vessel tree events are detached before the tree is cleaned up; on the daughter
            // craft path _vessels is null and this step is skipped.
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

            if (_workHistoryFilters != null)
            {
                _workHistoryFilters.Cleanup();
                _workHistoryFilters = null;
            }

            if (_responsibilityList != null)
            {
                _responsibilityList.Cleanup();
                _responsibilityList = null;
            }

            if (_typeList != null)
            {
                _typeList.Cleanup();
                _typeList = null;
            }

            if (_responsibilityFilterList != null)
            {
                _responsibilityFilterList.Clear();
                _responsibilityFilterList = null;
            }

            if (_typeFilterList != null)
            {
                _typeFilterList.Clear();
                _typeFilterList = null;
            }

            if (_rescheduleTypes != null)
            {
                _rescheduleTypes.Clear();
                _rescheduleTypes = null;
            }

            // The tree is cleaned up before SetResponsibilityIdList is detached and the property
            // is cleared, so its own teardown happens with this handler still attached.
            if (DepartmentResponsibilityTree != null)
            {
                DepartmentResponsibilityTree.Cleanup();
                DepartmentResponsibilityTree.ApplyFilterAction -= SetResponsibilityIdList;
                DepartmentResponsibilityTree = null;
            }

            if (_rescheduleTypeList != null)
            {
                _rescheduleTypeList.Cleanup();
                _rescheduleTypeList = null;
            }

            if (_doneByRankList != null)
            {
                _doneByRankList.Cleanup();
                _doneByRankList = null;
            }

            // Same release order as the responsibility tree, detaching SetDoneByRankList.
            if (DoneByRankDepartmentTree != null)
            {
                DoneByRankDepartmentTree.Cleanup();
                DoneByRankDepartmentTree.ApplyFilterAction -= SetDoneByRankList;
                DoneByRankDepartmentTree = null;
            }

            if (_doneByRankIdList != null)
            {
                _doneByRankIdList.Clear();
                _doneByRankIdList = null;
            }

            if (_showUnplannedTasks != null)
            {
                _showUnplannedTasks.Cleanup();
                _showUnplannedTasks = null;
            }
            
            // The base cleanup runs last, after every member this class created has been released.
            base.Cleanup();
        }
    }
}
