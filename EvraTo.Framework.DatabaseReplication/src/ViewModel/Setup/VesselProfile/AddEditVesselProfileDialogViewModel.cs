/*
 * A dialog for adding a new vessel sync profile or editing an existing one. RefreshAsync reads a
 * dictionary of options: a null "ProfilerId" starts a blank profile, and a value loads that
 * profile from ReplicationCoreAPI. The dialog listens to PropertyChanged on the profile wrapper,
 * which re-evaluates the Save command and keeps auto sync off while file sync is off. Save
 * validates the wrapper and sends its entity to the API. On a successful save it clears the dirty
 * flag, runs the parent's callback and closes. Cleanup unhooks the handler and drops the callback
 * and the command.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DatabaseReplication.Data;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.VesselProfile
{
    public class AddEditVesselProfileDialogViewModel : BaseNavigationViewModel
    {
        private Action _refreshParent;
        private VessProfilerDetailVMWrapper _profileDetail;
        private RelayCommand _saveCommand;

        public VessProfilerDetailVMWrapper ProfileDetail
        {
            get
            {
                return _profileDetail;
            }
            set
            {
                Set(() => ProfileDetail, ref _profileDetail, value);
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // The command is created on first access, so RaiseCommandChanges can tell from the
                // field whether anything is bound to it yet.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public AddEditVesselProfileDialogViewModel() : base("", "", null) { }

        private bool CanSave()
        {
            // A dirty wrapper always enables Save; otherwise the dialog's own IsDirty decides. For
            // example, with ProfileDetail null the result is just IsDirty.
            return (ProfileDetail == null || !ProfileDetail.IsDirty) ? IsDirty : true;
        }
        private void Save()
        {
            if (ProfileDetail != null && ProfileDetail.Validate())
            {
                // The task is kept in a local and not awaited, so Save returns at once while the
                // request and its result handling go on asynchronously.
                var task = SaveProfileDetail();
            }
        }

        private async Task SaveProfileDetail()
        {
            AddIsBusy();
            // Releases the current cancellation token before creating a new one, so each request
            // runs under its own token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // Stays null if the request is cancelled, so nothing after RemoveIsBusy reacts to a
            // cancelled save.
            ReplicationUpdateResponse<bool> result = null;
            try
            {
                result = await VMService.DataService.ReplicationCoreAPI.SaveVesselProfileDetail(ProfileDetail.Entity, token);
            }
            catch (OperationCanceledException)
            {
                //Ignore
            }
            RemoveIsBusy();
            if (result != null)
            {

                // Status 2 only shows the uniqueness alert; the dialog stays open and dirty so the
                // user can rename and save again.
                if (result.Status == 2)
                {
                    VMService.DialogService.Alert("Profiler name should be unique.");
                }
                else
                {
                    if (result.Status == 1)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Info, "Profile saved successfully.");
                    }
                    else if (result.Status == 0)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Failed to save profile.");
                        // Returning here skips the close path, so the dialog stays open with its
                        // edits after a failed save.
                        return;
                    }

                    // Any status other than 2 and the failure status 0 clears the dirty
                    // flag, refreshes the parent list and closes the dialog.
                    ClearIsDirty();
                    if (_refreshParent != null)
                        _refreshParent();
                    CloseAfterSave();
                }
            }
        }

        private async Task GetVesselProfilerDetail(int? selectedProfileId)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            VesselProfilerDetail result = null;
            try
            {
                // A null id is passed straight through, but RefreshAsync only calls this method
                // when the id has a value.
                result = await VMService.DataService.ReplicationCoreAPI.GetVesselProfilerDetailById(selectedProfileId, token);
            }
            catch (OperationCanceledException)
            {
                //Ignore
            }
            RemoveIsBusy();
            // If the load is cancelled or returns null, ProfileDetail is left as it was and no
            // handler is attached.
            if (result != null)
            {
                ProfileDetail = new VessProfilerDetailVMWrapper(result, NavigationContext, true);
                // This subscription is removed in Cleanup before the wrapper is cleaned up.
                ProfileDetail.PropertyChanged += OnVesselProfilePropertyChanged;
            }
        }

        private void OnVesselProfilePropertyChanged(object sender, PropertyChangedEventArgs property)
        {
            // Runs for every property change, so Save's enabled state follows the wrapper's dirty
            // flag as the user edits.
            RaiseCommandChanges();

            if (ProfileDetail != null)
            {
                if (property != null)
                {
                    // When IsFileSync becomes null or false, IsFileAutoSync is forced to false, so
                    // auto sync can't stay on without file sync.
                    if (property.PropertyName == GetPropertyName(() => ProfileDetail.IsFileSync) && (ProfileDetail.IsFileSync == null || ProfileDetail.IsFileSync?.Equals(false) == true))
                    {
                        ProfileDetail.IsFileAutoSync = false;
                    }
                }
            }

        }
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter == null)
            {
                return;
            }
            var input = parameter as Dictionary<string, object>;

            // Both keys must be present; VesselProfileCollectionViewModel.ExecuteEdit supplies
            // "ProfilerId" and "Action". The (int?) cast accepts a boxed int or null.
            var selectedProfileId = (int?)input["ProfilerId"];
            _refreshParent = (Action)input["Action"];
            // The id's presence selects the mode: a value means Edit and a load from the API, null
            // means Add with an empty VesselProfilerDetail.
            if (selectedProfileId.HasValue)
            {
                Title = "Edit Profile";
                Description = "Edit Profile";
                await GetVesselProfilerDetail(selectedProfileId);

            }
            else
            {
                Title = "Add Profile";
                Description = "Add Profile";
                ProfileDetail = new VessProfilerDetailVMWrapper(new VesselProfilerDetail(), NavigationContext, true);
                ProfileDetail.PropertyChanged += OnVesselProfilePropertyChanged;
            }
        }

        public override void RaiseCommandChanges()
        {
            // Checks the field rather than the property, so raising changes does not create the
            // command.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // Closing is blocked while a load or save holds the busy count, so a request can't
            // finish against a closed dialog.
            if (IsBusy)
            {
                //Dialog is busy, disallow close
                return false;
            }
            else
            {
                return true;
            }
        }

        public override void Cleanup()
        {
            if (ProfileDetail != null)
            {
                // The handler is detached before the wrapper is cleaned up and released, so the
                // wrapper no longer calls back into this view model.
                ProfileDetail.PropertyChanged -= OnVesselProfilePropertyChanged;
                ProfileDetail.Cleanup();
                ProfileDetail = null;
            }
            _refreshParent = null;
            _saveCommand = null;

            base.Cleanup();
        }
    }
}
