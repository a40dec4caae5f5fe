/*
 * Backs a screen for adding a new inventory location to a vessel under a chosen location group.
 * RefreshAsync reads the vessel and parent ids from its parameter. It then loads the vessel header
 * and that vessel's location group tree, hung under one root node named after the vessel, and
 * prepares the location detail editor while subscribing to its events. Choosing a group copies its
 * PigId into the editor and reloads the locations already mapped under it. Save validates, hands
 * the write to the editor, and closes only after the editor's SaveExecuted event reports success,
 * which also messages the parent screen.
 */
#region Using Directives

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using VesselPreview = EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview;

#endregion Using Directives

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ManageLocation
{
    public class HdmAddInventoryLocationViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        private string _vesselId;
        /// <summary>
        /// Set to true only by InventoryLocationDetail_SaveExecuted; SaveVesselInventoryLocation
        /// reads it after the save to decide whether to close.
        /// </summary>
        private bool _isSaveSuccess;
        /// <summary>
        /// Used as the Messenger token when a successful save is announced; blank means nothing is
        /// sent.
        /// </summary>
        private string _parentId;
        private SpecialisedObservableCollection<LocationGroupTreeViewModel> _locationGroups = null;
        private LocationGroupTreeViewModel _selectedLocationGroup;
        private InventoryLocationDetailViewModel _inventoryLocationDetail;
        private SpecialisedObservableCollection<VesselInventoryLocationDetailViewModel> _mappedLocations;
        private RelayCommand _saveCommand;

        #endregion Private Fields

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
                // Created on first access and reused; CanSave decides whether it is enabled, and
                // RaiseCommandChanges asks the UI to recheck it.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// The parameterless constructor fills sample data only in design mode; at run time the
        /// data arrives through Initialise and RefreshAsync.
        /// </summary>
        public HdmAddInventoryLocationViewModel() : base("Add Location", "Add Location")
        {
            if (IsInDesignMode)
            {
                List<LocationGroupTree> SubRoot = new List<LocationGroupTree>();
                SubRoot.Add(new LocationGroupTree()
                {
                    GroupDescription = "ACCOMMODATION",
                    PigId = "GLAS00008256"
                });
                SubRoot.Add(new LocationGroupTree()
                {
                    GroupDescription = "AFT DECK",
                    PigId = "GLAS00008356"
                });
                LocationGroups = new SpecialisedObservableCollection<LocationGroupTreeViewModel>();
                LocationGroups.Add(new LocationGroupTreeViewModel(new LocationGroupTree()
                {
                    GroupDescription = "SAMPLE VESSEL",
                    SubGroups = SubRoot
                }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
                {
                    IsExpanded = true
                });
                // The detail editor is created before a group is selected, because
                // OnSelectedGroupChanged does nothing while InventoryLocationDetail is null.
                InventoryLocationDetail = new InventoryLocationDetailViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                InventoryLocationDetail.LocationDescription = "Box No. M 19";
                // Going through the property setter runs OnSelectedGroupChanged, so the sample
                // PigId is copied into the editor.
                SelectedLocationGroup = LocationGroups.FirstOrDefault().ChildLocationGroup.FirstOrDefault();
            }
        }

        #endregion Constructor

        #region Protected Methods

        protected override void Initialise()
        {
            // GetExistingMappedLocations calls AddRange on this collection without a null check,
            // so it has to exist before any group is selected.
            MappedLocations = new SpecialisedObservableCollection<VesselInventoryLocationDetailViewModel>(NavigationContext);
        }

        /// <summary>
        /// The order matters: ExtractParameters sets _vesselId for the header lookup, and the group
        /// tree request takes its vessel id from that header. If the header call is cancelled, the
        /// header is null and the tree is requested with a null VesselId.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            VesselPreview vesselDetails = await GetVesselHeaderDetails();
            await GetLocationGroupDetails(vesselDetails);
            InitInventoryLocationDetail();
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // Closing is refused while this view model or the detail editor is busy; a missing
            // editor counts as not busy.
            return !IsBusy && (InventoryLocationDetail == null || !InventoryLocationDetail.IsBusy);
        }

        public override bool Validate()
        {
            // Both the editor's own validation and a selected group with non-blank PigId and
            // PigParentId are needed. For example, a top-level group whose PigParentId is blank
            // fails and shows the warning.
            bool isValid = InventoryLocationDetail != null && InventoryLocationDetail.Validate();
            isValid = isValid && (SelectedLocationGroup != null && !string.IsNullOrWhiteSpace(SelectedLocationGroup.PigId) && !string.IsNullOrWhiteSpace(SelectedLocationGroup.PigParentId));
            // The warning depends only on the group check, so it also shows when the editor is
            // invalid too.
            if (SelectedLocationGroup == null || string.IsNullOrWhiteSpace(SelectedLocationGroup.PigId) || string.IsNullOrWhiteSpace(SelectedLocationGroup.PigParentId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Select a vessel location group to add a new location.");
            }
            return isValid;
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Only a Dictionary&lt;string, object&gt; is read, and it must contain both the "VesselId"
        /// and "ParentId" keys or the indexer throws. Any other parameter leaves both fields
        /// unchanged.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> keyValues = parameter as Dictionary<string, object>;
                if (keyValues != null)
                {
                    _vesselId = Convert.ToString(keyValues["VesselId"]);
                    _parentId = Convert.ToString(keyValues["ParentId"]);
                }
            }
        }

        /// <summary>
        /// Reuses an editor created at design time or by an earlier call, and always resets its
        /// VesselId to the current vessel.
        /// </summary>
        private void InitInventoryLocationDetail()
        {
            if (InventoryLocationDetail == null)
            {
                InventoryLocationDetail = new InventoryLocationDetailViewModel(NavigationContext, false);
            }

            InventoryLocationDetail.VesId = _vesselId;
            InventoryLocationDetail.SetStartMarkDirty();
            // These handlers keep SaveCommand in step with editor edits and catch the save result;
            // Cleanup removes them.
            InventoryLocationDetail.PropertyChanged += InventoryLocationDetail_PropertyChanged;
            InventoryLocationDetail.SaveExecuted += InventoryLocationDetail_SaveExecuted;
        }

        private async Task<VesselPreview> GetVesselHeaderDetails()
        {
            VesselPreview vesselDetails = null;
            // Releasing the previous token first cancels any earlier header or mapped-location
            // request, because both use the same current-token slot.
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // A cancelled call is swallowed, so the method returns null rather than throwing.
                vesselDetails = await VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(_vesselId, cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return vesselDetails;
        }

        private async Task GetLocationGroupDetails(VesselPreview vesselDetails)
        {
            List<LocationGroupTree> locationGroups = null;
            AddIsBusy();
            // No cancellation token is passed here, so a later request cannot cancel this one.
            // Unmapped locations are excluded.
            InventoryLocationGroupRequest request = new InventoryLocationGroupRequest()
            {
                VesselId = vesselDetails == null ? null : vesselDetails.Id,
                IncludeUnmappedLocations = false
            };
            try
            {
                locationGroups = await VMService.DataService.SSMarinePMSInventoryAPI.GetInventoryLocationGroupTree(request);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null or empty result leaves LocationGroups as it was, which may still be null.
            if (locationGroups != null && locationGroups.Any())
            {
                // The fetched groups become the children of one synthetic root named after the
                // vessel. That root has no PigId, so selecting it neither passes Validate nor
                // loads mapped locations.
                LocationGroupTreeViewModel vesselNode = new LocationGroupTreeViewModel(new LocationGroupTree()
                {
                    GroupDescription = vesselDetails == null ? null : vesselDetails.Name,
                    SubGroups = locationGroups
                }, NavigationContext)
                {
                    IsExpanded = true
                };
                LocationGroups = new SpecialisedObservableCollection<LocationGroupTreeViewModel>(NavigationContext);
                LocationGroups.Add(vesselNode);
            }
        }

        #endregion Private Methods
        #region Command Methods

        private bool CanSave()
        {
            // Saving is enabled only after the editor reports unsaved changes.
            return InventoryLocationDetail != null && InventoryLocationDetail.IsDirty;
        }

        private void Save()
        {
            if (Validate())
            {
                // The save runs without being awaited; SaveVesselInventoryLocation handles busy
                // state and closing itself.
                Task task = SaveVesselInventoryLocation();
            }
        }
        #endregion Command Methods

        #region Task Methods

        private async Task SaveVesselInventoryLocation()
        {
            AddIsBusy();
            try
            {
                await InventoryLocationDetail.Save();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Closes only if the SaveExecuted handler has already set _isSaveSuccess by the time
            // the awaited Save finishes.
            if (_isSaveSuccess)
            {
                CloseAfterSave();
            }
            // Rechecks CanSave, which turns false after a successful save clears the editor's
            // dirty flag.
            RaiseCommandChanges();
        }

        #endregion Task Methods

        #region Events Methods

        private void InventoryLocationDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            // Any editor property change can alter IsDirty, so the save command is rechecked on
            // every change.
            RaiseCommandChanges();
        }

        private void InventoryLocationDetail_SaveExecuted(object sender, Framework.Common.Events.EventArgs<bool> eventArgs)
        {
            // A false or missing result does nothing, so the screen stays open and dirty.
            if (eventArgs != null && eventArgs.Data)
            {
                _isSaveSuccess = eventArgs.Data;
                ClearIsDirty();
                if (InventoryLocationDetail != null)
                {
                    InventoryLocationDetail.ClearIsDirty();
                }
                if (!string.IsNullOrWhiteSpace(_parentId))
                {
                    // Sends true to recipients registered for bool messages under the parent id
                    // token.
                    Messenger.Default.Send<bool>(true, _parentId);
                }
            }
        }

        private void OnSelectedGroupChanged()
        {
            if (InventoryLocationDetail != null)
            {
                // A selection without a usable PigId clears the editor's PigId, so a stale group
                // id is never kept.
                if (SelectedLocationGroup != null && !string.IsNullOrWhiteSpace(SelectedLocationGroup.PigId))
                {
                    InventoryLocationDetail.PigId = SelectedLocationGroup.PigId;
                }
                else
                {
                    InventoryLocationDetail.PigId = null;
                }
                if (MappedLocations != null)
                {
                    // The list is emptied before any new load, so it stays empty when neither
                    // branch below matches.
                    MappedLocations.Clear();
                }
                // A top-level group (null parent id) that has subgroups loads mappings for all of
                // its subgroup ids. For example, a group with subgroups A and B sends the list [A,
                // B].
                if (SelectedLocationGroup != null && SelectedLocationGroup.Entity != null &&
                    !string.IsNullOrWhiteSpace(SelectedLocationGroup.Entity.PigId) &&
                    SelectedLocationGroup.Entity.PigParentId == null &&
                    SelectedLocationGroup.Entity.SubGroups != null && SelectedLocationGroup.Entity.SubGroups.Any())
                {
                    Task task = GetExistingMappedLocations(SelectedLocationGroup.Entity.SubGroups.Select(x => x.PigId).ToList());
                }
                else if (SelectedLocationGroup != null && SelectedLocationGroup.Entity != null &&
                    SelectedLocationGroup.Entity.SubGroups == null)
                {
                    Task task = GetExistingMappedLocations(new List<string>() { SelectedLocationGroup.Entity.PigId });
                }
            }
        }

        private async Task GetExistingMappedLocations(List<string> locationGroupId)
        {
            List<VesselInventoryLocationDetail> data = null;
            // Selecting another group quickly cancels the previous request; a cancelled result
            // leaves data null and adds nothing.
            ReleaseCurrentCancelationToken();
            CancellationToken cancellationToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                GetExistingMappedLocationsRequest request = new GetExistingMappedLocationsRequest()
                {
                    VesselId = _vesselId,
                    LocationGroupId = locationGroupId
                };
                data = await VMService.DataService.VesselServiceCoreAPI.GetExistingMappedLocations(request, cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (data != null && data.Any())
            {
                // Results are appended after the Clear in OnSelectedGroupChanged.
                MappedLocations.AddRange(data.Select(x => new VesselInventoryLocationDetailViewModel(x, NavigationContext)));
            }
        }
        #endregion Events Methods

        #region Cleanup

        public override void Cleanup()
        {
            if (LocationGroups != null)
            {
                LocationGroups.Cleanup();
                LocationGroups = null;
            }
            if (SelectedLocationGroup != null)
            {
                SelectedLocationGroup.Cleanup();
                SelectedLocationGroup = null;
            }
            if (InventoryLocationDetail != null)
            {
                // Handlers are detached before the editor is cleaned up and dropped, so it no
                // longer calls back into this view model.
                InventoryLocationDetail.PropertyChanged -= InventoryLocationDetail_PropertyChanged;
                InventoryLocationDetail.SaveExecuted -= InventoryLocationDetail_SaveExecuted;
                InventoryLocationDetail.Cleanup();
                InventoryLocationDetail = null;
            }
            if (_mappedLocations != null)
            {
                // The field is used here instead of the property setter.
                _mappedLocations.Cleanup();
                _mappedLocations = null;
            }
            _saveCommand = null;
            base.Cleanup();
        }

        #endregion Cleanup
    }
}
