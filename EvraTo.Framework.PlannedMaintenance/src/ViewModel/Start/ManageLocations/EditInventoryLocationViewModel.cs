/*
 * Loads one inventory location by id and lets the user edit and save it. RefreshAsync takes the
 * location id and a parent messenger token from the navigation parameters. It builds a detail view
 * model from the fetched record, or an empty one when none comes back. The detail's property
 * changes requery the save command. Its SaveExecuted event clears the dirty flags, notifies the
 * parent and marks the save as successful, which the save method checks to decide whether to close
 * the view.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ManageLocations
{
    public class EditInventoryLocationViewModel : BaseNavigationViewModel
    {
        #region Private Members
        /// <summary>
        /// Messenger token from the "ParentId" parameter; a successful save sends true to
        /// recipients registered with it.
        /// </summary>
        private String _parentId;
        /// <summary>
        /// Set true by LocationDetail_SaveExecuted, which must fire during the awaited Save for the
        /// view to close.
        /// </summary>
        private Boolean _isSaveSuccess;
        private InventoryLocationDetailViewModel _locationDetail;
        private RelayCommand _saveCommand;
        #endregion

        #region Public Properties
        public InventoryLocationDetailViewModel LocationDetail
        {
            get
            {
                return _locationDetail;
            }
            set
            {
                Set(() => LocationDetail, ref _locationDetail, value);
            }
        }
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        #region Constructors
        public EditInventoryLocationViewModel() : base("Edit Location", "Edit Location", null)
        {
        }
        #endregion

        #region Base Overrides
        public override async Task RefreshAsync(Object parameter)
        {
            // Any other parameter leaves the view without a detail; a dictionary missing
            // "ParentId" or "LocationId" throws from the indexer.
            if (parameter is Dictionary<String, Object> locationParameter)
            {
                _parentId = locationParameter["ParentId"] as String;
                String locationId = locationParameter["LocationId"] as String;
                await GetLocationDetail(locationId);
            }
        }
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        public override bool CanClose()
        {
            return !IsBusy;
        }
        #endregion

        #region Private Members
        private Boolean CanSave()
        {
            // Saving is enabled only once the loaded detail reports changes.
            return LocationDetail != null && LocationDetail.IsDirty;
        }
        private void Save()
        {
            _ = SaveLocationDetails();
        }
        private async Task SaveLocationDetails()
        {
            AddIsBusy();
            await LocationDetail.Save();
            RemoveIsBusy();
            // When the save did not report success, the view stays open and the command is
            // requeried so the user can try again.
            if (_isSaveSuccess)
            {
                CloseAfterSave();
            }
            else
            {
                RaiseCommandChanges();
            }
        }
        private async Task GetLocationDetail(String locationId)
        {
            InventoryLocationDetail locationDetail = null;

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = GetCurrentCancellationToken();
            try
            {
                locationDetail = await VMService.DataService.VesselServiceCoreAPI.GetInventoryLocationById(locationId, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A missing or cancelled lookup still produces an empty detail, so the view and the
            // handlers have an object to bind to.
            if (locationDetail != null)
            {
                LocationDetail = new InventoryLocationDetailViewModel(locationDetail, NavigationContext);
            }
            else
            {
                LocationDetail = new InventoryLocationDetailViewModel(NavigationContext);
            }
            // Handlers are attached to whichever detail was built and are detached again in
            // Cleanup.
            LocationDetail.PropertyChanged += LocationDetail_PropertyChanged;
            LocationDetail.SaveExecuted += LocationDetail_SaveExecuted;
        }
        private void LocationDetail_PropertyChanged(Object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }
        private void LocationDetail_SaveExecuted(Object sender, EvraTo.Framework.Common.Events.EventArgs<Boolean> eventArgs)
        {
            // Only a true result clears the dirty flags and notifies the parent; a false result
            // leaves everything as it was.
            if (eventArgs != null && eventArgs.Data)
            {
                _isSaveSuccess = eventArgs.Data;
                ClearIsDirty();
                if (LocationDetail != null)
                {
                    LocationDetail.ClearIsDirty();
                }
                if (!String.IsNullOrWhiteSpace(_parentId))
                {
                    Messenger.Default.Send(true, _parentId);
                }
            }
        }
        #endregion

        #region IDisposable Implementation
        public override void Cleanup()
        {
            if (LocationDetail != null)
            {
                LocationDetail.PropertyChanged -= LocationDetail_PropertyChanged;
                LocationDetail.SaveExecuted -= LocationDetail_SaveExecuted;
                LocationDetail.Cleanup();
                LocationDetail = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
