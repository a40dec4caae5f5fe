/*
 * Drives a form for adding an inventory location to a vessel under a chosen location group.
 * RefreshAsync reads the vessel and parent ids from the navigation parameters, loads the vessel
 * header and the location group tree together, and then creates a fresh location detail bound to
 * the current group selection. Changing the selected group points that detail at the new group and
 * reloads the locations already mapped to it. Both save commands validate, save through the
 * detail, and learn the outcome from its SaveExecuted event. After a successful save they either
 * close the view or start a new blank detail under the same group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ManageLocations
{
    public class AddInventoryLocationViewModel : BaseNavigationViewModel
    {
        #region Private Members
        /// <summary>
        /// Set from the "VesselId" navigation parameter and sent with the vessel header, group tree
        /// and mapped-location requests, and copied into each new detail.
        /// </summary>
        private String _vesselId;
        /// <summary>
        /// Reset before each save and set true only by InventoryLocationDetail_SaveExecuted, which
        /// the detail must raise while its Save call is being awaited.
        /// </summary>
        private Boolean _isSaveSuccess;
        /// <summary>
        /// Messenger token taken from the "ParentId" navigation parameter; after a successful save,
        /// a true message is sent to recipients registered with this token.
        /// </summary>
        private String _parentId;
        private VesselPreview _vesselDetails;
        private SpecialisedObservableCollection<LocationGroupTreeViewModel> _locationGroups;
        private LocationGroupTreeViewModel _selectedLocationGroup;
        private InventoryLocationDetailViewModel _inventoryLocationDetail;
        private SpecialisedObservableCollection<VesselInventoryLocationDetailViewModel> _mappedLocations;
        private RelayCommand _saveCommand;
        private RelayCommand _saveAndAddAnotherCommand;
        #endregion

        #region Public Properties
        public SpecialisedObservableCollection<LocationGroupTreeViewModel> LocationGroups
        {
            get
            {
                return _locationGroups;
            }
            set
            {
                Set(() => LocationGroups, ref _locationGroups, value);
            }
        }
        public LocationGroupTreeViewModel SelectedLocationGroup
        {
            get
            {
                return _selectedLocationGroup;
            }
            set
            {
                // Set returns true only when the value actually changes, so reselecting the same
                // group does not reload mapped locations.
                if (Set(() => SelectedLocationGroup, ref _selectedLocationGroup, value))
                {
                    OnSelectedGroupChanged();
                }
            }
        }
        public InventoryLocationDetailViewModel InventoryLocationDetail
        {
            get
            {
                return _inventoryLocationDetail;
            }
            set
            {
                Set(() => InventoryLocationDetail, ref _inventoryLocationDetail, value);
            }
        }
        public SpecialisedObservableCollection<VesselInventoryLocationDetailViewModel> MappedLocations
        {
            get
            {
                return _mappedLocations;
            }
            set
            {
                Set(() => MappedLocations, ref _mappedLocations, value);
            }
        }
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily on first access; CanSave is requeried whenever
                // RaiseCommandChanges runs.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        public RelayCommand SaveAndAddAnotherCommand
        {
            get
            {
                return _saveAndAddAnotherCommand ?? (_saveAndAddAnotherCommand = new RelayCommand(SaveAndAddAnother, CanSave));
            }
        }
        #endregion

        #region Constructors
        public AddInventoryLocationViewModel() : base("Add Location", "Add Location", null)
        {
            // Design-time sample data only: one expanded vessel node with two sub groups, a sample
            // description and the first child selected, so the designer shows a populated tree and
            // form.
            if (IsInDesignMode)
            {
                var subSubGroups = new List<LocationGroupTree>()
                {
                    new LocationGroupTree()
                    {
                        GroupDescription = "ACCOMMODATION",
                        PigId = "GLAS00008256"
                    },
                    new LocationGroupTree()
                    {
                        GroupDescription = "AFT DECK",
                        PigId = "GLAS00008356"
                    },
                };
                LocationGroups = new SpecialisedObservableCollection<LocationGroupTreeViewModel>
                {
                    new LocationGroupTreeViewModel(new LocationGroupTree()
                    {
                        GroupDescription = "SAMPLE VESSEL",
                        SubGroups = subSubGroups
                    }, DefaultNavigationContext.DesignContext()){ IsExpanded = true }
                };
                InventoryLocationDetail = new InventoryLocationDetailViewModel(DefaultNavigationContext.DesignContext());
                InventoryLocationDetail.LocationDescription = "Box No. M 19";
                // The detail is assigned first so that this selection change can copy the child's
                // PigId into it.
                SelectedLocationGroup = LocationGroups.FirstOrDefault().ChildLocationGroup.FirstOrDefault();
            }
        }
        #endregion

        #region Protected Members
        protected override void Initialise()
        {
            // Must exist before any selection change, since GetExistingMappedLocations adds to it
            // without a null check.
            MappedLocations = new SpecialisedObservableCollection<VesselInventoryLocationDetailViewModel>(NavigationContext);
        }
        /// <summary>
        /// Order matters: the ids come first because both loads use _vesselId, and the detail is
        /// built after the tree so it picks up whatever group is selected by then.
        /// </summary>
        public override async Task RefreshAsync(Object parameter)
        {
            ExtractNavigationParameters(parameter);
            await GetViewDataAsync();
            InitialiseInventoryLocationDetail();
        }
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (SaveAndAddAnotherCommand != null)
            {
                SaveAndAddAnotherCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        public override bool CanClose()
        {
            // Closing is blocked while this view model or its detail is busy, such as during a
            // load or a save.
            return !IsBusy && (InventoryLocationDetail == null || (InventoryLocationDetail != null && !InventoryLocationDetail.IsBusy));
        }
        public override bool Validate()
        {
            // Both the detail's own validation and a selected group with a PigId and a PigParentId
            // are required, so a top-level node with no parent id cannot receive a new location.
            Boolean result = InventoryLocationDetail != null && InventoryLocationDetail.Validate();
            result = result && SelectedLocationGroup != null && !String.IsNullOrWhiteSpace(SelectedLocationGroup.PigId) && !String.IsNullOrWhiteSpace(SelectedLocationGroup.PigParentId);

            // The alert covers only the group condition; a failing detail validation returns false
            // without this message.
            if (SelectedLocationGroup == null || String.IsNullOrWhiteSpace(SelectedLocationGroup.PigId) || String.IsNullOrWhiteSpace(SelectedLocationGroup.PigParentId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Oops, "Select a vessel location group to add a new location.");
            }

            return result;
        }
        #endregion

        #region Private Members
        private void ExtractNavigationParameters(Object parameter)
        {
            // A parameter that is not a dictionary leaves the previous ids in place; a dictionary
            // missing either key throws from the indexer.
            var navigationParameters = parameter as Dictionary<String, Object>;
            if (navigationParameters != null)
            {
                _vesselId = navigationParameters["VesselId"] as String;
                _parentId = navigationParameters["ParentId"] as String;
            }
        }
        private async Task GetViewDataAsync()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CancellationToken.None;
            AddIsBusy();
            try
            {
                // The vessel header and the group tree are requested at the same time, and the
                // busy flag is held until both finish.
                await Task.WhenAll(GetVesselHeaderDetail(cancelToken), GetLocationGroupTree(cancelToken));
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        private async Task GetVesselHeaderDetail(CancellationToken cancelToken)
        {
            try
            {
                // With no vessel id the header stays unloaded, and the root node is then given a
                // null description.
                if (!String.IsNullOrWhiteSpace(_vesselId))
                {
                    _vesselDetails = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
        }
        private async Task GetLocationGroupTree(CancellationToken cancelToken)
        {
            List<LocationGroupTree> locationGroups = null;
            InventoryLocationGroupRequest request = new InventoryLocationGroupRequest()
            {
                VesselId = _vesselId,
                IncludeUnmappedLocations = false
            };
            try
            {
                locationGroups = await VMService.DataService.SSMarinePMSInventoryAPI.GetInventoryLocationGroupTree(request, cancelToken);
            }
            catch (OperationCanceledException) { }

            // An empty or cancelled result keeps the existing LocationGroups; otherwise the
            // returned groups are wrapped under one expanded root node named after the vessel.
            if (locationGroups != null && locationGroups.Any())
            {
                var vesselNode = new LocationGroupTreeViewModel(new LocationGroupTree()
                {
                    GroupDescription = _vesselDetails != null ? _vesselDetails.Name : null,
                    SubGroups = locationGroups
                }, NavigationContext) { IsExpanded = true };
                LocationGroups = new SpecialisedObservableCollection<LocationGroupTreeViewModel>(NavigationContext)
                {
                    vesselNode
                };
            }
        }
        private void InitialiseInventoryLocationDetail()
        {
            // A selected group with a blank PigId, or no selection at all, leaves the new detail's
            // PigId null.
            InventoryLocationDetail = new InventoryLocationDetailViewModel(NavigationContext, false)
            {
                VesId = _vesselId,
                PigId = SelectedLocationGroup != null && !String.IsNullOrWhiteSpace(SelectedLocationGroup.PigId) ? SelectedLocationGroup.PigId : null
            };
            InventoryLocationDetail.SetStartMarkDirty();
            // Property changes on the detail requery both save commands, and SaveExecuted reports
            // the save result back to this view model.
            InventoryLocationDetail.PropertyChanged += InventoryLocationDetail_PropertyChanged;
            InventoryLocationDetail.SaveExecuted += InventoryLocationDetail_SaveExecuted;
        }
        private Boolean CanSave()
        {
            // Saving stays disabled until the detail reports itself dirty.
            return InventoryLocationDetail != null && InventoryLocationDetail.IsDirty;
        }
        private void Save()
        {
            if (Validate())
            {
                _ = SaveVesselInventoryLocation(false);
            }
        }
        private async Task SaveVesselInventoryLocation(Boolean addAnotherLocation)
        {
            _isSaveSuccess = false;
            AddIsBusy();
            try
            {
                await InventoryLocationDetail.Save();
            }
            finally
            {
                RemoveIsBusy();
            }
            // The flag is only true if SaveExecuted fired with true during the awaited Save, so a
            // failed or unreported save keeps the form open and its dirty flags untouched.
            if (!_isSaveSuccess)
            {
                return;
            }
            // Dirty flags are cleared on this view model, on the detail and on both navigation
            // contexts, so none of them still reports unsaved changes after a successful save.
            ClearIsDirty();
            if (InventoryLocationDetail != null)
            {
                InventoryLocationDetail.ClearIsDirty();
            }
            if (NavigationContext != null)
            {
                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
                NavigationContext.ClearIsDirty();
            }

            // When adding another, the current group stays selected: its mapped locations are
            // reloaded and a fresh detail is built under the same PigId.
            if (addAnotherLocation)
            {
                await OnSelectedGroupChangedAsync();
                InitialiseInventoryLocationDetail();
            }
            else
            {
                CloseAfterSave();
            }
            // Requeries both commands against the dirty state of whichever detail is current now.
            RaiseCommandChanges();
        }
        private void InventoryLocationDetail_PropertyChanged(Object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }
        private void InventoryLocationDetail_SaveExecuted(Object sender, EvraTo.Framework.Common.Events.EventArgs<Boolean> eventArgs)
        {
            // Only a true result is recorded, and only then is the parent notified through the
            // messenger token.
            if (eventArgs != null && eventArgs.Data)
            {
                _isSaveSuccess = eventArgs.Data;

                if (!String.IsNullOrWhiteSpace(_parentId))
                {
                    Messenger.Default.Send(true, _parentId);
                }
            }
        }
        private void OnSelectedGroupChanged()
        {
            // Started without awaiting because a property setter cannot await.
            _ = OnSelectedGroupChangedAsync();
        }
        private async Task OnSelectedGroupChangedAsync()
        {
            // Nothing happens until a detail exists, so a selection made before RefreshAsync
            // creates one is only picked up when the detail is built.
            if (InventoryLocationDetail != null)
            {
                if (SelectedLocationGroup != null && !String.IsNullOrWhiteSpace(SelectedLocationGroup.PigId))
                {
                    InventoryLocationDetail.PigId = SelectedLocationGroup.PigId;
                }
                else
                {
                    InventoryLocationDetail.PigId = null;
                }
                if (MappedLocations != null)
                {
                    MappedLocations.Clear();
                }
                // Example: a top-level group (no PigParentId) with sub groups A and B loads
                // locations for [A.PigId, B.PigId]; a leaf group whose SubGroups is null loads its
                // own PigId; a group with an empty SubGroups list, or a nested group that has sub
                // groups, leaves the list empty.
                if (SelectedLocationGroup != null && SelectedLocationGroup.Entity != null && !String.IsNullOrWhiteSpace(SelectedLocationGroup.Entity.PigId)
                    && SelectedLocationGroup.Entity.PigParentId == null && SelectedLocationGroup.Entity.SubGroups != null && SelectedLocationGroup.Entity.SubGroups.Any())
                {
                    await GetExistingMappedLocations(SelectedLocationGroup.Entity.SubGroups.Select(x => x.PigId).ToList());
                }
                else if (SelectedLocationGroup != null && SelectedLocationGroup.Entity != null && SelectedLocationGroup.Entity.SubGroups == null)
                {
                    await GetExistingMappedLocations(new List<String>() { SelectedLocationGroup.Entity.PigId });
                }
            }
        }
        private async Task GetExistingMappedLocations(List<String> locationGroupId)
        {
            List<VesselInventoryLocationDetail> data = null;

            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                GetExistingMappedLocationsRequest request = new GetExistingMappedLocationsRequest()
                {
                    VesselId = _vesselId,
                    LocationGroupId = locationGroupId
                };
                data = await VMService.DataService.VesselServiceCoreAPI.GetExistingMappedLocations(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // Results are appended to the list the caller cleared; a cancelled or empty request
            // leaves it empty.
            if (data != null && data.Any())
            {
                MappedLocations.AddRange(data.Select(x => new VesselInventoryLocationDetailViewModel(x, NavigationContext)));
            }
        }
        private void SaveAndAddAnother()
        {
            // Same as Save, but passes true so the form stays open for another entry.
            if (Validate())
            {
                _ = SaveVesselInventoryLocation(true);
            }
        }
        #endregion

        #region IDisposable Implementation
        public override void Cleanup()
        {
            // Each owned child is cleaned up and released; the detail's handlers are detached
            // first so it no longer calls back into this view model.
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
            if (_inventoryLocationDetail != null)
            {
                _inventoryLocationDetail.PropertyChanged -= InventoryLocationDetail_PropertyChanged;
                _inventoryLocationDetail.SaveExecuted -= InventoryLocationDetail_SaveExecuted;
                _inventoryLocationDetail.Cleanup();
                _inventoryLocationDetail = null;
            }
            if (_mappedLocations != null)
            {
                _mappedLocations.Cleanup();
                _mappedLocations = null;
            }
            _saveCommand = null;
            _saveAndAddAnotherCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
