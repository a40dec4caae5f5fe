using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;

namespace EvraTo.Framework.Insurance.ViewModel.Start
{
    /// <summary>
    /// Side filter panel for the insurance screen. The user narrows records either through the
    /// vessel tree or through a single-vessel lookup. Each path replaces SelectedMenuItem and asks
    /// the host to refresh.
    /// </summary>
    public class InsuranceSideFilterViewModel : BaseFilterViewModel
    {
        #region Delegate Members

        /// <summary>
        /// This is the host's refresh callback. Cleanup sets it to null, and after that
        /// RaiseFilterChange does nothing.
        /// </summary>
        public Action ApplyFilterAction;

        #endregion

        #region Private Variables

        private VesselFilters _vessels;
        private UserMenuItem _selectedMenuItem;
        private CommonVesselLookupControlViewModel _vesselLookup;
        private Boolean _isVesselsOpen;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the vessels.
        /// </summary>
        /// <value>The vessels.</value>
        public VesselFilters Vessels
        {
            get { return _vessels; }
            set { Set(() => Vessels, ref _vessels, value); }
        }

        /// <summary>
        /// Gets or sets the selected menu item.
        /// </summary>
        /// <value>The selected menu item.</value>
        public UserMenuItem SelectedMenuItem
        {
            get { return _selectedMenuItem; }
            set { Set(() => SelectedMenuItem, ref _selectedMenuItem, value); }
        }

        /// <summary>
        /// Gets or sets the vessel lookup.
        /// </summary>
        /// <value>The vessel lookup.</value>
        public CommonVesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set { Set(() => VesselLookup, ref _vesselLookup, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is vessels open.
        /// </summary>
        /// <value><c>true</c> if this instance is vessels open; otherwise, <c>false</c>.</value>
        public Boolean IsVesselsOpen
        {
            get { return _isVesselsOpen; }
            // Set returns true only when the value actually changes, so the tree check below runs
            // only on a real open or close.
            set { if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                } }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="InsuranceSideFilterViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="applyFilterAction">The apply filter action.</param>
        public InsuranceSideFilterViewModel(INavigationContext context, Action applyFilterAction)
            : base(context)
        {
            // Adding to a null delegate field just assigns it, so this holds exactly the supplied
            // callback.
            ApplyFilterAction += applyFilterAction;

            Initialise();
        }
        #endregion

        #region Protected Members

        /// <summary>
        /// Raises the filter change.
        /// </summary>
        protected override void RaiseFilterChange()
        {
            if (ApplyFilterAction != null)
            {
                if (SelectedMenuItem != null)
                {
                    // Picking a single vessel collapses the tree panel. Tree nodes of other types
                    // leave it as it is.
                    if (SelectedMenuItem.UserMenuItemType == UserMenuItemType.Vessel)
                    {
                        IsVesselsOpen = false;
                    }
                }
                // The callback is called on every change, even when nothing is selected yet.
                ApplyFilterAction();
            }
        }
        #endregion

        #region Private Members

        /// <summary>
        /// Handles the is vessels open changed event.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            // Make sure vessel tree has been initialised
            if (_vessels != null)
            {
                // The tree loads lazily and only once. Later toggles of IsVesselsOpen do not
                // reload it.
                if (!_vessels.IsInitialised)
                {
                    _vessels.Initialise();
                }
            }
        }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        private void Initialise()
        {
            // This pairs with RemoveIsBusy below. The async tree handler adds and removes its own
            // busy mark, so the indicator can outlive this method.
            AddIsBusy();

            // Initialise Vessels
            Vessels = new VesselFilters(NavigationContext, true, new[] { UserMenuItemType.TechnicalOffice, UserMenuItemType.Vessels });
            // Both handlers are attached before Initialise. This way any value change or
            // Initialised event raised during loading is still caught.
            Vessels.ValueChanged += VesselsOnValueChanged;
            _vessels.Initialised += VesselTreeInitialised;
            Vessels.Initialise();

            // Initialise Vessel Lookup
            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);

            // This is the initial refresh. SelectedMenuItem is still null here, so the host gets
            // an unfiltered request and the panel state is untouched.
            RaiseFilterChange();

            RemoveIsBusy();
        }

        /// <summary>
        /// Handles the <see cref="E:ValueChanged" /> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="EventArgs{IFilterItem}"/> instance containing the event data.</param>
        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            // Clear vessel lookup value
            if (VesselLookup != null)
            {
                // A tree choice clears the lookup, so only one source drives the filter at a time.
                VesselLookup.SelectedItem = null;
            }

            if (Vessels != null)
            {
                if (Vessels.SelectedItem != null)
                {
                    // If the tree has no selected item, the previous SelectedMenuItem is kept but
                    // a refresh is still raised.
                    SelectedMenuItem = Vessels.SelectedItem.Entity;
                }
            }
            RaiseFilterChange();
        }

        /// <summary>
        /// Handles the VesselTreeInitialised event of the control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // The returned task is not awaited. Busy state is released by the finally block in the
            // async method.
            VesselTreeInitialisedAsync();
        }

        /// <summary>
        /// Vessels the tree initialised asynchronous.
        /// </summary>
        private async Task VesselTreeInitialisedAsync()
        {
            // The finally block guarantees the matching RemoveIsBusy even if a node step throws.
            AddIsBusy();
            try
            {
                // Replace office node with technical office node
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);

                // Get additional vessel tree nodes if user has permission
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Handles the SelectedItemChanged event of the VesselLookup control.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            // A null item or entity is ignored and raises no refresh, so clearing the lookup from
            // the tree handler does not cause a second refresh.
            if (selectedItem != null)
            {
                if (selectedItem.Entity != null)
                {
                    if (Vessels != null)
                    {
                        if (Vessels.SelectedItem != null)
                        {
                            // The tree node is deselected so the tree and the lookup never both
                            // show a choice.
                            Vessels.SelectedItem.IsSelected = false;
                        }
                    }

                    // The item is built with type Vessel so that RaiseFilterChange closes the tree
                    // panel.
                    SelectedMenuItem = new UserMenuItem
                    {
                        UserMenuItemType = UserMenuItemType.Vessel,
                        Identifier = selectedItem.Entity.VesselId,
                        DisplayText = selectedItem.Entity.VesselName
                    };

                    RaiseFilterChange();
                }
            }
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // The callback is dropped first so that nothing during teardown can trigger a host
            // refresh.
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }
            // Finishing being notified when the vessel tree has changed
            if (Vessels != null)
            {
                // Handlers are detached before Cleanup so that events raised while the tree is
                // torn down do not reach this instance.
                _vessels.Initialised -= VesselTreeInitialised;
                Vessels.ValueChanged -= VesselsOnValueChanged;
                Vessels.Cleanup();
                Vessels = null;
            }

            if (SelectedMenuItem != null)
            {
                SelectedMenuItem = null;
            }

            if (VesselLookup != null)
            {
                VesselLookup.Cleanup();
                VesselLookup = null;
            }

            // Cleanup base items
            base.Cleanup();
        }

        #endregion
    }
}
