/*
 * Runs the logbook setup side filter, where the user picks a fleet, technical node or vessel
 * either in a lazily built vessel tree or in a vessel lookup. Both controls write the choice as a
 * UserMenuItem into the shared start parameter and then pass that parameter to ApplyFilterAction.
 * The start parameter's FilterChanged is also routed to ApplyFilterAction, and Refresh moves that
 * subscription when a new parameter arrives. The public getters read the vessel id, identifier,
 * menu type and display text back from the parameter's MenuItem. Cleanup unhooks and releases the
 * tree, the lookup and the parameter.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement.LogbookSetup
{
    public class LogbookSetupSideFilterViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Called with the current start parameter on every filter change; when it is null, changes
        /// are not reported anywhere.
        /// </summary>
        public Action<LogbookSetupStartParameter> ApplyFilterAction;

        private UserMenuItem _selectedVessel;
        /// <summary>
        /// When true, tree selections count only if the chosen node is of type Vessel.
        /// </summary>
        private bool _selectOnlyVessel;
        private LogbookSetupStartParameter _startParameter;
        private CommonVesselLookupControlViewModel _vesselLookup;
        private VesselFilters _vessels;
        private bool _isVesselsOpen;

        public LogbookSetupStartParameter StartParameter
        {
            get => _startParameter;
            set => Set(() => StartParameter, ref _startParameter, value);
        }

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get => _vesselLookup;
            set => Set(() => VesselLookup, ref _vesselLookup, value);
        }

        public VesselFilters Vessels
        {
            get => _vessels;
            set => Set(() => Vessels, ref _vessels, value);
        }

        public bool IsVesselsOpen
        {
            get => _isVesselsOpen;
            set
            {
                // Set returns true only on an actual change, so the tree check runs once per open
                // or close, not on every assignment.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value)) OnIsVesselsOpenChanged();
            }
        }


        public LogbookSetupSideFilterViewModel(LogbookSetupStartParameter filter, INavigationContext context, bool selectOnlyVessel)
            : base(context)
        {
            _selectOnlyVessel = selectOnlyVessel;
            _startParameter = filter;
            // Subscribe only when a parameter was given; Refresh moves this subscription to the
            // new parameter.
            if (_startParameter != null) _startParameter.FilterChanged += RaiseFilterChange;
            Initialise();
        }

        protected override void RaiseFilterChange()
        {
            if (ApplyFilterAction != null) ApplyFilterAction(_startParameter);
        }


        private void OnIsVesselsOpenChanged()
        {
            // The tree is built on first open only; its Initialised event then leads to
            // VesselTreeInitialised.
            if (_vessels != null && !_vessels.IsInitialised) _vessels.Initialise();
        }

        private void Initialise()
        {
            AddIsBusy();
            // The tree is limited to Fleet and Technical menu types.
            var menuTypes = new[] { UserMenuItemType.Fleet, UserMenuItemType.Technical };
            _vessels = new VesselFilters(null, true, menuTypes)
            {
                IsVesselWithoutCoyRequired = 1
            };

            // Handlers are attached here, before the tree is initialised on first open, so the
            // Initialised event cannot be missed.
            _vessels.ValueChanged += VesselsOnValueChanged;
            _vessels.Initialised += VesselTreeInitialised;

            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);
            RemoveIsBusy();
        }

        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            // Example: with _selectOnlyVessel true, choosing a Fleet node changes nothing and
            // raises no filter change, while choosing a Vessel node does both.
            if (Vessels?.SelectedItem?.Entity != null && (_selectOnlyVessel == false || Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.Vessel))
            {
                // The menu item is stored only when a start parameter is present.
                if (_startParameter != null) _startParameter.MenuItem = Vessels.SelectedItem.Entity;
                // Clears the lookup so the two controls do not show different selections;
                // VesselLookup_SelectedItemChanged ignores a null selection, so this does not
                // overwrite the menu item just stored.
                if (VesselLookup != null && VesselLookup.SelectedItem != null)
                    VesselLookup.SelectedItem = null;
                RaiseFilterChange();
            }
        }

        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // Event handlers are synchronous, so the async node work is started here without being
            // awaited.
            _ = VesselTreeInitialisedAsync();
        }

        private async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();
            try
            {
                // The office node is replaced before the additional node is fetched; finally
                // removes the busy mark even if either call throws.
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
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                // A lookup entry without an entity clears the menu item, and any other entry
                // becomes a Vessel-type item built from its name and id.
                StartParameter.MenuItem = VesselLookup.SelectedItem.Entity == null
                    ? null
                    : new UserMenuItem()
                    {
                        DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                        Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    };
                RaiseFilterChange();
            }
        }

        public void Refresh(LogbookSetupStartParameter filter)
        {
            AddIsBusy();
            // The old parameter is unsubscribed first so that it no longer triggers
            // ApplyFilterAction from this view model.
            if (_startParameter != null) _startParameter.FilterChanged -= RaiseFilterChange;
            _startParameter = filter;
            if (_startParameter != null) _startParameter.FilterChanged += RaiseFilterChange;
            RemoveIsBusy();
        }


        /// <summary>
        /// Returns the identifier only for a Vessel-type menu item; GetIdentifier covers every
        /// other type, so at most one of the two is non-null.
        /// </summary>
        public string GetVesselId()
        {
            if (IsSelectedType(UserMenuItemType.Vessel) && StartParameter != null && StartParameter.MenuItem != null)
            {
                return StartParameter.MenuItem.Identifier;
            }

            return null;
        }

        public string GetIdentifier()
        {
            if (IsSelectedType(UserMenuItemType.Vessel) == false && StartParameter != null && StartParameter.MenuItem != null)
            {
                return StartParameter.MenuItem.Identifier;
            }

            return null;
        }

        /// <summary>
        /// The type comes from FindSelectedItemType and is converted to a string by the shared
        /// helper.
        /// </summary>
        public string GetMenuType()
        {
            var userMenuItemType = FindSelectedItemType();
            var taskType = SharedFunctions.GetSelectedUserMenuType(userMenuItemType);
            return taskType;
        }
        public string GetDisplayText()
        {
            if (_startParameter != null && _startParameter.MenuItem != null && !string.IsNullOrWhiteSpace(_startParameter.MenuItem.DisplayText))
            {
                return _startParameter.MenuItem.DisplayText;
            }

            return null;
        }

        /// <summary>
        /// A Vessel menu item on the parameter wins. Otherwise, with an empty tree, the parameter's
        /// item type is used, and if there is no item, FirstOrDefault on the empty tree gives the
        /// default. Otherwise the first selected top-level node's type is used, or else a search
        /// two levels down returns the type of the top-level node above the first selected child
        /// found.
        /// </summary>
        private UserMenuItemType FindSelectedItemType()
        {
            UserMenuItemType result;
            if (_startParameter != null && _startParameter.MenuItem != null && _startParameter.MenuItem.UserMenuItemType == UserMenuItemType.Vessel)
            {
                result = StartParameter.MenuItem.UserMenuItemType;
            }
            else if (_vessels.Any(x => x.IsSelected) || _vessels.Count == 0)
            {
                if (_startParameter != null && _startParameter.MenuItem != null && _vessels.Count == 0)
                {
                    result = StartParameter.MenuItem.UserMenuItemType;
                }
                else
                {
                    result = _vessels.Where(x => x.IsSelected).Select(x => x.Entity.UserMenuItemType).FirstOrDefault();
                }
            }
            else
            {
                foreach (var baseItem in _vessels)
                {
                    if (baseItem.Items.Any(x => x.IsSelected))
                    {
                        return baseItem.Entity.UserMenuItemType;
                    }

                    foreach (var item in baseItem.Items)
                    {
                        if (item.Items != null && item.Items.Any(x => x.IsSelected))
                        {
                            return baseItem.Entity.UserMenuItemType;
                        }
                    }
                }

                // Nothing in the tree is selected, so the enum's default value is returned.
                result = default;
            }

            return result;
        }

        public bool IsSelectedType(UserMenuItemType type)
        {
            return StartParameter != null && StartParameter.MenuItem != null && StartParameter.MenuItem.UserMenuItemType == type;
        }

        /// <summary>
        /// Each part is unhooked before it is cleaned up and nulled. The start parameter is cleaned
        /// up too, even though it came from the caller.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }

            if (_vessels != null)
            {
                _vessels.ValueChanged -= VesselsOnValueChanged;
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.Cleanup();
                _vessels = null;
            }

            if (_startParameter != null)
            {
                _startParameter.Cleanup();
                _startParameter = null;
            }

            ApplyFilterAction = null;
            base.Cleanup();
        }
    }
}
