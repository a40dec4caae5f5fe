/*
 * Turns a vessel choice into the start parameter used by the manage hierarchy list. The vessel
 * tree reports a new selection through ValueChanged, and the lookup reports one through its
 * callback. Either way, ApplyVessel stores the vessel on the parameter, closes the tree and passes
 * the parameter to the owner. The tree loads lazily on first opening, and once it has loaded, the
 * office and extra nodes are added without blocking the caller. Cleanup unhooks the tree's events
 * and cleans up both pickers.
 */
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ManageHierarchy
{
    /// <summary>
    /// Side filter of the manage hierarchy list: a vessel lookup and a vessel tree. Picking a vessel in either
    /// stores it as the menu item of the start parameter and hands the parameter to
    /// <see cref="ApplyFilterAction"/>.
    /// </summary>
    public class HdmManageHierarchySideFilterViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Callback through which the owner receives the updated parameter. Picks made while it is
        /// null change the filter but notify nobody. Cleanup sets it to null.
        /// </summary>
        public Action<HotelDefectManagerStartParameter> ApplyFilterAction;
        /// <summary>
        /// The parameter passed to the owner. It is replaced by Refresh, and ApplyVessel creates it
        /// if it is still null when a vessel is picked.
        /// </summary>
        private HotelDefectManagerStartParameter _filter;
        private VesselFilters _vessels;
        private CommonVesselLookupControlViewModel _vesselLookup;
        private bool _isVesselsOpen;

        #endregion

        #region Properties

        public HotelDefectManagerStartParameter Filter => _filter;

        public VesselFilters Vessels => _vessels;

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get => _vesselLookup;
            set => Set(() => VesselLookup, ref _vesselLookup, value);
        }

        /// <summary>
        /// The vessel tree loads the first time it is opened.
        /// </summary>
        public bool IsVesselsOpen
        {
            get => _isVesselsOpen;
            set
            {
                // Set reports a change only when the value differs. Combined with the
                // IsInitialised check, later openings do not reload the tree and closing has no
                // effect on it.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value) && _isVesselsOpen && _vessels != null && !_vessels.IsInitialised)
                {
                    _vessels.Initialise();
                }
            }
        }

        #endregion

        #region Constructors

        public HdmManageHierarchySideFilterViewModel(HotelDefectManagerStartParameter filter, INavigationContext context)
            : base(context)
        {
            _filter = filter;
            _vessels = new VesselFilters(null, true, UserMenuItemType.UserMenuItemTechnicalOffice, UserMenuItemType.UserMenuItemCompany);
            // The handlers are hooked up at construction, ahead of any opening, so the tree's
            // first Initialised event is not missed.
            _vessels.Initialised += VesselTreeInitialised;
            _vessels.ValueChanged += VesselsOnValueChanged;
            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookupSelectedItemChanged, true);
        }

        /// <summary>
        /// Design-time constructor.
        /// </summary>
        public HdmManageHierarchySideFilterViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Takes a new start parameter.
        /// </summary>
        public void Refresh(HotelDefectManagerStartParameter filter)
        {
            // Null is allowed here, and the next pick then creates a new parameter. Filter is
            // get-only, so its change notification is raised explicitly.
            _filter = filter;
            RaisePropertyChanged(() => Filter);
        }

        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // Event handlers cannot be awaited, so the async work is started without waiting for
            // it.
            _ = VesselTreeInitialisedAsync();
        }

        private async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();
            try
            {
                // The office node swap happens before the extra nodes are fetched. Because
                // RemoveIsBusy sits in finally, the busy count is restored even when a step
                // throws.
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void VesselsOnValueChanged(object sender, Common.Events.EventArgs<IFilterItem> eventArgs)
        {
            // The event argument is ignored and the tree's selection is read directly. A change
            // that clears the selection therefore applies nothing.
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null)
            {
                ApplyVessel(Vessels.SelectedItem.Entity);
            }
        }

        private void VesselLookupSelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            // The parameter passed to the callback is not used; VesselLookup.SelectedItem is read
            // in its place.
            if (VesselLookup != null && VesselLookup.SelectedItem != null && VesselLookup.SelectedItem.Entity != null)
            {
                if (Vessels != null && Vessels.SelectedItem != null)
                {
                    // The tree's selection is cleared so it does not go on showing a vessel other
                    // than the one chosen in the lookup.
                    Vessels.SelectedItem.IsSelected = false;
                }

                // The lookup entry is wrapped as a vessel menu item, giving ApplyVessel the same
                // kind of value the tree supplies.
                ApplyVessel(new UserMenuItem
                {
                    DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                    Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                    UserMenuItemType = UserMenuItemType.UserMenuItemVessel
                });
            }
        }

        private void ApplyVessel(UserMenuItem menuItem)
        {
            if (_filter == null)
            {
                _filter = new HotelDefectManagerStartParameter();
            }

            // The owner receives one parameter instance that is changed in place. If vessel A and
            // then B are picked, both calls pass that instance, holding A and then B.
            _filter.MenuItem = menuItem;
            // Setting this to false cannot trigger a reload, because initialisation starts only on
            // opening.
            IsVesselsOpen = false;
            ApplyFilterAction?.Invoke(_filter);
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            ApplyFilterAction = null;
            if (_vessels != null)
            {
                // The events are unhooked before the tree is cleaned up, so anything it raises
                // during cleanup is not handled here.
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.ValueChanged -= VesselsOnValueChanged;
                _vessels.Cleanup();
                _vessels = null;
            }

            if (_vesselLookup != null)
            {
                // The lookup is cleaned up after the tree, and the base class cleans up last.
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
