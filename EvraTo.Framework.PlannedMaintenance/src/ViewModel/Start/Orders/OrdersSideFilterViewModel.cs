/*
 * Drives a side panel that narrows a purchase-order list by vessel, by status, by urgency and by
 * whether additional information was requested. A vessel chosen in the tree or in the lookup is
 * written into the shared PlannedMaintenanceStartParameter. The defaults are then reset, and the
 * checked nodes of the status tree are turned back into SelectedStatuses before ApplyFilterAction
 * receives that same parameter object. Statistic tiles take the same path through
 * StatisticsCountHitCommand. Statuses must be set before the tree is built, and the order controls
 * appear only once a vessel is known.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Data;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders
{
    public class OrdersSideFilterViewModel : BaseFilterViewModel
    {
        #region Declarations

        /// <summary>
        /// Single outlet of the view model: every path that changes the filter ends in
        /// RaiseFilterChange, which passes the current _filter to this delegate. While it is null,
        /// state still changes but nobody is told.
        /// </summary>
        public Action<PlannedMaintenanceStartParameter> ApplyFilterAction;
        MenuItemToggleButton _urgent;
        MenuItemMultiSelection _statuses;
        MenuItemToggleButton _isRequiredAdditionalInfo;
        /// <summary>
        /// Holds [Urgent] while the urgent toggle is on and an empty list after it is turned off.
        /// Each of the two reset methods sets it to [Normal].
        /// </summary>
        private List<PurchaseOrderPriority> _selectedPriorites;
        private PurchaseOrderStage? _selectedPurchaseOrderStage;
        /// <summary>
        /// Statuses derived from the checked tree nodes or chosen by a statistic tile. It may be
        /// the very list object taken from the parameter in the constructor, so clearing it in
        /// place also empties Filter.PurchaseOrderStatus.
        /// </summary>
        private List<PurchaseOrderStatus> _selectedStatuses;
        private MenuItemGroup _stages;
        private MenuItemGroup _filters;
        private MenuItemGroup _stageFilter;
        private CommonVesselLookupControlViewModel _vesselLookup;
        private VesselFilters _vessels;
        /// <summary>
        /// Parameter object supplied by the caller. This class changes its MenuItem,
        /// IsRequestAdditionalInfo and IsBeingProcessed and hands it back through
        /// ApplyFilterAction.
        /// </summary>
        private PlannedMaintenanceStartParameter _filter;
        private bool _isVesselsOpen;
        /// <summary>
        /// Drop-down tree of order stages with their statuses as children, plus top-level Done and
        /// CancelledbyVendor nodes. Its checked labels are the source of SelectedStatuses.
        /// </summary>
        private PathButtonTreeDropDownFilterViewModel _vesselOrderStages;
        /// <summary>
        /// Holds the status drop-down, the urgent toggle and the info toggle, in that order. It
        /// stays null until a vessel is known, so until then the view has no order controls to
        /// show.
        /// </summary>
        private SpecialisedObservableCollection<object> _orderStage;
        private bool _isRequestAdditionalInfo;
        private RelayCommand<OrderStatusEntity> _statisticsCountHitCommand;
        #endregion
        #region Properties

        public List<PurchaseOrderPriority> SelectedPriorites { get { return _selectedPriorites; } set { Set(() => SelectedPriorites, ref _selectedPriorites, value); } }
        public PurchaseOrderStage? SelectedPurchaseOrderStage => _selectedPurchaseOrderStage;
        public List<PurchaseOrderStatus> SelectedStatuses { get { return _selectedStatuses; } set { Set(() => SelectedStatuses, ref _selectedStatuses, value); } }

        public MenuItemGroup Stages => _stages;

        public MenuItemGroup Filters => _filters;
        public MenuItemGroup StageFilter { get { return _stageFilter; } set { Set(() => StageFilter, ref _stageFilter, value); } }
        public CommonVesselLookupControlViewModel VesselLookup { get { return _vesselLookup; } set { Set(() => VesselLookup, ref _vesselLookup, value); } }
        public VesselFilters Vessels => _vessels;
        public PlannedMaintenanceStartParameter Filter => _filter;
        public bool IsVesselsOpen
        {
            get => _isVesselsOpen;
            set
            {
                // Set returns true only when the value actually changes, so setting the same value
                // again does not run the lazy tree load.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                    OnIsVesselsOpenChanged();
            }
        }
        public PathButtonTreeDropDownFilterViewModel VesselOrderStages { get { return _vesselOrderStages; } set { Set(() => VesselOrderStages, ref _vesselOrderStages, value); } }
        public SpecialisedObservableCollection<object> OrderStage => _orderStage;
        /// <summary>
        /// Mirrors the info toggle; StatisticsCountHit sets it together with the parameter's own
        /// IsRequestAdditionalInfo so the two agree.
        /// </summary>
        public bool IsRequestAdditionalInfo { get { return _isRequestAdditionalInfo; } set { Set(() => IsRequestAdditionalInfo, ref _isRequestAdditionalInfo, value); } }

        /// <summary>
        /// Created on first read and cached. Cleanup sets the field to null, so a later read builds
        /// a new command.
        /// </summary>
        public RelayCommand<OrderStatusEntity> StatisticsCountHitCommand => _statisticsCountHitCommand ?? (_statisticsCountHitCommand = new RelayCommand<OrderStatusEntity>(StatisticsCountHit));
        #endregion
        #region Constructors
        public OrdersSideFilterViewModel(PlannedMaintenanceStartParameter filter, Common.Services.INavigationContext context) : base(context)
        {
            _filter = filter;
            if (_filter != null)
            {
                // Lets the parameter ask for a republish, which RaiseFilterChange forwards to
                // ApplyFilterAction. Cleanup removes this handler.
                _filter.RaiseFilterChanged += RaiseFilterChange;
                IsRequestAdditionalInfo = _filter.IsRequestAdditionalInfo;
            }

            // A missing or empty list leaves SelectedStatuses null, so the tree keeps its default
            // selection instead of a narrowed one.
            if (_filter != null && _filter.PurchaseOrderStatus != null && _filter.PurchaseOrderStatus.Any())
            {
                SelectedStatuses = _filter.PurchaseOrderStatus;
            }
            // Runs last because GroupPurchaseOrderStage, reached through CreateFilters, reads
            // SelectedStatuses to decide which tree nodes start checked.
            Initialise();
        }
        /// <summary>
        /// Parameterless constructor for the designer. It uses a design navigation context and
        /// builds sample vessel data only when IsInDesignMode is true; otherwise no control is
        /// created.
        /// </summary>
        public OrdersSideFilterViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _vessels = new VesselFilters(null, includeVessels: true, UserMenuItemType.OwnerVessel);
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, null) { IsTechnical = true };
                VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>()
                {
                    Entity = new VesselLookupWrapper(new ManagementVesselDetail
                    {
                        VesselId = "SAMP001",
                        VesselName = "Sample Vessel",
                        AccountingCompanyId = "1492",
                    })
                };
                _vessels.Initialise();
                _vessels.Add(new FilterItemTree<UserMenuItem>(NavigationContext, null, "Responsibility", null, "Responsibility", new UserMenuItem { DisplayText = "Responsibility" }, false));
                RaisePropertyChanged(() => Vessels);
                CreateFilters();
            }

        }
        #endregion
        /// <summary>
        /// Loads the vessel tree on the first open only; IsInitialised prevents a second load when
        /// the panel is opened again.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            if (_vessels != null && !_vessels.IsInitialised)
                _vessels.Initialise();
        }
        /// <summary>
        /// Handles a change in the vessel tree. Only nodes of type Vessel act as a filter; owner
        /// and office nodes and an empty selection are ignored. A vessel choice is stored as the
        /// parameter's MenuItem, the defaults are reset, and the statuses are re-read from the
        /// reset tree, which ends in ApplyFilterAction.
        /// </summary>
        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null && Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel)
            {
                // Built once, on the first vessel choice. The view receives the controls only
                // through the OrderStage notification below.
                if (_orderStage == null)
                {
                    _orderStage = new SpecialisedObservableCollection<object>();
                    _orderStage.Add(VesselOrderStages);
                    _orderStage.Add(_urgent);
                    _orderStage.Add(_isRequiredAdditionalInfo);
                }
                _filter.MenuItem = Vessels.SelectedItem.Entity;
                RaisePropertyChanged(() => OrderStage);
                // The reset comes before GetFilterdItems so the statuses are read from the default
                // tree state, not from the previous vessel's selection.
                SetDefaultPagedFilter();
                GetFilterdItems();
            }
        }
        /// <summary>
        /// Builds the vessel tree, the vessel lookup and the order filters under one busy marker.
        /// Handlers are attached before the tree can initialise, so neither its Initialised event
        /// nor its ValueChanged event is missed. The tree data itself loads later, when
        /// IsVesselsOpen first turns true.
        /// </summary>
        private void Initialise()
        {
            AddIsBusy();
            // The tree offers vessels together with OwnerVessel and OfficeNode entries;
            // VesselsOnValueChanged acts only on Vessel entries.
            _vessels = new VesselFilters(null, includeVessels: true, UserMenuItemType.OwnerVessel, UserMenuItemType.OfficeNode);
            _vessels.IsVesselWithoutCoyRequired = 1;
            _vessels.ValueChanged += VesselsOnValueChanged;
            _vessels.Initialised += VesselTreeInitialised;
            // The lookup reports selections through VesselLookup_SelectedItemChanged, a second way
            // to choose a vessel besides the tree.
            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged) { IsTechnical = true };
            CreateFilters();

            RemoveIsBusy();
        }
        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // The task is discarded so the event handler stays synchronous; the work after the
            // first await finishes later.
            var _ = VesselTreeInitialisedAsync();
        }
        /// <summary>
        /// Adjusts the loaded vessel tree: it swaps the office node for a technical office node,
        /// then awaits the addition of one more node. The busy marker is released in finally, so a
        /// throwing call does not leave the panel marked busy.
        /// </summary>
        async Task VesselTreeInitialisedAsync()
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
        private void CreateFilters()
        {
            // Builds the two toggles and the status tree. The OrderStage collection that shows
            // them together is created later, on the first vessel choice.
            CreateAdditionalFilters();
            GroupPurchaseOrderStage();
        }
        private MenuItemCheckbox CreateAllStatus()
        {
            var _status = CreateMultiCheckBoxItem("All Active", Enum.GetValues(typeof(PurchaseOrderStatus)).Cast<PurchaseOrderStatus>().Where(x => x != PurchaseOrderStatus.Done && x != PurchaseOrderStatus.CancelledbyVendor && x != PurchaseOrderStatus.Delivered).ToArray());
            _status.Check();
            return _status;
        }
        private MenuItemCheckbox CreateMultiCheckBoxItem(string name, params PurchaseOrderStatus[] statuses)
        {
            var statusControl = new MenuItemCheckbox<List<PurchaseOrderStatus>>(name, null, (menuItem, isChecked) =>
            {
                if (_statuses != null)
                {
                    var menus = _statuses.Items.OfType<MenuItemCheckbox<PurchaseOrderStatus>>().ToList();
                    var others = _statuses.MultiSelectItems.Where(x => !Equals(x, menuItem)).ToList(); ;
                    var selectedStatuses = ((MenuItemCheckbox<List<PurchaseOrderStatus>>)menuItem).Entity;

                    if (isChecked)
                    {
                        foreach (var other in others)
                        {
                            other.UnCheck();

                        }
                        foreach (var menu in menus)
                        {
                            if (selectedStatuses.Contains(menu.Entity))
                            {
                                menu.Check();
                            }
                            else
                            {
                                menu.UnCheck();
                            }
                        }
                    }
                    else
                    {
                        foreach (var menu in menus)
                        {
                            menu.UnCheck();
                        }
                    }
                }
            })
            {
                Entity = statuses.ToList()
            };
            return statusControl;
        }
        /// <summary>
        /// Handles a choice in the vessel lookup, the alternative to the tree. The chosen vessel is
        /// wrapped as a UserMenuItem of type Vessel, with the vessel name as text and the vessel id
        /// as identifier. The parameter's MenuItem therefore has the same shape as after a tree
        /// choice.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                if (_orderStage == null)
                {
                    _orderStage = new SpecialisedObservableCollection<object>();
                    _orderStage.Add(VesselOrderStages);
                    _orderStage.Add(_urgent);
                    _orderStage.Add(_isRequiredAdditionalInfo);
                }
                // The outer check already ensures a selected item, so only a missing entity gives
                // a null MenuItem. Defaults are still reset and the filter is still republished in
                // that case.
                Filter.MenuItem = VesselLookup.SelectedItem == null || VesselLookup.SelectedItem.Entity == null ? null : new UserMenuItem
                {
                    DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                    Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
                SetDefaultPagedFilter();
                RaisePropertyChanged(() => OrderStage);
                GetFilterdItems();
            }
        }

        /// <summary>
        /// Takes a new parameter from the caller. When it already names a vessel, the order
        /// controls are shown and statuses are re-read from the tree as it stands, without
        /// resetting the defaults. The status and info-toggle updates run whether or not a vessel
        /// is set.
        /// </summary>
        public void Refresh(PlannedMaintenanceStartParameter filter)
        {
            AddIsBusy();
            _filter = filter;
            if (filter != null && filter.MenuItem != null)
            {
                if (_orderStage == null)
                {
                    _orderStage = new SpecialisedObservableCollection<object>();
                    _orderStage.Add(VesselOrderStages);
                    _orderStage.Add(_urgent);
                    _orderStage.Add(_isRequiredAdditionalInfo);
                }
                RaisePropertyChanged(() => OrderStage);
                GetFilterdItems();
            }
            UpdateFilterFromStatuses();
            UpdateAdditionalInfoFilter();

            RemoveIsBusy();

        }

        /// <summary>
        /// Only switches the info toggle on. A false flag on the parameter leaves the toggle as it
        /// is.
        /// </summary>
        private void UpdateAdditionalInfoFilter()
        {
            if (_filter != null && _filter.IsRequestAdditionalInfo && _isRequiredAdditionalInfo != null)
            {
                _isRequiredAdditionalInfo.IsChecked = true;
            }
        }

        /// <summary>
        /// Builds the two toggles. Each callback updates its own value and republishes at once,
        /// without touching the status tree.
        /// </summary>
        private void CreateAdditionalFilters()
        {
            _urgent = new MenuItemToggleButton("Show Urgent", "ExclamationGeometry", (item, isChecked) =>
            {
                var priority = PurchaseOrderPriority.Urgent;
                // On gives [Urgent]; off gives an empty list, not the [Normal] that the reset
                // methods use.
                SelectedPriorites = isChecked ? new List<PurchaseOrderPriority>() { priority } : new List<PurchaseOrderPriority>();
                RaiseFilterChange();
            })
            {
                DisplaySize = DisplaySize.Large
            };

            _isRequiredAdditionalInfo = new MenuItemToggleButton("Show Info Requested", "DocumentGeometry", (item, isChecked) =>
            {
                IsRequestAdditionalInfo = isChecked;
                RaiseFilterChange();
            })
            {
                DisplaySize = DisplaySize.Large
            };
        }

        /// <summary>
        /// Builds the status tree. Each stage except Archived becomes a parent node whose children
        /// are the statuses listed on its PurchaseStatusAttribute, minus Done and
        /// CancelledbyVendor; those two are added once each as top-level nodes instead. Labels are
        /// enum descriptions and are matched back to statuses by text. Example: if a stage listed
        /// Ordered, Done and Delivered, it would get the children Ordered and Delivered, and Done
        /// would appear only at the top level.
        /// </summary>
        private void GroupPurchaseOrderStage()
        {
            List<string> enumString = null;
            List<TreeViewFilterItem> nodes = new List<TreeViewFilterItem>();
            if (enumString == null)
            {
                enumString = new List<string>();
            }
            foreach (PurchaseOrderStage stage in Enum.GetValues(typeof(PurchaseOrderStage)))
            {
                if (stage != PurchaseOrderStage.Archived)
                {
                    List<TreeViewFilterItem> childNodes = new List<TreeViewFilterItem>();
                    // A stage without the attribute gets an empty list, and so becomes a parent
                    // node with no children.
                    List<PurchaseOrderStatus> statu = GetStatuses(stage);
                    if (statu != null && statu.Any())
                    {
                        foreach (PurchaseOrderStatus status in statu)
                        {
                            if (status != PurchaseOrderStatus.Done && status != PurchaseOrderStatus.CancelledbyVendor)
                            {
                                childNodes.Add(new TreeViewFilterItem(NavigationContext)
                                {
                                    Label = EnumsHelper.GetDescription(status),
                                    Identifier = EnumsHelper.GetKeyValue(status)
                                });
                            }
                        }
                    }
                    nodes.Add(new TreeViewFilterItem(NavigationContext, childNodes, EnumsHelper.GetDescription(stage), EnumsHelper.GetKeyValue(stage), TreeFilterNodeType.ParentNode));
                }
            }
            nodes.Add(new TreeViewFilterItem(NavigationContext, null, EnumsHelper.GetDescription(PurchaseOrderStatus.Done), EnumsHelper.GetKeyValue(PurchaseOrderStatus.Done), TreeFilterNodeType.ChildNode));
            nodes.Add(new TreeViewFilterItem(NavigationContext, null, EnumsHelper.GetDescription(PurchaseOrderStatus.CancelledbyVendor), EnumsHelper.GetKeyValue(PurchaseOrderStatus.CancelledbyVendor), TreeFilterNodeType.ChildNode));
            // The drop-down is made once and reused on later calls; CreateFilter then loads the
            // new node list into it.
            if (VesselOrderStages == null)
            {
                VesselOrderStages = new PathButtonTreeDropDownFilterViewModel(NavigationContext, "Statuses", filterIcon: "FilterGeometry", canToggle: true);
            }
            VesselOrderStages.Cleanup();
            VesselOrderStages.CreateFilter(nodes);
            // Applying the drop-down re-reads SelectedStatuses from the checked nodes and
            // republishes.
            VesselOrderStages.ApplyFilterAction += GetFilterdItems;
            // Everything starts checked; the steps below uncheck the exceptions.
            VesselOrderStages.IsAllSelected = true;

            // Outside info-request mode, the top-level CancelledbyVendor node and the Delivered
            // node under the RequestForQuote stage start unchecked. SetDefaultPagedFilter applies
            // the same rule on every reset.
            var info = VesselOrderStages.FilterItemsSource.FirstOrDefault(x => x.Label == EnumsHelper.GetDescription(PurchaseOrderStatus.CancelledbyVendor));
            if (info != null)
            {
                if (_filter != null && !_filter.IsRequestAdditionalInfo)
                    info.IsChecked = false;
            }
            var vesselOrderStages = VesselOrderStages.FilterItemsSource.FirstOrDefault(x => x.Label == EnumsHelper.GetDescription(PurchaseOrderStage.RequestForQuote));
            if (vesselOrderStages != null)
            {
                if (vesselOrderStages.ChildItems != null && vesselOrderStages.ChildItems.Any())
                {
                    var delivered = vesselOrderStages.ChildItems.FirstOrDefault(x => x.Label == EnumsHelper.GetDescription(PurchaseOrderStatus.Delivered));
                    if (delivered != null)
                    {
                        if (_filter != null && !_filter.IsRequestAdditionalInfo)
                            delivered.IsChecked = false;
                    }
                }
            }

            // Statuses passed in through the parameter override the all-checked default. In each
            // stage that has children, every child is unchecked and then the children whose label
            // matches a selected status are checked. Example: with SelectedStatuses = [Ordered],
            // every stage's children go off except nodes labelled with the description of Ordered.
            if (SelectedStatuses != null && SelectedStatuses.Any())
            {
                foreach (PurchaseOrderStage stage in EnumsHelper.GetValues<PurchaseOrderStage>())
                {
                    var vesselOrderStage = VesselOrderStages.FilterItemsSource.FirstOrDefault(x => x.Label == EnumsHelper.GetDescription(stage));

                    if (vesselOrderStage != null)
                    {
                        if (vesselOrderStage.ChildItems != null && vesselOrderStage.ChildItems.Any())
                        {
                            vesselOrderStage.ChildItems.ToList().ForEach(x => x.IsChecked = false);

                            foreach (var status in SelectedStatuses)
                            {
                                var vesselOrderChild = vesselOrderStage.ChildItems.FirstOrDefault(x => x.Label == EnumsHelper.GetDescription(status));

                                if (vesselOrderChild != null)
                                {
                                    vesselOrderChild.IsChecked = true;
                                }

                            }
                        }
                    }
                }
                // The top-level Done node stays checked only while IsBeingProcessed is true, and a
                // Done entry in the statuses sets that flag.
                if (SelectedStatuses.Contains(PurchaseOrderStatus.Done))
                {
                    _filter.IsBeingProcessed = true;
                }

                if (_filter != null && !_filter.IsBeingProcessed)
                {
                    var done = VesselOrderStages.FilterItemsSource.FirstOrDefault(x => x.Label == EnumsHelper.GetDescription(PurchaseOrderStatus.Done));
                    if (done != null)
                    {
                        done.IsChecked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Turns the checked tree nodes back into statuses by comparing each node label with every
        /// status description, then republishes. A label that equals no description adds nothing,
        /// and a label equal to several descriptions adds all of those members. Example: checked
        /// nodes labelled with the descriptions of Ordered and Done give SelectedStatuses =
        /// [Ordered, Done].
        /// </summary>
        private void GetFilterdItems()
        {
            if (SelectedStatuses == null)
            {
                SelectedStatuses = new List<PurchaseOrderStatus>();
            }
            // Cleared in place rather than replaced, so any other holder of the same list object
            // sees the change too.
            SelectedStatuses.Clear();

            List<TreeViewFilterItem> selectedFilterNodes = VesselOrderStages.GetSelectedFilterItems(true);

            if (selectedFilterNodes != null)
            {
                foreach (var selectedItemNode in selectedFilterNodes)
                {
                    foreach (PurchaseOrderStatus status in Enum.GetValues(typeof(PurchaseOrderStatus)))
                    {
                        if (EnumsHelper.GetDescription(status) == selectedItemNode.Label)
                        {
                            SelectedStatuses.Add(status);
                        }
                    }
                }
            }
            RaiseFilterChange();
        }
        /// <summary>
        /// Reads the statuses a stage allows from its PurchaseStatusAttribute and returns them as a
        /// new list, so callers never get the attribute's own collection. A stage without the
        /// attribute gives an empty list.
        /// </summary>
        private List<PurchaseOrderStatus> GetStatuses(PurchaseOrderStage _stage)
        {
            var attribute = EnumsHelper.GetEnumMetadata<PurchaseOrderStage, PurchaseStatusAttribute>(_stage);
            if (attribute != null)
            {
                var statuses = attribute.ValidStatusList.ToList();
                return statuses;
            }
            return new List<PurchaseOrderStatus>();
        }

        /// <summary>
        /// Puts the controls back to their defaults. All tree nodes are checked, except
        /// CancelledbyVendor and the Delivered child of RequestForQuote when the parameter does not
        /// request info. Urgent is turned off with priorities set to [Normal], and the info toggle
        /// mirrors the parameter. Nothing is published here; callers in this class follow with
        /// GetFilterdItems or RaiseFilterChange.
        /// </summary>
        public void SetDefaultPagedFilter()
        {
            if (VesselOrderStages != null)
            {
                VesselOrderStages.IsAllSelected = true;

                if (VesselOrderStages.FilterItemsSource != null && VesselOrderStages.FilterItemsSource.Any())
                {
                    var info = VesselOrderStages.FilterItemsSource.FirstOrDefault(x => x.Label == EnumsHelper.GetDescription(PurchaseOrderStatus.CancelledbyVendor));
                    if (info != null)
                    {
                        if (_filter != null && !_filter.IsRequestAdditionalInfo)
                            info.IsChecked = false;
                    }
                    var vesselOrderStages = VesselOrderStages.FilterItemsSource.FirstOrDefault(x => x.Label == EnumsHelper.GetDescription(PurchaseOrderStage.RequestForQuote));
                    if (vesselOrderStages != null)
                    {
                        if (vesselOrderStages.ChildItems != null && vesselOrderStages.ChildItems.Any())
                        {
                            var delivered = vesselOrderStages.ChildItems.FirstOrDefault(x => x.Label == EnumsHelper.GetDescription(PurchaseOrderStatus.Delivered));
                            if (delivered != null)
                            {
                                if (_filter != null && !_filter.IsRequestAdditionalInfo)
                                    delivered.IsChecked = false;
                            }
                        }
                    }
                }
            }

            // urgent
            if (_urgent != null)
            {
                _urgent.IsChecked = false;
                // The reset uses [Normal], unlike the toggle's off state, which leaves the list
                // empty.
                SelectedPriorites = new List<PurchaseOrderPriority>() { PurchaseOrderPriority.Normal };
            }

            //intInfoRequest
            if (_isRequiredAdditionalInfo != null && _filter != null)
            {
                _isRequiredAdditionalInfo.IsChecked = _filter.IsRequestAdditionalInfo;
            }

        }

        /// <summary>
        /// Applies SelectedStatuses to the existing tree, in the same way as the start-up sync in
        /// GroupPurchaseOrderStage. When statuses are set, each stage's children are rechecked to
        /// match them, and the top-level Done node is checked exactly when Done is selected. Urgent
        /// is reset to [Normal], and the info toggle is only ever turned off here. Nothing is
        /// published.
        /// </summary>
        public void SetLandingPageFilter()
        {
            if (SelectedStatuses != null && SelectedStatuses.Any())
            {
                foreach (PurchaseOrderStage stage in EnumsHelper.GetValues<PurchaseOrderStage>())
                {
                    var vesselOrderStage = VesselOrderStages.FilterItemsSource.FirstOrDefault(x => x.Label == EnumsHelper.GetDescription(stage));

                    if (vesselOrderStage != null)
                    {
                        if (vesselOrderStage.ChildItems != null && vesselOrderStage.ChildItems.Any())
                        {
                            vesselOrderStage.ChildItems.ToList().ForEach(x => x.IsChecked = false);

                            foreach (var status in SelectedStatuses)
                            {
                                var vesselOrderChild = vesselOrderStage.ChildItems.FirstOrDefault(x => x.Label == EnumsHelper.GetDescription(status));

                                if (vesselOrderChild != null)
                                {
                                    vesselOrderChild.IsChecked = true;
                                }

                            }
                        }
                    }

                }

                var done = VesselOrderStages.FilterItemsSource.FirstOrDefault(x => x.Label == EnumsHelper.GetDescription(PurchaseOrderStatus.Done));
                if (done != null)
                {
                    if (SelectedStatuses.Contains(PurchaseOrderStatus.Done))
                    {
                        done.IsChecked = true;
                    }
                    else
                    {
                        done.IsChecked = false;
                    }
                }


                // When statuses are applied, the top-level CancelledbyVendor node is unchecked.
                var info = VesselOrderStages.FilterItemsSource.FirstOrDefault(x => x.Label == EnumsHelper.GetDescription(PurchaseOrderStatus.CancelledbyVendor));
                if (info != null)
                {
                    info.IsChecked = false;
                }
                else
                {
                    info.IsChecked = true;
                }
            }

            if (_urgent != null)
            {
                _urgent.IsChecked = false;
                SelectedPriorites = new List<PurchaseOrderPriority>() { PurchaseOrderPriority.Normal };
            }

            if (_isRequiredAdditionalInfo != null && _filter != null && !_filter.IsRequestAdditionalInfo)
            {
                _isRequiredAdditionalInfo.IsChecked = false;
            }
        }

        /// <summary>
        /// Only when the parameter carries no statuses do the checked entries of the status menu
        /// become SelectedStatuses. Statuses on the parameter take priority and leave
        /// SelectedStatuses untouched.
        /// </summary>
        private void UpdateFilterFromStatuses()
        {
            if (Filter != null && (Filter.PurchaseOrderStatus == null || !Filter.PurchaseOrderStatus.Any()) && _statuses != null)
            {
                var selectedStatuses = _statuses.Items.OfType<MenuItemCheckbox<PurchaseOrderStatus>>().Where(x => x.IsChecked).Select(x => x.Entity).ToList();
                SelectedStatuses = selectedStatuses;
            }
        }

        /// <summary>
        /// Applies a clicked statistic tile. The Statistics text selects a branch: the key values
        /// of four single statuses, or the fixed names Ordered, Delivery On Way and Info Req. When
        /// the entity lists OrderStatuses, each key value is mapped to a member name and parsed;
        /// otherwise a fixed default set is used. Text that matches no branch leaves
        /// SelectedStatuses empty, so the stage children are not re-synced.
        /// </summary>
        private void StatisticsCountHit(OrderStatusEntity id)
        {

            if (id != null)
            {
                // The single-status branches below add to this cleared list; the named groups
                // replace it with a new list.
                if (SelectedStatuses != null)
                {
                    SelectedStatuses.Clear();
                }

                // Example: a tile whose Statistics equals the key value of
                // SupRequestsAdditionalInfo and that carries no OrderStatuses yields
                // SelectedStatuses = [SupRequestsAdditionalInfo].
                if (id.Statistics == EnumsHelper.GetKeyValue(PurchaseOrderStatus.SupRequestsAdditionalInfo))
                {
                    if (id.OrderStatuses != null && id.OrderStatuses.Any())
                    {
                        foreach (var status in id.OrderStatuses)
                        {
                            SelectedStatuses.Add((PurchaseOrderStatus)Enum.Parse(typeof(PurchaseOrderStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PurchaseOrderStatus), status)));
                        }
                    }
                    else
                    {
                        SelectedStatuses.Add(PurchaseOrderStatus.SupRequestsAdditionalInfo);
                    }
                }
                else if (id.Statistics == EnumsHelper.GetKeyValue(PurchaseOrderStatus.AddtionalInfoReq))
                {
                    if (id.OrderStatuses != null && id.OrderStatuses.Any())
                    {
                        foreach (var status in id.OrderStatuses)
                        {
                            SelectedStatuses.Add((PurchaseOrderStatus)Enum.Parse(typeof(PurchaseOrderStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PurchaseOrderStatus), status)));
                        }
                    }
                    else
                    {
                        SelectedStatuses.Add(PurchaseOrderStatus.AddtionalInfoReq);
                    }
                }
                else if (id.Statistics == EnumsHelper.GetKeyValue(PurchaseOrderStatus.Delivered))
                {
                    if (id.OrderStatuses != null && id.OrderStatuses.Any())
                    {
                        foreach (var status in id.OrderStatuses)
                        {
                            SelectedStatuses.Add((PurchaseOrderStatus)Enum.Parse(typeof(PurchaseOrderStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PurchaseOrderStatus), status)));
                        }
                    }
                    else
                    {
                        SelectedStatuses.Add(PurchaseOrderStatus.Delivered);
                    }
                }
                else if (id.Statistics == EnumsHelper.GetKeyValue(PurchaseOrderStatus.CancelledbyVendor))
                {
                    if (id.OrderStatuses != null && id.OrderStatuses.Any())
                    {
                        foreach (var status in id.OrderStatuses)
                        {
                            SelectedStatuses.Add((PurchaseOrderStatus)Enum.Parse(typeof(PurchaseOrderStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PurchaseOrderStatus), status)));
                        }
                    }
                    else
                    {
                        SelectedStatuses.Add(PurchaseOrderStatus.CancelledbyVendor);
                    }
                }
                else if (id.Statistics == "Ordered")
                {
                    List<PurchaseOrderStatus> newStatuses = new List<PurchaseOrderStatus>();
                    if (id.OrderStatuses != null && id.OrderStatuses.Any())
                    {
                        foreach (var status in id.OrderStatuses)
                        {
                            newStatuses.Add((PurchaseOrderStatus)Enum.Parse(typeof(PurchaseOrderStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PurchaseOrderStatus), status)));
                        }
                    }
                    else
                    {
                        newStatuses.Add(PurchaseOrderStatus.OrderConfirmed);
                        newStatuses.Add(PurchaseOrderStatus.Ordered);
                        newStatuses.Add(PurchaseOrderStatus.OrderSend);
                        newStatuses.Add(PurchaseOrderStatus.OrderSent);
                    }
                    // Replaced rather than filled, so a list object shared with the parameter
                    // keeps the cleared state from above.
                    SelectedStatuses = newStatuses;
                }
                else if (id.Statistics == "Delivery On Way")
                {
                    List<PurchaseOrderStatus> newStatuses = new List<PurchaseOrderStatus>();
                    if (id.OrderStatuses != null && id.OrderStatuses.Any())
                    {
                        foreach (var status in id.OrderStatuses)
                        {
                            newStatuses.Add((PurchaseOrderStatus)Enum.Parse(typeof(PurchaseOrderStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PurchaseOrderStatus), status)));
                        }
                    }
                    else
                    {
                        newStatuses.Add(PurchaseOrderStatus.DeliveryAgreed); newStatuses.Add(PurchaseOrderStatus.DeliveryUploaded); newStatuses.Add(PurchaseOrderStatus.DeliveryOnWay);
                        newStatuses.Add(PurchaseOrderStatus.DeliveryReady);
                    }
                    SelectedStatuses = newStatuses;
                }
                else if (id.Statistics == "Info Req.")
                {
                    // Info Req. turns info-request mode on for both the parameter and this view
                    // model, but only when the info toggle exists.
                    if (_isRequiredAdditionalInfo != null && _filter != null) {
                        _filter.IsRequestAdditionalInfo = true;
                        IsRequestAdditionalInfo = true;
                    }

                    // A fixed set of 20 statuses. SetDefaultPagedFilter then checks the whole tree
                    // instead of matching this list, and with the flag set it keeps
                    // CancelledbyVendor and Delivered checked and turns the info toggle on.
                    List<PurchaseOrderStatus> newStatuses = new List<PurchaseOrderStatus>();
                    newStatuses.Add(PurchaseOrderStatus.AddtionalInfoReq);
                    newStatuses.Add(PurchaseOrderStatus.SupRequestsAdditionalInfo);
                    newStatuses.Add(PurchaseOrderStatus.JobIdRequired);
                    newStatuses.Add(PurchaseOrderStatus.InternalProcessing);
                    newStatuses.Add(PurchaseOrderStatus.MonthlyJob);
                    newStatuses.Add(PurchaseOrderStatus.JobAvailable);
                    newStatuses.Add(PurchaseOrderStatus.RequisitionToCOConfirmation);
                    newStatuses.Add(PurchaseOrderStatus.OrderConfirmed);
                    newStatuses.Add(PurchaseOrderStatus.Ordered);
                    newStatuses.Add(PurchaseOrderStatus.DeliveryAgreed);
                    newStatuses.Add(PurchaseOrderStatus.DeliveryReady);
                    newStatuses.Add(PurchaseOrderStatus.OrderSend);
                    newStatuses.Add(PurchaseOrderStatus.OrderSent);
                    newStatuses.Add(PurchaseOrderStatus.DeliveryUploaded);
                    newStatuses.Add(PurchaseOrderStatus.DeliveryOnWay);
                    newStatuses.Add(PurchaseOrderStatus.Delivered);
                    newStatuses.Add(PurchaseOrderStatus.Rejected);
                    newStatuses.Add(PurchaseOrderStatus.ReQuotationArranged);
                    newStatuses.Add(PurchaseOrderStatus.Done);
                    newStatuses.Add(PurchaseOrderStatus.CancelledbyVendor);
                    SelectedStatuses = newStatuses;

                    SetDefaultPagedFilter();
                }

                // Every other statistic turns info-request mode off on the parameter, the view
                // model and the toggle.
                if(Filter != null && id.Statistics != "Info Req.")
                {
                    Filter.IsRequestAdditionalInfo = false;
                    IsRequestAdditionalInfo = false;
                    _isRequiredAdditionalInfo.IsChecked = _filter.IsRequestAdditionalInfo;
                }

                // Re-checks each stage's children to match the chosen statuses, as
                // GroupPurchaseOrderStage does. Info Req. skips this because its tree was already
                // reset above.
                if (SelectedStatuses != null && SelectedStatuses.Any() && id.Statistics != "Info Req.")
                {
                    foreach (PurchaseOrderStage stage in EnumsHelper.GetValues<PurchaseOrderStage>())
                    {
                        var vesselOrderStage = VesselOrderStages.FilterItemsSource.FirstOrDefault(x => x.Label == EnumsHelper.GetDescription(stage));

                        if (vesselOrderStage != null)
                        {
                            if (vesselOrderStage.ChildItems != null && vesselOrderStage.ChildItems.Any())
                            {
                                vesselOrderStage.ChildItems.ToList().ForEach(x => x.IsChecked = false);

                                foreach (var status in SelectedStatuses)
                                {
                                    var vesselOrderChild = vesselOrderStage.ChildItems.FirstOrDefault(x => x.Label == EnumsHelper.GetDescription(status));

                                    if (vesselOrderChild != null)
                                    {
                                        vesselOrderChild.IsChecked = true;
                                    }

                                }
                            }
                        }

                    }
                }

                // The top-level CancelledbyVendor node stays checked only for the
                // CancelledbyVendor statistic. The top-level Done node is unchecked even when
                // OrderStatuses named Done.
                if (VesselOrderStages.FilterItemsSource != null && VesselOrderStages.FilterItemsSource.Any() && id.Statistics != "Info Req.")
                {

                    var info = VesselOrderStages.FilterItemsSource.FirstOrDefault(x => x.Label == EnumsHelper.GetDescription(PurchaseOrderStatus.CancelledbyVendor));
                    if (info != null && id.Statistics == EnumsHelper.GetKeyValue(PurchaseOrderStatus.CancelledbyVendor))
                    {                      
                        info.IsChecked = true;                     
                    }
                    else
                    {                      
                        info.IsChecked = false;                       

                    }
                    var done = VesselOrderStages.FilterItemsSource.FirstOrDefault(x => x.Label == EnumsHelper.GetDescription(PurchaseOrderStatus.Done));
                    if (done != null)
                    {                      
                        done.IsChecked = false;                        
                    }
                }

                // Publishes once, after all state and tree changes for the chosen statistic are
                // done.
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// Passes the current parameter to ApplyFilterAction; with no subscriber, the change goes
        /// nowhere.
        /// </summary>
        protected override void RaiseFilterChange()
        {
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction(_filter);
            }
        }

        /// <summary>
        /// Releases child controls and subscriptions. Handlers on the parameter, the vessel tree
        /// and the status drop-down are removed before those objects are cleaned up, so their later
        /// events cannot reach this object. The child objects and lists are then set to null, and
        /// base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_urgent != null)
            {
                _urgent.Cleanup();
                _urgent = null;
            }
            if (_statuses != null)
            {
                _statuses.Cleanup();
                _statuses = null;
            }
            if (_filters != null)
            {
                _filters.Cleanup();
                _filters = null;
            }
            if (_stageFilter != null)
            {
                _stageFilter.Cleanup();
                _stageFilter = null;
            }
            if (VesselLookup != null)
            {
                VesselLookup.Cleanup();
                VesselLookup = null;
            }
            if (_filter != null)
            {
                // The parameter is cleaned up here as well, not only unsubscribed, so a caller
                // still holding it ends up with a cleaned-up object.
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
            if (SelectedPriorites != null)
            {
                SelectedPriorites.Clear();
                SelectedPriorites = null;
            }
            if (_selectedPurchaseOrderStage != null)
            {
                _selectedPurchaseOrderStage = null;
            }
            if (SelectedStatuses != null)
            {
                // Cleared before being dropped, which also empties a list shared with the
                // parameter.
                SelectedStatuses.Clear();
                SelectedStatuses = null;
            }

            if (_stages != null)
            {
                _stages.Cleanup();
                _stages = null;
            }

            if (VesselOrderStages != null)
            {
                VesselOrderStages.ApplyFilterAction -= GetFilterdItems;
                VesselOrderStages.Cleanup();
                VesselOrderStages = null;
            }

            if (_orderStage != null)
            {
                _orderStage.Cleanup();
                _orderStage = null;
            }

            if (_isRequiredAdditionalInfo != null)
            {
                _isRequiredAdditionalInfo.Cleanup();
                _isRequiredAdditionalInfo = null;
            }

            _statisticsCountHitCommand = null;

            base.Cleanup();
        }
    }
}
