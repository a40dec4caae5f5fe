/*
 * Drives the side filter panel of the planned-maintenance start and work-basket screens, keeping
 * one shared PlannedMaintenanceStartFilter in step with what the user picks. A vessel comes from
 * one of three sources: the vessel tree (Vessels), the vessel lookup, or the daughter-craft tree.
 * In work-basket mode there are also toggle buttons, a department/rank responsibility tree, and
 * priority, status, type and reschedule multi-selects. Handlers write into the filter and end in
 * RaiseFilterChange, which hands that same filter instance to ApplyFilterAction. The constructor
 * runs Initialise, which builds the vessel selector and, for work baskets, the toggles and an
 * asynchronous lookup load (GetFilters) that creates the multi-selects. Cleanup unhooks every
 * subscription it made and releases the child view models, including the filter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using PlannedMaintenanceStartFilter = EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Common.Module;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start
{
    /// <summary>
    /// Side filter view model for the planned-maintenance start view. The constructor flags fix
    /// which parts exist: the daughter tree or the vessel tree, and whether the work-basket toggles
    /// and multi-selects are built.
    /// </summary>
    public class SideFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Set only in the constructor. When true, Initialise builds the toggles and multi-selects.
        /// Vessel-tree and daughter-tree selections also reload the responsible ranks before
        /// raising a filter change, and Refresh reloads ranks instead of raising a change.
        /// </summary>
        private readonly bool _isWorkBasket;
        /// <summary>
        /// Job types from GetJobType. Stays null when the call is cancelled or returns an empty
        /// list, so SetupTypeFilter then builds only the All item.
        /// </summary>
        private List<Lookup> _filterTypeList;
        /// <summary>
        /// Work-order statuses from GetWorkOrderStatusList, minus the entry whose identifier
        /// matches JobStatus.Closed. Stays null on cancellation or an empty result.
        /// </summary>
        private List<Lookup> _filterStatusList;
        /// <summary>
        /// Passed unchanged to the hierarchy explorer, the component picker and the add-defect
        /// dialog.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Public callback that receives the shared _filter each time RaiseFilterChange runs. While
        /// it is null, filter changes go nowhere. Cleanup sets it back to null.
        /// </summary>
        public Action<PlannedMaintenanceStartFilter> ApplyFilterAction;
        /// <summary>
        /// Maintenance attributes for the reschedule filter, plus one appended entry with
        /// AttributeId "None" labelled Work Order. It is built only when the service returns at
        /// least one attribute, so an empty result leaves it null and no "None" entry is added.
        /// </summary>
        private List<MaintenanceAttributeLookup> _rescheduleTypes;
        /// <summary>
        /// Set through SetAlternateHierarchyTemplateId. It is read each time a navigation runs, so
        /// a new value only affects later navigations.
        /// </summary>
        private string _hierarchyTemplateId;
        /// <summary>
        /// Fixed at construction. It is true only when the view is a vessel view, daughter craft
        /// apply, and the caller asked for the daughter tree.
        /// </summary>
        private readonly bool _showDaughterTree;
        /// <summary>
        /// This field and the other MenuItemToggleButton fields below are created only by
        /// InitialiseWorkBasketFilters. Outside work-basket mode they stay null.
        /// </summary>
        private MenuItemToggleButton _showServiceRequisitionRequired;
        /// <summary>
        /// Ids of the ranks and departments selected in DepartmentResponsibilityTree. It is
        /// refreshed after each tree rebuild and each time the tree applies its filter.
        /// </summary>
        private List<string> _responsibilityIdList;
        private PathButtonTreeDropDownFilterViewModel _departmentResponsibilityTree;
        private CommonVesselLookupControlViewModel _vesselLookup;
        private VesselFilters _vessels;
        /// <summary>
        /// The filter instance shared with the owner. Handlers change it in place, Refresh replaces
        /// it, and Cleanup calls its Cleanup and drops it.
        /// </summary>
        private PlannedMaintenanceStartFilter _filter;
        /// <summary>
        /// Backing field for IsVesselsOpen. The vessel selectors are built lazily when this value
        /// changes.
        /// </summary>
        private bool _isVesselsOpen;
        private MenuItem _actions;
        private MenuItemToggleButton _showDue;
        private MenuItemToggleButton _showPreviousMonthsOverdue;
        private MenuItemToggleButton _showCurrentMonthOverdue;
        private MenuItemToggleButton _showAllST;
        private MenuItemToggleButton _showJsaOnly;
        private MenuItemToggleButton _showRoundsWorkOrder;
        private MenuItemToggleButton _showInRangeWorkOrder;
        private MenuItemToggleButton _showAllocatesSparesWorkOrder;
        private RelayCommand _standingWoCommand;

        public List<string> ResponsibilityIdList
        {
            get { return _responsibilityIdList; }
            set { Set(() => ResponsibilityIdList, ref _responsibilityIdList, value); }
        }

        public PathButtonTreeDropDownFilterViewModel DepartmentResponsibilityTree
        {
            get { return _departmentResponsibilityTree; }
            set
            {
                Set(() => DepartmentResponsibilityTree, ref _departmentResponsibilityTree, value);
            }
        }

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set { Set(() => VesselLookup, ref _vesselLookup, value); }
        }

        public VesselFilters Vessels
        {
            get { return _vessels; }
        }

        public PlannedMaintenanceStartFilter Filter
        {
            get { return _filter; }
        }

        public bool IsVesselsOpen
        {
            get { return _isVesselsOpen; }
            set
            {
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }
        /// <summary>
        /// Created on first read by GetActions. Cleanup releases it, and a later read would build a
        /// new one.
        /// </summary>
        public MenuItem Actions
        {
            get { return _actions ?? (_actions = GetActions()); }
        }
        /// <summary>
        /// Null unless the view model was built in work-basket mode.
        /// </summary>
        public MenuItemGroup AdditionalFilters
        {
            get { return _additionalFilters; }
        }
        /// <summary>
        /// Holds only the Show All ST toggle, kept apart from the other toggles because that toggle
        /// clears them.
        /// </summary>
        public MenuItemGroup ShowAllFilter
        {
            get { return _showAllFilter; }
        }

        /// <summary>
        /// Filled by GetFilters in this order: responsibility tree, priority, status, type,
        /// reschedule. It stays empty until the lookup load finishes.
        /// </summary>
        public SpecialisedObservableCollection<object> Department
        {
            get { return _department; }
        }

        public MenuItemGroup Responsibility
        {
            get { return _responsibility; }
        }
        /// <summary>
        /// When empty, the add-work-order and add-defect commands first open a component or
        /// hierarchy picker. When set, they go straight to the edit dialog for that component.
        /// </summary>
        public string ComponentId
        {
            get { return _componentId; }
            set { Set(() => ComponentId, ref _componentId, value); }
        }
        /// <summary>
        /// Number of responsible ranks from the last fetch. It is 0 when no vessel is selected or
        /// the fetch was cancelled. There is no setter, so SetupResponsibleRanksFilter raises the
        /// change itself.
        /// </summary>
        public int TotalResponsibilities
        {
            get
            {
                return _totalResponsibilities;
            }
        }
        public string CategoryId
        {
            get { return _categoryId; }
            set { Set(() => CategoryId, ref _categoryId, value); }
        }
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }
        public string ParentComponentId
        {
            get { return _parentComponentId; }
            set { Set(() => ParentComponentId, ref _parentComponentId, value); }
        }
        /// <summary>
        /// Read by Initialise and SetupPriorityFilter. It must therefore be set before those run,
        /// which the constructor does.
        /// </summary>
        public bool IsFromVesselDashBoard { get; set; }

        public DaughterCraftTreeViewModel DaughterTree
        {
            get { return _daughterTree; }
            set
            {
                Set(() => DaughterTree, ref _daughterTree, value);
            }
        }
        /// <summary>
        /// Created on first use. CanExecute needs both the module permission and a selected vessel,
        /// and RaiseCommandChanges re-evaluates it after each vessel change.
        /// </summary>
        public RelayCommand UnplannedWorkOrder
        {
            get
            {
                return _unPlannedWorkOrder ?? (_unPlannedWorkOrder =
                  new RelayCommand(NavigateUnplannedWorkOrder, CanNavigateUnplannedWorkOrder));
            }
        }
        /// <summary>
        /// Created on first use. It can run as soon as Filter.MenuItem holds a vessel.
        /// </summary>
        public RelayCommand DefectWorkOrderCommand
        {
            get
            {
                return _defectWorkOrderCommand ?? (_defectWorkOrderCommand =
                  new RelayCommand(NavigateDefectWorkOrder, CanNavigateDefectWorkOrder));
            }
        }
        public RelayCommand ShowDateFilterCommand
        {
            get { return _showDateFilterCommand ?? (_showDateFilterCommand = new RelayCommand(ShowDateFilter)); }
        }
        /// <summary>
        /// The assignments before Initialise come first because Initialise and the priority setup
        /// read _isWorkBasket, IsFromVesselDashBoard and _filter. The subscription lets the filter
        /// object ask this view model to re-raise itself through ApplyFilterAction.
        /// </summary>
        public SideFilterViewModel(PlannedMaintenanceStartFilter filter, INavigationContext context, string parentId,
            bool isWorkBasket = false, bool isFromVesselDashBoard = false, bool showDaughterTree = false)
            : base(context)
        {
            _isWorkBasket = isWorkBasket;
            IsFromVesselDashBoard = isFromVesselDashBoard;
            // Combines the caller's request with the inherited view and daughter-craft checks, so
            // a caller cannot force the daughter tree into a view where it does not apply.
            _showDaughterTree = IsVesselView && IsDaughterCraftApplicable && showDaughterTree;
            _filter = filter;
            _parentId = parentId;
            if (_filter != null)
            {
                _filter.RaiseFilterChanged += RaiseFilterChange;
            }
            Initialise();
        }
        /// <summary>
        /// Parameterless constructor using the design navigation context. It fills the vessel tree
        /// and the lookup only when IsInDesignMode is true, and it never calls Initialise.
        /// </summary>
        public SideFilterViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _vessels = new VesselFilters(null, true, UserMenuItemType.AllVesselPlannedMaintenanceStart);
                _vessels.Initialise();

                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext);
                // Sample vessel so the lookup shows a selection in the designer.
                VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new EvraTo.DataServices.Shared.Contracts.Common.ManagementVesselDetail() { VesselId = "VSL0001", VesselName = "Sample Vessel", AccountingCompanyId = "0001" }));
            }
        }
        /// <summary>
        /// Restores the default date-based view. Show All ST goes off; Due and both Overdue toggles
        /// go on; every other toggle goes off. The date range becomes the current calendar month.
        /// </summary>
        private void ShowDateFilter()
        {
            // Cleared first, because Show All ST and the date-driven toggles are kept exclusive by
            // the toggle handlers as well.
            _showAllST.IsChecked = false;
            if (Filter != null)
            {
                Filter.ShowAllScheduleTask = false;
                // Each chained assignment sets the filter flag and returns the same value to the
                // button, so flag and button cannot disagree.
                _showDue.IsChecked = Filter.ShowDue = true;
                _showCurrentMonthOverdue.IsChecked = Filter.ShowCurrentMonthOverdue = true;
                _showPreviousMonthsOverdue.IsChecked = Filter.ShowPreviousMonthsOverdue = true;
                _showJsaOnly.IsChecked = Filter.ShowJsa = false;
                _showRoundsWorkOrder.IsChecked = Filter.ShowRoundWorkOrder = false;
                _showToolsRequiredWorkOrders.IsChecked = Filter.ShowToolsRequiredWorkOrders = false;
                _showCertificateAndTrainingRequiredWorkOrders.IsChecked = Filter.ShowCertificateAndTrainingRequiredWorkOrders = false;
                _showOffHireWO.IsChecked = Filter.ShowOffHireWO = false;
                _showInRangeWorkOrder.IsChecked = Filter.ShowInRangeWorkOrders = false;
                _showAllocatesSparesWorkOrder.IsChecked = Filter.ShowAllocatedSpareWorkOrder = false;
                _showReportEformRequiredWorkOrders.IsChecked = Filter.ShowReportEformRequiredWorkOrders = false;
                _showServiceRequisitionRequired.IsChecked = Filter.ShowServiceReuisitionRequired = false;
                // First day of the current month at midnight.
                Filter.StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                // Day 1 at 23:59:59, plus one month, minus one day. For a day in a 30-day month
                // this gives day 30 at 23:59:59, the last second of that month.
                Filter.EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 23, 59, 59).AddMonths(1).AddDays(-1);
            }

            // Raised even when Filter is null, so ApplyFilterAction then receives null.
            RaiseFilterChange();
        }

        public RelayCommand StandingWoCommand
        {
            get { return _standingWoCommand ?? (_standingWoCommand = new RelayCommand(OpenStandingWoDialog, CanOpenStandingWoDialog)); }
        }

        /// <summary>
        /// Opens the standing work-order dialog for the selected vessel. It relies on
        /// CanOpenStandingWoDialog having confirmed that Filter.MenuItem exists.
        /// </summary>
        private void OpenStandingWoDialog()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateStandingWODialog(NavigationContext, Filter.MenuItem);
        }

        private bool CanOpenStandingWoDialog()
        {
            return Filter != null && Filter.MenuItem != null;
        }

        /// <summary>
        /// Fetches the module security key on every CanExecute evaluation, so a permission change
        /// is seen the next time the command state is re-evaluated. It returns false while no
        /// vessel is selected, whatever the permission.
        /// </summary>
        private bool CanNavigateUnplannedWorkOrder()
        {
            var swoAddPermission = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "5B3E2A28-1BDB-4A46-A8B0-5486AA8022B7");
            return swoAddPermission.Permission && Filter != null && Filter.MenuItem != null;
        }
        /// <summary>
        /// Builds one icon-only "Add" drop-down with three entries, each bound to its command.
        /// Their CanExecute states decide which entries are enabled.
        /// </summary>
        private MenuItem GetActions()
        {
            var result = new MenuItem();
            var plusItem = new MenuItemDropDownButton("Add", "PlusGeometry",
               new MenuItem("Ships Work Order", "Ships Work Order", "MaintenanceGeometry", UnplannedWorkOrder),
               new MenuItem("Defect Work Order", "Defect Work Order", "MaintenanceGeometry", DefectWorkOrderCommand),
               new MenuItem("Standing WO", "Standing WO", "MaintenanceGeometry", StandingWoCommand))
            { DisplaySize = DisplaySize.Icon };
            result.Items.Add(plusItem);
            return result;
        }
        private SpecialisedObservableCollection<object> _department;
        private MenuItemGroup _responsibility;
        private MenuItemMultiSelection _priorityList;
        private MenuItemMultiSelection _statusList;
        private MenuItemMultiSelection _typeList;
        private MenuItemMultiSelection _rescheduleTypeList;
        private string _componentId;
        private int _totalResponsibilities;
        private string _categoryId;
        private string _vesselName;
        private string _parentComponentId;
        private MenuItemToggleButton _showToolsRequiredWorkOrders;
        private MenuItemToggleButton _showCertificateAndTrainingRequiredWorkOrders;
        private MenuItemToggleButton _showOffHireWO;
        private DaughterCraftTreeViewModel _daughterTree;
        private MenuItemToggleButton _showReportEformRequiredWorkOrders;

        /// <summary>
        /// Runs each time the open state changes, either way. The first branch builds the daughter
        /// tree only while it is still null. Otherwise the vessel tree is initialised the first
        /// time, because Initialise creates VesselFilters without initialising it; IsInitialised
        /// keeps it from loading twice.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            if (IsVesselView && IsDaughterCraftApplicable && DaughterTree == null && _showDaughterTree)
            {
                DaughterTree = new DaughterCraftTreeViewModel(NavigationContext, OnSelectedCraftChanged);
                DaughterTree.Initialise();
            }
            else if (_vessels != null && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }
        /// <summary>
        /// Acts only on tree nodes whose entity type is VesselPlannedMaintenanceStart. Other nodes
        /// leave Filter.MenuItem unchanged but still refresh the command states.
        /// </summary>
        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null && Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.VesselPlannedMaintenanceStart)
            {
                // The tree's UserMenuItem is used directly as the filter's vessel.
                Filter.MenuItem = Vessels.SelectedItem.Entity;
                if (VesselLookup != null && VesselLookup.SelectedItem != null)
                {
                    // Clears the lookup so only one selector shows a vessel. If the lookup reports
                    // this back, its handler sees a null SelectedItem and only refreshes the
                    // commands.
                    VesselLookup.SelectedItem = null;
                }

                // In work-basket mode the rank reload starts first but is not awaited.
                // ApplyFilterAction therefore sees the new vessel before the responsibility tree
                // is rebuilt.
                if (_isWorkBasket)
                {
                    RaiseVesselChange();
                    RaiseFilterChange();
                }
                else
                {
                    RaiseFilterChange();
                }
            }
            RaiseCommandChanges();

        }
        /// <summary>
        /// Makes bound controls re-query CanExecute after the vessel changes. The first two
        /// commands are refreshed only if already created. StandingWoCommand is reached through its
        /// getter, which creates it when needed.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_unPlannedWorkOrder != null)
            {
                UnplannedWorkOrder.RaiseCanExecuteChanged();
            }
            if (_defectWorkOrderCommand != null)
            {
                DefectWorkOrderCommand.RaiseCanExecuteChanged();
            }
            if (StandingWoCommand != null)
            {
                StandingWoCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Starts the rank reload and discards the task, so callers go on at once without waiting.
        /// </summary>
        private void RaiseVesselChange()
        {
            var _ = SetupResponsibleRanksFilter();
        }

        /// <summary>
        /// Fetches the ranks for Filter.MenuItem.Identifier when a vessel id is present.
        /// Cancellation is swallowed and leaves the list null. A null list gives a count of 0 and
        /// an empty responsibility tree, so the tree always matches the current vessel.
        /// </summary>
        private async Task SetupResponsibleRanksFilter()
        {
            List<ResponsibleRankDetail> responsibilityRanks = null;
            var token = GetCurrentCancellationToken();
            try
            {
                if (_filter != null && _filter.MenuItem != null && !string.IsNullOrWhiteSpace(_filter.MenuItem.Identifier))
                {
                    responsibilityRanks = await VMService.DataService.VesselServiceCoreAPI.GetVesselResponsibleRanks(Filter.MenuItem.Identifier, token);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // Written to the field directly, then announced, because TotalResponsibilities has no
            // setter.
            _totalResponsibilities = responsibilityRanks != null ? responsibilityRanks.Count : 0;
            RaisePropertyChanged(() => TotalResponsibilities);
            GroupResponsibityByDepartment(responsibilityRanks);
        }

        /// <summary>
        /// Turns the lookup's vessel into a UserMenuItem of type VesselPlannedMaintenanceStart, or
        /// null when the selected entry has no entity. Unlike the tree handler, it reloads
        /// responsible ranks in every mode. It also deselects the tree node so the two selectors
        /// never both show a vessel.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                Filter.MenuItem = VesselLookup.SelectedItem.Entity == null
                   ? null
                   : new UserMenuItem()
                   {
                       DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                       Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                       UserMenuItemType = UserMenuItemType.VesselPlannedMaintenanceStart
                   };

                if (Vessels != null && Vessels.SelectedItem != null)
                {
                    Vessels.SelectedItem.IsSelected = false;
                }
                RaiseVesselChange();
                RaiseFilterChange();
            }
            RaiseCommandChanges();
        }
        /// <summary>
        /// Callback handed to DaughterCraftTreeViewModel. It copies the chosen craft into
        /// Filter.MenuItem and then follows the same work-basket split as the vessel-tree handler.
        /// </summary>
        public void OnSelectedCraftChanged(DaughterCraftTreeResponseViewModel selectedItem)
        {
            if (Filter != null)
            {
                Filter.MenuItem = selectedItem.GetUserMenuItemFromObject();
            }
            if (_isWorkBasket)
            {
                RaiseVesselChange();
                RaiseFilterChange();
            }
            else
            {
                RaiseFilterChange();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Pushes a craft chosen elsewhere into the active selector. Outside a vessel view it sets
        /// the vessel lookup, which then runs VesselLookup_SelectedItemChanged. In a vessel view
        /// with a loaded daughter tree, it selects that vessel in the tree. A null selectedItem
        /// does nothing.
        /// </summary>
        public void OnSelectedCraftChanged(CraftHeaderDetailsResponseViewModel selectedItem)
        {
            if (!IsVesselView && VesselLookup != null && selectedItem != null)
            {
                VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>()
                {
                    Entity = new VesselLookupWrapper(new ManagementVesselDetail()
                    {
                        VesselId = selectedItem.VesselId,
                        VesselName = selectedItem.VesselName
                    })
                };
            }
            else if (selectedItem != null && IsVesselView && IsDaughterCraftApplicable && DaughterTree != null && DaughterTree.DaughterCraftTree != null)
            {
                DaughterTree.SetSelectedItemFromVesselId(selectedItem.VesselId, false);
            }
        }
        /// <summary>
        /// The busy marker covers only the synchronous setup. GetFilters keeps running
        /// asynchronously after RemoveIsBusy.
        /// </summary>
        private void Initialise()
        {
            AddIsBusy();
            if (_showDaughterTree && IsVesselView && IsDaughterCraftApplicable)
            {
                DaughterTree = new DaughterCraftTreeViewModel(NavigationContext, OnSelectedCraftChanged);
                // Preselects the vessel already in the filter, or none, before the tree loads its
                // data.
                DaughterTree.SetSelectedVesselId(IsFromVesselDashBoard, _filter.MenuItem != null ? _filter.MenuItem.Identifier : null);
                DaughterTree.Initialise();
            }
            else
            {
                // The tree is created and its events are wired here, but it is loaded only when
                // IsVesselsOpen first changes.
                _vessels = new VesselFilters(null, true, UserMenuItemType.AllVesselPlannedMaintenanceStart, UserMenuItemType.AllVentileFleet);
                _vessels.IsVesselWithoutCoyRequired = 1;
                _vessels.ValueChanged += VesselsOnValueChanged;
                _vessels.Initialised += VesselTreeInitialised;
            }
            // Created in every mode, so the lookup is available even when the daughter tree or the
            // vessel tree is used.
            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);
            // Work-basket mode adds toggles, lookup lists and the responsibility tree. The start
            // view keeps only the vessel selectors.
            if (_isWorkBasket)
            {
                InitialiseWorkBasketFilters();
            }
            RemoveIsBusy();
        }
        /// <summary>
        /// Event handler for the tree's Initialised event. It starts the async adjustment and
        /// discards the task.
        /// </summary>
        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            var _ = VesselTreeInitialisedAsync();
        }

        /// <summary>
        /// Swaps the office node for a technical-office node, then adds extra nodes loaded
        /// asynchronously. The finally block makes sure the busy marker is removed even when either
        /// call throws.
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
        /// Builds the work-basket toggles and groups, then starts loading the lookup lists. Show
        /// All ST is exclusive: turning it on clears every other toggle, and turning on most other
        /// toggles clears it. The lambdas read the fields when clicked, not when built, so a
        /// handler may refer to toggles created after it.
        /// </summary>
        private void InitialiseWorkBasketFilters()
        {
            _additionalFilters = new MenuItemGroup(string.Empty);
            _showAllFilter = new MenuItemGroup(string.Empty);

            // Due only clears Show All ST. It does not restore other toggles, because Due is one
            // of the three that Show All ST turns off.
            _showDue = new MenuItemToggleButton("Due",
                "DueGeometry", (item, isChecked) =>
                {
                    Filter.ShowDue = isChecked;
                    if (isChecked)
                    {
                        Filter.ShowAllScheduleTask = false;
                    }

                    if (_showAllST != null)
                    {
                        _showAllST.IsChecked = false;
                    }
                    RaiseFilterChange();
                })
            { IsChecked = _filter != null ? _filter.ShowDue : false };
            // JSA Required. Checking it turns Show All ST off, both on the filter and on the
            // button.
            _showJsaOnly = new MenuItemToggleButton("JSA Required",
                "JobSafetyAnalysisGeometry", (item, isChecked) =>
                {
                    Filter.ShowJsa = isChecked;
                    if (isChecked)
                    {
                        Filter.ShowAllScheduleTask = false;
                    }

                    if (_showJsaOnly != null)
                    {
                        // When Show All ST was on, Due and both Overdue toggles were cleared by
                        // it, so they are switched back on. Leaving Show All ST then returns to
                        // the default view.
                        if (_showAllST.IsChecked)
                        {
                            _showDue.IsChecked = Filter.ShowDue = true;
                            _showCurrentMonthOverdue.IsChecked = Filter.ShowCurrentMonthOverdue = true;
                            _showPreviousMonthsOverdue.IsChecked = Filter.ShowPreviousMonthsOverdue = true;
                        }
                        _showAllST.IsChecked = false;
                    }
                    RaiseFilterChange();
                })
            { IsChecked = _filter != null ? _filter.ShowJsa : false };
            // Round WO uses the same pattern as JSA Required: set its flag, and when Show All ST
            // was on, restore Due and both Overdue before clearing Show All ST.
            _showRoundsWorkOrder = new MenuItemToggleButton("Round WO",
                "RoundsJobGeometry", (item, isChecked) =>
                {
                    Filter.ShowRoundWorkOrder = isChecked;
                    if (isChecked)
                    {
                        Filter.ShowAllScheduleTask = false;
                    }

                    if (_showRoundsWorkOrder != null)
                    {
                        if (_showAllST.IsChecked)
                        {
                            _showDue.IsChecked = Filter.ShowDue = true;
                            _showCurrentMonthOverdue.IsChecked = Filter.ShowCurrentMonthOverdue = true;
                            _showPreviousMonthsOverdue.IsChecked = Filter.ShowPreviousMonthsOverdue = true;
                        }
                        _showAllST.IsChecked = false;
                    }
                    RaiseFilterChange();
                })
            { IsChecked = _filter != null ? _filter.ShowRoundWorkOrder : false };

            // Current-month overdue behaves like Due and only clears Show All ST.
            _showCurrentMonthOverdue = new MenuItemToggleButton("Overdue (Current Month)",
                "OverdueGeometry", (c, isChecked) =>
                {
                    Filter.ShowCurrentMonthOverdue = isChecked;
                    if (isChecked)
                    {
                        Filter.ShowAllScheduleTask = false;
                    }

                    if (_showAllST != null)
                    {
                        _showAllST.IsChecked = false;
                    }
                    RaiseFilterChange();
                })
            { IsChecked = _filter != null ? _filter.ShowCurrentMonthOverdue : false };

            // Prior-months overdue behaves like Due and only clears Show All ST.
            _showPreviousMonthsOverdue = new MenuItemToggleButton("Overdue (Prior Months)",
                "OverdueGeometry", (o, isChecked) =>
                {
                    Filter.ShowPreviousMonthsOverdue = isChecked;
                    if (isChecked)
                    {
                        Filter.ShowAllScheduleTask = false;
                    }

                    if (_showAllST != null)
                    {
                        _showAllST.IsChecked = false;
                    }
                    RaiseFilterChange();
                })
            { IsChecked = _filter != null ? _filter.ShowPreviousMonthsOverdue : false };
            // Show All ST: Due and both Overdue toggles take the opposite of its state, and every
            // other toggle is cleared. Checking it leaves only Show All ST on. Unchecking it turns
            // Due and both Overdue on with everything else off, which is the same result
            // ShowDateFilter gives apart from the dates.
            _showAllST = new MenuItemToggleButton("Show All ST",
                "ShowAllSTGeometry", (o, isChecked) =>
                {
                    Filter.ShowAllScheduleTask = isChecked;
                    _showDue.IsChecked = Filter.ShowDue = !isChecked;
                    _showCurrentMonthOverdue.IsChecked = Filter.ShowCurrentMonthOverdue = !isChecked;
                    _showPreviousMonthsOverdue.IsChecked = Filter.ShowPreviousMonthsOverdue = !isChecked;
                    _showJsaOnly.IsChecked = Filter.ShowJsa = false;
                    _showRoundsWorkOrder.IsChecked = Filter.ShowRoundWorkOrder = false;
                    _showInRangeWorkOrder.IsChecked = Filter.ShowInRangeWorkOrders = false;
                    _showAllocatesSparesWorkOrder.IsChecked = Filter.ShowAllocatedSpareWorkOrder = false;
                    _showToolsRequiredWorkOrders.IsChecked = Filter.ShowToolsRequiredWorkOrders = false;
                    _showOffHireWO.IsChecked = Filter.ShowOffHireWO = false;
                    _showCertificateAndTrainingRequiredWorkOrders.IsChecked = Filter.ShowCertificateAndTrainingRequiredWorkOrders = false;
                    _showReportEformRequiredWorkOrders.IsChecked = Filter.ShowReportEformRequiredWorkOrders = false;
                    _showServiceRequisitionRequired.IsChecked = Filter.ShowServiceReuisitionRequired = false;
                    RaiseFilterChange();
                })
            { IsChecked = _filter != null ? _filter.ShowAllScheduleTask : false, DisplaySize = DisplaySize.Icon };
            // Range WO follows the JSA Required pattern.
            _showInRangeWorkOrder = new MenuItemToggleButton("Range WO",
                "RoundsJobGeometry", (item, isChecked) =>
                {
                    Filter.ShowInRangeWorkOrders = isChecked;
                    if (isChecked)
                    {
                        Filter.ShowAllScheduleTask = false;
                    }

                    if (_showInRangeWorkOrder != null)
                    {
                        if (_showAllST.IsChecked)
                        {
                            _showDue.IsChecked = Filter.ShowDue = true;
                            _showCurrentMonthOverdue.IsChecked = Filter.ShowCurrentMonthOverdue = true;
                            _showPreviousMonthsOverdue.IsChecked = Filter.ShowPreviousMonthsOverdue = true;
                        }
                        _showAllST.IsChecked = false;
                    }
                    RaiseFilterChange();
                })
            { IsChecked = _filter != null ? _filter.ShowInRangeWorkOrders : false };
            // Allocated Spares follows the JSA Required pattern.
            _showAllocatesSparesWorkOrder = new MenuItemToggleButton("Allocated Spares",
                "AllocateSpareGeometry", (item, isChecked) =>
                {
                    Filter.ShowAllocatedSpareWorkOrder = isChecked;
                    if (isChecked)
                    {
                        Filter.ShowAllScheduleTask = false;
                    }

                    if (_showAllocatesSparesWorkOrder != null)
                    {
                        if (_showAllST.IsChecked)
                        {
                            _showDue.IsChecked = Filter.ShowDue = true;
                            _showCurrentMonthOverdue.IsChecked = Filter.ShowCurrentMonthOverdue = true;
                            _showPreviousMonthsOverdue.IsChecked = Filter.ShowPreviousMonthsOverdue = true;
                        }
                        _showAllST.IsChecked = false;
                    }
                    RaiseFilterChange();
                })
            { IsChecked = _filter != null ? _filter.ShowAllocatedSpareWorkOrder : false };
            // Tools & Jigs Required follows the JSA Required pattern.
            _showToolsRequiredWorkOrders = new MenuItemToggleButton("Tools & Jigs Required",
               "ToolsAndJigsRequiredGeometry", (item, isChecked) =>
               {
                   Filter.ShowToolsRequiredWorkOrders = isChecked;
                   if (isChecked)
                   {
                       Filter.ShowAllScheduleTask = false;
                   }

                   if (_showToolsRequiredWorkOrders != null)
                   {
                       if (_showAllST.IsChecked)
                       {
                           _showDue.IsChecked = Filter.ShowDue = true;
                           _showCurrentMonthOverdue.IsChecked = Filter.ShowCurrentMonthOverdue = true;
                           _showPreviousMonthsOverdue.IsChecked = Filter.ShowPreviousMonthsOverdue = true;
                       }
                       _showAllST.IsChecked = false;
                   }
                   RaiseFilterChange();
               })
            { IsChecked = _filter != null ? _filter.ShowToolsRequiredWorkOrders : false };
            // Certificates & Trainings Required follows the JSA Required pattern.
            _showCertificateAndTrainingRequiredWorkOrders = new MenuItemToggleButton("Certificates & Trainings Required",
               "CertificateAndTrainingRequiredGeometry", (item, isChecked) =>
               {
                   Filter.ShowCertificateAndTrainingRequiredWorkOrders = isChecked;
                   if (isChecked)
                   {
                       Filter.ShowAllScheduleTask = false;
                   }

                   if (_showCertificateAndTrainingRequiredWorkOrders != null)
                   {
                       if (_showAllST.IsChecked)
                       {
                           _showDue.IsChecked = Filter.ShowDue = true;
                           _showCurrentMonthOverdue.IsChecked = Filter.ShowCurrentMonthOverdue = true;
                           _showPreviousMonthsOverdue.IsChecked = Filter.ShowPreviousMonthsOverdue = true;
                       }
                       _showAllST.IsChecked = false;
                   }
                   RaiseFilterChange();
               })
            { IsChecked = _filter != null ? _filter.ShowCertificateAndTrainingRequiredWorkOrders : false };
            // Off-Hire WO follows the JSA Required pattern.
            _showOffHireWO = new MenuItemToggleButton("Off-Hire WO",
                "VoyageOffHireGeometry", (item, isChecked) =>
                {
                    Filter.ShowOffHireWO = isChecked;
                    if (isChecked)
                    {
                        Filter.ShowAllScheduleTask = false;
                    }

                    if (_showOffHireWO != null)
                    {
                        if (_showAllST.IsChecked)
                        {
                            _showDue.IsChecked = Filter.ShowDue = true;
                            _showCurrentMonthOverdue.IsChecked = Filter.ShowCurrentMonthOverdue = true;
                            _showPreviousMonthsOverdue.IsChecked = Filter.ShowPreviousMonthsOverdue = true;
                        }
                        _showAllST.IsChecked = false;
                    }
                    RaiseFilterChange();
                })
            { IsChecked = _filter != null ? _filter.ShowOffHireWO : false };
            // Report Eform Required follows the JSA Required pattern.
            _showReportEformRequiredWorkOrders = new MenuItemToggleButton("Report Eform Required",
               "ViewReportEformGeometry", (item, isChecked) =>
               {
                   Filter.ShowReportEformRequiredWorkOrders = isChecked;
                   if (isChecked)
                   {
                       Filter.ShowAllScheduleTask = false;
                   }

                   if (_showReportEformRequiredWorkOrders != null)
                   {
                       if (_showAllST.IsChecked)
                       {
                           _showDue.IsChecked = Filter.ShowDue = true;
                           _showCurrentMonthOverdue.IsChecked = Filter.ShowCurrentMonthOverdue = true;
                           _showPreviousMonthsOverdue.IsChecked = Filter.ShowPreviousMonthsOverdue = true;
                       }
                       _showAllST.IsChecked = false;
                   }
                   RaiseFilterChange();
               })
            { IsChecked = _filter != null ? _filter.ShowReportEformRequiredWorkOrders : false };
            // Service Requisition Required follows the JSA Required pattern.
            _showServiceRequisitionRequired = new MenuItemToggleButton("Service Requisition Required",
               "RequisitionGeometry", (item, isChecked) =>
               {
                   Filter.ShowServiceReuisitionRequired = isChecked;
                   if (isChecked)
                   {
                       Filter.ShowAllScheduleTask = false;
                   }

                   if (_showServiceRequisitionRequired != null)
                   {
                       if (_showAllST.IsChecked)
                       {
                           _showDue.IsChecked = Filter.ShowDue = true;
                           _showCurrentMonthOverdue.IsChecked = Filter.ShowCurrentMonthOverdue = true;
                           _showPreviousMonthsOverdue.IsChecked = Filter.ShowPreviousMonthsOverdue = true;
                       }
                       _showAllST.IsChecked = false;
                   }
                   RaiseFilterChange();
               })
            { IsChecked = _filter != null ? _filter.ShowServiceReuisitionRequired : false };
            // The order of adding sets the display order of the toggles in AdditionalFilters.
            _additionalFilters.Items.Add(_showCurrentMonthOverdue);
            _additionalFilters.Items.Add(_showPreviousMonthsOverdue);
            _additionalFilters.Items.Add(_showDue);
            _additionalFilters.Items.Add(_showJsaOnly);
            _additionalFilters.Items.Add(_showRoundsWorkOrder);
            _additionalFilters.Items.Add(_showInRangeWorkOrder);
            _additionalFilters.Items.Add(_showAllocatesSparesWorkOrder);
            _additionalFilters.Items.Add(_showToolsRequiredWorkOrders);
            _additionalFilters.Items.Add(_showReportEformRequiredWorkOrders);
            _additionalFilters.Items.Add(_showOffHireWO);
            _additionalFilters.Items.Add(_showCertificateAndTrainingRequiredWorkOrders);
            _additionalFilters.Items.Add(_showServiceRequisitionRequired);
            _showAllFilter.Items.Add(_showAllST);
            // Runs last so that Department and the responsibility tree exist before GetFilters
            // fills them.
            SetupFilters();
        }
        /// <summary>
        /// Loads job types, statuses and priority attributes one after another. A cancellation
        /// during any await leaves that list and the later ones null. The multi-selects are then
        /// built from whatever arrived, so a cancelled or empty lookup gives a filter with only its
        /// All item.
        /// </summary>
        private async Task GetFilters()
        {
            var token = GetCurrentCancellationToken();
            List<Lookup> typeList = null;
            List<Lookup> status = null;
            List<MaintenanceAttributeLookup> rescheduleTypeIds = null;
            var deptFilter = new DepartmentFilter { IsUsedInMarine = true };
            var lookupCode = new List<MaintenanceAttributeLookupCode> { MaintenanceAttributeLookupCode.WorkOrderPriority };
            try
            {
                typeList = await VMService.DataService.VesselServiceCoreAPI.GetJobType(null, token);
                status = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderStatusList(token);
                rescheduleTypeIds = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(lookupCode, token);
            }
            catch (OperationCanceledException)
            {
            }
            // Starts the responsible-rank load in parallel with building the multi-selects. The
            // tree it fills is the instance SetupFilters already placed in
            // DepartmentResponsibilityTree.
            RaiseVesselChange();
            if (typeList != null && typeList.Any())
            {
                _filterTypeList = new List<Lookup>(typeList);
            }
            if (status != null && status.Any())
            {
                // The Closed status is found by its enum key and removed, so it can never be
                // picked. If no entry matches, Remove is given null and the list stays unchanged.
                var closedStatus =
                    status.FirstOrDefault(x => x.Identifier == EnumsHelper.GetKeyValue(JobStatus.Closed));
                status.Remove(closedStatus);
                _filterStatusList = new List<Lookup>(status);
            }
            if (rescheduleTypeIds != null && rescheduleTypeIds.Any())
            {
                // The extra "None" entry adds a plain Work Order choice to the reschedule filter.
                _rescheduleTypes = new List<MaintenanceAttributeLookup>(rescheduleTypeIds)
                {
                    new MaintenanceAttributeLookup()
                    {
                        AttributeId = "None",
                        AttributeName = "Work Order",
                        AttributeDescription = "Work Order"
                    }
                };
            }
            // The setup calls must follow the list assignments above, because each one reads its
            // list and its All item keeps a snapshot of it.
            SetupRescheduleFilter();
            SetupPriorityFilter();
            SetupStatusFilter();
            SetupTypeFilter();
            // Department receives the tree and the four multi-selects in the order the panel shows
            // them.
            _department.Add(DepartmentResponsibilityTree);
            _department.Add(_priorityList);
            _department.Add(_statusList);
            _department.Add(_typeList);
            _department.Add(_rescheduleTypeList);
        }
        /// <summary>
        /// Builds one department node per distinct DepartmentName, in order of first appearance,
        /// each with its rank nodes. For example, ranks with departments Deck, Deck and Engine give
        /// two nodes: "Deck (short code)" with two ranks and "Engine (short code)" with one.
        /// Department id and short code come from the first rank of that department. A null or
        /// empty list gives an empty tree.
        /// </summary>
        private void GroupResponsibityByDepartment(List<ResponsibleRankDetail> responsibilityRanks)
        {
            var departments = new List<string>();
            var responsibilityTreeItems = new List<TreeViewFilterItem>();
            if (responsibilityRanks != null && responsibilityRanks.Any())
            {
                departments = responsibilityRanks.Select(x => x.DepartmentName).Distinct().ToList();
            }
            if (departments != null && departments.Any())
            {
                foreach (var departmentName in departments)
                {
                    string departmentId = null;
                    string departmentShortCode = null;
                    var rankItems = new List<TreeViewFilterItem>();
                    if (responsibilityRanks.Where(x => x.DepartmentName == departmentName).Any())
                    {
                        departmentId = responsibilityRanks.Where(x => x.DepartmentName == departmentName).FirstOrDefault().DepartmentId;
                        departmentShortCode = responsibilityRanks.Where(x => x.DepartmentName == departmentName).FirstOrDefault().DepartmentShortCode;
                        // Rank nodes are labelled "description (short code)", carry CrewRankId,
                        // and are typed Rank. SetResponsibilityIdList can then tell crew ranks
                        // from department nodes.
                        rankItems.AddRange(responsibilityRanks.Where(x => x.DepartmentName == departmentName).Select(y =>
                       new TreeViewFilterItem(NavigationContext, null, y.CrewRankDescription + " (" + y.CrewRankShortCode + ")", y.CrewRankId, TreeFilterNodeType.Rank)));
                    }

                    responsibilityTreeItems.Add(new TreeViewFilterItem(NavigationContext, rankItems, departmentName + " (" + departmentShortCode + ")", departmentId));
                }
            }
            // Reuses the existing tree so the instance already in Department stays the same. Only
            // its items are rebuilt.
            if (DepartmentResponsibilityTree == null)
            {
                DepartmentResponsibilityTree = new PathButtonTreeDropDownFilterViewModel(NavigationContext, "Responsibility", "FilterGeometry", true);
            }

            DepartmentResponsibilityTree.Cleanup();
            DepartmentResponsibilityTree.CreateFilter(responsibilityTreeItems);
            DepartmentResponsibilityTree.ApplyFilterAction += SetResponsibilityIdList;

            // A user with a department and a rank who is neither head of department nor captain
            // starts with their own responsibility preselected. Everyone else, including users
            // with no vessel details, starts with all selected.
            if (VMService.ModuleService != null && VMService.ModuleService.VesselUserDetail != null &&
                !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselUserDetail.DepId) &&
                !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselUserDetail.RankId) &&
                !(VMService.ModuleService.VesselUserDetail.IsHOD == true) &&
                !string.Equals(EnumsHelper.GetKeyValue(OnBoardCrewRank.Captain),
                    VMService.ModuleService.VesselUserDetail.RankId, StringComparison.OrdinalIgnoreCase))
            {
                SelectDefaultResponsibility();
            }
            else
            {
                DepartmentResponsibilityTree.IsAllSelected = true;
            }
            // Read after the default selection, so the first list already reflects it.
            ResponsibilityIdList = DepartmentResponsibilityTree.GetSelectedFilterIds();
        }
        /// <summary>
        /// Looks for the department node whose Identifier equals the user's DepId and selects the
        /// user's rank there. IsAllSelected is set true only when no such department exists.
        /// </summary>
        private void SelectDefaultResponsibility()
        {
            if (DepartmentResponsibilityTree == null)
            {
                return;
            }

            var departmentFound = false;

            if (DepartmentResponsibilityTree.FilterItemsSource != null && DepartmentResponsibilityTree.FilterItemsSource.Any())
            {
                foreach (TreeViewFilterItem department in DepartmentResponsibilityTree.FilterItemsSource)
                {
                    if (department.Identifier == VMService.ModuleService.VesselUserDetail.DepId)
                    {
                        SelectDefaultRank(department);
                        departmentFound = true;
                        break;
                    }
                }
            }

            DepartmentResponsibilityTree.IsAllSelected = !departmentFound;
        }

        /// <summary>
        /// Checks the rank whose Identifier equals the user's RankId. If no rank matches, the whole
        /// department is checked instead. The department node is expanded in both cases so the
        /// selection is visible.
        /// </summary>
        private void SelectDefaultRank(TreeViewFilterItem department)
        {
            var rankFound = false;
            foreach (TreeViewFilterItem rank in department.ChildItems)
            {
                if (rank.Identifier == VMService.ModuleService.VesselUserDetail.RankId)
                {
                    rank.IsChecked = true;
                    rankFound = true;
                    break;
                }
            }

            department.IsChecked = !rankFound;
            department.IsExpanded = true;
        }

        /// <summary>
        /// Handler for the tree's ApplyFilterAction. It reads the selected ids into
        /// ResponsibilityIdList, then raises the filter change so the owner sees the new
        /// responsibility selection.
        /// </summary>
        public void SetResponsibilityIdList()
        {
            if (DepartmentResponsibilityTree != null)
            {
                ResponsibilityIdList = DepartmentResponsibilityTree.GetSelectedFilterIds();
                var allSelectedItems = DepartmentResponsibilityTree.GetSelectedFilterItems();
                var selectedItems = DepartmentResponsibilityTree.GetSelectedFilterItems(true);
                var selectedCrews = selectedItems != null
                    ? selectedItems.Where(x => x.FilterType == TreeFilterNodeType.Rank).Select(x => x.Identifier).ToList()
                    : null;
            }
            RaiseFilterChange();
        }

        /// <summary>
        /// Creates Department and makes sure the responsibility tree exists before the lookup load
        /// begins. GetFilters adds the tree to Department and the rank reload fills it, so both
        /// need it in place.
        /// </summary>
        private void SetupFilters()
        {
            _department = new SpecialisedObservableCollection<object>();
            if (DepartmentResponsibilityTree == null)
            {
                DepartmentResponsibilityTree = new PathButtonTreeDropDownFilterViewModel(NavigationContext, "Responsibility", "FilterGeometry", true);
            }

            // Fire and forget: the lookup load finishes after InitialiseWorkBasketFilters and
            // Initialise have returned.
            var _ = GetFilters();
        }

        /// <summary>
        /// Swaps in a new filter. Work-basket mode reloads the responsible ranks for the new vessel
        /// and does not raise a filter change here. Other modes raise the change straight away.
        /// </summary>
        public void Refresh(PlannedMaintenanceStartFilter filter)
        {
            AddIsBusy();
            _filter = filter;
            if (_isWorkBasket)
            {
                RaiseVesselChange();
            }
            else
            {
                RaiseFilterChange();
            }
            RemoveIsBusy();
        }

        private RelayCommand _unPlannedWorkOrder;
        private RelayCommand _defectWorkOrderCommand;
        private RelayCommand _showDateFilterCommand;
        private MenuItemGroup _additionalFilters;
        private MenuItemGroup _showAllFilter;

        /// <summary>
        /// With no component chosen, opens the hierarchy explorer at machinery level so the user
        /// can pick one first. With a component, opens the unplanned work-order dialog in add mode.
        /// HierarchyTemplateId is added to its parameters only when one was set.
        /// </summary>
        private void NavigateUnplannedWorkOrder()
        {
            if (Filter != null && Filter.MenuItem != null)
            {
                if (string.IsNullOrWhiteSpace(ComponentId))
                {
                    HierarchyExplorerParameter parameter =
                        new HierarchyExplorerParameter(Filter.MenuItem.Identifier, Filter.MenuItem.DisplayText, _parentId, HierarchySelection.Machinery)
                        {
                            PopupOriginModule = EnumsHelper.GetKeyValue(VesselModules.UnPlannedWorkOrder),
                            HierarchyTemplateId = _hierarchyTemplateId
                        };
                    VMService.ModuleNavigationService.Common.NavigateHierarchyExplorer(NavigationContext, parameter);
                }
                else
                {
                    var viewParameters = new Dictionary<string, object>()
                {
                   { "VesselId" , Filter.MenuItem.Identifier },
                   { "ComponentId" , ComponentId },
                   { "CategoryId" , CategoryId },
                   { "AddSWO", true },
                   { "ViewSWO" , false },
                   { "WorkOrderId",null },
                   { "VesselName", Filter.MenuItem.DisplayText },
                   { "ComponentListKey", null }
                };
                    if (!string.IsNullOrWhiteSpace(_hierarchyTemplateId))
                    {
                        viewParameters.Add("HierarchyTemplateId", _hierarchyTemplateId);
                    }
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateUnplannedWorkOrder(
                    NavigationContext, viewParameters);
                }

            }
        }

        /// <summary>
        /// The defect command needs only a selected vessel, not the module permission that the
        /// unplanned work-order command checks.
        /// </summary>
        private bool CanNavigateDefectWorkOrder()
        {
            return Filter != null && Filter.MenuItem != null;
        }

        /// <summary>
        /// With no component chosen, opens the component picker tagged with the defect-manager
        /// module key. Otherwise it opens the add-defect dialog for that component. Saving the
        /// rating there calls RaiseFilterChange, so the owner can refresh its list.
        /// </summary>
        private void NavigateDefectWorkOrder()
        {
            if (Filter != null && Filter.MenuItem != null)
            {
                if (string.IsNullOrWhiteSpace(ComponentId))
                {
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateSelectComponent(NavigationContext, Filter.MenuItem.Identifier, VesselName, _parentId, EnumsHelper.GetKeyValue(VesselModules.DefectManager), true, _hierarchyTemplateId);
                }
                else
                {
                    var defectParameters = new AddDefectNavigationViewParameters()
                    {
                        ParentId = _parentId,
                        SystemAreaId = _categoryId,
                        ComponentId = _componentId,
                        VesselId = Filter.MenuItem.Identifier,
                        VesselName = Filter.MenuItem.DisplayText,
                        DamageFormLabel = VMService.ModuleService.GlobalSettings.DefectFormName,
                        ParentComponentIdKey = _parentComponentId,
                        OnVOIRatingSave = RaiseFilterChange
                    };
                    VMService.ModuleNavigationService.DefectManager.NavigateToAddEditDefectDialog(NavigationContext, defectParameters);
                }
            }
        }

        /// <summary>
        /// Affects only navigations started after the call. Nothing is refreshed here.
        /// </summary>
        public void SetAlternateHierarchyTemplateId(string hierarchyTemplateId)
        {
            _hierarchyTemplateId = hierarchyTemplateId;
        }

        /// <summary>
        /// Builds the reschedule multi-select with an All item and one checkbox per attribute, all
        /// initially checked. Checking a box so that every box is checked also checks the All item.
        /// Unchecking any box clears the All item through UnSelectMulti. With no attributes, only
        /// the All item exists.
        /// </summary>
        private void SetupRescheduleFilter()
        {
            _rescheduleTypeList = new MenuItemMultiSelection(Constant.RescheduleFilterName, item =>
            {
                // Any selection change in this menu goes to the owner through the shared filter
                // callback. The reschedule selection itself stays in this menu and is not copied
                // into the filter here.
                RaiseFilterChange();
            }, CreateAllReschedule())
            {
                DisplaySize = DisplaySize.Icon,
                Icon = "FilterGeometry"
            };
            _rescheduleTypes?.ForEach(value =>

            {
                _rescheduleTypeList.Items.Add(new MenuItemCheckbox<MaintenanceAttributeLookup>(value.AttributeName, null, (item, b) =>
                {
                    if (_rescheduleTypeList != null)
                    {
                        if (b)
                        {
                            if (!_rescheduleTypeList.Items.Any(x => !x.IsChecked))
                            {
                                var menuItem = _rescheduleTypeList.MultiSelectItems.FirstOrDefault();
                                if (menuItem != null)
                                {
                                    menuItem.Check();
                                }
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

        /// <summary>
        /// One checkbox per WorkBasketPriority value, labelled "name (key)", all initially checked.
        /// A dashboard launch narrows the choice with ShowCritical, and a work-basket launch with
        /// ShowCriticalWorkOrder. In both cases true leaves only Critical checked and false leaves
        /// only NonCritical checked.
        /// </summary>
        private void SetupPriorityFilter()
        {
            _priorityList = new MenuItemMultiSelection(Constant.PriorityFilterName, item =>
            {
                RaiseFilterChange();
            }, CreateAllPriority())
            {
                DisplaySize = DisplaySize.Icon,
                Icon = "FilterGeometry"
            };
            foreach (WorkBasketPriority value in Enum.GetValues(typeof(WorkBasketPriority)))
            {
                _priorityList.Items.Add(new MenuItemCheckbox<WorkBasketPriority>(value.GetEnumMetadata().Name + " (" + EnumsHelper.GetKeyValue(value) + ")", null, (item, b) =>
                {
                    if (_priorityList != null)
                    {
                        if (b)
                        {
                            if (!_priorityList.Items.Any(x => !x.IsChecked))
                            {
                                var menuItem = _priorityList.MultiSelectItems.FirstOrDefault();
                                if (menuItem != null)
                                {
                                    menuItem.Check();
                                }
                            }
                        }
                        else
                        {
                            _priorityList.UnSelectMulti();
                        }
                    }
                })
                { Entity = value, IsChecked = true });
            }
            // A null ShowCritical keeps every priority checked.
            if (IsFromVesselDashBoard)
            {
                if (_filter.ShowCritical != null)
                {
                    var tickItem = _priorityList.Items.ToList().FirstOrDefault(x => ((MenuItemCheckbox<WorkBasketPriority>)x).Entity == WorkBasketPriority.Critical);
                    var crossItem = _priorityList.Items.ToList().FirstOrDefault(x => ((MenuItemCheckbox<WorkBasketPriority>)x).Entity == WorkBasketPriority.NonCritical);
                    if (tickItem != null)
                        tickItem.IsChecked = _filter.ShowCritical.Value;
                    if (crossItem != null)
                        crossItem.IsChecked = !_filter.ShowCritical.Value;
                }
            }
            else if (!IsFromVesselDashBoard && _isWorkBasket)
            {
                if (_filter.ShowCriticalWorkOrder != null)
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

            }
            // Brings the All item in line with the boxes. For example, after a dashboard launch
            // with ShowCritical true, NonCritical is unchecked, so All ends up unchecked.
            if (_priorityList.MultiSelectItems != null && _priorityList.MultiSelectItems.Any() && _priorityList.Items != null && _priorityList.Items.Any())
            {
                _priorityList.MultiSelectItems.ToList().ForEach(x => x.IsChecked = _priorityList.Items.All(y => y.IsChecked));
            }

        }
        /// <summary>
        /// All item covering every priority. It starts checked when there is no filter or either
        /// critical flag is null; SetupPriorityFilter then re-syncs it anyway.
        /// </summary>
        private MenuItemCheckbox CreateAllPriority()
        {
            var result = CreateTypeMultiCheckBoxItemPriorityFilter(Constant.All,
                Enum.GetValues(typeof(WorkBasketPriority)).Cast<WorkBasketPriority>().ToArray());
            if (_filter == null || _filter.ShowCritical == null || _filter.ShowCriticalWorkOrder == null)
            {
                result.Check();
            }
            return result;
        }
        /// <summary>
        /// Always starts checked. Its entity is a copy of the attribute list at this moment, or
        /// empty when the list is null.
        /// </summary>
        private MenuItemCheckbox CreateAllReschedule()
        {
            var result = CreateTypeMultiCheckBoxItemRescheduleFilter(Constant.All,
                    (_rescheduleTypes ?? new List<MaintenanceAttributeLookup>()).ToArray());
            result.Check();
            return result;
        }
        /// <summary>
        /// Handler for the reschedule All item. Checking it unchecks the other multi-select items,
        /// then checks exactly the boxes whose attribute is in its list, using List.Contains with
        /// default equality. Unchecking it clears every box. The lists hold the same attribute
        /// instances, so the Contains match succeeds.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemRescheduleFilter(string name,
           params MaintenanceAttributeLookup[] rescheduleTypes)
        {
            var item =
                new MenuItemCheckbox<List<MaintenanceAttributeLookup>>(name, null, (menuItem, isChecked) =>
                {
                    var checkItems = _rescheduleTypeList.Items.OfType<MenuItemCheckbox<MaintenanceAttributeLookup>>()
                        .ToList();
                    var multiItems = _rescheduleTypeList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                    var entity = ((MenuItemCheckbox<List<MaintenanceAttributeLookup>>)menuItem).Entity;
                    if (isChecked)
                    {
                        foreach (var miItem in multiItems)
                        {
                            miItem.UnCheck();
                        }
                        foreach (var checkItem in checkItems)
                        {
                            if (entity.Contains(checkItem.Entity))
                            {
                                checkItem.Check();
                            }
                            else
                            {
                                checkItem.UnCheck();
                            }
                        }
                    }
                    else
                    {
                        foreach (var checkItem in checkItems)
                        {
                            checkItem.UnCheck();
                        }
                    }
                })
                { Entity = rescheduleTypes.ToList() };
            return item;
        }
        /// <summary>
        /// Priority version of the All-item handler. The enum values compare by value, so every
        /// listed priority matches its box.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemPriorityFilter(string name,
           params WorkBasketPriority[] priorities)
        {
            var item =
                new MenuItemCheckbox<List<WorkBasketPriority>>(name, null, (menuItem, isChecked) =>
                {
                    var checkItems = _priorityList.Items.OfType<MenuItemCheckbox<WorkBasketPriority>>()
                        .ToList();
                    var multiItems = _priorityList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                    var entity = ((MenuItemCheckbox<List<WorkBasketPriority>>)menuItem).Entity;
                    if (isChecked)
                    {
                        foreach (var miItem in multiItems)
                        {
                            miItem.UnCheck();
                        }
                        foreach (var checkItem in checkItems)
                        {
                            if (entity.Contains(checkItem.Entity))
                            {
                                checkItem.Check();
                            }
                            else
                            {
                                checkItem.UnCheck();
                            }
                        }
                    }
                    else
                    {
                        foreach (var checkItem in checkItems)
                        {
                            checkItem.UnCheck();
                        }
                    }
                })
                { Entity = priorities.ToList() };
            return item;
        }
        /// <summary>
        /// One checkbox per loaded status, labelled "long description (description)", all initially
        /// checked. When the filter carries WorkOrderIds, only statuses whose Identifier is in that
        /// list stay checked. With no status list, only the All item is built.
        /// </summary>
        private void SetupStatusFilter()
        {
            _statusList = new MenuItemMultiSelection(Constant.StatusFilterName, item =>
            {
                RaiseFilterChange();
            }, CreateAllStatus())
            {
                DisplaySize = DisplaySize.Icon,
                Icon = "FilterGeometry"
            };
            if (_filterStatusList != null)
            {
                foreach (var value in _filterStatusList)
                {
                    _statusList.Items.Add(new MenuItemCheckbox<Lookup>(value.LongDescription + " (" + value.Description + ")", null, (item, b) =>
                {
                    if (_statusList != null)
                    {
                        if (b)
                        {
                            if (!_statusList.Items.Any(x => !x.IsChecked))
                            {
                                var menuItem = _statusList.MultiSelectItems.FirstOrDefault();
                                if (menuItem != null)
                                {
                                    menuItem.Check();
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
                }
                if (_filter != null && _filter.WorkOrderIds != null && _filter.WorkOrderIds.Any())
                {
                    _statusList.Items.ToList().ForEach(x =>
                    {
                        // Clearing the box first and then setting it from the id list leaves each
                        // box equal to its membership in WorkOrderIds.
                        x.IsChecked = false;
                        var swoStatus = x as MenuItemCheckbox<Lookup>;
                        x.IsChecked = _filter.WorkOrderIds.Contains(swoStatus.Entity.Identifier);
                    });
                }
            }

        }
        /// <summary>
        /// All item for statuses. It is left unchecked when the filter preselects particular
        /// statuses, so it agrees with the partial selection.
        /// </summary>
        private MenuItemCheckbox CreateAllStatus()
        {
            var result = CreateTypeMultiCheckBoxItemStatusFilter(Constant.All,
                    (_filterStatusList ?? new List<Lookup>()).ToArray());
            if (_filter == null || _filter.WorkOrderIds == null || _filter.WorkOrderIds.Any() == false)
            {
                result.Check();
            }
            return result;
        }
        /// <summary>
        /// Status version of the All-item handler. Checking it selects every status in its
        /// snapshot, and unchecking it clears them all.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemStatusFilter(string name,
           params Lookup[] statuses)
        {
            var item =
                new MenuItemCheckbox<List<Lookup>>(name, null, (menuItem, isChecked) =>
                {
                    var checkItems = _statusList.Items.OfType<MenuItemCheckbox<Lookup>>()
                        .ToList();
                    var multiItems = _statusList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                    var entity = ((MenuItemCheckbox<List<Lookup>>)menuItem).Entity;
                    if (isChecked)
                    {
                        foreach (var miItem in multiItems)
                        {
                            miItem.UnCheck();
                        }
                        foreach (var checkItem in checkItems)
                        {
                            if (entity.Contains(checkItem.Entity))
                            {
                                checkItem.Check();
                            }
                            else
                            {
                                checkItem.UnCheck();
                            }
                        }
                    }
                    else
                    {
                        foreach (var checkItem in checkItems)
                        {
                            checkItem.UnCheck();
                        }
                    }
                })
                { Entity = statuses.ToList() };
            return item;
        }
        /// <summary>
        /// Job-type version of SetupStatusFilter, driven by the filter's JobTypeIds instead of
        /// WorkOrderIds.
        /// </summary>
        private void SetupTypeFilter()
        {
            _typeList = new MenuItemMultiSelection(Constant.TypeFilterName, item =>
            {
                RaiseFilterChange();
            }, CreateAllType())
            {
                DisplaySize = DisplaySize.Icon,
                Icon = "FilterGeometry"
            };
            if (_filterTypeList != null)
            {
                foreach (var value in _filterTypeList)
                {
                    _typeList.Items.Add(new MenuItemCheckbox<Lookup>(value.LongDescription + " (" + value.Description + ")", null, (item, b) =>
                    {
                        if (_typeList != null)
                        {
                            if (b)
                            {
                                if (!_typeList.Items.Any(x => !x.IsChecked))
                                {
                                    var menuItem = _typeList.MultiSelectItems.FirstOrDefault();
                                    if (menuItem != null)
                                    {
                                        menuItem.Check();
                                    }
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
                if (_filter != null && _filter.JobTypeIds != null && _filter.JobTypeIds.Any())
                {
                    _typeList.Items.ToList().ForEach(x =>
                    {
                        x.IsChecked = false;
                        var typeItem = x as MenuItemCheckbox<Lookup>;
                        x.IsChecked = _filter.JobTypeIds.Contains(typeItem.Entity.Identifier);
                    });
                }
            }
        }
        /// <summary>
        /// All item for job types. It is unchecked only when the filter names particular job types.
        /// </summary>
        private MenuItemCheckbox CreateAllType()
        {
            var result = CreateTypeMultiCheckBoxItemTypeFilter(Constant.All,
                    (_filterTypeList ?? new List<Lookup>()).ToArray());
            if ((_filter == null || _filter.JobTypeIds == null) || !_filter.JobTypeIds.Any())
            {
                result.Check();
            }
            return result;
        }
        /// <summary>
        /// Job-type version of the All-item handler.
        /// </summary>
        private MenuItemCheckbox CreateTypeMultiCheckBoxItemTypeFilter(string name,
           params Lookup[] types)
        {
            var item =
                new MenuItemCheckbox<List<Lookup>>(name, null, (menuItem, isChecked) =>
                {
                    var checkItems = _typeList.Items.OfType<MenuItemCheckbox<Lookup>>()
                        .ToList();
                    var multiItems = _typeList.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList();
                    var entity = ((MenuItemCheckbox<List<Lookup>>)menuItem).Entity;
                    if (isChecked)
                    {
                        foreach (var miItem in multiItems)
                        {
                            miItem.UnCheck();
                        }
                        foreach (var checkItem in checkItems)
                        {
                            if (entity.Contains(checkItem.Entity))
                            {
                                checkItem.Check();
                            }
                            else
                            {
                                checkItem.UnCheck();
                            }
                        }
                    }
                    else
                    {
                        foreach (var checkItem in checkItems)
                        {
                            checkItem.UnCheck();
                        }
                    }
                })
                { Entity = types.ToList() };
            return item;
        }
        /// <summary>
        /// Re-applies the current filter to menus that already exist. Status and type boxes follow
        /// the id lists, with null or empty meaning all checked. Toggles copy their flags, and each
        /// All item is checked only when every box is. Priorities follow ShowCritical or
        /// ShowCriticalWorkOrder as in SetupPriorityFilter, otherwise all. It reads the toggles and
        /// multi-selects directly, so it needs work-basket mode and a finished GetFilters.
        /// </summary>
        public void SetLandingPageFilters()
        {
            if (_filter != null)
            {
                if (_filter.WorkOrderIds != null && _filter.WorkOrderIds.Any())
                {
                    _statusList.Items.ToList().ForEach(x =>
                    {
                        x.IsChecked = false;
                        var swoStatus = x as MenuItemCheckbox<Lookup>;
                        x.IsChecked = _filter.WorkOrderIds.Contains(swoStatus.Entity.Identifier);
                    });
                }
                else
                {
                    _statusList.Items.ToList().ForEach(x => x.IsChecked = true);
                }
                if (_filter != null && _filter.JobTypeIds != null && _filter.JobTypeIds.Any())
                {
                    _typeList.Items.ToList().ForEach(x =>
                    {
                        x.IsChecked = false;
                        var typeItem = x as MenuItemCheckbox<Lookup>;
                        x.IsChecked = _filter.JobTypeIds.Contains(typeItem.Entity.Identifier);
                    });
                }
                else
                {
                    _typeList.Items.ToList().ForEach(x => x.IsChecked = true);
                }

                _showDue.IsChecked = _filter.ShowDue;
                _showJsaOnly.IsChecked = _filter.ShowJsa;
                _showRoundsWorkOrder.IsChecked = _filter.ShowRoundWorkOrder;
                _showPreviousMonthsOverdue.IsChecked = _filter.ShowPreviousMonthsOverdue;
                _showCurrentMonthOverdue.IsChecked = _filter.ShowCurrentMonthOverdue;
                _showInRangeWorkOrder.IsChecked = _filter.ShowInRangeWorkOrders;
                _showAllocatesSparesWorkOrder.IsChecked = _filter.ShowAllocatedSpareWorkOrder;
                _showToolsRequiredWorkOrders.IsChecked = _filter.ShowToolsRequiredWorkOrders;
                _showOffHireWO.IsChecked = _filter.ShowOffHireWO;
                _showCertificateAndTrainingRequiredWorkOrders.IsChecked = _filter.ShowCertificateAndTrainingRequiredWorkOrders;
                _showReportEformRequiredWorkOrders.IsChecked = _filter.ShowReportEformRequiredWorkOrders;
                _showServiceRequisitionRequired.IsChecked = _filter.ShowServiceReuisitionRequired;
                // When a due or overdue flag is set and no job types were given, every type box
                // ends checked.
                if ((_filter.ShowDue || _filter.ShowPreviousMonthsOverdue || _filter.ShowCurrentMonthOverdue) && _filter.JobTypeIds == null)
                {
                    _typeList.Items.ToList().ForEach(x =>
                    {
                        x.IsChecked = false;
                        var typeItem = x as MenuItemCheckbox<Lookup>;
                        x.IsChecked = true;
                    });
                }
                // After the boxes change, the status All item is checked only when every status
                // box is checked, and unchecked otherwise.
                if (_statusList != null && _statusList.MultiSelectItems != null)
                {
                    var multiSelectStatus = _statusList.MultiSelectItems.FirstOrDefault();
                    if (multiSelectStatus != null)
                    {
                        if (_statusList != null && _statusList.Items != null && _statusList.Items.All(x => x.IsChecked))
                        {
                            multiSelectStatus.Check();
                        }
                        else
                        {
                            multiSelectStatus.UnCheck();
                        }
                    }
                }
                if (_typeList != null && _typeList.MultiSelectItems != null)
                {
                    var multiSelectType = _typeList.MultiSelectItems.FirstOrDefault();
                    if (multiSelectType != null)
                    {
                        if (_typeList != null && _typeList.Items != null && _typeList.Items.All(x => x.IsChecked))
                        {
                            multiSelectType.Check();
                        }
                        else
                        {
                            multiSelectType.UnCheck();
                        }
                    }
                }

                // UnSelectMulti clears the All item first. The two boxes set afterwards then stand
                // as a partial selection.
                if (IsFromVesselDashBoard && _priorityList != null && _priorityList.Items != null && _priorityList.Items.Any())
                {
                    _priorityList.UnSelectMulti();
                    if (_filter.ShowCritical != null)
                    {
                        var tickItem = _priorityList.Items.ToList().FirstOrDefault(x => ((MenuItemCheckbox<WorkBasketPriority>)x).Entity == WorkBasketPriority.Critical);
                        var crossItem = _priorityList.Items.ToList().FirstOrDefault(x => ((MenuItemCheckbox<WorkBasketPriority>)x).Entity == WorkBasketPriority.NonCritical);
                        if (tickItem != null)
                            tickItem.IsChecked = _filter.ShowCritical.Value;
                        if (crossItem != null)
                            crossItem.IsChecked = !_filter.ShowCritical.Value;
                    }
                }
                else
                {
                    if (_isWorkBasket && _filter.ShowCriticalWorkOrder != null)
                    {
                        _priorityList.UnSelectMulti();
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
                    else
                    {
                        // No critical preference: every priority box, the menu itself and its All
                        // item are checked.
                        _priorityList.Items.ToList().ForEach(x => x.IsChecked = true);
                        _priorityList.Check();
                        _priorityList.MultiSelectItems.ToList().ForEach(x => x.Check());
                    }
                }
            }
        }
        /// <summary>
        /// Hands the current filter instance to the owner. This is also the handler for the
        /// filter's own RaiseFilterChanged event.
        /// </summary>
        protected override void RaiseFilterChange()
        {
            if (ApplyFilterAction != null)
                ApplyFilterAction(_filter);
        }
        /// <summary>
        /// Each child is cleaned up and set to null, and events are unhooked before the objects
        /// they belong to are released. The shared filter is cleaned up here too, so the owner
        /// should not reuse it afterwards. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }
            if (DepartmentResponsibilityTree != null)
            {
                DepartmentResponsibilityTree.Cleanup();
                DepartmentResponsibilityTree.ApplyFilterAction -= SetResponsibilityIdList;
                DepartmentResponsibilityTree = null;
            }
            if (_showDue != null)
            {
                _showDue.Cleanup();
                _showDue = null;
            }
            if (_showPreviousMonthsOverdue != null)
            {
                _showPreviousMonthsOverdue.Cleanup();
                _showPreviousMonthsOverdue = null;
            }
            if (_showCurrentMonthOverdue != null)
            {
                _showCurrentMonthOverdue.Cleanup();
                _showCurrentMonthOverdue = null;
            }
            if (_additionalFilters != null)
            {
                _additionalFilters.Cleanup();
                _additionalFilters = null;
            }
            if (_filter != null)
            {
                // Unsubscribes before calling the filter's Cleanup, so the filter cannot call back
                // into this view model while it is being torn down.
                _filter.RaiseFilterChanged -= RaiseFilterChange;
                _filter.Cleanup();
                _filter = null;
            }
            if (_vessels != null)
            {
                // Both vessel-tree handlers are removed before the tree is released, so a late
                // tree event cannot reach this view model.
                _vessels.ValueChanged -= VesselsOnValueChanged;
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.Cleanup();
                _vessels = null;
            }

            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }
            if (_department != null)
            {
                _department.Cleanup();
                _department = null;
            }
            if (_responsibility != null)
            {
                _responsibility.Cleanup();
                _responsibility = null;
            }
            if (_priorityList != null)
            {
                _priorityList.Cleanup();
                _priorityList = null;
            }
            if (_statusList != null)
            {
                _statusList.Cleanup();
                _statusList = null;
            }
            if (_typeList != null)
            {
                _typeList.Cleanup();
                _typeList = null;
            }
            if (_unPlannedWorkOrder != null)
            {
                _unPlannedWorkOrder = null;
            }
            if (_defectWorkOrderCommand != null)
            {
                _defectWorkOrderCommand = null;
            }
            if (_showAllST != null)
            {
                _showAllST.Cleanup();
                _showAllST = null;
            }
            if (_showJsaOnly != null)
            {
                _showJsaOnly.Cleanup();
                _showJsaOnly = null;
            }
            if (_showRoundsWorkOrder != null)
            {
                _showRoundsWorkOrder.Cleanup();
                _showRoundsWorkOrder = null;
            }
            if (_showInRangeWorkOrder != null)
            {
                _showInRangeWorkOrder.Cleanup();
                _showInRangeWorkOrder = null;
            }
            if (_showAllocatesSparesWorkOrder != null)
            {
                _showAllocatesSparesWorkOrder.Cleanup();
                _showAllocatesSparesWorkOrder = null;
            }
            if (_daughterTree != null)
            {
                _daughterTree.Cleanup();
                _daughterTree = null;
            }
            _standingWoCommand = null;
            base.Cleanup();
        }
    }
}
