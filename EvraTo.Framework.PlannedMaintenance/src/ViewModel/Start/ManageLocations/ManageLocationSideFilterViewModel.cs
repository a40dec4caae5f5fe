/*
 * Side filter that lets the user pick one vessel from either a searchable lookup or a
 * fleet/company vessel tree. Both paths store the choice in SelectedMenuItem and call
 * RaiseFilterChange, which passes it to ApplyFilterAction, a callback the owning screen assigns.
 * The tree is built lazily: setting IsVesselsOpen to true the first time initialises it, and its
 * Initialised event then reshapes office nodes and loads extra nodes asynchronously. Cleanup
 * detaches the callback and releases both the lookup and the tree.
 */
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ManageLocations
{
    public class ManageLocationSideFilterViewModel : BaseFilterViewModel
    {
        #region Properties

        /// <summary>
        /// Owner-supplied callback that receives the current selection, which may be null. The `?.`
        /// call in RaiseFilterChange makes an unset callback a no-op.
        /// </summary>
        public Action<UserMenuItem> ApplyFilterAction;

        private UserMenuItem _selectedMenuItem;
        public UserMenuItem SelectedMenuItem
        {
            get { return _selectedMenuItem; }
            set { Set(() => SelectedMenuItem, ref _selectedMenuItem, value); }
        }

        private CommonVesselLookupControlViewModel _vesselLookup;
        public CommonVesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set { Set(() => VesselLookup, ref _vesselLookup, value); }
        }

        private VesselFilters _vessels;
        /// <summary>
        /// Read-only: it is created in Initialise and is null in the design constructor and after
        /// Cleanup.
        /// </summary>
        public VesselFilters Vessels
        {
            get { return _vessels; }
        }

        private bool _isVesselsOpen;
        public bool IsVesselsOpen
        {
            get { return _isVesselsOpen; }
            set
            {
                // Set returns true only when the value actually changes, so setting the same value
                // again does not re-run tree initialisation.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        #endregion

        #region Initialisation

        public ManageLocationSideFilterViewModel(INavigationContext context)
            : base(context)
        {
            Initialise();
        }

        /// <summary>
        /// Design-time constructor: Initialise is skipped, so Vessels and VesselLookup stay null.
        /// </summary>
        public ManageLocationSideFilterViewModel()
            : base(NavigationContext.DesignContext())
        {
        }

        #endregion

        #region Methods

        protected override void RaiseFilterChange()
        {
            ApplyFilterAction?.Invoke(SelectedMenuItem);
        }

        /// <summary>
        /// Writes the backing field directly, so no property-changed notification is raised for
        /// SelectedMenuItem. The item is still pushed to ApplyFilterAction.
        /// </summary>
        public void Refresh(UserMenuItem selectedMenuItem)
        {
            _selectedMenuItem = selectedMenuItem;
            RaiseFilterChange();
        }

        private void Initialise()
        {
            // Busy marker paired with the RemoveIsBusy at the end. Tree loading is deferred, so
            // the busy marker covers only object creation.
            AddIsBusy();

            // The tree is only constructed here, with Fleet and Company item types. Its Initialise
            // call waits until the vessel panel is opened.
            _vessels = new VesselFilters(null, true, UserMenuItemType.Fleet, UserMenuItemType.Company);
            _vessels.IsVesselWithoutCoyRequired = 1;
            // Handlers are attached before anything can call Initialise, so the Initialised event
            // cannot be missed.
            _vessels.Initialised += VesselTreeInitialised;
            _vessels.ValueChanged += VesselsOnValueChanged;

            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);
            RemoveIsBusy();
        }

        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // Fire-and-forget: the task is not awaited, so a failure inside it is not observed by
            // this handler.
            Task response = VesselTreeInitialisedAsync();
        }

        private async Task VesselTreeInitialisedAsync()
        {
            // Busy is cleared in finally, so a failed node fetch does not leave the view busy. The
            // office node is replaced synchronously before the additional nodes are awaited.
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

        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            // A lookup with no selected item is ignored entirely, and the owner is not notified.
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                // A selected wrapper with a null Entity clears the selection to null and still
                // raises the filter change, so the owner receives null. For a vessel named "A"
                // with id "1", the owner receives a Vessel-type item showing "A" with identifier
                // "1".
                SelectedMenuItem = VesselLookup.SelectedItem.Entity == null ? null : new UserMenuItem()
                {
                    DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                    Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                    UserMenuItemType = UserMenuItemType.Vessel,
                };

                RaiseFilterChange();
            }
        }

        private void OnIsVesselsOpenChanged()
        {
            // Only the first opening initialises the tree, and later openings reuse it.
            if (_vessels != null && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }

        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            // Only Vessel-type nodes are accepted. Picking a fleet or company node leaves the
            // selection and the owner untouched.
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null && Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel)
            {
                SelectedMenuItem = Vessels.SelectedItem.Entity;
                RaiseFilterChange();
            }
        }
        #endregion

        #region IDisposable Support

        public override void Cleanup()
        {
            // The callback is detached first, so the property changes below cannot reach the
            // owner.
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }
            if (SelectedMenuItem != null)
            {
                SelectedMenuItem = null;
            }
            if (VesselLookup != null)
            {
                VesselLookup.Reset();
                VesselLookup.Cleanup();
                VesselLookup = null;
            }
            if (_vessels != null)
            {
                // The Initialised handler is removed before the tree's own cleanup and before the
                // field is nulled.
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.Cleanup();
                _vessels = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
