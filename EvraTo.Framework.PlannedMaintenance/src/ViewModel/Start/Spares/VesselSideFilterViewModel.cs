/*
 * Builds a vessel side filter for a planned maintenance start parameter. A vessel tree
 * (VesselFilters) and a vessel lookup both write the chosen vessel into the shared filter's
 * MenuItem, then pass the filter to ApplyFilterAction. The filter's own RaiseFilterChanged event
 * is forwarded to ApplyFilterAction in the same way. The tree is created in the constructor but
 * only loaded when IsVesselsOpen becomes true. Once it is loaded, its office nodes are replaced
 * and extra nodes are fetched asynchronously, and Cleanup detaches the handlers and cleans up the
 * filter and the tree.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Threading.Tasks;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{    
    public class VesselSideFilterViewModel : BaseFilterViewModel
    {
        #region Fields

        private CommonVesselLookupControlViewModel _vesselLookup;
        /// <summary>
        /// The vessel tree is built in Initialise and loaded lazily by OnIsVesselsOpenChanged.
        /// </summary>
        private VesselFilters _vessels;
        private PlannedMaintenanceStartParameter _filter;
        private bool _isVesselsOpen;
        private string _vesselName;

        #endregion Fields

        #region Properties

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set { Set(() => VesselLookup, ref _vesselLookup, value); }
        }

        public VesselFilters Vessels
        {
            get { return _vessels; }            
        }

        public PlannedMaintenanceStartParameter Filter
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

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        #endregion Properties
       
        #region Constructors

        /// <summary>
        /// Callback that receives the current filter whenever it changes; it is set by the owner
        /// after construction, and while it is null, filter changes are ignored.
        /// </summary>
        public System.Action<PlannedMaintenanceStartParameter> ApplyFilterAction;
              

        // Constructor.
        public VesselSideFilterViewModel(PlannedMaintenanceStartParameter filter, INavigationContext context)
            : base(context)
        {
            // The subscription made here is moved to a new filter by Refresh and removed by
            // Cleanup.
            _filter = filter;

            if (_filter != null)
            {
                _filter.RaiseFilterChanged += RaiseFilterChange;
            }

            Initialise();
        }

        // Design Constructor
        public VesselSideFilterViewModel()
            : base(NavigationContext.DesignContext())
        {
            // Design time only: loads a tree with company grouping and seeds the lookup with one
            // sample vessel, so the designer has content to show.
            if (IsInDesignMode)
            {
                _vessels = new VesselFilters(null, true, UserMenuItemType.Company);

                _vessels.Initialise();

                VesselLookup = new CommonVesselLookupControlViewModel (NavigationContext, null, true);
                VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail { VesselId = "GLAS001", VesselName = "Silver Whisper", AccountingCompanyId = "1492" }));
            }
        }

        #endregion Constructors

        #region Internal Events 

        private void OnIsVesselsOpenChanged()
        {
            // Lazy load the filter.
            if (_vessels != null && _vessels.IsInitialised == false)
            {
                _vessels.Initialise();
            }
        }

        /// <summary>
        /// Only tree nodes of type Vessel update Filter.MenuItem; choosing a company or fleet node
        /// keeps the previous item but still notifies ApplyFilterAction.
        /// </summary>
        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            if (Vessels != null && Vessels.SelectedItem != null &&
                Vessels.SelectedItem.Entity != null && Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel)
            {
                Filter.MenuItem = Vessels.SelectedItem.Entity;
            }

            RaiseFilterChange();
        }

        /// <summary>
        /// A lookup item with a null entity clears Filter.MenuItem, while a null SelectedItem
        /// leaves it unchanged; in both cases the filter change is raised.
        /// </summary>
        void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                // The lookup selection is turned into a UserMenuItem of type Vessel, so
                // Filter.MenuItem holds a vessel entry whichever control set it.
                Filter.MenuItem = VesselLookup.SelectedItem.Entity == null ? null : new global::EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem()
                {
                    DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                    Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                    UserMenuItemType = global::EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel
                };
            }
            RaiseFilterChange();
        }

        #endregion Internal Events 

        #region Helper Methods 

        /// <summary>
        /// The tree groups by company and fleet. Its handlers are attached before the tree is ever
        /// initialised, so the Initialised event cannot be missed.
        /// </summary>
        private void Initialise()
        {
            AddIsBusy();

            _vessels = new VesselFilters(null, true, UserMenuItemType.Company, UserMenuItemType.Fleet);
            _vessels.IsVesselWithoutCoyRequired = 1;
            _vessels.ValueChanged += VesselsOnValueChanged;
            _vessels.Initialised += VesselTreeInitialised;

            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);

            RemoveIsBusy();
        }

        // Once the trees have initialised we need to update account roots wiith associated offices
        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // The task is not awaited, so the event handler returns at once; busy state is handled
            // inside the async method.
            var initialiseTask = VesselTreeInitialisedAsync();
        }

        /// <summary>
        /// The office node replacement runs before the await. RemoveIsBusy sits in finally, so the
        /// busy indicator is released even if fetching the extra nodes throws.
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
        /// This swaps the reference and moves the RaiseFilterChanged subscription from the old
        /// filter to the new one, and Cleanup later unsubscribes and cleans up the new one only.
        /// </summary>
        public void Refresh(PlannedMaintenanceStartParameter filter)
        {
            AddIsBusy();

            if (_filter != null)
            {
                _filter.RaiseFilterChanged -= RaiseFilterChange;
            }

            _filter = filter;

            if (_filter != null)
            {
                _filter.RaiseFilterChanged += RaiseFilterChange;
            }

            RemoveIsBusy();
        }

        #endregion Helper Methods

        #region BaseFilterControlViewModel Overrides

        /// <summary>
        /// The same filter instance is passed each time, so receivers see the MenuItem that was set
        /// just before.
        /// </summary>
        protected override void RaiseFilterChange()
        {
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction(_filter);
            }
        }

        /// <summary>
        /// The filter object is cleaned up here, not only unsubscribed, and the tree's handlers are
        /// removed before its Cleanup.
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
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.ValueChanged -= VesselsOnValueChanged;
                _vessels.Cleanup();
                _vessels = null;
            }

            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
