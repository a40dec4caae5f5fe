/*
 * Drives a dashboard side panel that offers two interchangeable ways to pick a vessel filter: a
 * vessel/fleet tree and a vessel lookup. Picking in either one sets SelectedVesselFilter, clears
 * the other's selection and calls RaiseFilterChange, which runs the ApplyFilterAction supplied by
 * the owner. Initialise builds both sources and wires their events. Once the tree reports that it
 * is initialised, its office nodes are reworked asynchronously while the busy indicator is shown.
 * Cleanup disposes both sources and drops the callback.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Lookups;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.HazOcs;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.HazOcs.ViewModel.Start
{
    public class DashboardSideViewModel : BaseFilterViewModel
    {
        public Action ApplyFilterAction;
        private VesselFilters _vessels;
        private CommonVesselLookupControlViewModel _vesselLookup;
        private bool _isVisible;
        private bool _isVesselsOpen;
        private UserMenuItem _selectedVesselFilter;
        private RelayCommand _closeCommand;

        public VesselFilters Vessels
        {
            get { return _vessels; }
            set
            {
                Set(() => Vessels, ref _vessels, value);
            }
        }

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set { Set(() => VesselLookup, ref _vesselLookup, value); }
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => Set(() => IsVisible, ref _isVisible, value);
        }

        public bool IsVesselsOpen
        {
            get => _isVesselsOpen;
            set
            {
                // Set returns true only when the value actually changes, so setting the same value
                // again does not re-run the initialisation check.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        public UserMenuItem SelectedVesselFilter
        {
            get { return _selectedVesselFilter; }
            set
            {
                if (Set(() => SelectedVesselFilter, ref _selectedVesselFilter, value))
                {
                }
            }
        }

        public RelayCommand CloseCommand
        {
            // Created on first access; running it only hides the panel and does not clear any
            // selection.
            get { return _closeCommand ?? (_closeCommand = new RelayCommand(() => { IsVisible = false; })); }
        }

        public DashboardSideViewModel(INavigationContext context, Action filterAction)
          : base(context)
        {
            // The field starts null, so this has the same effect as assigning the owner's
            // callback.
            ApplyFilterAction += filterAction;
            Initialise();

        }

        /// <summary>
        /// Design-time constructor: Initialise is not called, so Vessels, VesselLookup and
        /// ApplyFilterAction stay null, and the null checks in the handlers allow for that.
        /// </summary>
        public DashboardSideViewModel()
           : base(Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        private void Vessels_ValueChanged(object sender, EventArgs<IFilterItem> e)
        {
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null)

            {
                SelectedVesselFilter = Vessels.SelectedItem.Entity;

                if (VesselLookup != null && VesselLookup.SelectedItem != null)
                {
                    // Clearing the lookup keeps only one source selected. If this raises the
                    // lookup's change callback, that handler's null check prevents a second filter
                    // change.
                    VesselLookup.SelectedItem = null;
                }

                RaiseFilterChange();
            }
        }

        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                // Wraps the lookup entity as a Vessel-type menu item, so the owner reads a tree
                // pick and a lookup pick in the same way.
                SelectedVesselFilter = new UserMenuItem { Identifier = VesselLookup.SelectedItem.Entity.VesselId, DisplayText = VesselLookup.SelectedItem.Entity.VesselName, UserMenuItemType = UserMenuItemType.Vessel };
                if (Vessels != null && Vessels.SelectedItem != null)
                {
                    Vessels.SelectedItem.IsSelected = false;
                }

                RaiseFilterChange();
            }
        }

        private void OnIsVesselsOpenChanged()
        {
            if (_vessels != null && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }

        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // The task is not awaited; the busy state is still balanced by the finally block in
            // the async method.
            var task = VesselTreeInitialisedAsync();
        }

        private async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();
            try
            {
                // Runs first, so the asynchronous node fetch that follows works on the tree as
                // already adjusted.
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public void Initialise()
        {
            AddIsBusy();
            Vessels = new VesselFilters(NavigationContext, true, UserMenuItemType.Vessel
              , UserMenuItemType.Fleet);

            Vessels.IsVesselWithoutCoyRequired = 1;
            // Subscribed before Initialise() is called, so the handler also runs if the tree
            // finishes initialising within that call.
            Vessels.Initialised += VesselTreeInitialised;
            Vessels.Initialise();

            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);

            // Hooked only after Initialise(), so value changes raised while the tree initialises
            // synchronously do not trigger a filter change.
            Vessels.ValueChanged += Vessels_ValueChanged;

            RemoveIsBusy();
        }

        protected override void RaiseFilterChange()
        {
            // Does nothing when no callback is set, for example after Cleanup.
            ApplyFilterAction?.Invoke();
        }

        public override void Cleanup()
        {
            if (_vessels != null)
            {
                _vessels.Cleanup();
                _vessels = null;
            }

            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }

            // Dropping the callback stops any later selection from reaching the owner.
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }

            if (_closeCommand != null)
            {
                _closeCommand = null;
            }

            base.Cleanup();
        }
    }
}
