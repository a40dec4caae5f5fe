/*
 * View model for a dashboard filter where the user picks a node from a vessel tree or a single
 * vessel from a lookup, and the choice is written into a shared start parameter as its MenuItem.
 * Initialise builds the tree and the lookup and subscribes to their events. Both selection paths
 * set Filter.MenuItem and then call RaiseFilterChange, which runs ApplyFilterAction if one is
 * assigned. The parameter's own RaiseFilterChanged event is routed to the same method, and Refresh
 * moves that subscription to a new parameter. Cleanup unhooks and releases the tree, the lookup
 * and the parameter.
 */
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Dashboard
{
    public class WorkPlanningDashboardVesselFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Callback run by RaiseFilterChange on every filter change; while it is null, changes are
        /// not passed on. Cleanup sets it back to null.
        /// </summary>
        public Action ApplyFilterAction;

        private VesselFilters _vessels;
        private CommonVesselLookupControlViewModel _vesselLookup;
        private bool _isVesselsOpen;
        private PlannedMaintenanceStartParameter _filter;

        public VesselFilters Vessels
        {
            get { return _vessels; }
            set { Set(() => Vessels, ref _vessels, value); }
        }

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set { Set(() => VesselLookup, ref _vesselLookup, value); }
        }

        public bool IsVesselsOpen
        {
            get { return _isVesselsOpen; }
            set
            {
                // Set returns true only when the value actually differs, so assigning the same
                // value does not run the lazy initialisation again.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        public PlannedMaintenanceStartParameter Filter
        {
            get { return _filter; }
        }

        public WorkPlanningDashboardVesselFilterViewModel(INavigationContext context, PlannedMaintenanceStartParameter filter)
            : base(context)
        {
            _filter = filter;

            if (_filter != null)
            {
                _filter.RaiseFilterChanged += RaiseFilterChange;
            }
        }

        /// <summary>
        /// Parameterless constructor for the designer; it creates and initialises a tree only in
        /// design mode and leaves the filter null.
        /// </summary>
        public WorkPlanningDashboardVesselFilterViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _vessels = new VesselFilters(NavigationContext.DesignContext(), true);
                _vessels.Initialise();
            }
        }


        protected override void RaiseFilterChange()
        {
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction();
            }
        }

        /// <summary>
        /// The tree is initialised on the first change of IsVesselsOpen; later changes find
        /// IsInitialised true and do nothing.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            if (_vessels != null)
            {
                if (!_vessels.IsInitialised)
                {
                    _vessels.Initialise();
                }
            }
        }

        /// <summary>
        /// Runs only when the selected item and its entity are both non-null; it relies on
        /// Initialise having set VesselLookup and on Filter being non-null.
        /// </summary>
        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            if (Vessels != null)
            {
                if (Vessels.SelectedItem != null)
                {
                    if (Vessels.SelectedItem.Entity != null)
                    {
                        // True when the type is Office, Fleet, Vessel, OfficeUserOffice,
                        // TechnicalOffice or TechnicalOfficeAll. For example, a Fleet node is
                        // applied, but a Favourites or Company node changes nothing.
                        if (!(Vessels.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.Office &&
                            Vessels.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.Fleet &&
                            Vessels.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.Vessel &&
                            Vessels.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.OfficeUserOffice &&
                            Vessels.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.TechnicalOffice) ||
                            Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.TechnicalOfficeAll)
                        {
                            // The lookup selection is cleared so that only the tree choice stays
                            // selected. A null lookup item is ignored by
                            // VesselLookup_SelectedItemChanged.
                            VesselLookup.SelectedItem = null;
                            Filter.MenuItem = Vessels.SelectedItem.Entity;
                            RaiseFilterChange();
                        }
                    }
                }
            }
        }
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (selectedItem != null)
            {
                // Builds a Vessel menu item from the lookup entry's id and name. Unlike the tree
                // path, this leaves the tree selection as it is.
                Filter.MenuItem = new DataServices.Shared.Contracts.Common.UserMenuItem()
                {
                    Identifier = selectedItem.Entity.VesselId,
                    DisplayText = selectedItem.Entity.VesselName,
                    UserMenuItemType = UserMenuItemType.Vessel
                };
                RaiseFilterChange();
            }
        }

        public void Initialise()
        {
            AddIsBusy();
            // The tree is only constructed here; it is initialised later when IsVesselsOpen
            // changes, and its Initialised handler then adjusts the nodes.
            Vessels = new VesselFilters(NavigationContext, true, UserMenuItemType.Favourites, UserMenuItemType.Company)
            {
                IsVesselWithoutCoyRequired = 1
            };
            Vessels.ValueChanged += VesselsOnValueChanged;
            _vessels.Initialised += VesselTreeInitialised;
            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);
            // Notifies once so that listeners see the current filter right after setup.
            RaiseFilterChange();
            RemoveIsBusy();
        }

        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // An event handler cannot await, so the task is started and not awaited; the busy
            // count stays raised until the task finishes.
            Task asyncFunction = VesselTreeInitialisedAsync();
        }
        private async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();
            try
            {
                // The office node is replaced synchronously before the extra tree node is fetched
                // asynchronously.
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Refresh does not raise a change itself. Passing null detaches this view model from any
        /// parameter.
        /// </summary>
        public void Refresh(PlannedMaintenanceStartParameter filter)
        {
            AddIsBusy();
            // The change handler is moved from the previous filter to the new one.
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

        /// <summary>
        /// Event handlers are removed before each child is cleaned up, so no handler can run on a
        /// half-released object. The parameter is cleaned up here as well, so it must not be reused
        /// after this call.
        /// </summary>
        public override void Cleanup()
        {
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

            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }

            if (_filter != null)
            {
                _filter.Cleanup();
                _filter = null;
            }
            base.Cleanup();
        }
    }
}
