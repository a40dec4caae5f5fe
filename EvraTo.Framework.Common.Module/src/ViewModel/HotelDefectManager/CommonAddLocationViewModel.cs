/*
 * Drives a dialog for adding an inventory location to a vessel. RefreshAsync reads the vessel and
 * parent identifiers from a dictionary parameter, loads the vessel header and its location group
 * tree, and wraps that tree under one expanded node named after the vessel. It also creates a
 * fresh InventoryLocationDetailViewModel for the new location. Picking a group copies its PigId
 * into that detail model, and every edit of the detail re-evaluates SaveCommand, which is enabled
 * only while the detail is dirty. Save checks the detail and the chosen group, lets the detail
 * save itself, and closes once its SaveExecuted event has reported success; RefreshAsync must run
 * first, since the detail and its handlers are created only there.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.PMSInventory;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager
{
    public partial class CommonAddLocationViewModel : BaseNavigationViewModel
    {
        // Private members
        private bool _isSaveSuccess;
        /// <summary>
        /// Messenger token taken from the ParentId entry of the refresh parameter; when it is
        /// blank, nobody is notified after a successful save.
        /// </summary>
        private string _parentId;
        private SpecialisedObservableCollection<LocationGroupTreeViewModel> _locationGroups;
        private LocationGroupTreeViewModel _selectedLocationGroup;
        private InventoryLocationDetailViewModel _inventoryLocationDetail;

        #region Public Properties

        public SpecialisedObservableCollection<LocationGroupTreeViewModel> LocationGroups
        {
            get
            {
                return _locationGroups;
            }
            set
            {
                Set<SpecialisedObservableCollection<LocationGroupTreeViewModel>>(() => LocationGroups, ref _locationGroups, value);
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
                // group does not rewrite the detail's PigId.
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
                Set<InventoryLocationDetailViewModel>(() => InventoryLocationDetail, ref _inventoryLocationDetail, value);
            }
        }

        #endregion

        #region Commands

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Basic Constructor
        /// </summary>
        public CommonAddLocationViewModel()
            : base("Add Location", "Add Location")
        {
            // Sample tree and detail for a designer only; at run time the constructor leaves every
            // property null until RefreshAsync fills it.
            if (IsInDesignMode)
            {
                List<LocationGroupTree> fwdGroup = new List<LocationGroupTree>();
                fwdGroup.Add(new LocationGroupTree() { GroupDescription = "ACCOMMODATION", PigId = "GLAS00008256" });
                fwdGroup.Add(new LocationGroupTree() { GroupDescription = "AFT DECK", PigId = "GLAS00008356" });

                LocationGroups = new SpecialisedObservableCollection<LocationGroupTreeViewModel>();
                LocationGroups.Add(new LocationGroupTreeViewModel(new LocationGroupTree() { GroupDescription = "SAMPLE VESSEL", SubGroups = fwdGroup }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()) { IsExpanded = true });

                InventoryLocationDetail = new InventoryLocationDetailViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                InventoryLocationDetail.LocationDescription = "Box No. M 19";
                // Selects the first child under the sample vessel node; the detail is already
                // assigned, so OnSelectedGroupChanged copies that child's PigId into it.
                SelectedLocationGroup = LocationGroups.FirstOrDefault().ChildLocationGroup.FirstOrDefault();
            }
        }

        #endregion

        /// <summary>
        /// Fetches the data and initializes the ViewModel
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Only a Dictionary<string, object> is read; any other parameter leaves the vessel id
            // null and keeps the earlier parent id. A dictionary must contain both the VesselId
            // and ParentId keys, or its indexer throws.
            IDictionary<string, object> locationDetail = (parameter as Dictionary<string, object>);

            string vesselId = null;
            VesselPreview vesselDetails = null;

            if (locationDetail != null)
            {
                vesselId = locationDetail["VesselId"] as string;
                _parentId = locationDetail["ParentId"] as string;
            }

            List<LocationGroupTree> locationGroups = null;
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            // A cancellation is swallowed and leaves locationGroups null, so no tree is built; any
            // other exception leaves the method once finally has removed the busy flag.
            try
            {
                vesselDetails = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(vesselId, token);

                InventoryLocationGroupRequest request = new InventoryLocationGroupRequest()
                {
                    VesselId = vesselId,
                    IncludeUnmappedLocations = false
                };

                locationGroups = await VMService.DataService.SSMarinePMSInventoryAPI.GetInventoryLocationGroupTree(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A missing or empty tree keeps the previous LocationGroups instead of clearing them.
            if (locationGroups != null && locationGroups.Any())
            {
                // The vessel node holds all returned groups as its SubGroups and is given no PigId
                // here. Its name is null if the header call returned nothing.
                var vesselNode = new LocationGroupTreeViewModel(new LocationGroupTree { GroupDescription = vesselDetails?.Name, SubGroups = locationGroups }, NavigationContext) { IsExpanded = true };
                LocationGroups = new SpecialisedObservableCollection<LocationGroupTreeViewModel>(NavigationContext);
                LocationGroups.Add(vesselNode);
            }

            // A new detail model is made on every refresh, and the handlers below are attached to
            // this instance.
            InventoryLocationDetail = new InventoryLocationDetailViewModel(NavigationContext, false);
            InventoryLocationDetail.VesId = vesselId;
            InventoryLocationDetail.SetStartMarkDirty();
            // The handlers are attached after VesId is set and dirty tracking is started, so those
            // setup steps do not reach RaiseCommandChanges through them.
            InventoryLocationDetail.PropertyChanged += InventoryLocationDetail_PropertyChanged;
            InventoryLocationDetail.SaveExecuted += InventoryLocationDetail_SaveExecuted;
        }

        /// <summary>
        /// An edit of the location refreshes the save command.
        /// </summary>
        private void InventoryLocationDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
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
            // Closing is blocked while this view model or its detail is busy; a missing detail
            // counts as idle.
            return !IsBusy && (InventoryLocationDetail == null || !InventoryLocationDetail.IsBusy);
        }

        public override bool Validate()
        {
            // A missing detail makes the result false. The group must carry both a PigId and a
            // PigParentId. A group lacking either fails, and the warning below appears whether or
            // not the detail itself passed.
            bool isValid = InventoryLocationDetail != null ? InventoryLocationDetail.Validate() : false;
            isValid = isValid && SelectedLocationGroup != null && !string.IsNullOrWhiteSpace(SelectedLocationGroup.PigId) && !string.IsNullOrWhiteSpace(SelectedLocationGroup.PigParentId);
            if (SelectedLocationGroup == null || string.IsNullOrWhiteSpace(SelectedLocationGroup.PigId) || string.IsNullOrWhiteSpace(SelectedLocationGroup.PigParentId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warn, "Select a vessel location group to add a new location.");
            }
            return isValid;
        }

        #region Command Related

        private bool CanSave()
        {
            // With no detail loaded, the button stays disabled.
            return InventoryLocationDetail != null ? InventoryLocationDetail.IsDirty : false;
        }

        private void Save()
        {
            if (Validate())
            {
                // The save runs without being awaited, so the command returns at once and
                // SaveVesselInventoryLocation decides whether to close.
                Task saveTask = SaveVesselInventoryLocation();
            }
        }

        private async Task SaveVesselInventoryLocation()
        {
            AddIsBusy();
            // _isSaveSuccess is read after this await, so the dialog closes only if SaveExecuted
            // has already reported success by the time the detail's save completes.
            await InventoryLocationDetail.Save();
            RemoveIsBusy();
            if (_isSaveSuccess)
            {
                CloseAfterSave();
            }
            // Re-queries CanSave; after a success it is false because the handler cleared the
            // detail's dirty flag.
            RaiseCommandChanges();
        }

        #endregion

        #region Private Method

        private void InventoryLocationDetail_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            // A false or null result changes nothing, so the dialog stays open and the detail
            // stays dirty for another attempt.
            if (eventArgs != null && eventArgs.Data)
            {
                _isSaveSuccess = eventArgs.Data;
                ClearIsDirty();
                InventoryLocationDetail?.ClearIsDirty();
                if (!string.IsNullOrWhiteSpace(_parentId))
                {
                    // MVVM Light's Messenger delivers this only to recipients registered for bool
                    // messages under the same token.
                    Messenger.Default.Send<bool>(true, _parentId);
                }
            }
        }

        private void OnSelectedGroupChanged()
        {
            if (InventoryLocationDetail != null)
            {
                // A group without a PigId clears the detail's PigId instead of keeping the one
                // from an earlier pick.
                if (SelectedLocationGroup != null && !string.IsNullOrWhiteSpace(SelectedLocationGroup.PigId))
                {
                    InventoryLocationDetail.PigId = SelectedLocationGroup.PigId;
                }
                else
                {
                    InventoryLocationDetail.PigId = null;
                }
            }
        }
        #endregion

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
                // Assigning null goes through the setter, so OnSelectedGroupChanged clears the
                // detail's PigId before the detail is released below.
                SelectedLocationGroup = null;
            }

            if (InventoryLocationDetail != null)
            {
                // Unhooking before cleanup removes the delegates through which the detail would
                // still call this view model.
                InventoryLocationDetail.PropertyChanged -= InventoryLocationDetail_PropertyChanged;
                InventoryLocationDetail.SaveExecuted -= InventoryLocationDetail_SaveExecuted;
                InventoryLocationDetail.Cleanup();
                InventoryLocationDetail = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
