/*
 * Turns a vessel or daughter-craft selection into the MenuItem of a shared
 * PlannedMaintenanceStartParameter and hands that parameter to ApplyFilterAction. Initialise
 * builds either a daughter-craft tree, in vessel view where daughter craft applies, or a
 * VesselFilters tree, and in both cases a vessel lookup. Each selection source writes
 * Filter.MenuItem and then calls RaiseFilterChange. The vessel filters are only initialised once
 * the side list is opened, and their Initialised event starts an async pass that adjusts office
 * nodes. Cleanup detaches the event handlers and releases the filter, vessel filters and lookup.
 */
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Marine.DaughterCraft;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter
{
    public class ComponentCounterSideListFilterViewModel : BaseFilterViewModel
    {
        #region Public Fields

        /// <summary>
        /// Receives the current _filter each time RaiseFilterChange runs; while it is null, filter
        /// changes reach no one.
        /// </summary>
        public Action<PlannedMaintenanceStartParameter> ApplyFilterAction;

        #endregion Public Fields

        #region Private Fields

        private CommonVesselLookupControlViewModel _vesselLookup;
        private VesselFilters _vessels;
        /// <summary>
        /// Can be null, either from the constructor argument or after Cleanup, and is replaced by
        /// Refresh without moving the event subscription.
        /// </summary>
        private PlannedMaintenanceStartParameter _filter;
        private bool _isVesselsOpen;
        private DaughterCraftTreeViewModel _daughterTree;

        #endregion Private Fields

        #region Public Properties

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
        public bool IsVesselsOpen
        {
            get
            {
                return _isVesselsOpen;
            }
            set
            {
                // Set returns true only when the value actually changes, so OnIsVesselsOpenChanged
                // runs on real open and close transitions and not on repeated assignments.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }
        public DaughterCraftTreeViewModel DaughterTree
        {
            get
            {
                return _daughterTree;
            }
            set
            {
                Set(() => DaughterTree, ref _daughterTree, value);
            }
        }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// The subscription forwards changes raised by the parameter itself to ApplyFilterAction,
        /// through the same RaiseFilterChange used for local selections.
        /// </summary>
        public ComponentCounterSideListFilterViewModel(PlannedMaintenanceStartParameter filter, INavigationContext context)
            : base(context)
        {
            _filter = filter;
            if (_filter != null)
            {
                _filter.RaiseFilterChanged += RaiseFilterChange;
            }
            Initialise();
        }

        /// <summary>
        /// Design-time constructor: outside design mode it leaves the filter, trees and lookup
        /// null, and no events are wired.
        /// </summary>
        public ComponentCounterSideListFilterViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _vessels = new VesselFilters(null, true, UserMenuItemType.UserVessel);
                _vessels.Initialise();
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, null, true);
                VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>()
                {
                    Entity = new VesselLookupWrapper(new ManagementVesselDetail()
                    {
                        VesselId = "SAMP001",
                        VesselName = "Sample Vessel",
                        AccountingCompanyId = "1492"
                    })
                };
            }
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Creates the daughter tree at most once, since the null check skips it if it exists. It
        /// initialises the vessel filters at most once, and only outside vessel view, guarded by
        /// IsInitialised. _vessels can be null here because Initialise skips it on the
        /// daughter-tree path.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            if (IsVesselView && IsDaughterCraftApplicable && DaughterTree == null)
            {
                DaughterTree = new DaughterCraftTreeViewModel(NavigationContext, OnSelectedCraftChanged);
                DaughterTree.Initialise();
            }

            else if (_vessels != null && !_vessels.IsInitialised && !IsVesselView)
                _vessels.Initialise();
        }

        private void VesselsOnValueChanged(object sender,
            EventArgs<IFilterItem> eventArgs)
        {
            // Only Vessel-type nodes change the filter; picking a UserVessel or TechnicalOffice
            // node leaves MenuItem unchanged and raises nothing.
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null
                                && Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel)
            {
                Filter.MenuItem = Vessels.SelectedItem != null ? Vessels.SelectedItem.Entity : null;
                RaiseFilterChange();
            }
        }

        private void Initialise()
        {
            AddIsBusy();
            if (IsVesselView && IsDaughterCraftApplicable)
            {
                DaughterTree = new DaughterCraftTreeViewModel(NavigationContext, OnSelectedCraftChanged);
                DaughterTree.Initialise();
            }
            else
            {
                // The handlers are attached here, before the tree is initialised in
                // OnIsVesselsOpenChanged, so the Initialised event is already observed when it
                // fires.
                _vessels = new VesselFilters(null, true, UserMenuItemType.UserVessel, UserMenuItemType.TechnicalOffice);
                // Set to 1 before the tree loads, so the setting is in place when initialisation
                // later runs.
                _vessels.IsVesselWithoutCoyRequired = 1;
                _vessels.ValueChanged += VesselsOnValueChanged;
                _vessels.Initialised += VesselTreeInitialised;
            }
            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);
            RemoveIsBusy();
        }

        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // The handler returns without waiting for the task; the finally block in the async
            // method clears the busy flag whether the work completes or throws.
            var task = VesselTreeInitialisedAsync();
        }

        private async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();
            try
            {
                // Office nodes are replaced synchronously before the extra nodes are fetched, so
                // the await works on the adjusted tree.
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                // A null entity clears MenuItem but still raises a change. Otherwise, for example,
                // VesselId "SAMP001" and VesselName "Sample Vessel" become Identifier "SAMP001"
                // and DisplayText "Sample Vessel", typed as Vessel.
                Filter.MenuItem = VesselLookup.SelectedItem.Entity == null
                   ? null
                   : new UserMenuItem()
                   {
                       DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                       Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                       UserMenuItemType = UserMenuItemType.Vessel
                   };

                RaiseFilterChange();
            }
        }

        /// <summary>
        /// Callback from the daughter tree. The change is raised even when Filter is null, in which
        /// case ApplyFilterAction receives null.
        /// </summary>
        public void OnSelectedCraftChanged(DaughterCraftTreeResponseViewModel selectedItem)
        {
            if (Filter != null)
                Filter.MenuItem = selectedItem.GetUserMenuItemFromObject();
            RaiseFilterChange();
        }

        /// <summary>
        /// Swaps the filter used by later selections without reloading; the owning screen loads
        /// itself. The RaiseFilterChanged subscription made in the constructor stays on the filter
        /// passed there.
        /// </summary>
        public void Refresh(PlannedMaintenanceStartParameter filter)
        {
            AddIsBusy();
            _filter = filter;
            RemoveIsBusy();
        }
        /// <summary>
        /// Mirrors a craft header into whichever selector is active. Outside vessel view it
        /// replaces the lookup's SelectedItem with the header's vessel id and name. In vessel view
        /// it selects by vessel id, but only once the daughter tree and its data exist.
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
                        VesselName = selectedItem.VesselName,
                    })
                };
            }
            else if (selectedItem != null && IsVesselView && IsDaughterCraftApplicable
                && DaughterTree != null && DaughterTree.DaughterCraftTree != null)
            {
                DaughterTree.SetSelectedItemFromVesselId(selectedItem.VesselId, false);
            }
        }
        /// <summary>
        /// Passes _filter rather than the constructor argument, so after Refresh listeners get the
        /// newer parameter.
        /// </summary>
        protected override void RaiseFilterChange()
        {
            if (ApplyFilterAction != null)
                ApplyFilterAction(_filter);
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Each handler is removed before its owner is cleaned up and the field is nulled, so
        /// callbacks arriving later find null fields instead of released objects.
        /// </summary>
        public override void Cleanup()
        {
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
            if (VesselLookup != null)
            {
                VesselLookup.Cleanup();
                VesselLookup = null;
            }
            base.Cleanup();
        }

        #endregion Public Methods
    }
}
