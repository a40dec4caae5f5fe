/*
 * Drives a component search dialog in which the user picks a filter type, enters search text and
 * chooses one component from a preview list. Refresh reads the navigation parameter (vessel, flags
 * and the selection callback), fills the filter list from every ComponentFilter value and builds
 * ComponentList with the current criteria. Search copies the criteria into ComponentList and
 * reloads it. SelectComponent hands the chosen ComponentDetail to the callback and closes the
 * view. Both commands are re-evaluated whenever the search text or the preview list changes.
 * Cleanup detaches from ComponentList before releasing it.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.Enumerations;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Lookups;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class ComponentLookupViewModel : BaseNavigationViewModel
    {
        #region Commands
        /// <summary>
        /// Created on first read of SearchCommand; CanSearch keeps it disabled until there is
        /// non-blank search text and a filter is chosen.
        /// </summary>
        RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }
        RelayCommand _selectComponentCommand;
        public RelayCommand SelectComponentCommand
        {
            get
            {
                return _selectComponentCommand ?? (_selectComponentCommand = new RelayCommand(SelectComponent, CanSelectComponent));
            }
        }
        #endregion

        #region Callback Delegates
        /// <summary>
        /// Assigned from the navigation parameter in Refresh and given the chosen entity in
        /// SelectComponent; whether it is set decides if selecting closes the view.
        /// </summary>
        public Action<ComponentDetail> OnSelectedComponentChange;
        #endregion

        #region ViewModel Properties
        private string _searchText;
        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                // Set returns true only when the value actually changes, and Search depends on
                // this text, so its enabled state is re-queried then; the null check avoids
                // creating the command just to notify it.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    if (_searchCommand != null)
                    {
                        _searchCommand.RaiseCanExecuteChanged();
                    }
                }
            }
        }

        private SpecialisedObservableCollection<ComponentFilter> _filterTypes;
        public SpecialisedObservableCollection<ComponentFilter> FilterTypes
        {
            get
            {
                return _filterTypes;
            }
            set
            {
                Set(() => FilterTypes, ref _filterTypes, value);
            }
        }

        private ComponentFilter? _selectedFilter;
        public ComponentFilter? SelectedFilter
        {
            get
            {
                return _selectedFilter;
            }
            set
            {
                if (Set(() => SelectedFilter, ref _selectedFilter, value))
                {
                    // Clearing the filter also empties the search text, and that in turn disables
                    // Search through the SearchText setter.
                    if (!SelectedFilter.HasValue)
                    {
                        SearchText = string.Empty;
                    }
                }
            }
        }

        private string _vesselId;
        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        private ComponentLookupPreviewViewModel _componentList;
        public ComponentLookupPreviewViewModel ComponentList
        {
            get
            {
                return _componentList;
            }
            set
            {
                // A new preview list is a new source of selections and search results, so both
                // commands are re-evaluated.
                if (Set(() => ComponentList, ref _componentList, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        private bool _searchByComponentCode;
        public bool SearchByComponentCode
        {
            get
            {
                return _searchByComponentCode;
            }
            set
            {
                Set(() => SearchByComponentCode, ref _searchByComponentCode, value);
            }
        }
        private bool _enableSearchByTypeDropdown;
        public bool EnableSearchByTypeDropdown
        {
            get
            {
                return _enableSearchByTypeDropdown;
            }
            set
            {
                Set(() => EnableSearchByTypeDropdown, ref _enableSearchByTypeDropdown, value);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Initialises a new instance of the ComponentLookupViewModel class.
        /// </summary>
        public ComponentLookupViewModel()
            : base("Component Lookup", "Component Lookup", null)
        {
            // Fills sample data only for the designer surface; at runtime the view model is set up
            // in Refresh.
            if (IsInDesignMode)
            {
                FilterTypes = new SpecialisedObservableCollection<ComponentFilter>();
                foreach (ComponentFilter filter in Enum.GetValues(typeof(ComponentFilter)))
                {
                    FilterTypes.Add(filter);
                }
                SelectedFilter = FilterTypes.Where(filter => filter == ComponentFilter.ComponentName).FirstOrDefault();
                SearchText = "Calibration";
                ComponentList = new ComponentLookupPreviewViewModel();
            }
        }
        #endregion
        #region Base NavigationViewModel
        protected override void Refresh(object parameter)
        {
            // Any other parameter type leaves the previous vessel, flags and callback unchanged.
            ComponentLookupNavigationParameter parameters = parameter as ComponentLookupNavigationParameter;
            if (parameters != null)
            {
                // Assigning the field directly skips the VesselId change notification.
                _vesselId = parameters.VesselId;
                SearchByComponentCode = parameters.SearchByComponentCode;
                EnableSearchByTypeDropdown = parameters.EnableSearchByTypeDropdown;
                OnSelectedComponentChange = parameters.OnSelectedComponentChange;
            }
            FilterTypes = new SpecialisedObservableCollection<ComponentFilter>();
            foreach (ComponentFilter filter in Enum.GetValues(typeof(ComponentFilter)))
            {
                FilterTypes.Add(filter);
            }
            // The list holds every enum value, so this selects ComponentName; the result is never
            // null, so CanSearch then depends only on the search text.
            SelectedFilter = FilterTypes.Where(filter => filter == ComponentFilter.ComponentName).FirstOrDefault();
            // Built with the current SearchText, which is null on the first open, and the
            // subscription is added once the list exists.
            ComponentList = new ComponentLookupPreviewViewModel(SearchText, SelectedFilter, _vesselId);
            ComponentList.OnSelectedItemChange += OnSelectedItemChanged;
        }

        public override void RaiseCommandChanges()
        {
            // Only commands that have already been created are notified.
            if (_searchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            if (_selectComponentCommand != null)
            {
                SelectComponentCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion
        #region Searchcomponent
        bool CanSearch()
        {
            return !string.IsNullOrWhiteSpace(SearchText) && SelectedFilter.HasValue;
        }

        protected void Search()
        {
            // The filter is copied only when one is set, although CanSearch already requires it
            // before Search can run.
            if (ComponentList != null)
            {
                if (SelectedFilter.HasValue)
                {
                    ComponentList.SelectedFilter = SelectedFilter;
                }
                ComponentList.SearchText = SearchText;
                ComponentList.Refresh();
            }
            RaiseCommandChanges();
        }
        #endregion

        #region Select Component
        protected bool CanSelectComponent()
        {
            // Entity must be non-null as well, because SelectComponent passes it straight to the
            // callback.
            return ComponentList != null && ComponentList.SelectedItem != null && ComponentList.SelectedItem.Entity != null;
        }

        protected void SelectComponent()
        {
            // With no callback the command does nothing and the view stays open.
            if (OnSelectedComponentChange != null)
            {
                OnSelectedComponentChange(ComponentList.SelectedItem.Entity);
                Close();
            }
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            if (FilterTypes != null)
            {
                FilterTypes.CleanupItems();
                FilterTypes.Clear();
                FilterTypes = null;
            }
            if (SelectedFilter.HasValue)
            {
                // Going through the setter also empties SearchText.
                SelectedFilter = null;
            }
            if (ComponentList != null)
            {
                // Unhooking before the list's own cleanup removes this view model's handler from
                // it.
                ComponentList.OnSelectedItemChange -= OnSelectedItemChanged;
                ComponentList.Cleanup();
                ComponentList = null;
            }
            if (OnSelectedComponentChange != null)
            {
                OnSelectedComponentChange = null;
            }
            if (_searchCommand != null)
            {
                _searchCommand = null;
            }
            _selectComponentCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
