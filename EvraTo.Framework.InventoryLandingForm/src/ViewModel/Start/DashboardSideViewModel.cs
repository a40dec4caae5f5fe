/*
 * Runs a side filter panel where the user picks either a node in a vessel filter tree or a single
 * vessel from a lookup. The pick is recorded in SelectedMenuItem, and the current
 * LandingFormNavigationParameter is then pushed to whatever handler is in ApplyFilterAction. The
 * parameterised constructor subscribes to the parameter's FilterChanged event, Initialise builds
 * the tree and lookup and wires their events, and Cleanup unhooks all of these. A tree pick clears
 * the lookup selection, and a lookup pick replaces SelectedMenuItem, so it holds the latest choice
 * from either source.
 */
using System;
using System.Linq.Expressions;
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
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;


namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start
{
    public class DashboardSideViewModel : BaseFilterViewModel
    {
        private CommonVesselLookupControlViewModel _vesselLookup;
        private VesselFilters _vessels;
        private LandingFormNavigationParameter _landingPageParameter;
        private string _parentId;
        /// <summary>
        /// Receives the parameter on every filter change; while it is null, RaiseFilterChange does
        /// nothing, and Cleanup sets it back to null.
        /// </summary>
        public Action<LandingFormNavigationParameter> ApplyFilterAction;
        /// <summary>
        /// Opening the vessel panel is what triggers the tree's first Initialise, through
        /// OnIsVesselsOpenChanged.
        /// </summary>
        private bool _isVesselsOpen;
        private UserMenuItem _selectedMenuItem;

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get => _vesselLookup;
            set => Set(() => VesselLookup, ref _vesselLookup, value);
        }

        public VesselFilters Vessels => _vessels;

        public LandingFormNavigationParameter LandingPageFilter => _landingPageParameter;

        public bool IsVesselsOpen
        {
            get => _isVesselsOpen;
            set
            {
                // The tree initialisation check runs only when Set reports that the value actually
                // changed.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        public UserMenuItem SelectedMenuItem
        {
            get => _selectedMenuItem;
            set => Set(() => SelectedMenuItem, ref _selectedMenuItem, value);
        }

        public DashboardSideViewModel(LandingFormNavigationParameter filter, INavigationContext context,
            string parentId) : base(context)
        {
            _landingPageParameter = filter;
            _parentId = parentId;

            // A null filter is allowed; no subscription is made, and Cleanup then skips the
            // parameter entirely.
            if (_landingPageParameter != null)
            {
                _landingPageParameter.FilterChanged += RaiseFilterChange;
            }
        }

        /// <summary>
        /// Parameterless constructor for the designer; sample tree and lookup data are built only
        /// when IsInDesignMode is true.
        /// </summary>
        public DashboardSideViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _vessels = new VesselFilters(null, true, UserMenuItemType.VesselGroup);
                _vessels.Initialise();

                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext)
                {
                    SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail
                    {
                        VesselId = "GLAS001", 
                        VesselName = "Sample Vessel", 
                        AccountingCompanyId = "1492"
                    }))
                };
            }
        }

        /// <summary>
        /// Passes the current parameter as it stands, which can be null if the constructor or
        /// Refresh was given null.
        /// </summary>
        protected override void RaiseFilterChange()
        {
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction(_landingPageParameter);
            }
        }

        private void OnIsVesselsOpenChanged()
        {
            // Before Initialise runs, _vessels is null, so opening the panel then does nothing;
            // afterwards the tree is initialised at most once.
            if (_vessels != null && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }

        public void Initialise()
        {
            AddIsBusy();
          
            // Limits the tree to vessel groups and the GHG fleet variant of vessel groups.
            var type = new[]
            {
                UserMenuItemType.VesselGroup,
                UserMenuItemType.VesselGroupFleetGhg
            };

            _vessels = new VesselFilters(null, true, type)
            {
                IsVesselWithoutCoyRequired = 1
            };
            // Handlers are attached before the tree is initialised, so they are in place when the
            // Initialised event fires later.
            _vessels.ValueChanged += VesselsOnValueChanged;
            _vessels.Initialised += VesselTreeInitialised;

            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext,
                VesselLookup_SelectedItemChanged, true);

            // Notifies the subscriber once with the starting parameter, before the user has picked
            // anything.
            RaiseFilterChange();

            RemoveIsBusy();
        }

        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            if (Vessels?.SelectedItem != null && Vessels.SelectedItem.Entity != null)
            {
                // This clears the lookup without changing SelectedMenuItem, because
                // VesselLookup_SelectedItemChanged ignores a null selection.
                VesselLookup.SelectedItem = null;
                SelectedMenuItem = Vessels.SelectedItem.Entity;
                RaiseFilterChange();
            }
        }

        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // Starts the async work without awaiting it, so the event handler returns at once;
            // busy state is still released by the finally block.
            var task = VesselTreeInitialisedAsync();
        }

        private async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();

            try
            {
                // Office nodes are rearranged before the extra nodes are fetched, so the awaited
                // step works on the adjusted tree.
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
            // A cleared lookup (SelectedItem null) leaves SelectedMenuItem and the filter
            // untouched.
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                // A wrapper without an entity clears SelectedMenuItem; otherwise a Vessel-type
                // item is built, so VesselId "GLAS001" becomes Identifier "GLAS001".
                SelectedMenuItem = VesselLookup.SelectedItem.Entity == null
                    ? null
                    : new UserMenuItem
                    {
                        DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                        Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    };
                RaiseFilterChange();
            }
        }

        public void Refresh(LandingFormNavigationParameter filter)
        {
            AddIsBusy();
            // Replaces the parameter and pushes it to the subscriber straight away.
            _landingPageParameter = filter;
            RaiseFilterChange();

            RemoveIsBusy();
        }

        public override void Cleanup()
        {
            // Unsubscribes before cleaning up the parameter so that no further FilterChanged calls
            // reach this instance.
            if (_landingPageParameter != null)
            {
                _landingPageParameter.FilterChanged -= RaiseFilterChange;
                _landingPageParameter.Cleanup();
                _landingPageParameter = null;
            }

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

            // Base cleanup runs last, after this class has released its own subscriptions.
            base.Cleanup();
        }
    }
}
