/*
 * Backs a side panel that narrows engine logbook data by vessel, either from a vessel filter tree
 * or from a vessel lookup list. Initialise builds both sources, and a selection in either one
 * clears the other. Either path then calls RaiseFilterChange, which hands control to the owner
 * through ApplyFilterAction. Opening or closing the panel initialises the tree if it is not ready
 * yet. When the tree reports it is initialised, its nodes are adjusted asynchronously while the
 * busy indicator is shown. Cleanup detaches the tree handler, cleans up both children and drops
 * the owner callback.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EngineLogBook.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;


namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook
{
    public class EngineLogBookVesselsSideViewModel : BaseFilterViewModel
    {
        /// <summary>
        /// Assigned by the owner and invoked on every filter change. It may be null, in which case
        /// a filter change does nothing. Cleanup resets it to null.
        /// </summary>
        public Action ApplyFilterAction;

        private VesselFilters _vessels;
        private CommonVesselLookupControlViewModel _vesselLookup;
        private RelayCommand _closeCommand;

        private bool _isVesselsOpen;

        public VesselFilters Vessels
        {
            get => _vessels;
            set => Set(() => Vessels, ref _vessels, value);
        }

        public CommonVesselLookupControlViewModel VesselLookup
        {
            get => _vesselLookup;
            set => Set(() => VesselLookup, ref _vesselLookup, value);
        }

        public bool IsVesselsOpen
        {
            get => _isVesselsOpen;
            set
            {
                // Set returns true only when the value actually changes, so assigning the current
                // value again does not repeat the initialisation check.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        public RelayCommand CloseCommand
        {
            get
            {
                // Created once on first access. It only collapses the panel, which goes through
                // the IsVesselsOpen setter like any other change.
                return _closeCommand ?? (_closeCommand = new RelayCommand(() => IsVesselsOpen = false));
            }
        }
        
        public EngineLogBookVesselsSideViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// Parameterless constructor for the designer. A sample tree is built and initialised only
        /// in design mode; at runtime the fields stay null until Initialise runs.
        /// </summary>
        public EngineLogBookVesselsSideViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _vessels = new VesselFilters(NavigationContext.DesignContext(), true, UserMenuItemType.OfficeColdWork);
                _vessels.Initialise();
            }
        }

        protected override void RaiseFilterChange()
        {
            ApplyFilterAction?.Invoke();
        }

        /// <summary>
        /// Does nothing before Initialise has created the tree, or after Cleanup has nulled it.
        /// IsInitialised stops a second Initialise call on later toggles.
        /// </summary>
        private void OnIsVesselsOpenChanged()
        {
            if (_vessels != null)
            {
                if (!_vessels.IsInitialised)
                    _vessels.Initialise();
            }
        }

        /// <summary>
        /// Fires only when the tree selection holds a real entity. The lookup selection is cleared
        /// first so that only one vessel source stays selected when the filter is applied.
        /// </summary>
        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null)
            {
                if (VesselLookup != null)
                    VesselLookup.SelectedItem = null;

                RaiseFilterChange();
            }
        }

        private void VesselTreeInitialised(object sender, EventArgs eventArgs)
        {
            // The returned task is not awaited. The busy count is managed inside the async method
            // itself.
            VesselTreeInitialisedAsync();
        }

        private async Task VesselTreeInitialisedAsync()
        {
            AddIsBusy();

            try
            {
                // The office node is replaced synchronously before the extra node is fetched, so
                // the fetch runs against the already adjusted tree.
                SharedFunctions.ReplaceOfficeNodeAddTechnicalOfficeNode(NavigationContext, Vessels);
                await SharedFunctions.GetAdditionalVesselTreeNode(NavigationContext, Vessels);
            }
            finally
            {
                // Runs in finally so the busy indicator is released even if either node call
                // throws.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Mirror of the tree handler: a lookup choice deselects the tree item. A null selection
        /// does nothing here.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (selectedItem != null)
            {
                if (Vessels.SelectedItem != null)
                    Vessels.SelectedItem.IsSelected = false;

                RaiseFilterChange();
            }
        }

        public void Initialise()
        {
            AddIsBusy();

            Vessels = new VesselFilters(NavigationContext, true, UserMenuItemType.OfficeColdWork, UserMenuItemType.Office);
            // The handler is attached before Initialise is called, so it is in place if the event
            // is raised during that call.
            _vessels.Initialised += VesselTreeInitialised;
            Vessels.Initialise();

            VesselLookup = new CommonVesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);

            // Applies the initial filter once. ValueChanged is subscribed only afterwards, so this
            // call does not pass through VesselsOnValueChanged.
            RaiseFilterChange();

            Vessels.ValueChanged += VesselsOnValueChanged;

            RemoveIsBusy();
        }

        /// <summary>
        /// Fields are nulled after cleanup so that a later open or close of the panel finds no tree
        /// and does nothing.
        /// </summary>
        public override void Cleanup()
        {
            if (_vessels != null)
            {
                _vessels.Initialised -= VesselTreeInitialised;
                _vessels.Cleanup();
                _vessels = null;
            }

            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }

            ApplyFilterAction = null;

            _closeCommand = null;

            base.Cleanup();
        }
    }
}
