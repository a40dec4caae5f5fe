/*
 * Drives a dashboard vessel filter that offers two pickers: a vessel tree (VesselFilters) and a
 * vessel lookup list. Initialise builds both pickers and wires their handlers. A tree pick of a
 * grouping node, or a lookup pick of one vessel, becomes the shared SelectedMenuItem and then
 * reaches the owner through RaiseFilterChange and ApplyFilterAction. The tree loads the first time
 * IsVesselsOpen changes, and its nodes are adjusted asynchronously once it reports Initialised.
 * Cleanup detaches the handlers and releases both pickers and the callback.
 */
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.DashBoard
{
    public class PlannedMaintenanceDashboardVesselFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Callback the owner sets to react to a filter change. RaiseFilterChange is the only
        /// caller, and nothing happens while it is null.
        /// </summary>
        public Action ApplyFilterAction;
        private VesselFilters _vessels;
        private CommonVesselLookupControlViewModel _vesselLookup;
        private bool _isVesselsOpen;
        private UserMenuItem _selectedMenuItem;

        public VesselFilters Vessels { get { return _vessels; } set { Set(() => Vessels, ref _vessels, value); } }
        public CommonVesselLookupControlViewModel VesselLookup { get { return _vesselLookup; } set { Set(() => VesselLookup, ref _vesselLookup, value); } }

        public bool IsVesselsOpen
        {
            get { return _isVesselsOpen; }
            set
            {
                // Set returns true only when the value actually differs, so assigning the same
                // state again does not retrigger loading.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        public UserMenuItem SelectedMenuItem { get { return _selectedMenuItem; } set { Set(() => SelectedMenuItem, ref _selectedMenuItem, value); } }

        public PlannedMaintenanceDashboardVesselFilterViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// Designer constructor. Only in design mode does it build and initialise a tree; otherwise
        /// Vessels stays null until Initialise.
        /// </summary>
        public PlannedMaintenanceDashboardVesselFilterViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _vessels = new VesselFilters(NavigationContext.DesignContext(), true);
                _vessels.Initialise();
            }
        }

        protected override void RaiseFilterChange()
        {
            ApplyFilterAction?.Invoke();
        }

        private void OnIsVesselsOpenChanged()
        {
            // Guards against a null tree, which occurs before Initialise or after Cleanup, and
            // against loading the tree twice.
            if (_vessels != null && _vessels.IsInitialised == false)
            {
                _vessels.Initialise();
            }
        }

        private void VesselsOnValueChanged(object sender, EventArgs<Common.Model.IFilterItem> eventArgs)
        {
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null)
            {
                // Only these grouping and folder node types count as a selection. Picking any
                // other node leaves the lookup, SelectedMenuItem and the owner untouched.
                if (Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.OfficeGroup || Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.FleetNode ||
                    Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Folder_Vessels || Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.ClientNode ||
                    Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.CompanyGroup || Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.ClientGroup || Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.FleetGroup ||
                    Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.OfficeNode ||
                    Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.TechnicalOfficeNode)
                {
                    // Clears the lookup so it does not keep showing a vessel that no longer
                    // matches SelectedMenuItem.
                    VesselLookup.SelectedItem = null;
                    SelectedMenuItem = Vessels.SelectedItem.Entity;
                    RaiseFilterChange();
                }
            }
        }

        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (selectedItem != null)
            {
                SelectedMenuItem = null;
                // A lookup pick is turned into a Folder_Vessels menu item carrying the vessel's id
                // and name, so consumers read one shape whichever picker was used.
                SelectedMenuItem = new UserMenuItem { Identifier = selectedItem.Entity.VesselId, DisplayText = selectedItem.Entity.VesselName, UserMenuItemType = UserMenuItemType.Folder_Vessels };
                RaiseFilterChange();
            }
        }

        public void Initialise()
        {
            // Setup runs under busy indication. The tree itself is not loaded here but when
            // IsVesselsOpen changes.
            AddIsBusy();
            Vessels = new VesselFilters(NavigationContext, true, new[] { UserMenuItemType.TechnicalOfficeFolder, UserMenuItemType.OfficeNode});
            Vessels.IsVesselWithoutCoyRequired = 1;
            Vessels.ValueChanged += VesselsOnValueChanged;          
            // Subscribed before the tree can load, so VesselTreeInitialised runs when loading
            // finishes.
            _vessels.Initialised += VesselTreeInitialised;
            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);
            // Notifies the owner once at startup while SelectedMenuItem is still null.
            // ApplyFilterAction must already be assigned for the owner to see this call.
            RaiseFilterChange();
            RemoveIsBusy();
        }

        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // The event handler is synchronous, so it starts the asynchronous node adjustment and
            // returns without waiting for it.
            Task t = VesselTreeInitialisedAsync();
        }

        private async Task VesselTreeInitialisedAsync()
        {
            // Busy is raised before the node changes and released in finally, so it drops even if
            // fetching the extra nodes throws.
            AddIsBusy();
            try
            {
                /// <summary>
                /// ReplaceOfficeNodeAddTechnicalOfficeNode is for to replace office tree node to technical office node
                /// </summary>
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);

                await
                    SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {
            if (_vessels != null)
            {
                // Handlers are removed before the tree is cleaned up and dropped, so no later
                // callback reaches this instance.
                _vessels.ValueChanged -= VesselsOnValueChanged;
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.Cleanup();
                _vessels = null;
            }
            if (_selectedMenuItem != null)
            {
                // Fields are cleared directly rather than through their properties, so teardown
                // raises no change notifications.
                _selectedMenuItem = null;
            }
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }
            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }

            base.Cleanup();
        }
    }
}
