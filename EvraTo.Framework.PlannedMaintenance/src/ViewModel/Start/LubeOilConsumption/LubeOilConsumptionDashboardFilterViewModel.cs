/*
 * Builds the vessel filter for the lube oil consumption dashboard from two sources: a vessel tree
 * (VesselFilters) and a vessel search lookup. Each source writes the chosen item into the shared
 * PlannedMaintenanceStartParameter's MenuItem, clears the other source's selection and invokes
 * ApplyFilterAction. The parameter's own RaiseFilterChanged event also invokes it. The tree is
 * created unloaded and is only initialised when IsVesselsOpen first changes, and its Initialised
 * event then rearranges office nodes and adds extra nodes asynchronously. The owner reads the
 * result through GetVesselMenuType, GetFleetId and GetVesselId, and Cleanup unhooks the tree
 * events and cleans up the tree, the lookup and the filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    public class LubeOilConsumptionDashboardFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Assigned by the owner and invoked on every filter change from either source or from the
        /// parameter; while it is null, changes reach no one.
        /// </summary>
        public Action ApplyFilterAction;
        private CommonVesselLookupControlViewModel _vesselLookup;
        private Common.Module.ViewModel.Filters.VesselFilters _vessels;
        /// <summary>
        /// Its MenuItem holds the current selection, whether it came from the tree or from the
        /// lookup.
        /// </summary>
        private PlannedMaintenanceStartParameter _filter;
        private bool _isVesselsOpen;

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get => _vesselLookup;
            set => Set(() => VesselLookup, ref _vesselLookup, value);
        }
        
        public Common.Module.ViewModel.Filters.VesselFilters Vessels => _vessels;

        public PlannedMaintenanceStartParameter Filter => _filter;

        public bool IsVesselsOpen
        {
            get => _isVesselsOpen;
            set
            {
                // Only a real change of value reaches the lazy tree initialisation, because Set
                // returns false when the value is unchanged.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        /// <summary>
        /// The subscription routes changes raised on the parameter itself to ApplyFilterAction.
        /// </summary>
        public LubeOilConsumptionDashboardFilterViewModel(INavigationContext navigationContext, PlannedMaintenanceStartParameter filter) : base(navigationContext)
        {
            _filter = filter;
            if (_filter != null)
            {
                _filter.RaiseFilterChanged += RaiseFilterChange;
            }

            Initialise();
        }

        /// <summary>
        /// Parameterless constructor for the designer; outside design mode it leaves the tree, the
        /// lookup and the filter null.
        /// </summary>
        public LubeOilConsumptionDashboardFilterViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {

            if (IsInDesignMode)
            {
                _vessels = new Common.Module.ViewModel.Filters.VesselFilters(NavigationContext, true,
                    UserMenuItemType.VesselOperator);
                _vessels.Initialise();

                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext,
                            VesselLookup_SelectedItemChanged)
                {
                    SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail()
                        { VesselId = "DEMO001", VesselName = "Sample Vessel", AccountingCompanyId = "1000" })),
                };
            }
        }

        protected override void RaiseFilterChange()
        {
            ApplyFilterAction?.Invoke();
        }

        private void Initialise()
        {
            // The busy marker is removed in finally, so it is released even if building the tree
            // or the lookup throws.
            AddIsBusy();

            try
            {
                // Built with a null navigation context and offers vessel-operator and manager
                // nodes. Its Initialise is deferred to OnIsVesselsOpenChanged.
                _vessels = new Common.Module.ViewModel.Filters.VesselFilters(null, true, new UserMenuItemType[]
                    { UserMenuItemType.VesselOperator, UserMenuItemType.Manager })
                {
                    IsVesselWithoutCoyRequired = 1
                };

                _vessels.ValueChanged += VesselsOnValueChanged;
                // The handler is hooked before any Initialise call so the tree's Initialised event
                // is not missed.
                _vessels.Initialised += VesselTreeInitialised;

                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext,
                            VesselLookup_SelectedItemChanged);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // An event handler cannot await, so the task is discarded and the work runs on its
            // own.
            _ = VesselTreeInitialisedAsync();
        }

        private async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();

            try
            {
                // Office nodes are adjusted synchronously first, then the additional nodes are
                // awaited on the adjusted tree.
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            // Events that arrive without a selected entity leave the filter unchanged.
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null)
            {
                // Only these eight node types update the filter. Any other type, such as None,
                // changes neither the filter nor the lookup.
                if (Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.VesselGroup ||
                    Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.TechnicalOffice ||
                    Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.VesselType ||
                    Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.BoardOperator ||
                    Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.SpecialGroup ||
                    Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.UserGroup ||
                    Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel ||
                    Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.CentralOffice)
                {
                    // Clearing the lookup keeps a single source of selection. If this raises the
                    // lookup callback, the callback's null check makes it do nothing.
                    VesselLookup.SelectedItem = null;
                    Filter.MenuItem = Vessels.SelectedItem.Entity;
                    RaiseFilterChange();
                }
            }
        }

        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                // Turns the lookup vessel into a Vessel-type menu item keyed by VesselId. A
                // selection wrapper with no entity sets MenuItem to null.
                Filter.MenuItem = VesselLookup.SelectedItem.Entity == null ? null : new UserMenuItem()
                {
                    DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                    Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                    UserMenuItemType = UserMenuItemType.Vessel
                };

                if (Vessels != null && Vessels.SelectedItem != null)
                {
                    // Deselecting the tree node keeps FindSelectedItemType, which scans the
                    // IsSelected flags, from reporting a stale tree choice.
                    Vessels.SelectedItem.IsSelected = false;
                }

                RaiseFilterChange();
            }
        }

        private void OnIsVesselsOpenChanged()
        {
            // Runs once: any later open or close finds the tree already initialised. The first
            // change of IsVesselsOpen triggers it even when that change is a close.
            if (_vessels != null && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }

        /// <summary>
        /// Swaps in the new parameter and triggers the apply callback. The constructor's
        /// RaiseFilterChanged subscription is not moved to the new parameter.
        /// </summary>
        public void Refresh(PlannedMaintenanceStartParameter filter)
        {
            _filter = filter;
            
            RaiseFilterChange();
        }

        public string GetVesselMenuType()
        {
            UserMenuItemType itemType = FindSelectedItemType();

            string type = SharedFunctions.GetSelectedUserMenuType(itemType);

            return type;
        }

        /// <summary>
        /// Resolves the type in tiers. A Vessel or CentralOffice menu item returns its own type.
        /// Otherwise the first selected root node is used, then a root whose child is selected,
        /// then a root whose grandchild is selected. For example, a selected grandchild under a
        /// VesselGroup root gives VesselGroup. The result is None when the filter or MenuItem is
        /// null or when nothing is selected.
        /// </summary>
        private UserMenuItemType FindSelectedItemType()
        {
            if (Filter != null && Filter.MenuItem != null)
            {
                if (Filter.MenuItem.UserMenuItemType == UserMenuItemType.Vessel || Filter.MenuItem.UserMenuItemType == UserMenuItemType.CentralOffice)
                    return Filter.MenuItem.UserMenuItemType;

                else if (Vessels.Any(x => x.IsSelected))
                    return Vessels.Where(x => x.IsSelected).Select(x => x.Entity.UserMenuItemType).First();

                else
                {
                    //2nd Tier
                    foreach (var item in Vessels)
                        if (item.Items.Any(x => x.IsSelected))
                            return item.Entity.UserMenuItemType;

                    //3rd Tier
                    foreach (var item in Vessels)
                        foreach (var itemChild in item.Items)
                            if (itemChild.Items.Any(x => x.IsSelected))
                                return item.Entity.UserMenuItemType;
                }
            }

            return UserMenuItemType.None;
        }

        public string GetFleetId()
        {
            // Any non-Vessel menu item counts as a fleet. A VesselGroup with Identifier "G1"
            // returns "G1", while a vessel selection or an empty filter returns null.
            if (Filter != null && Filter.MenuItem != null && Filter.MenuItem.UserMenuItemType != UserMenuItemType.Vessel)
            {
                return Filter.MenuItem.Identifier;
            }

            return null;
        }

        public string GetVesselId()
        {
            // In vessel view the module's current vessel is used, whatever the filter holds.
            if (IsVesselView)
            {
                return VMService.ModuleService.VesselDetails.VesselId;
            }
            else
            {
                if (Filter != null && Filter.MenuItem != null && Filter.MenuItem.UserMenuItemType == UserMenuItemType.Vessel)
                {
                    return Filter.MenuItem.Identifier;
                }
                else
                {
                    return null;
                }
            }
        }

        public string GetVesselRatings()
        {
            // Joins the three rating keys with commas and no spaces.
            return string.Join(",", new List<string>
            {
                VesselRating.Gold.GetKeyValue(),
                VesselRating.Silver.GetKeyValue(),
                VesselRating.Bonze.GetKeyValue()
            });
        }

        public override void Cleanup()
        {
            if (_vessels != null)
            {
                // The events are unhooked before cleanup so the tree keeps no references back to
                // this view model.
                _vessels.ValueChanged -= VesselsOnValueChanged;
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.Cleanup();
                _vessels = null;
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
            if (_filter != null)
            {
                // Cleans up the parameter object passed in by the owner, not a copy.
                _filter.Cleanup();
                _filter = null;
            }

            base.Cleanup();
        }
    }
}
