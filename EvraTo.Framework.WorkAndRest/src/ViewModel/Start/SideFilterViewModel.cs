/*
 * Drives a side filter panel with a vessel tree and a vessel lookup. A choice in either one writes
 * a vessel UserMenuItem into the shared RestAndWorkStartParameters and then invokes
 * ApplyFilterAction. For users in the vessel-office view, the tree is seeded with a single "My
 * Fleets" node for the user's site and is not initialised in the normal way. That view needs a
 * crew id, a security key whose Permission is true and the constructor flag. The choice is made in
 * Initialise and again when the tree is opened while still uninitialised. The filter object's own
 * RaiseFilterChanged event is routed to the same action, Refresh moves that subscription to a new
 * filter, and Cleanup detaches handlers and releases the lookup, filter and tree.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine.Filters;
using EvraTo.Framework.Common.ModuleNavigation.WorkAndRest;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start
{
    /// <summary>
    /// Class for filters used in right side sections of module
    /// </summary>
    public class SideFilterViewModel : BaseFilterViewModel
    {
        #region Data Members

        /// <summary>
        /// Set once the "My Fleets" node is added, so opening the tree later does not initialise it
        /// a second time.
        /// </summary>
        private bool _customVesselsTreeInitialised;

        /// <summary>
        /// Supplied by the constructor; it is one of the four conditions that must all hold for the
        /// vessel-office view.
        /// </summary>
        private bool _showVesselOfficeUserFleetNode;

        private bool _isVesselsOpen;
        private RestAndWorkStartParameters _filter;
        private VesselFilters _vessels;
        private CommonVesselLookupControlViewModel _vesselLookup;
        private string _vesselName;
        private string _vesselId;
        private string _wrkId;
        private DateTime? _crewSignOnDate;
        private DateTime? _crewSignOffDate;
        #endregion

        #region Bindable Properties

        /// <summary>
        ///     Gets or sets a value indicating whether the vessels tree is open.
        /// </summary>
        /// <value>
        ///     <c>true</c> if the vessels tree is open; otherwise, <c>false</c>.
        /// </value>
        public bool IsVesselsOpen
        {
            get { return _isVesselsOpen; }
            set
            {
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value)) OnIsVesselsOpenChanged();
            }
        }

        /// <summary>
        /// Returns true if User is Vessel Office User and User Vessel Detail is populated with Site
        /// </summary>
        private bool _isVesselOfficeUserView => VMService.ModuleService.VesselUserDetail != null && 
                                               !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselUserDetail.CrewId) &&
                                               VMService.ModuleService.GetSecurityKey(null, "49610780-5685-4A09-88AF-C547A1413B96").Permission &&
                                               _showVesselOfficeUserFleetNode;

        /// <summary>
        /// Returns Site Id of User
        /// </summary>
        private string _userSitId => VMService.ModuleService.VesselUserDetail != null ? VMService.ModuleService.VesselUserDetail.SiteId : null;

        public RestAndWorkStartParameters Filter => _filter;
        public VesselFilters Vessels => _vessels;

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set
            {
                Set(() => VesselLookup, ref _vesselLookup, value);
            }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }
        public string WrkId
        {
            get { return _wrkId; }
            set
            {
                Set(() => WrkId, ref _wrkId, value);
            }
        }

        public DateTime? CrewSignOnDate
        {
            get { return _crewSignOnDate; }
            set { Set(() => CrewSignOnDate, ref _crewSignOnDate, value); }
        }

        public DateTime? CrewSignOffDate
        {
            get { return _crewSignOffDate; }
            set { Set(() => CrewSignOffDate, ref _crewSignOffDate, value); }
        }
        /// <summary>
        /// True whenever the vessel-office view conditions are not all met.
        /// </summary>
        public bool ShowVesselSearchLookup
        {
            get
            {
                return !_isVesselOfficeUserView;
            }
        }

        /// <summary>
        /// Called by RaiseFilterChange; while it is null, filter changes reach no one.
        /// </summary>
        public Action ApplyFilterAction;

        #endregion

        #region Public Methods

        /// <summary>
        ///     Initializes a new instance of the <see cref="SideFilterViewModel" /> class.
        /// </summary>
        public SideFilterViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="SideFilterViewModel" /> class.
        /// </summary>
        public SideFilterViewModel(RestAndWorkStartParameters filter, bool showVesselOfficeUserFleetNode, INavigationContext context) : base(context)
        {
            _filter = filter;
            _showVesselOfficeUserFleetNode = showVesselOfficeUserFleetNode;
            // Subscribing before Initialise means changes raised by the filter object itself also
            // reach ApplyFilterAction.
            if (_filter != null) _filter.RaiseFilterChanged += RaiseFilterChange;
            Initialise();
        }

        public SideFilterViewModel() : base(NavigationContext.DesignContext())
        {
            // Outside design mode this constructor leaves the tree, the lookup and the filter
            // null.
            if (IsInDesignMode)
            {
                _vessels = new VesselFilters(NavigationContext.DesignContext(), true, new[] { UserMenuItemType.Favourites });
                _vessels.Initialise();

                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, null, true);
                VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail()
                {
                    VesselId = "GLAS001",
                    VesselName = "Ocean Star",
                    AccountingCompanyId = "1492",
                }));
            }
        }

        #endregion

        #region Private Methods

        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
        {
            // Reads the lookup's current selection rather than the callback argument, and turns it
            // into a Vessel-type menu item with the vessel's name and id.
            if (VesselLookup?.SelectedItem != null)
            {
                Filter.MenuItem = VesselLookup?.SelectedItem?.Entity != null ? new UserMenuItem() { DisplayText = VesselLookup.SelectedItem.Entity.VesselName, Identifier = VesselLookup.SelectedItem.Entity.VesselId, UserMenuItemType = UserMenuItemType.Vessel } : null;
                RaiseFilterChange();
            }
        }


        private void Initialise()
        {
            // The busy count covers only this synchronous setup; the fleet node path adds its own
            // count, which is released when filtering completes.
            AddIsBusy();

            // The tree is built with the Favourites and Company item types and a null navigation
            // context.
            _vessels = new VesselFilters(null, true, new[] { UserMenuItemType.Favourites, UserMenuItemType.Company });

            // When the tree finishes loading, VesselTreeInitialised adjusts its office nodes and
            // adds further nodes.
            _vessels.Initialised += VesselTreeInitialised;

            _vessels.IsVesselWithoutCoyRequired = 1;

            _vessels.ValueChanged += VesselsOnValueChanged;

            // In the vessel-office view outside vessel view, only the fleet node is added and the
            // normal tree initialisation is skipped.
            if (_isVesselOfficeUserView && !IsVesselView)
            {
                AddVesselOfficeUserFleetNode();
            }
            else
            {
                Vessels.Initialise();
            }
            // The lookup is created after the tree, and its selection callback feeds the same
            // Filter.MenuItem.
            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);

            RemoveIsBusy();
        }

        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            // Only vessel leaf nodes change the filter, so selecting a fleet, company or
            // favourites node leaves it as it is.
            if (Vessels?.SelectedItem?.Entity != null && Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel)
            {
                Filter.MenuItem = Vessels.SelectedItem.Entity;
                RaiseFilterChange();
            }
        }

        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // Bridges the synchronous Initialised event to the asynchronous node update.
            VesselTreeInitialisedAsync();
        }

        private async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();
            try
            {
                // The office node is replaced before the extra nodes are fetched; the finally
                // block releases the busy count even if either step throws.
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);

                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private void OnIsVesselsOpenChanged()
        {
            // Acts only when the tree exists, has not been initialised, and has no custom fleet
            // node; once "My Fleets" has been added, opening the tree does nothing here.
            if (_vessels != null && !_vessels.IsInitialised && !_customVesselsTreeInitialised)
            {
                if (_isVesselOfficeUserView && !IsVesselView)
                {
                    AddVesselOfficeUserFleetNode();
                }
                else
                {
                    _vessels.Initialise();
                }
            }
        }

        /// <summary>
        /// Method added for "Vessel Office User View" in which we need to add "My Fleet" node in vessel tree.
        /// </summary>
        private void AddVesselOfficeUserFleetNode()
        {
            // Without a site id nothing is added and the flag stays false, so the tree remains
            // empty and uninitialised.
            if (!string.IsNullOrWhiteSpace(_userSitId))
            {
                // This busy count is released only by the node's OnFilteringCompleted callback,
                // not at the end of this method.
                AddIsBusy();
                var trees = Vessels;

                trees.Add(
                    new UserVesselFilterItem(NavigationContext, null,
                        new UserMenuItem()
                        {
                            DisplayText = "My Fleets",
                            HasChildren = true,
                            Identifier = null,
                            UserMenuItemType = UserMenuItemType.Fleet,
                        }, _userSitId)
                    {
                        // Expanded so that its children load at once; OnFleetLoaded then closes
                        // the tree.
                        IsExpanded = true,
                        OnFleetNodeLoaded = OnFleetLoaded,
                        OnFilteringCompleted = () =>
                        {
                            RemoveIsBusy();
                        }
                    });

                _customVesselsTreeInitialised = true;
            }
        }

        /// <summary>
        /// Closes the vessels tree once the fleet node has loaded.
        /// </summary>
        private void OnFleetLoaded()
        {
            // Closing goes through the IsVesselsOpen setter, but OnIsVesselsOpenChanged does
            // nothing here because the custom-node flag is already set.
            IsVesselsOpen = false;
        }

        /// <summary>
        /// Method to refresh the filter options, when main Filter object is updated.
        /// </summary>
        /// <param name="filter"></param>
        public void Refresh(RestAndWorkStartParameters filter)
        {
            AddIsBusy();

            // The change handler moves from the old filter to the new one along with the reference.
            if (_filter != null) _filter.RaiseFilterChanged -= RaiseFilterChange;
            // The old filter is only unsubscribed, not cleaned up; Cleanup later releases
            // whichever filter is current at that point.
            _filter = filter;
            if (_filter != null) _filter.RaiseFilterChanged += RaiseFilterChange;

            RemoveIsBusy();
        }

        #endregion

        /// <summary>
        /// Every change from the tree, the lookup or the filter object arrives here and is
        /// forwarded to ApplyFilterAction.
        /// </summary>
        protected override void RaiseFilterChange()
        {
            if (ApplyFilterAction != null) ApplyFilterAction();
        }

        /// <summary>
        /// Perform cleanup for current class
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }

            if (_filter != null)
            {
                // The handler is detached before the filter is cleaned up, so cleanup cannot call
                // back into this view model.
                _filter.RaiseFilterChanged -= RaiseFilterChange;
                _filter.Cleanup();
                _filter = null;
            }

            if(_vessels != null)
            {
                // Unhooking Initialised stops a late tree load from running node updates on a
                // cleaned-up panel.
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.Cleanup();
                _vessels = null;
            }

            if(ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }

            //Call base
            base.Cleanup();
        }
    }
}
