/*
 * A side filter that lets the user choose a vessel either from a vessel tree or from a vessel
 * lookup, writes that choice into a shared PlannedMaintenanceStartParameter as its MenuItem, and
 * hands the parameter to ApplyFilterAction. The two selectors exclude each other: a valid pick in
 * one clears the selection in the other. The tree is created up front, but its data is loaded only
 * when IsVesselsOpen first changes. Once the tree reports it is initialised, extra nodes are added
 * asynchronously. Cleanup detaches every handler and releases the lookup, the parameter and the
 * tree.
 */
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportForms
{
    public class ReportFormsSideFilterViewModel : BaseFilterViewModel
    {
        #region Properties

        /// <summary>
        /// Receives the current parameter each time RaiseFilterChange runs; while it is null,
        /// changes are not passed on.
        /// </summary>
        public Action<PlannedMaintenanceStartParameter> ApplyFilterAction;

        #region Vessels
        public VesselFilters Vessels { get { return _vessels; } }
        private VesselFilters _vessels;
        #endregion

        #region VesselLookup

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set { Set(() => VesselLookup, ref _vesselLookup, value); }
        }
        private CommonVesselLookupControlViewModel _vesselLookup;

        #endregion

        #region Filter

        public PlannedMaintenanceStartParameter Filter
        {
            get { return _filter; }
        }
        private PlannedMaintenanceStartParameter _filter;
        #endregion
        #region IsVesselsOpen
        /// <summary>
        /// Set returns true only when the value actually changes, so assigning the same value again
        /// does not reach OnIsVesselsOpenChanged.
        /// </summary>
        public Boolean IsVesselsOpen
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
        private Boolean _isVesselsOpen;

        #endregion

        #endregion
        /// <summary>
        /// The subscription makes the parameter's own RaiseFilterChanged event forward it to
        /// ApplyFilterAction. A null filter is accepted, but then there is no subscription.
        /// </summary>
        public ReportFormsSideFilterViewModel(PlannedMaintenanceStartParameter filter, INavigationContext context)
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
        /// Builds sample data only in design mode; at run time this constructor leaves the tree and
        /// the lookup null.
        /// </summary>
        public ReportFormsSideFilterViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _vessels = new VesselFilters(null, true, UserMenuItemType.Location);
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, null, true)
                {
                    SelectedItem = new BaseScrollItem<VesselLookupWrapper>()
                    { Entity = new VesselLookupWrapper(new EvraTo.DataServices.Shared.Contracts.Common.ManagementVesselDetail()
                    { VesselId = "DEMO001", VesselName = "Sample Vessel", AccountingCompanyId = "1492" })}
                };
                _vessels.Initialise();
            }
        }

        #region Methods

        #region Filter Refreshing Methods

        /// <summary>
        /// Loads the tree on the first open or close after construction; the IsInitialised check
        /// stops a second load.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            if (_vessels != null && (!_vessels.IsInitialised))
            {
                _vessels.Initialise();
            }
        }

        #endregion

        #region Events raised
        /// <summary>
        /// Only nodes of type Vessel are applied; location or office nodes change nothing and raise
        /// no filter change. The lookup selection is cleared so the tree remains the only source of
        /// the choice.
        /// </summary>
        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null && Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel)
            {
                if (_filter != null)
                {
                    _filter.MenuItem = Vessels.SelectedItem.Entity;
                    if (VesselLookup != null && VesselLookup.SelectedItem != null)
                    {
                        VesselLookup.SelectedItem = null;
                    }
                }

                RaiseFilterChange();
            }
        }
        #endregion
        #region Initialisation



        /// <summary>
        /// Handlers are attached before the tree is ever initialised, so its Initialised event
        /// cannot be missed. The lookup gets VesselLookup_SelectedItemChanged as its selection
        /// callback.
        /// </summary>
        private void Initialise()
        {
            AddIsBusy();

            #region Vessels
            _vessels = new VesselFilters(null, true, UserMenuItemType.Location, UserMenuItemType.Office);
            _vessels.IsVesselWithoutCoyRequired = 1;
            _vessels.ValueChanged += VesselsOnValueChanged;
            _vessels.Initialised += VesselTreeInitialised;

            #endregion

            #region Vessel Lookup
            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);
            #endregion
            RemoveIsBusy();
        }

        /// <summary>
        /// The event handler cannot await, so the task is discarded. The busy count is still
        /// released by the finally block in the async method.
        /// </summary>
        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            Task _ = VesselTreeInitialisedAsync();
        }

        private async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();
            try
            {
                // Replaces the office node first, then awaits the extra nodes for the same tree.
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Ignores the argument and reads VesselLookup.SelectedItem. If that selection is null,
        /// nothing happens. A selected entry with no entity sets MenuItem to null; otherwise it is
        /// turned into a Vessel menu item. The tree node is deselected so the lookup becomes the
        /// only source.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                Filter.MenuItem = VesselLookup.SelectedItem.Entity == null ? null : new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
                {
                    DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                    Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                    UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
                };
                if (Vessels != null && Vessels.SelectedItem != null)
                {
                    Vessels.SelectedItem.IsSelected = false;
                }
                RaiseFilterChange();
            }
        }

        #endregion

        /// <summary>
        /// Swaps the parameter that later selections write to and that RaiseFilterChange passes on.
        /// It raises no change itself.
        /// </summary>
        public void Refresh(PlannedMaintenanceStartParameter filter)
        {
            AddIsBusy();
            _filter = filter;
            RemoveIsBusy();
        }

        /// <summary>
        /// Passes the field as it stands, which may be null after Cleanup or Refresh(null).
        /// </summary>
        protected override void RaiseFilterChange()
        {
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction(_filter);
            }
        }

        /// <summary>
        /// The parameter given to the constructor or to Refresh is cleaned up here as well.
        /// Handlers are removed before each object's Cleanup, so nothing calls back into this view
        /// model while it is torn down.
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

            #region Vessels
            if (_vessels != null)
            {
                _vessels.ValueChanged -= VesselsOnValueChanged;
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.Cleanup();
                _vessels = null;
            }
            #endregion

            if (ApplyFilterAction != null) { ApplyFilterAction = null; }
            base.Cleanup();
        }
        #endregion
    }
}
