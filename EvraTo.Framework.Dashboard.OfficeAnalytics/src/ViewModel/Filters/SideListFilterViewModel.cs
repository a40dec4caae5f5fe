/*
 * Drives a side-list filter that picks a vessel scope from a menu list, a vessel lookup or search
 * text, and tells its owner when the choice changes. Picking in either child control sets
 * SelectedVesselFilter, clears the other control's selection and calls RaiseFilterChange, which
 * closes the vessel list and invokes the owner's ApplyFilterAction. A PropertyChanged handler
 * turns each new selection into MenuLabel and a fresh VesselPreviewFilter keyed by vessel, fleet
 * or office id, while search text in Filter clears the selection. Constructors set a default
 * Responsibilities selection before Initialise builds the child view models, and Cleanup releases
 * them and the callback.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel.Filters
{
    public class SideListFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Passed to VesselFilters in Initialise, so it must be set before Initialise runs, as both
        /// working constructors do.
        /// </summary>
        private bool _includeVessels = false;
        /// <summary>
        /// Assigned only by GetLoggedInUser, and only when the current user has a non-blank display
        /// name.
        /// </summary>
        private string _userId;
        private string _menuLabel;
        /// <summary>
        /// Public delegate field; the constructors add the caller's callback and RaiseFilterChange
        /// invokes it.
        /// </summary>
        public Action ApplyFilterAction;
        public string MenuLabel
        {
            get
            {
                return _menuLabel;
            }
            set
            {
                Set(() => MenuLabel, ref _menuLabel, value);
            }
        }
        private VesselPreviewFilter _filter;
        public VesselPreviewFilter Filter
        {
            get
            {
                return _filter;
            }
            set
            {
                Set(() => Filter, ref _filter, value);
            }
        }
        private VesselFilters _vessels;
        public VesselFilters Vessels
        {
            get
            {
                return _vessels;
            }
            set
            {
                Set(() => Vessels, ref _vessels, value);
            }
        }
        private UserMenuItem _selectedVesselFilter;
        public UserMenuItem SelectedVesselFilter
        {
            get
            {
                return _selectedVesselFilter;
            }
            set
            {
                // Set returns true only when the value changes; the PropertyChanged handler then
                // updates MenuLabel and the filter.
                if (Set(() => SelectedVesselFilter, ref _selectedVesselFilter, value))
                {
                }
            }
        }
        private VesselLookupControlViewModel _vesselLookup;
        public VesselLookupControlViewModel VesselLookup
        {
            get
            {
                return _vesselLookup;
            }
            set
            {
                Set(() => VesselLookup, ref _vesselLookup, value);
            }
        }
        private bool _isVisible;
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                Set(() => IsVisible, ref _isVisible, value);
            }
        }
        private bool _isVesselsOpen;
        public bool IsVesselsOpen
        {
            get
            {
                return _isVesselsOpen;
            }
            set
            {
                // Only an actual change reaches OnIsVesselsOpenChanged, which initialises the
                // vessel list if that has not happened yet.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }
        private bool _isSearchEnabled;
        public bool IsSearchEnabled
        {
            get
            {
                return _isSearchEnabled;
            }
            set
            {
                Set(() => IsSearchEnabled, ref _isSearchEnabled, value);
            }
        }
        public SideListFilterViewModel(INavigationContext context, Action filterAction) : base(context)
        {
            ApplyFilterAction += filterAction;
            // Subscribed before the default selection is set, so that selection already produces
            // the "Responsibilities" label and an empty filter.
            PropertyChanged += SideListFilterViewModel_PropertyChanged;
            UpdateSelectedVesselFilter(UserMenuItemType.Responsibilities, "Responsibilities");
            // Chained assignment sets both the vessel flag and IsSearchEnabled to true.
            _includeVessels = IsSearchEnabled = true;
            Initialise();
        }
        public SideListFilterViewModel(INavigationContext context, Action filterAction, bool includeVessels) : base(context)
        {
            // In this overload the caller decides both whether vessels are included and whether
            // search is enabled.
            IsSearchEnabled = _includeVessels = includeVessels;
            ApplyFilterAction += filterAction;
            PropertyChanged += SideListFilterViewModel_PropertyChanged;
            UpdateSelectedVesselFilter(UserMenuItemType.Responsibilities, "Responsibilities");
            Initialise();
        }
        /// <summary>
        /// Design-time constructor; Initialise is not called, so Vessels and VesselLookup stay
        /// null.
        /// </summary>
        public SideListFilterViewModel() : base(NavigationContext.DesignContext())
        { }
        private void SideListFilterViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(SelectedVesselFilter):
                    if (SelectedVesselFilter == null)
                    {
                        MenuLabel = null;
                        break;
                    }
                    // Label precedence is DisplayText, then the literal "Responsibilities" for
                    // that type, then the enum description; for example a Fleet item with null
                    // DisplayText shows the description of Fleet.
                    MenuLabel = (SelectedVesselFilter.DisplayText != null) ? SelectedVesselFilter.DisplayText : (SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Responsibilities) ? "Responsibilities" : SelectedVesselFilter.UserMenuItemType.GetDescription<UserMenuItemType>();

                    // Writes the backing field, so no Filter change notification is raised; any
                    // other item type, such as Client, leaves the previous filter in place.
                    if (SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Vessel)
                    {
                        _filter = new VesselPreviewFilter { VesselId = SelectedVesselFilter.Identifier };
                    }
                    else if (SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Fleet)
                    {
                        _filter = new VesselPreviewFilter { FleetId = SelectedVesselFilter.Identifier };
                    }
                    else if (SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Office)
                    {
                        _filter = new VesselPreviewFilter { OfficeId = SelectedVesselFilter.Identifier };
                    }
                    else if (SelectedVesselFilter.UserMenuItemType == UserMenuItemType.Responsibilities)
                    {
                        _filter = new VesselPreviewFilter();
                    }
                    break;
                case nameof(Filter):
                    // Only non-empty search text counts; clearing the selection first makes the
                    // handler set MenuLabel to null, which the next step then replaces with the
                    // search text.
                    if (!string.IsNullOrEmpty(Filter?.SearchText))
                    {
                        if (SelectedVesselFilter != null)
                        {
                            SelectedVesselFilter = null;
                        }
                        MenuLabel = Filter.SearchText;
                    }
                    break;
            }
        }
        private void Vessels_ValueChanged(object sender, Framework.Common.Events.EventArgs<Framework.Common.Model.IFilterItem> e)
        {
            // Reacts only when the menu list holds a selected item with an entity, and clears the
            // lookup so only one source stays selected.
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null)
            {
                SelectedVesselFilter = Vessels.SelectedItem.Entity;
                if (VesselLookup != null && VesselLookup.SelectedItem != null)
                {
                    VesselLookup.SelectedItem = null;
                }
                // If clearing the lookup fires its callback, that callback's null check stops it
                // from raising a second change.
                RaiseFilterChange();
            }
        }
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                // Builds a Vessel-type item from the lookup entity, so the handler produces a
                // filter keyed by VesselId and labelled with the vessel name.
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
            // Initialise already initialises the list, so this only acts if that has not
            // completed.
            if (_vessels != null && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }
        private async Task GetLoggedInUser()
        {
            User reportedBy = null;
            // The busy counter is balanced in finally, and a cancellation is swallowed, leaving
            // reportedBy null and _userId unchanged.
            AddIsBusy();
            // Any earlier request's token is released before a new one is created, so only the
            // latest call owns the current token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                reportedBy = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (reportedBy != null && !string.IsNullOrWhiteSpace(reportedBy.UserDisplayName))
            {
                _userId = reportedBy.UserId;
            }
        }
        public void Initialise()
        {
            AddIsBusy();
            // Assigned to the backing field, so no Vessels change notification is raised.
            _vessels = new VesselFilters(NavigationContext, _includeVessels, new UserMenuItemType[] { UserMenuItemType.Client });
            _vessels.Initialise();
            VesselLookup = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);
            // Subscribed after the list's own initialisation.
            _vessels.ValueChanged += Vessels_ValueChanged;
            RemoveIsBusy();
        }
        public void UpdateSelectedVesselFilter(UserMenuItemType menuItemType, string displaytext, string identifier = null)
        {
            // Builds a new item on every call; the identifier defaults to null, as for the
            // Responsibilities default.
            SelectedVesselFilter = new UserMenuItem { UserMenuItemType = menuItemType, DisplayText = displaytext, Identifier = identifier };
        }
        protected override void RaiseFilterChange()
        {
            // Without a callback nothing happens, not even closing the vessel list.
            if (ApplyFilterAction != null)
            {
                // Restores the Responsibilities default when search text cleared the selection.
                if (SelectedVesselFilter == null)
                {
                    UpdateSelectedVesselFilter(UserMenuItemType.Responsibilities, "Responsibilities");
                }
                // The vessel list is closed before the owner's callback runs.
                IsVesselsOpen = false;
                ApplyFilterAction.Invoke();
            }
        }
        public override void Cleanup()
        {
            // Clears the backing fields directly, so no change notifications are raised, and
            // children are cleaned up before base.Cleanup.
            if (_filter != null)
            {
                _filter = null;
            }
            if (_vessels != null)
            {
                _vessels.Cleanup();
                _vessels = null;
            }
            if (SelectedVesselFilter != null)
            {
                _selectedVesselFilter = null;
            }
            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction = null;
            }
            base.Cleanup();
        }
    }
}
