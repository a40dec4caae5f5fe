/*
 * Runs a dialog that moves spares from one location to another on a vessel. Refresh reads the
 * opener's token, the vessel and the spares' current location from a parameter dictionary. It then
 * loads the vessel's location tree in the background and shows it under one expanded root node
 * labelled with the vessel name. Selecting a node enables Save, which refuses nodes without a
 * PltId and the spares' current location, then sends a change request. On success it notifies
 * listeners on two Messenger tokens and closes. Both loads share one current cancellation token,
 * so starting either releases the token held before.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.MoveSpares
{
    public class MoveSparesDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Used as the Messenger token for telling the opener that a move succeeded.
        /// </summary>
        private string _parentId;
        private string _vesselName;
        private UserMenuItem _selectedVessel = null;
        /// <summary>
        /// The location the spares are in now, which is compared with the selected node and sent as
        /// OldLocationId.
        /// </summary>
        private string _oldLocationId;
        private List<string> _spareIds;

        private SpecialisedObservableCollection<LocationGroupTreeViewModel> _locationGroups;
        public SpecialisedObservableCollection<LocationGroupTreeViewModel> LocationGroups
        {
            get { return _locationGroups; }
            set
            {
                Set(() => LocationGroups, ref _locationGroups, value);
            }
        }

        private LocationGroupTreeViewModel _selectedLocationGroup;
        public LocationGroupTreeViewModel SelectedLocationGroup
        {
            get { return _selectedLocationGroup; }
            set
            {
                // Set returns true only when the value actually changes, so selecting the same
                // node again does not repeat expansion or command refresh.
                if (Set(() => SelectedLocationGroup, ref _selectedLocationGroup, value))
                {
                    OnSelectedGroupChanged();
                }
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access, and its CanSave result is queried again whenever
                // RaiseCommandChanges runs after a selection change.
                return _saveCommand ?? (_saveCommand = new RelayCommand(
                    () => Save(),
                    () => CanSave()));
            }
        }

        public MoveSparesDialogViewModel() : base("Move Spares", "Move spares dialogue view.")
        {
            if (IsInDesignMode)
            { }
        }

        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
            // The task is not awaited, so Refresh returns before the tree arrives and
            // LocationGroups is assigned later.
            var task = GetLocationGroupTree();
        }

        public override void RaiseCommandChanges()
        {
            // Skips notification while the command has never been requested, so reading
            // SaveCommand here does not create it early.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Extract Parameters
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            // The dictionary must contain all four keys, because a missing one throws
            // KeyNotFoundException. Any other parameter type leaves the fields as they were, and a
            // null value passed to Convert.ToString becomes an empty string.
            if (parameter is Dictionary<string, object>)
            {
                var parameters = parameter as Dictionary<string, object>;
                if (parameters != null)
                {
                    _parentId = Convert.ToString(parameters["ParentId"]);
                    _selectedVessel = parameters["SelectedVessel"] as UserMenuItem;
                    _oldLocationId = Convert.ToString(parameters["OldLocationId"]);
                    _spareIds = parameters["SpareIds"] as List<string>;
                    // Becomes the label of the synthetic root node and is null when no vessel was
                    // passed.
                    _vesselName = _selectedVessel?.DisplayText;
                }
            }
        }

        private bool CanSave()
        {
            return _selectedLocationGroup != null;
        }

        private void Save()
        {
            if (_selectedLocationGroup != null)
            {
                // Only nodes carrying a PltId count as target locations, and a blank one gets a
                // warning instead of a request.
                if (String.IsNullOrWhiteSpace(_selectedLocationGroup.PltId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Select a location from the tree.");
                    return;
                }
                else if (!String.IsNullOrWhiteSpace(_selectedLocationGroup.PltId) && _oldLocationId == _selectedLocationGroup.PltId)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Spares is already mapped to this location.");
                    return;
                }

                // Not awaited, so the dialog stays open until the request completes successfully.
                var task = ChangeSparesLocation();
            }
        }

        private async Task ChangeSparesLocation()
        {
            AddIsBusy();

            UpdateResponse<bool> result = null;

            // Releases the previous token before creating a new one, so only this latest request
            // is tracked.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                result = await this.VMService.DataService.VesselServiceCoreAPI.ChangeSpareLocation(GetMoveSpareRequest(), token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Runs even on cancellation or an exception, which keeps the busy count balanced
                // with AddIsBusy.
                RemoveIsBusy();
            }

            // A cancelled call leaves result null, and a failed one sets OperationSuccess to
            // false. Either way nothing is shown and the dialog stays open.
            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Spares moved to new location successfully.");
                // Sends true on the opener's id and on the fixed manage-location token so that
                // both listeners can react.
                Messenger.Default.Send<bool>(true, _parentId);
                Messenger.Default.Send<bool>(true, "RefreshManageLocationViewToken");
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Get Move Spare Request
        /// </summary>
        private MoveSpareRequest GetMoveSpareRequest()
        {
            // Describes the move by vessel identifier and old and new location ids, and a missing
            // vessel or selection gives null ids.
            var moveSparesRequest = new MoveSpareRequest()
            {
                VesselId = _selectedVessel?.Identifier ?? null,
                NewLocationId = _selectedLocationGroup?.PltId ?? null,
                OldLocationId = _oldLocationId
            };
            return moveSparesRequest;
        }

        private void OnSelectedGroupChanged()
        {
            ExpandSelectedLocation();
            RaiseCommandChanges();
        }

        private void ExpandSelectedLocation()
        {
            if (_selectedLocationGroup != null)
            {
                // Only blank-PltId nodes are expanded on selection, so picking a grouping node
                // opens its children.
                if (String.IsNullOrWhiteSpace(_selectedLocationGroup.PltId))
                {
                    if (!_selectedLocationGroup.IsExpanded)
                    {
                        _selectedLocationGroup.IsExpanded = true;
                    }
                }
            }
        }

        private async Task GetLocationGroupTree()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            List<LocationGroupTree> locationGroups = null;

            try
            {
                // Without a vessel no call is made, locationGroups stays null and the tree is left
                // unchanged.
                if(_selectedVessel != null)
                {
                    locationGroups = await this.VMService.DataService.SSMarinePMSInventoryAPI.GetLocationTreeForVessel(_selectedVessel.Identifier, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }


            // A null or empty result keeps the previous LocationGroups.
            if (locationGroups != null && locationGroups.Any())
            {
                // Puts the returned top-level groups under one root labelled with the vessel name
                // and pre-expands it so the first level is visible at once.
                var vesselNode = new LocationGroupTreeViewModel(new LocationGroupTree { GroupDescription = _vesselName, SubGroups = locationGroups }, NavigationContext) { IsExpanded = true };
                LocationGroups = new SpecialisedObservableCollection<LocationGroupTreeViewModel>(NavigationContext)
                {
                    vesselNode
                };
            }
        }

        public override void Cleanup()
        {
            // Releases the tree and selected node view models and drops the references held by
            // this dialog.
            _saveCommand = null;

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

            if (_spareIds != null)
            {
                _spareIds.Clear();
                _spareIds = null;
            }   

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            base.Cleanup();
        }
    }
}
