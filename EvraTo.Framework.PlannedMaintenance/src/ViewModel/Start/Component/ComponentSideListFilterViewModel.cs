/*
 * Keeps a PlannedMaintenanceStartParameter in step with what the user picks in a side-list filter,
 * and hands it to ApplyFilterAction after each pick. At construction it builds either a daughter
 * craft tree or a VesselFilters tree with Fleet and Office nodes, and a vessel lookup in both
 * cases. Picks from the vessel tree, the lookup and the daughter craft tree write a UserMenuItem
 * into Filter.MenuItem and then call RaiseFilterChange, as does the filter's own
 * RaiseFilterChanged event. The filter, trees and lookup belong to this view model and are torn
 * down in Cleanup, or in Refresh for a replaced filter.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component
{
    using Common.Module.Model;
    using Common.Module.ViewModel.Filters;
    using Common.Module.ViewModel.Lookups;
    using Common.Module.ViewModel.Lookups.Data;
    using Common.ModuleNavigation.PlannedMaintenance;
    using Common.Services;
    using Common.ViewModel;
    using DataServices.Shared.Contracts.Common;
    using DataServices.Shared.Enumerations.Common;
    using System;
    using System.Threading.Tasks;

    public class ComponentSideListFilterViewModel : BaseFilterViewModel
    {
        #region Fields

        /// <summary>
        /// Assigned by the owner. RaiseFilterChange is the only place that invokes it, passing the
        /// current _filter, which may be null.
        /// </summary>
        public Action<PlannedMaintenanceStartParameter> ApplyFilterAction;

        /// <summary>
        /// Set once in the constructor from IsVesselView and IsDaughterCraftApplicable. It decides
        /// whether Initialise builds the daughter craft tree or the vessel filter tree.
        /// </summary>
        private bool _showDaughterTree;

        private VesselFilters _vessels;
        private CommonVesselLookupControlViewModel _vesselLookup;
        /// <summary>
        /// Changed in place: handlers overwrite its MenuItem instead of replacing the object.
        /// </summary>
        private PlannedMaintenanceStartParameter _filter;

        private bool _isVesselsOpen;

        private Common.Module.ViewModel.DaughterCraft.DaughterCraftTreeViewModel _daughterTree;

        #endregion

        #region Properties

        public VesselFilters Vessels => _vessels;

        public CommonVesselLookupControlViewModel VesselLookup {
            get => _vesselLookup;
            set => Set(() => VesselLookup, ref _vesselLookup, value);
        }

        /// <summary>
        /// Filter for the PlannedMaintenanceStartParameter
        /// </summary>     
        public PlannedMaintenanceStartParameter Filter => _filter;

        /// <summary>
        /// Gets and sets if the Vessel Filter's Popup is opened
        /// </summary>
        public bool IsVesselsOpen {
            get => _isVesselsOpen;
            set {
                // OnIsVesselsOpenChanged runs only when Set reports a change, so assigning the
                // same value does not start any loading.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value)) {
                    OnIsVesselsOpenChanged();
                }
            }
        }
        /// <summary>
        /// Gets and sets the daughter craft tree
        /// </summary>
        public Common.Module.ViewModel.DaughterCraft.DaughterCraftTreeViewModel DaughterTree
        {
            get => _daughterTree;
            set => Set(() => DaughterTree, ref _daughterTree, value);
        }

        #endregion

        #region Constructor
        public ComponentSideListFilterViewModel(PlannedMaintenanceStartParameter filter, INavigationContext context) : base(context)
        {
            _filter = filter;
            // Read only here, so a later change in IsVesselView or IsDaughterCraftApplicable does
            // not switch the tree kind.
            _showDaughterTree = IsVesselView && IsDaughterCraftApplicable;

            if (_filter != null) {
                // Subscribed before Initialise, so changes raised by the filter itself also reach
                // ApplyFilterAction.
                _filter.RaiseFilterChanged += RaiseFilterChange;
            }

            Initialise();
        }

        public ComponentSideListFilterViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            // Outside design mode this constructor leaves _vessels, VesselLookup and _filter null.
            if (IsInDesignMode) {
                _vessels = new VesselFilters(null, true, UserMenuItemType.Fleet);
                _vessels.IsVesselWithoutCoyRequired = 1;
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, null, true);
                VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>() {Entity = new VesselLookupWrapper(new ManagementVesselDetail() {VesselId = "DEMO001", VesselName="Sample Vessel",AccountingCompanyId = "1492"}) };
                _vessels.Initialise();
            }

        }
        #endregion

        #region Event Implementation
        /// <summary>
        /// In daughter-tree mode this builds the tree if it is missing. In vessel-filter mode it
        /// initialises VesselFilters on the first open or close of the popup, and Initialised then
        /// triggers VesselTreeInitialised to add extra nodes.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            if (DaughterTree == null && _showDaughterTree)
            {
                DaughterTree = new Common.Module.ViewModel.DaughterCraft.DaughterCraftTreeViewModel(NavigationContext, OnSelectedCraftChanged);
                DaughterTree.Initialise();
            } else if (_vessels is { IsInitialised: false })
            {
                 _vessels.Initialise();
            }
        }

        private void VesselsOnValueChanged(object sender, Common.Events.EventArgs<Common.Model.IFilterItem> eventArgs)
        {
            // The property pattern is false when Vessels, SelectedItem or Entity is null. Fleet
            // and Office picks are ignored, so only a Vessel-type node changes the filter.
            if (Vessels is { SelectedItem.Entity.UserMenuItemType: UserMenuItemType.Vessel })
            {
                if (_filter != null)
                {
                    _filter.MenuItem = Vessels.SelectedItem.Entity;
                }

                RaiseFilterChange();
            }
        }

        #endregion

        #region Initialisation
        private void Initialise()
        {
            // AddIsBusy and RemoveIsBusy are paired around the synchronous setup. The async tree
            // extension that may follow takes its own busy pair.
            AddIsBusy();

            if (_showDaughterTree)
            {
                DaughterTree = new Common.Module.ViewModel.DaughterCraft.DaughterCraftTreeViewModel(NavigationContext, OnSelectedCraftChanged);
                // Preselects the vessel whose Identifier is in the current filter's MenuItem, or
                // passes null when there is no filter or menu item.
                DaughterTree.SetSelectedVesselId(false,  _filter?.MenuItem!=null?_filter.MenuItem.Identifier:null);
                DaughterTree.Initialise();
            }
            else
            {
                _vessels = new VesselFilters(null, true, UserMenuItemType.Fleet,UserMenuItemType.Office);
                _vessels.IsVesselWithoutCoyRequired = 1;
                _vessels.ValueChanged += VesselsOnValueChanged;
                // Both handlers are removed in Cleanup before the filters are disposed.
                _vessels.Initialised += VesselTreeInitialised;
            }

            // Created in both modes. Its callback copies the lookup's selection into Filter.
            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);

            RemoveIsBusy();
        }

        #endregion

        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // Starts the async work and returns without waiting. Nothing awaits the task.
            var task = VesselTreeInitialisedAsync();
        }

        private async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();
            // The office node is replaced before the extra nodes are fetched. The finally block
            // releases the busy count even if either call throws.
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

        #region Helpers
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup?.SelectedItem != null && Filter != null)
            {
                // Builds a Vessel-type UserMenuItem from the lookup's selection: the vessel name
                // becomes DisplayText and the VesselId becomes Identifier. An entity of null
                // clears MenuItem. Nothing happens without a filter or a selection.
                Filter.MenuItem = VesselLookup.SelectedItem.Entity == null ? null : new UserMenuItem() { DisplayText = VesselLookup.SelectedItem.Entity.VesselName, Identifier = VesselLookup.SelectedItem.Entity.VesselId, UserMenuItemType = UserMenuItemType.Vessel };
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// Does not invoke ApplyFilterAction. A new filter reaches it only on the next pick or on
        /// its own RaiseFilterChanged. Passing null detaches from the old filter and leaves Filter
        /// null.
        /// </summary>
        public void Refresh(PlannedMaintenanceStartParameter filter)
        {
            AddIsBusy();


            // Moves the RaiseFilterChanged subscription to the new filter and cleans up the
            // replaced instance, which this view model owns.
            if (!ReferenceEquals(_filter, filter))
            {
                if (_filter != null)
                {
                    _filter.RaiseFilterChanged -= RaiseFilterChange;
                    _filter.Cleanup();
                }

                _filter = filter;

                if (_filter != null)
                {
                    _filter.RaiseFilterChanged += RaiseFilterChange;
                }
            }

            RemoveIsBusy();
        }

        public void OnSelectedCraftChanged(Common.Module.ViewModel.Marine.DaughterCraft.DaughterCraftTreeResponseViewModel selectedItem)
        {
            if (Filter != null)
            {
                Filter.MenuItem = selectedItem.GetUserMenuItemFromObject();
            }

            // Raised even when Filter is null, in which case ApplyFilterAction receives null.
            RaiseFilterChange();
        }

        public void OnSelectedCraftChanged(Common.Module.ViewModel.DaughterCraft.CraftHeaderDetailsResponseViewModel selectedItem)
        {
            // Outside vessel view the pick is pushed into the vessel lookup's selection instead of
            // being written to Filter here. In vessel view with daughter craft applicable, the
            // matching tree node is selected. Any other case, or a null pick, does nothing.
            if ((!IsVesselView )&& VesselLookup != null && selectedItem != null)
            {
                VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>() { Entity = new VesselLookupWrapper(new ManagementVesselDetail() { VesselId = selectedItem.VesselId, VesselName = selectedItem.VesselName})};
            }
            else if (selectedItem != null && IsVesselView && IsDaughterCraftApplicable && DaughterTree != null && DaughterTree.DaughterCraftTree != null)
            {
                DaughterTree.SetSelectedItemFromVesselId(selectedItem.VesselId,false);
            }
        }

        #endregion

        #region Overrides

        protected override void RaiseFilterChange()
        {
            // With no action assigned, filter changes are dropped silently.
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction(_filter);
            } 
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // Each handler is removed before its object's Cleanup, and each field is set to null,
            // so a second call skips what is already released. base.Cleanup runs last.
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
            if (_daughterTree != null)
            {
                _daughterTree.Cleanup();
                _daughterTree = null;
            }

            base.Cleanup();
        }


        #endregion
    }
}
