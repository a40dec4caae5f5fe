/*
 * Drives the side filter of the planned maintenance jobs page. The view model holds a shared start
 * parameter and writes the user's choice of vessel into its MenuItem. That choice can come from a
 * vessel lookup, a vessel filter tree or a daughter craft tree. After each change it hands the
 * parameter to ApplyFilterAction. The parameter's own RaiseFilterChanged event is routed to the
 * same callback, so changes raised from either side reach one consumer. The vessel tree is
 * initialised lazily the first time its open state changes. Cleanup detaches every handler it
 * knows of and cleans up the objects it holds.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Jobs
{
    using DataServices.Shared.Contracts.Common;
    using DataServices.Shared.Enumerations.Common;
    using Common.Events;
    using Common.Model;
    using Common.Module.Model;
    using Common.Module.ViewModel.DaughterCraft;
    using Common.Module.ViewModel.Filters;
    using Common.Module.ViewModel.Lookups;
    using Common.Module.ViewModel.Lookups.Data;
    using Common.Module.ViewModel.Marine.DaughterCraft;
    using Common.ModuleNavigation.PlannedMaintenance;
    using Common.Services;
    using Common.Services.Default;
    using Common.ViewModel;
    using System;
    using System.Threading.Tasks;

    public partial class JobsSideFilterViewModel : BaseFilterViewModel
    {
        #region Fields

        /// <summary>
        /// Callback that receives the current start parameter on every filter change; while it is
        /// null, changes are not passed on.
        /// </summary>
        public Action<PlannedMaintenanceStartParameter> ApplyFilterAction;

        private CommonVesselLookupControlViewModel _vesselLookup;
        private VesselFilters _vessels;
        private PlannedMaintenanceStartParameter _filter;
        private bool _isVesselsOpen;
        private DaughterCraftTreeViewModel _daughterTree;
        #endregion Fields

        #region Properties

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get => _vesselLookup;
            set { Set(() => VesselLookup, ref _vesselLookup, value); }
        }

        /// <summary>
        /// Read-only; only the backing field is assigned, and Cleanup sets it to null.
        /// </summary>
        public VesselFilters Vessels => _vessels;

        public PlannedMaintenanceStartParameter Filter => _filter;

        /// <summary>
        /// The lazy tree initialisation runs only when the value actually changes, whether it opens
        /// or closes.
        /// </summary>
        public bool IsVesselsOpen
        {
            get => _isVesselsOpen;
            set
            {
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        public DaughterCraftTreeViewModel DaughterTree
        {
            get => _daughterTree;
            set { Set(() => DaughterTree, ref _daughterTree, value); }
        }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// A null filter skips the event subscription. Initialise runs after the subscription, so
        /// any change raised during initialisation already reaches RaiseFilterChange.
        /// </summary>
        public JobsSideFilterViewModel(PlannedMaintenanceStartParameter filter, INavigationContext context)
            : base(context)
        {
            _filter = filter;

            if (_filter != null)
            {
                _filter.RaiseFilterChanged += RaiseFilterChange;
            }

            Initialise();
        }

        /// <summary>
        /// Design-time constructor: the sample vessel filters and lookup are only built when
        /// IsInDesignMode is true.
        /// </summary>
        public JobsSideFilterViewModel()
            : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _vessels = new VesselFilters(
                    null,
                    true,
                    UserMenuItemType.FileMenu);
                VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, null, true);

                VesselLookup.SelectedItem =
                   new BaseScrollItem<VesselLookupWrapper>
                   {
                       Entity = new VesselLookupWrapper(
                            new ManagementVesselDetail
                            {
                                VesselId = "GLAS001",
                                VesselName = "Silver Whisper",
                                AccountingCompanyId = "1492"
                            })
                   };

                Vessels.Initialise();
            }
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// IsInitialised guards against rebuilding the tree each time the panel is toggled.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            if (_vessels != null && !_vessels.IsInitialised)
            {
                _vessels.Initialise();
            }
        }

        /// <summary>
        /// In vessel view with daughter craft applicable, the first change builds and initialises
        /// the craft tree, and later changes do nothing here. Outside vessel view, only a selected
        /// item of type VesselMenu is written to the filter and raised. Other item types are
        /// ignored.
        /// </summary>
        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            if (IsVesselView && IsDaughterCraftApplicable && DaughterTree == null)
            {
                DaughterTree = new DaughterCraftTreeViewModel(NavigationContext, OnSelectedCraftChanged);
                DaughterTree.Initialise();
            }
            else if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null &&
                     Vessels.SelectedItem.Entity.UserMenuItemType == UserMenuItemType.VesselMenu && !IsVesselView)
            {
                _filter.MenuItem = Vessels.SelectedItem.Entity;
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// Event handlers return void, so the async work is started and its task discarded. An
        /// exception inside is stored on that task rather than thrown back to the event raiser.
        /// </summary>
        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            _ = VesselTreeInitialisedAsync();
        }

        private async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();
            try
            {
                // The office node is replaced synchronously before the extra nodes are awaited and
                // added to the same tree.
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Reads the lookup's current selection rather than the argument. A selection whose Entity
        /// is null clears MenuItem and still raises a change.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (VesselLookup != null && VesselLookup.SelectedItem != null)
            {
                Filter.MenuItem = 
                    VesselLookup.SelectedItem.Entity == null ? null 
                    : new UserMenuItem
                    {
                        DisplayText = VesselLookup.SelectedItem.Entity.VesselName,
                        Identifier = VesselLookup.SelectedItem.Entity.VesselId,
                        UserMenuItemType = UserMenuItemType.VesselMenu
                    };
                RaiseFilterChange();
            }
        }

        /// <summary>
        /// When Filter is null the assignment is skipped, but RaiseFilterChange still runs and the
        /// callback receives null.
        /// </summary>
        public void OnSelectedCraftChanged(DaughterCraftTreeResponseViewModel selectedItem)
        {
            if (Filter != null)
            {
                Filter.MenuItem = selectedItem.GetUserMenuItemFromObject();
            }

            RaiseFilterChange();
        }

        /// <summary>
        /// Outside vessel view, the lookup is synced with a wrapper built from the craft's vessel
        /// id and name. In vessel view, the node for that vessel is selected, but only once the
        /// daughter craft tree has loaded.
        /// </summary>
        public void OnSelectedCraftChanged(CraftHeaderDetailsResponseViewModel selectedItem)
        {
            if (!IsVesselView && VesselLookup != null && selectedItem != null)
            {
                VesselLookup.SelectedItem =
                    new BaseScrollItem<VesselLookupWrapper>
                    {
                        Entity = new VesselLookupWrapper(new ManagementVesselDetail
                        {
                            VesselId = selectedItem.VesselId,
                            VesselName = selectedItem.VesselName
                        })
                    };
            }
            else if (selectedItem != null && IsVesselView && IsDaughterCraftApplicable && DaughterTree != null &&
                     DaughterTree.DaughterCraftTree != null)
            {
                DaughterTree.SetSelectedItemFromVesselId(selectedItem.VesselId, false);
            }
        }

        /// <summary>
        /// Swaps the parameter that later RaiseFilterChange calls pass on; it raises no change
        /// itself.
        /// </summary>
        public void Refresh(PlannedMaintenanceStartParameter filter)
        {
            AddIsBusy();

            _filter = filter;

            RemoveIsBusy();
        }

        /// <summary>
        /// Passes whatever _filter is at call time, which is null after Cleanup.
        /// </summary>
        protected override void RaiseFilterChange()
        {
            if (ApplyFilterAction != null)
            {
                ApplyFilterAction(_filter);
            }
        }

        /// <summary>
        /// Handlers are removed before each object's own Cleanup so no event reaches a
        /// half-released object. ApplyFilterAction is cleared so no callback fires later, and
        /// base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselLookup != null)
            {
                VesselLookup.Cleanup();
                VesselLookup = null;
            }
            if (_filter != null)
            {
                _filter.RaiseFilterChanged -= RaiseFilterChange;

                _filter.Cleanup();

                _filter = null;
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

            base.Cleanup();
        }

        #endregion Methods
    }
}
