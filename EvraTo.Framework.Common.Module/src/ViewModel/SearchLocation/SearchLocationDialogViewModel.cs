/*
 * Dialog for choosing an inventory location on a vessel. RefreshAsync reads VesselId, ParentId and
 * VesselName from a dictionary parameter, then loads the vessel's location group tree and places
 * it under one expanded root node labelled with the vessel name. Selecting a group, or running
 * Search, empties MappedLocations and requests location counts for the vessel, filtered by group
 * ids, the LocationName text and an unmapped-location flag. Before each API call the current
 * cancellation token is released and a new one is created. Select sends the chosen mapped location
 * through the MVVM Light messenger with ParentId as the token and then closes the dialog.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.SearchLocation
{
    public partial class SearchLocationDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Used as the messenger token in Select, so only recipients registered with the same token
        /// receive the chosen location.
        /// </summary>
        private string _parentId;
        private string _vesselId;
        /// <summary>
        /// Rebuilt by SetLocationGroupIds on every group selection and sent as the group filter of
        /// the count request.
        /// </summary>
        private List<string> _locationGroupIds;
        private string _vesselName;
        private string _locationName;
        private SpecialisedObservableCollection<LocationGroupTreeViewModel> _locationGroups;
        private LocationGroupTreeViewModel _selectedLocationGroup;
        private SpecialisedObservableCollection<VesselInventoryLocationDetailViewModel> _mappedLocations;
        private VesselInventoryLocationDetailViewModel _selectedMappedLocation;
        private RelayCommand _selectCommand;
        private RelayCommand _searchCommand;

        public string LocationName
        {
            get => _locationName;
            set => Set(() => LocationName, ref _locationName, value);
        }

        public SpecialisedObservableCollection<LocationGroupTreeViewModel> LocationGroups
        {
            get => _locationGroups;
            set => Set(() => LocationGroups, ref _locationGroups, value);
        }

        public LocationGroupTreeViewModel SelectedLocationGroup
        {
            get => _selectedLocationGroup;
            set
            {
                // Set returns true only when the value actually changes, so selecting the same
                // group again does not trigger a new fetch.
                if (Set(() => SelectedLocationGroup, ref _selectedLocationGroup, value))
                    OnSelectedGroupChanged();
            }
        }

        public SpecialisedObservableCollection<VesselInventoryLocationDetailViewModel> MappedLocations
        {
            get => _mappedLocations;
            set => Set(() => MappedLocations, ref _mappedLocations, value);
        }

        public VesselInventoryLocationDetailViewModel SelectedMappedLocation
        {
            get => _selectedMappedLocation;
            set
            {
                if (Set(() => SelectedMappedLocation, ref _selectedMappedLocation, value))
                    OnSelectedMappedLocationChanged();
            }
        }

        /// <summary>
        /// Both commands are created on first access; RaiseCommandChanges only notifies commands
        /// that already exist, so it never creates them.
        /// </summary>
        public RelayCommand SelectCommand => _selectCommand ?? (_selectCommand = new RelayCommand(Select, CanSelect));
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));

        public SearchLocationDialogViewModel() : base("Search Location", "Search location dialog.", null)
        {
            // Created up front so GetExistingMappedLocations always has a collection to add to;
            // LocationGroups is assigned only after a non-empty tree loads.
            MappedLocations = new SpecialisedObservableCollection<VesselInventoryLocationDetailViewModel>(NavigationContext);

            if (IsInDesignMode) { }
        }

        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            await GetLocationGroupTree();
        }

        public override void RaiseCommandChanges()
        {
            if (_selectCommand != null)
                SelectCommand.RaiseCanExecuteChanged();
            if (_searchCommand != null)
                SearchCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type leaves the previous vessel, parent and name values
            // unchanged. All three keys must be present, or the indexer throws. Convert.ToString
            // turns a null value into an empty string, and the blank vessel-id checks then skip
            // both loads.
            if (parameter is Dictionary<string, object>)
            {
                var parameters = parameter as Dictionary<string, object>;
                if (parameters != null)
                {
                    _vesselId = Convert.ToString(parameters["VesselId"]);
                    _parentId = Convert.ToString(parameters["ParentId"]);
                    _vesselName = Convert.ToString(parameters["VesselName"]);
                }
            }
        }

        private bool CanSelect()
        {
            return _selectedMappedLocation != null;
        }

        private void Select()
        {
            Messenger.Default.Send(_selectedMappedLocation, _parentId);
            
            CloseAfterSave();
        }

        private async Task GetLocationGroupTree()
        {
            AddIsBusy();

            List<LocationGroupTree> locationGroups = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var request = new InventoryLocationGroupRequest
            {
                VesselId = _vesselId,
                IncludeUnmappedLocations = true
            };

            try
            {
                // Without a vessel id no request is made; locationGroups stays null and the
                // existing tree is kept.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                    locationGroups = await VMService.DataService.SSMarinePMSInventoryAPI.GetInventoryLocationGroupTree(request, token);
            }
            catch (OperationCanceledException)
            {
                //Do Nothing for OperationCanceledException
            }
            finally
            {
                RemoveIsBusy();
            }

            if (locationGroups != null && locationGroups.Any())
            {
                // The returned groups become SubGroups of a root node described by the vessel
                // name, so the tree shows a single expanded vessel node.
                var vesselNode = new LocationGroupTreeViewModel(new LocationGroupTree { GroupDescription = _vesselName, SubGroups = locationGroups}, NavigationContext)
                {
                    IsExpanded = true
                };

                LocationGroups = new SpecialisedObservableCollection<LocationGroupTreeViewModel>(NavigationContext) { vesselNode };
            }
        }

        private void OnSelectedGroupChanged()
        {
            // The fetch is started without being awaited, so the setter returns at once while
            // results arrive later.
            ExpandSelectedLocation();
            SetLocationGroupIds();
            ClearMappedLocations();
            RaiseCommandChanges();
            var task = GetExistingMappedLocations();
        }

        /// <summary>
        /// A search needs a location group or a name to look for.
        /// </summary>
        private bool CanSearch()
        {
            return _selectedLocationGroup != null || !string.IsNullOrWhiteSpace(LocationName);
        }

        private void Search()
        {
            ClearMappedLocations();
            // Unlike a group change, Search keeps the current group ids and only reruns the query
            // with the current LocationName.
            var task = GetExistingMappedLocations();
        }

        private void SetLocationGroupIds()
        {
            // A missing selection or entity leaves an empty list. A root group (PigId set, no
            // PigParentId, non-empty SubGroups) yields its sub-groups' ids; for example,
            // sub-groups A and B give [A, B]. A group whose SubGroups is null yields its own
            // PigId. Any other case, such as an empty SubGroups list, also leaves the list empty.
            _locationGroupIds = new List<string>();

            if (_selectedLocationGroup != null && _selectedLocationGroup.Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(SelectedLocationGroup.Entity.PigId) &&
                    SelectedLocationGroup.Entity.PigParentId == null && SelectedLocationGroup.Entity.SubGroups != null && SelectedLocationGroup.Entity.SubGroups.Any())
                    _locationGroupIds = SelectedLocationGroup.Entity.SubGroups.Select(x => x.PigId).ToList();
                else if (SelectedLocationGroup.Entity.SubGroups == null)
                    _locationGroupIds = new List<string> { SelectedLocationGroup.Entity.PigId };
            }
        }

        private void ClearMappedLocations()
        {
            if (_mappedLocations != null)
            {
                MappedLocations.CleanupItems();
                MappedLocations.Clear();
            }
        }

        private void ExpandSelectedLocation()
        {
            // Only nodes with a blank PltId are expanded automatically, and nodes that are already
            // expanded are left alone.
            if (_selectedLocationGroup != null && string.IsNullOrWhiteSpace(_selectedLocationGroup.PltId) && !_selectedLocationGroup.IsExpanded)
                _selectedLocationGroup.IsExpanded = true;
        }

        private async Task GetExistingMappedLocations()
        {
            List<VesselInventoryLocationDetail> data = null;
            // The shared token is replaced before each fetch, so every new search runs under a
            // fresh token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();

            try
            {
                // GetRequest returns null when there is no vessel id, and then no fetch is made.
                if (GetRequest() != null)
                    data = await VMService.DataService.SSMarinePMSInventoryAPI.GetLocationInventoryCount(GetRequest(), token);
            }
            catch (OperationCanceledException)
            {
                //Do Nothing for OperationCanceledException
            }
            finally
            {
                RemoveIsBusy();
            }

            // Results are appended, not replaced; the callers empty the collection before each
            // fetch.
            if (data != null && data.Any())
                MappedLocations.AddRange(data.Select(x => new VesselInventoryLocationDetailViewModel(x, NavigationContext)));
        }

        private LocationCountRequest GetRequest()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                return new LocationCountRequest
                {
                    IsUnmappedLocation = GetIsUnmappedLocationSelected(),
                    LocationGroupIds = _locationGroupIds,
                    SearchParameter = LocationName,
                    VesselId = _vesselId
                };
            }
            return null;
        }

        private bool GetIsUnmappedLocationSelected()
        {
            // True for a node with a blank PigId whose entity has a non-null but empty SubGroups
            // list. For such a node SetLocationGroupIds leaves the id list empty, so the request
            // relies on this flag alone.
            return _selectedLocationGroup != null && string.IsNullOrWhiteSpace(_selectedLocationGroup.PigId) &&
                   _selectedLocationGroup.Entity != null && _selectedLocationGroup.Entity.SubGroups != null &&
                   !_selectedLocationGroup.Entity.SubGroups.Any();
        }

        public override void Cleanup()
        {
            // Fields are set directly rather than through the properties, so no change
            // notifications are raised while the dialog is torn down.
            _selectCommand = null;
            _searchCommand = null;
            if (_locationGroups != null)
            {
                _locationGroups.Cleanup();
                _locationGroups = null;
            }
            if (_selectedLocationGroup != null)
            {
                _selectedLocationGroup.Cleanup();
                _selectedLocationGroup = null;
            }
            if (_mappedLocations != null)
            {
                _mappedLocations.Cleanup();
                _mappedLocations = null;
            }
            if (_selectedMappedLocation != null)
            {
                _selectedMappedLocation.Cleanup();
                _selectedMappedLocation = null;
            }

            base.Cleanup();
        }
        /// <summary>
        /// Called after the selected mapped location changes; if no other partial declaration gives
        /// this method a body, the call does nothing.
        /// </summary>
        partial void OnSelectedMappedLocationChanged();

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                // Unlike the Set-based properties, this always raises a change notification, and
                // it does not reload the tree.
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public List<string> LocationGroupIds
        {
            get { return _locationGroupIds; }
            set
            {
                _locationGroupIds = value;
                RaisePropertyChanged(() => LocationGroupIds);
            }
        }
    }
}
