/*
 * Shows the component list for one vessel and keeps it in step with a side filter. RefreshAsync
 * works out a start parameter from whatever navigation passes in and stores it in _filter. It then
 * creates or refreshes the side filter and applies the parameter through ApplyFilter. The side
 * filter calls back into ApplyFilter through ApplyFilterAction. ApplyFilter replaces the list when
 * the vessel changes and links its SelectedItemChanged event to RaiseCommandChanges, so both
 * commands update as the selection moves. Cleanup unhooks everything and drops it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component
{
    /// <summary>
    /// Component listing: the side filter picks the vessel, and the list shows that vessel's
    /// components; the selected component opens in the component editor.
    /// </summary>
    public class ComponentViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// The last parameter that was worked out; RefreshAsync falls back to it when the parameter
        /// it is given has no usable form.
        /// </summary>
        private PlannedMaintenanceStartParameter _filter;
        private ComponentSideListFilterViewModel _sideFilter;
        private ComponentScrollCollectionViewModel _componentDetailsList;
        private UserMenuItem _selectedVessel;
        private RelayCommand _navigateComponentDetailCommand;
        private RelayCommand _addComponentCommand;
        #endregion

        #region Properties

        public ComponentSideListFilterViewModel SideFilter
        {
            get => _sideFilter;
            set => Set(() => SideFilter, ref _sideFilter, value);
        }

        public ComponentScrollCollectionViewModel ComponentDetailsList
        {
            get => _componentDetailsList;
            set => Set(() => ComponentDetailsList, ref _componentDetailsList, value);
        }

        public UserMenuItem SelectedVessel
        {
            get => _selectedVessel;
            set => Set(() => SelectedVessel, ref _selectedVessel, value);
        }

        /// <summary>
        /// Both commands are built on first read and then cached; after Cleanup clears the fields,
        /// the next read builds a new instance.
        /// </summary>
        public RelayCommand NavigateComponentDetailCommand =>
            _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail, CanNavigateComponentDetail));

        public RelayCommand AddComponentCommand =>
            _addComponentCommand ?? (_addComponentCommand = new RelayCommand(AddComponent, CanAddComponent));

        #endregion

        #region Constructor
        public ComponentViewModel()
            : base("Components", "Components", new ResourceIcon("ComponentGeometry"))
        {
        }
        #endregion

        #region Refresh

        public override Task RefreshAsync(object parameter)
        {
            // Two forms are accepted: the typed parameter, or a dictionary with a
            // "UserMenuItemParam" entry; if that entry is not a UserMenuItem, MenuItem ends up
            // null.
            var filter = parameter as PlannedMaintenanceStartParameter;
            if (filter == null)
            {
                var param = parameter as Dictionary<string, object>;
                if (param != null && param.ContainsKey("UserMenuItemParam"))
                {
                    filter = new PlannedMaintenanceStartParameter() { MenuItem = param["UserMenuItemParam"] as UserMenuItem };
                }
            }
            if (filter == null)
            {
                // A refresh with a null or unknown parameter keeps the previous vessel and
                // critical setting rather than resetting them.
                filter = _filter ?? new PlannedMaintenanceStartParameter();
            }
            _filter = filter;

            if (SideFilter == null)
            {
                SideFilter = new ComponentSideListFilterViewModel(_filter, NavigationContext);
                // The callback is wired only when the side filter is created; later refreshes
                // reuse the same link.
                SideFilter.ApplyFilterAction = ApplyFilter;
            }
            else
            {
                SideFilter.Refresh(_filter);
            }

            // The filter is applied on every refresh, whether the side filter is new or refreshed.
            ApplyFilter(_filter);
            return Task.CompletedTask;
        }

        public override void RaiseCommandChanges()
        {
            // The null checks avoid building a command only to raise a notification on it.
            if (_navigateComponentDetailCommand != null) { _navigateComponentDetailCommand.RaiseCanExecuteChanged(); }
            if (_addComponentCommand != null) { _addComponentCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// A new vessel gets a new list; the same vessel reloads the list it has.
        /// </summary>
        private void ApplyFilter(PlannedMaintenanceStartParameter filter)
        {
            var vessel = filter?.MenuItem;
            // Vessels are compared by Identifier, so moving from vessel A to vessel B builds a new
            // list, while reselecting A only reloads. Two null vessels count as the same.
            if (ComponentDetailsList == null || SelectedVessel?.Identifier != vessel?.Identifier)
            {
                if (_componentDetailsList != null)
                {
                    // The handler is removed before Cleanup, so the old list can no longer trigger
                    // command updates on this instance.
                    _componentDetailsList.SelectedItemChanged -= RaiseCommandChanges;
                    _componentDetailsList.Cleanup();
                }
                SelectedVessel = vessel;
                ComponentDetailsList = new ComponentScrollCollectionViewModel(NavigationContext, vessel);
                ComponentDetailsList.SelectedItemChanged += RaiseCommandChanges;
            }

            ComponentDetailsList.RefreshComponentDetails(new SearchComponentsRequest
            {
                VesselId = vessel?.Identifier,
                IsCritical = filter != null && filter.ShowCritical.HasValue ? (filter.ShowCritical.Value ? 1 : 0) : -1,
                IsAssigned = -1,
                IsFullTextSearch = false
            });
            RaiseCommandChanges();
        }

        #endregion

        #region Commands

        private bool CanNavigateComponentDetail()
        {
            // Opening a component needs both a vessel and a selected row, because
            // NavigateComponentDetail reads SelectedItem without a null check.
            return SelectedVessel != null && ComponentDetailsList?.SelectedItem != null;
        }

        private void NavigateComponentDetail()
        {
            var component = ComponentDetailsList.SelectedItem;
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ComponentDetailsList.ID, component.SystemAreaId, component.ComponentId, null, SelectedVessel);
        }

        private bool CanAddComponent()
        {
            // A vessel whose Identifier is blank cannot take a new component.
            return SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier);
        }

        private void AddComponent()
        {
            // Null system area and component ids open the editor for a new component.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ComponentDetailsList.ID, null, null, null, SelectedVessel);
        }

        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // Backing fields are cleared directly, so the property setters and their change
            // notifications do not run.
            if (_componentDetailsList != null)
            {
                _componentDetailsList.SelectedItemChanged -= RaiseCommandChanges;
                _componentDetailsList.Cleanup();
                _componentDetailsList = null;
            }
            if (_sideFilter != null)
            {
                // The callback is cleared before Cleanup, so the side filter cannot call
                // ApplyFilter on this torn-down instance.
                _sideFilter.ApplyFilterAction = null;
                _sideFilter.Cleanup();
                _sideFilter = null;
            }
            _filter = null;
            _navigateComponentDetailCommand = null;
            _addComponentCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
