/*
 * Side-panel filter model that lets the user pick a vessel or daughter craft, writes that choice
 * into a shared PlannedMaintenanceStartParameter as its MenuItem, and passes the parameter to the
 * owner through ApplyFilterAction. The constructor picks one of two modes: a daughter-craft tree
 * for vessel views where daughter craft apply, or a vessel filter tree otherwise. A vessel lookup
 * is created in both modes. Every selection path (lookup, daughter tree, vessel tree) updates
 * Filter.MenuItem and then calls RaiseFilterChange. Cleanup removes the event subscriptions,
 * cleans up the child models and nulls them out.
 */
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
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

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentRotation
{
    /// <summary>
    /// Defines the <see cref="ComponentRotationSideFilterViewModel" />
    /// </summary>
    public class ComponentRotationSideFilterViewModel : BaseFilterViewModel
    {
        #region Fields

        /// <summary>
        /// Defines the ApplyFilterAction
        /// </summary>
        public Action<PlannedMaintenanceStartParameter> ApplyFilterAction;
        /// <summary>
        /// Fixed once in the constructor, before Initialise reads it, so the mode cannot change for
        /// the life of this instance.
        /// </summary>
        private bool _showDaughterTree;
        private CommonVesselLookupControlViewModel _vesselLookup;
        /// <summary>
        /// Only created in vessel-tree mode or at design time; it stays null in daughter-tree mode,
        /// which is why every user checks it first.
        /// </summary>
        private VesselFilters _vessels;
        private PlannedMaintenanceStartParameter _filter;
        private bool _isVesselsOpen;
        private DaughterCraftTreeViewModel _daughterTree;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the VesselLookup
        /// </summary>
        public CommonVesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set
            {
                Set(() => VesselLookup, ref _vesselLookup, value);
            }
        }

        /// <summary>
        /// Gets the Vessels
        /// </summary>
        public VesselFilters Vessels => _vessels;

        /// <summary>
        /// Gets the Filter
        /// </summary>
        public PlannedMaintenanceStartParameter Filter => _filter;

        /// <summary>
        /// Gets or sets a value indicating whether IsVesselsOpen
        /// </summary>
        public bool IsVesselsOpen
        {
            get
            {
                return _isVesselsOpen;
            }

            set
            {
                // The change hook runs only when Set returns true, so setting the same value twice
                // does nothing extra.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the DaughterTree
        /// </summary>
        public DaughterCraftTreeViewModel DaughterTree
        {
            get { return _daughterTree; }
            set
            {
                Set(() => DaughterTree, ref _daughterTree, value);
            }
        }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentRotationSideFilterViewModel"/> class.
        /// </summary>
        /// <param name="filter">The filter<see cref="PlannedMaintenanceStartParameter"/></param>
        /// <param name="context">The context<see cref="INavigationContext"/></param>
        public ComponentRotationSideFilterViewModel(PlannedMaintenanceStartParameter filter, INavigationContext context) : base(context)
        {
            _filter = filter;
            // Must be computed before Initialise, because Initialise uses it to choose between the
            // daughter tree and the vessel filters.
            _showDaughterTree = IsVesselView && IsDaughterCraftApplicable;
            if (_filter != null)
            {
                // Change notifications raised by the filter object itself are routed through
                // RaiseFilterChange and on to ApplyFilterAction; Cleanup removes this
                // subscription.
                _filter.RaiseFilterChanged += RaiseFilterChange;
            }
            Initialise();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentRotationSideFilterViewModel"/> class.
        /// </summary>
        public ComponentRotationSideFilterViewModel() : base(NavigationContext.DesignContext())
        {
            // Design-time constructor: it builds only sample vessel data for the designer and
            // never calls Initialise or subscribes to any events.
            if (IsInDesignMode)
            {
                _vessels = new VesselFilters(null, true, new[] { UserMenuItemType.VesselManagement });
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, null, true);
                VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>()
                {
                    Entity = new VesselLookupWrapper(new ManagementVesselDetail() { VesselId = "DEMO001", VesselName = "Example Vessel", AccountingCompanyId = "1492" })
                };
                _vessels.Initialise();
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// The OnIsVesselsOpenChanged
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            // The vessel tree is loaded lazily, the first time the panel opens; the IsInitialised
            // check stops it loading again on later opens.
            if (_vessels != null && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }

        /// <summary>
        /// The VesselsOnValueChanged
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="eventArgs">The eventArgs<see cref="EventArgs{IFilterItem}"/></param>
        private void VesselsOnValueChanged(object sender, Common.Events.EventArgs<Common.Model.IFilterItem> eventArgs)
        {
            // Only entries of type Vessel update the filter; selecting a VesselManagement or
            // Office entry leaves MenuItem unchanged and raises nothing.
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null && Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel)
            {
                _filter.MenuItem = Vessels.SelectedItem.Entity;
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// The Initialise
        /// </summary>
        private void Initialise()
        {
            // The busy indicator covers only this synchronous setup; the vessel tree's later
            // asynchronous work sets its own busy marker in VesselTreeInitialisedAsync.
            AddIsBusy();
            if (_showDaughterTree && IsVesselView && IsDaughterCraftApplicable)
            {
                DaughterTree = new DaughterCraftTreeViewModel(NavigationContext, OnSelectedCraftChanged);
                // Preselects the vessel already in the filter; the id passed is null when the
                // filter has no MenuItem yet.
                DaughterTree.SetSelectedVesselId(false, _filter.MenuItem?.Identifier);
                DaughterTree.Initialise();
            }
            else
            {
                // The tree lists VesselManagement and Office entries; the Initialised subscription
                // below adjusts its nodes once loading finishes.
                _vessels = new VesselFilters(null, true, new[] { UserMenuItemType.VesselManagement, UserMenuItemType.Office });
                _vessels.IsVesselWithoutCoyRequired = IsVesselWithoutCompanyRequired.Yes;
                _vessels.ValueChanged += VesselsOnValueChanged;
                _vessels.Initialised += VesselTreeInitialised;
            }
            // The lookup exists in both modes; its selection callback builds a Vessel-type
            // MenuItem directly.
            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);
            RemoveIsBusy();
        }

        /// <summary>
        /// The VesselTreeInitialised
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="eventArgs">The eventArgs<see cref="EventArgs"/></param>
        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // The returned task is kept only in a local and not awaited, so this event handler
            // returns before the node changes finish.
            var t = VesselTreeInitialisedAsync();
        }

        /// <summary>
        /// The VesselTreeInitialisedAsync
        /// </summary>
        /// <returns>The <see cref="Task"/></returns>
        private async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();
            // The finally block clears the busy marker even if the asynchronous node fetch throws.
            try
            {
                // The synchronous office-node replacement runs before the awaited fetch of
                // additional nodes, so the fetch works on the already adjusted tree.
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The VesselLookup_SelectedItemChanged
        /// </summary>
        /// <param name="selectedItem">The selectedItem<see cref="BaseScrollItem{VesselLookupWrapper}"/></param>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                // If the lookup entry has no entity, MenuItem is cleared to null. Otherwise it
                // becomes a Vessel item; for example, the entity with VesselId "DEMO001" and
                // VesselName "Example Vessel" gives Identifier "DEMO001" and DisplayText "Example
                // Vessel".
                Filter.MenuItem = VesselLookup.SelectedItem.Entity == null ? null : new UserMenuItem()
                {
                    DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                    Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// The Refresh
        /// </summary>
        /// <param name="filter">The filter<see cref="PlannedMaintenanceStartParameter"/></param>
        public void Refresh(PlannedMaintenanceStartParameter filter)
        {
            // Only swaps the filter reference used by later selections and by RaiseFilterChange;
            // it raises no change, leaves event subscriptions as they are and does not rebuild the
            // trees.
            AddIsBusy();
            _filter = filter;
            RemoveIsBusy();
        }

        /// <summary>
        /// The OnSelectedCraftChanged
        /// </summary>
        /// <param name="selectedItem">The selectedItem<see cref="DaughterCraftTreeResponseViewModel"/></param>
        public void OnSelectedCraftChanged(DaughterCraftTreeResponseViewModel selectedItem)
        {
            // RaiseFilterChange runs even when Filter is null, in which case ApplyFilterAction
            // receives null.
            if (Filter != null)
            {
                Filter.MenuItem = selectedItem.GetUserMenuItemFromObject();
            }
            RaiseFilterChange();
        }

        /// <summary>
        /// Syncs this panel to a craft chosen elsewhere. Outside vessel view it sets the lookup's
        /// selection from the craft's vessel id and name. In vessel view, when daughter craft apply
        /// and the tree is loaded, it selects the matching tree node. A null selectedItem does
        /// nothing.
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
        /// The RaiseFilterChange
        /// </summary>
        protected override void RaiseFilterChange()
        {
            // Nothing happens until the owner assigns ApplyFilterAction, and Cleanup sets it back
            // to null, so notifications after cleanup go nowhere.
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction(_filter);
            }
        }

        /// <summary>
        /// The Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Each child is cleaned up and then nulled, so a second Cleanup call skips anything
            // already released.
            if (VesselLookup != null)
            {
                VesselLookup.Cleanup();
                VesselLookup = null;
            }
            if (_filter != null)
            {
                // The handler is detached before the filter's own Cleanup, so cleanup of the
                // filter cannot call back into this model.
                _filter.RaiseFilterChanged -= RaiseFilterChange;
                _filter.Cleanup();
                _filter = null;
            }
            if (_vessels != null)
            {
                // Both vessel-tree subscriptions are removed before the tree is cleaned up, which
                // stops late ValueChanged or Initialised events from reaching this model.
                _vessels.ValueChanged -= VesselsOnValueChanged;
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.Cleanup();
                _vessels = null;
            }
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }
            if (_daughterTree != null)
            {
                _daughterTree.Cleanup();
                _daughterTree = null;
            }
            // The base cleanup runs last, after every member owned here has been released.
            base.Cleanup();
        }


        #endregion Methods
    }
}
