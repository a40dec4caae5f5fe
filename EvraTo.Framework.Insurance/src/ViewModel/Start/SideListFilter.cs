using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Insurance.ViewModel.Start
{
    /// <summary>
    /// This side list variant matches InsuranceSideFilterViewModel, but it filters which tree node
    /// types count as a selection. It also opens the tree by default outside the vessel view.
    /// </summary>
    public class SideListFilter : BaseFilterViewModel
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
            // Set returns true only when the value actually changes, so the tree check runs only
            // on a real open or close.
            set { if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                } }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SideListFilter"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="applyFilterAction">The apply filter action.</param>
        public SideListFilter(INavigationContext context, Action applyFilterAction)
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
            // This pairs with RemoveIsBusy below. The async tree handler keeps its own busy mark,
            // which can outlast this method.
            AddIsBusy();

            // Initialise Vessels
            Vessels = new VesselFilters(NavigationContext, true, new[] { UserMenuItemType.TechnicalOffice, UserMenuItemType.Vessels });
            // The Initialised handler is attached before Initialise, so node replacement runs even
            // if loading finishes at once.
            _vessels.Initialised += VesselTreeInitialised;
            Vessels.Initialise();

            // Initialise Vessel Lookup
            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);

            // This is the initial refresh with no selection, so the host gets an unfiltered
            // request.
            RaiseFilterChange();

            // ValueChanged is attached only after loading and the first refresh. Any selection the
            // tree makes while being set up therefore does not raise an extra refresh.
            Vessels.ValueChanged += VesselsOnValueChanged;

            // The panel opens by default unless the base reports the vessel view. Through the
            // setter, opening also starts tree loading if it has not finished.
            IsVesselsOpen = !IsVesselView;

            RemoveIsBusy();
        }

        /// <summary>
        /// Handles the <see cref="E:ValueChanged" /> event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="EventArgs{IFilterItem}"/> instance containing the event data.</param>
        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            if (Vessels != null)
            {
                if (Vessels.SelectedItem != null)
                {
                    if (Vessels.SelectedItem.Entity != null)
                    {
                        // Operator precedence matters here: the three && tests group together
                        // before the ||. A node is accepted when it is not Fleet, Office or
                        // Vessel, or when it is a Folder. For example, TechnicalOffice and Folder
                        // are accepted, while Fleet, Office and Vessel nodes are ignored and keep
                        // the previous filter.
                        if (Vessels.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.Fleet
                            && Vessels.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.Office
                            && Vessels.SelectedItem.Entity.UserMenuItemType != UserMenuItemType.Vessel
                            || Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Folder)
                        {
                            // Clear vessel lookup value
                            VesselLookup.SelectedItem = null;
                            // Only accepted node types replace the selection and raise a refresh.
                            // Ignored types change nothing.
                            SelectedMenuItem = Vessels.SelectedItem.Entity;
                            RaiseFilterChange();
                        }
                    }
                }
            }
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

            // The lookup is cleaned up last among the children. Setting it to null afterwards
            // means later tree events skip it.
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
