/*
 * Dialog view model that maps a set of inventory locations onto a chosen location group of one
 * vessel. RefreshAsync reads the vessel, parent id and locations from a dictionary parameter. It
 * then loads the vessel's group tree and wraps it under one expanded root node named after the
 * vessel. Save is enabled only once the user has changed SelectedLocationGroup, and the group must
 * carry a PigParentId. It then posts a MapLocationRequest and, on a response, shows a message,
 * sends true over the Messenger with _parentId as token, and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ManageLocations
{
    public class MapInventoryLocationViewModel : BaseNavigationViewModel
    {
        #region Properties
        /// <summary>
        /// Filled from the RefreshAsync parameter and left null when that parameter is not a
        /// string-object dictionary.
        /// </summary>
        private string _vesselId;
        private string _parentId;

        /// <summary>
        /// Locations to map; their Entity values become the request's Locations list.
        /// </summary>
        private List<VesselInventoryLocationDetailViewModel> _selectedLocations;

        /// <summary>
        /// Stays true until SelectedLocationGroup first changes. CanSave reads it, so Save is
        /// disabled until the user picks a group, and it never returns to true.
        /// </summary>
        private bool _isInitialLoad = true;

        private SpecialisedObservableCollection<LocationGroupTreeViewModel> _locationGroups;
        public SpecialisedObservableCollection<LocationGroupTreeViewModel> LocationGroups
        {
            get { return _locationGroups; }
            set { Set(() => LocationGroups, ref _locationGroups, value); }
        }

        private LocationGroupTreeViewModel _selectedLocationGroup;
        public LocationGroupTreeViewModel SelectedLocationGroup
        {
            get { return _selectedLocationGroup; }
            set
            {
                // RaiseCommandChanges makes the Save button re-query CanSave right after the flag
                // flips.
                if (Set(() => SelectedLocationGroup, ref _selectedLocationGroup, value))
                {
                    _isInitialLoad = false;
                    RaiseCommandChanges();
                }
            }
        }

        private RelayCommand _saveCommand;
        /// <summary>
        /// Created lazily on first access with Save as the action and CanSave as the guard.
        /// </summary>
        public RelayCommand SaveCommand { get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); } }
        #endregion

        #region Initialisation

        /// <summary>
        /// Sample tree data is built only in design mode; at run time the tree stays null until
        /// RefreshAsync.
        /// </summary>
        public MapInventoryLocationViewModel()
            : base("Map Location", "Map Location", null)
        {
            if (IsInDesignMode)
            {
                List<LocationGroupTree> subGroups = new List<LocationGroupTree>();

                subGroups.Add(new LocationGroupTree() { GroupDescription = "ACCOMMODATION", PigId = "GLAS00008256" });
                subGroups.Add(new LocationGroupTree() { GroupDescription = "AFT DECK", PigId = "GLAS00008356" });
                LocationGroups = new SpecialisedObservableCollection<LocationGroupTreeViewModel>();

                LocationGroups.Add(new LocationGroupTreeViewModel(new LocationGroupTree() { GroupDescription = "OCEAN STAR", SubGroups = subGroups }, NavigationContext.DesignContext())
                {
                    IsExpanded = true
                });
            }
        }
        #endregion

        #region Refresh/Clean Methods

        public override async Task RefreshAsync(object parameter)
        {
            // The dictionary indexer throws if any of the four keys is missing, while `as` yields
            // null for a value of the wrong type.
            Dictionary<string, object> locationDetail = parameter as Dictionary<string, object>;
            string vesselName = null;
            if (locationDetail != null)
            {
                vesselName = locationDetail["VesselName"] as string;
                _vesselId = locationDetail["VesselId"] as string;
                _parentId = locationDetail["ParentId"] as string;
                _selectedLocations = locationDetail["LocationIds"] as List<VesselInventoryLocationDetailViewModel>;
            }

            List<LocationGroupTree> locationGroups = null;
            // A fresh token is taken for this load after releasing the current one.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();

            AddIsBusy();
            InventoryLocationGroupRequest request = new InventoryLocationGroupRequest()
            {
                VesselId = _vesselId,
                IncludeUnmappedLocations = false
            };

            try
            {
                locationGroups = await VMService.DataService.SSMarinePMSInventoryAPI.GetInventoryLocationGroupTree(request, token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result leaves LocationGroups unchanged. If three groups are
            // returned, the tree becomes one expanded vessel node holding those three as
            // sub-groups.
            if (locationGroups != null && locationGroups.Any())
            {
                LocationGroupTreeViewModel vesselNode = new LocationGroupTreeViewModel(new LocationGroupTree()
                {
                    GroupDescription = vesselName,
                    SubGroups = locationGroups
                }, NavigationContext)
                {
                    IsExpanded = true
                };

                LocationGroups = new SpecialisedObservableCollection<LocationGroupTreeViewModel>(NavigationContext)
                {
                    vesselNode
                };
            }
        }
        #endregion

        #region Overrides

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Closing is refused while a load or save is in progress.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }
        #endregion

        #region Private Methods

        private void Save()
        {
            // Without a selected group that has a non-blank PigParentId, only an error alert is
            // shown and nothing is sent.
            if (SelectedLocationGroup != null && !string.IsNullOrWhiteSpace(SelectedLocationGroup.PigParentId))
            {
                // Fire-and-forget: Save returns before the request finishes.
                Task response = SaveInventoryLocation();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Select a vessel location group to add a new location.");
            }
        }

        private async Task SaveInventoryLocation()
        {
            UpdateResponse<List<string>> response = null;
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();

            // The group is identified by PigId, and every selected location contributes its
            // Entity.
            MapLocationRequest request = new MapLocationRequest()
            {
                VesselId = _vesselId,
                LocationGroupId = SelectedLocationGroup.PigId,
                Locations = _selectedLocations.Select(x => x.Entity).ToList()
            };

            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselServiceCoreAPI.MapInventoryLocations(request, false, token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, for example after cancellation, shows nothing and keeps the dialog
            // open. Otherwise, recipients registered for bool messages under the _parentId token
            // are notified before the dialog closes.
            if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Location mapped successfully.");
                Messenger.Default.Send(true, _parentId);
                CloseAfterSave();
            }
        }


        private bool CanSave()
        {
            return !_isInitialLoad;
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        /// `as` does not copy, so clearing this list also empties the list the caller passed in
        /// through the parameter dictionary.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedLocations != null)
            {
                _selectedLocations.Clear();
                _selectedLocations = null;
            }
            if (LocationGroups != null)
            {
                LocationGroups.Cleanup();
                LocationGroups = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
