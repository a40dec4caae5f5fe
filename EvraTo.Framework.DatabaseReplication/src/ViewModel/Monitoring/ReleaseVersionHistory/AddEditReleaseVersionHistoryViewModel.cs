/*
 * Backs the dialog that adds or edits a release version history record. Initialise creates a
 * blank, active detail. RefreshAsync reads a dictionary parameter and, when it carries a release
 * version under UniqueIdentifier, switches to edit mode and replaces the detail with the first
 * matching record loaded from ReplicationCoreAPI. Property changes on the detail re-evaluate the
 * Save command, and SaveHistory, after validation, stamps creator and time, posts the record and
 * reports success, a duplicate or a failure. The Action passed in the parameter is invoked after a
 * successful save, letting the caller reload its list.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ReleaseVersionHistory
{
    public class AddEditReleaseVersionHistoryViewModel : BaseNavigationViewModel
    {
        #region <<< Fields >>>
        private bool _isEditMode;
        private ReleaseVersionHistoryDetailViewModel _details;
        private Action _action;
        private RelayCommand _saveHistoryCommand;
        #endregion

        #region <<< Properties >>>
        public bool IsEditMode
        {
            get { return _isEditMode; }
            set { Set(() => IsEditMode, ref _isEditMode, value); }
        }
        public ReleaseVersionHistoryDetailViewModel Details
        {
            get { return _details; }
            set { Set(() => Details, ref _details, value); }
        }
        public RelayCommand SaveHistoryCommand
        {
            get { return _saveHistoryCommand ?? (_saveHistoryCommand = new RelayCommand(SaveHistory, CanSaveHistory)); }
        }
        #endregion
        public AddEditReleaseVersionHistoryViewModel() : base("Add Release History")
        {
        }

        private bool CanSaveHistory()
        {
            // Save is only available while a detail with an entity exists;
            // SaveReleaseHistoryDetails repeats this check before doing any work.
            return Details != null && Details.Entity != null;
        }

        private void SaveHistory()
        {
            if (CanSaveHistory() && Details.Validate())
            {
                // The returned task is not awaited, so the command returns at once while the save
                // runs and reports its own outcome through dialogs.
                var saveMenuDetailAction = SaveReleaseHistoryDetails();
            }
        }
        private async Task SaveReleaseHistoryDetails()
        {
            if (CanSaveHistory())
            {
                AddIsBusy();

                ReplicationNewReqResponse response = new ReplicationNewReqResponse();
                ReleaseVersionHistoryDetail data = this.Details.Entity;

                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                try
                {
                    var _user = await VMService.UserSessionData.GetCurrentUser();
                    // CreatedBy falls back to an empty string when no current user is returned,
                    // and CreatedOn takes local time; both are set on every save, edits included.
                    data.CreatedBy = _user != null ? _user.UserId : "";
                    data.CreatedOn = DateTime.Now;

                    response = await VMService.DataService.ReplicationCoreAPI.SaveReleaseVersionHistory(data, token);
                }
                catch (OperationCanceledException) { }


                if (response != null)
                {
                    // Success needs both the flag and the exact message "Success"; a false flag
                    // with "Duplicate" means the release version is already on record, and any
                    // other combination is shown as a generic failure.
                    if (response.ValidationSuccess == true && response.ValidationMessage == "Success")
                    {
                        RemoveIsBusy();
                        RemoveIsDirty();
                        // The dialog closes and confirms before the caller's action runs, so the
                        // caller refreshes after this dialog is gone.
                        CloseAfterSave();
                        VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Information, "Release version history saved successfully.");
                        _action?.Invoke();
                    }
                    else if (response.ValidationSuccess == false && response.ValidationMessage == "Duplicate")
                        VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "Release version already exists, duplicate release version cannot be created.");
                    else
                        VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "Release version history not saved successfully.");
                }

                RemoveIsBusy();
            }
        }

        private async Task GetReleaseHistoryDetails(string releaseId)
        {
            List<ReleaseVersionHistoryDetail> data = new List<ReleaseVersionHistoryDetail>();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            try
            {
                data = await VMService.DataService.ReplicationCoreAPI.GetReleaseVersionHistoryList(releaseId, null, token);
            }
            catch (OperationCanceledException) { }

            if (data != null && data.Any())
            {
                // Only the first returned record is shown, even if the lookup by release id
                // matches several; the replacement detail gets its own PropertyChanged hook so
                // Save keeps tracking it.
                Details = new ReleaseVersionHistoryDetailViewModel(data.FirstOrDefault(), NavigationContext, false);
                Details.PropertyChanged += Details_PropertyChanged;
            }
        }
        public async override Task RefreshAsync(object parameter
           )
        {
            if (parameter != null)
            {
                var values = parameter as System.Collections.Generic.Dictionary<string, object>;
                // values is null when the parameter is not a dictionary, leaving releaseVersion
                // empty and _action null; an empty version keeps the blank detail from Initialise,
                // which is add mode.
                string releaseVersion = values?["UniqueIdentifier"] as string ?? "";
                _action = values?["Action"] as Action;
                if (!string.IsNullOrEmpty(releaseVersion))
                {

                    AddIsBusy();
                    IsEditMode = true;
                    Title = "Edit Release History";
                    // The finally block clears the busy state even if the load throws.
                    try
                    {
                        await GetReleaseHistoryDetails(releaseVersion);
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }

                // Runs in both add and edit modes, after any load has finished, on whichever
                // detail is current at that point.
                Details.SetStartMarkDirty();
            }
        }
        protected override void Initialise()
        {
            Details = new ReleaseVersionHistoryDetailViewModel(new ReleaseVersionHistoryDetail(), NavigationContext, false) { IsActive = true };
            Details.PropertyChanged += Details_PropertyChanged;
        }
        private void Details_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.RaiseCommandChanges();
        }
        public override bool CanClose()
        {
            // The dialog refuses to close while no context is present or a request has marked the
            // context busy.
            return NavigationContext is not null && !NavigationContext.IsBusy;
        }
        public override void RaiseCommandChanges()
        {
            if (_saveHistoryCommand != null)
            {
                _saveHistoryCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            if (Details is not null)
            {
                Details.PropertyChanged -= Details_PropertyChanged;
                Details.Cleanup();
                Details = null;
            }
            _action = null;
            _saveHistoryCommand = null;
            base.Cleanup();
        }
    }
}
