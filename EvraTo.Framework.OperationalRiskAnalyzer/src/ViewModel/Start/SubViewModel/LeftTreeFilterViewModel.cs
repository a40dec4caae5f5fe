/*
 * Drives a vessel filter panel with two ways to choose: a VesselFilters tree of Fleet items and a
 * VesselLookupControlViewModel search. A choice from either source sets SelectedMenuItem and calls
 * RaiseFilterChange, which invokes the ApplyFilterAction set by the owner. Initialise must run
 * before any selection can happen, because it creates both sources and attaches the tree's
 * ValueChanged handler. The tree itself is initialised lazily the first time IsVesselsOpen
 * changes.
 */
using System;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.OperationalRiskAnalyzer.ViewModel.Start.SubViewModel
{
    public class LeftTreeFilterViewModel : BaseFilterViewModel
    {
        #region Public Members   

        /// <summary>
        /// This is invoked on every filter change. A null action makes the change do nothing, and
        /// Cleanup sets it to null.
        /// </summary>
        public Action ApplyFilterAction;

        #endregion

        #region Private Members

        VesselFilters _vessels;
        VesselLookupControlViewModel _vesselLookup;
        UserMenuItem _selectedMenuItem;
        bool _isVesselsOpen;
        VesselFilterItem _sideListSelectedItem;

        #endregion

        #region Public Propreties
        public VesselFilters Vessels
        {
            get => _vessels;
            set => Set(() => Vessels, ref _vessels, value);
        }

        public VesselLookupControlViewModel VesselLookup
        {
            get => _vesselLookup;
            set => Set(() => VesselLookup, ref _vesselLookup, value);
        }

        public UserMenuItem SelectedMenuItem
        {
            get => _selectedMenuItem;
            set => Set(() => SelectedMenuItem, ref _selectedMenuItem, value);
        }

        public bool IsVesselsOpen
        {
            get => _isVesselsOpen;
            set
            {
                // The handler runs only when Set returns true, so assigning the same value does
                // nothing. Both opening and closing call it, but initialisation happens just once
                // because of the IsInitialised check.
                if (Set(() => IsVesselsOpen, ref _isVesselsOpen, value))
                {
                    OnIsVesselsOpenChanged();
                }
            }
        }

        public VesselFilterItem SideListSelectedItem
        {
            get => _sideListSelectedItem;
            set => Set(() => SideListSelectedItem, ref _sideListSelectedItem, value);
        }

        #endregion

        #region CTor
        public LeftTreeFilterViewModel(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// This is the parameterless, design-context constructor. It builds and initialises a
        /// Fleet-only tree only in design mode and creates no lookup.
        /// </summary>
        public LeftTreeFilterViewModel()
        : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _vessels = new VesselFilters(NavigationContext.DesignContext(), true, new UserMenuItemType[] { UserMenuItemType.Fleet });
                _vessels.Initialise();
            }
        }
        #endregion

        #region Protected Methods

        protected override void RaiseFilterChange()
        {
            ApplyFilterAction?.Invoke();
        }

        #endregion

        #region Private Methods
        private void OnIsVesselsOpenChanged()
        {
            if (_vessels != null)
            {
                if (!_vessels.IsInitialised)
                {
                    _vessels.Initialise();
                }
            }
        }

        private void VesselsOnValueChanged(object sender, EventArgs<IFilterItem> eventArgs)
        {
            // A selection without an Entity is ignored, and no filter change is raised for it.
            if (Vessels != null && Vessels.SelectedItem != null && Vessels.SelectedItem.Entity != null)
            {
                // Clears the search selection so the tree choice alone drives the filter. This
                // relies on VesselLookup existing, which Initialise ensures.
                VesselLookup.SelectedItem = null;
                SelectedMenuItem = Vessels.SelectedItem.Entity;
                // The as cast yields null when the selected item is some other IFilterItem type.
                SideListSelectedItem = Vessels.SelectedItem as VesselFilterItem;
                RaiseFilterChange();
            }
        }
        private void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            if (selectedItem != null)
            {
                SelectedMenuItem = null;

                // Builds a Vessel-type item from the lookup row, with the vessel id as Identifier.
                // The tree's own selection is left as it is.
                SelectedMenuItem = new UserMenuItem
                {
                    Identifier = selectedItem.Entity.VesselId,
                    DisplayText = selectedItem.Entity.VesselName,
                    UserMenuItemType = UserMenuItemType.Vessel
                };

                RaiseFilterChange();
            }
        }

        public void Initialise()
        {
            // The tree is created here but not initialised. Its Initialise waits until
            // IsVesselsOpen changes.
            Vessels = new VesselFilters(NavigationContext, true, new UserMenuItemType[] { UserMenuItemType.Fleet });

            VesselLookup = new VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged,
                true);
            // This handler is attached after VesselLookup exists, because the handler writes to
            // VesselLookup.
            Vessels.ValueChanged += VesselsOnValueChanged;

            // Raises a first change while SelectedMenuItem is still null, so the owner runs once
            // before any choice is made.
            RaiseFilterChange();
        }

        /// <summary>
        /// Fields are cleaned and cleared directly rather than through the property setters, so no
        /// change notifications are raised during teardown.
        /// </summary>
        public override void Cleanup()
        {
            if (_vessels != null)
            {
                _vessels.Cleanup();
                _vessels = null;
            }

            if (_vesselLookup != null)
            {
                _vesselLookup.Cleanup();
                _vesselLookup = null;
            }

            if (_sideListSelectedItem != null)
            {
                _sideListSelectedItem.Cleanup();
                _sideListSelectedItem = null;
            }

            _selectedMenuItem = null;
            ApplyFilterAction = null;
            base.Cleanup();
        }

        #endregion
    }
}
