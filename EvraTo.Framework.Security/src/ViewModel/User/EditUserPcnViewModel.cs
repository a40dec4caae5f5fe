/*
 * Edits one user's PCN number. RefreshAsync reads the user id and a parent-refresh callback from a
 * dictionary parameter, then loads the user's display name and stored PCN. Editing PcnNumber marks
 * the model dirty and re-evaluates SaveCommand, which is enabled only while dirty. Save validates,
 * then sends the trimmed PCN to the shared API. When a result comes back, the user is alerted, the
 * callback runs on success, dirty state is cleared and the view closes.
 */
using EvraTo.Framework.Common.Extensions;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Security;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Security.ViewModel.User
{
    public class EditUserPcnViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Comes from the "Action" entry of the refresh parameter and is invoked only after a
        /// successful save, so the calling view can reload.
        /// </summary>
        private Action _refreshParentAfterSave;
        private string _selectedUserId;
        private string _userDisplayName;
        private string _pcnNumber;
        private RelayCommand _saveCommand;
        #endregion

        #region Properties 
        public string UserDisplayName
        {
            get
            {
                return _userDisplayName;
            }
            set
            {
                Set(() => UserDisplayName, ref _userDisplayName, value);
            }
        }

        public string PcnNumber
        {
            get
            {
                return _pcnNumber;
            }
            set
            {
                // Set reports whether the value actually changed, so assigning the same PCN again
                // neither marks the model dirty nor re-queries SaveCommand.
                if (Set(() => PcnNumber, ref _pcnNumber, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }  

        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        #endregion

        #region Constructors
        public EditUserPcnViewModel() : base("Change PCN", "Change PCN", null)
        {
            
        }
        #endregion

        #region methods

        /// <summary>
        /// Loads the selected user with a new cancellation token. A cancelled request leaves
        /// userDetail null, so no field is overwritten, and the busy state is still removed in the
        /// finally block.
        /// </summary>
        private async Task GetUserDetils()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            VesselUserMain userDetail = null;
            try
            {
                userDetail = await VMService.DataService.SSSharedAPI.GetVesselUserDetailById(_selectedUserId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (userDetail != null)
            {
                UserDisplayName = userDetail.UserDisplayName;
                // Writes the field directly instead of through PcnNumber, so loading the stored
                // value doesn't mark the model dirty; the notification below still updates the
                // bound view.
                _pcnNumber = userDetail.Pcnnumber;
                RaisePropertyChanged(() => PcnNumber);
            }
        }

        private bool CanSave()
        {
            return (IsDirty);
        }

        private void Save()
        {
            if(Validate())
            {
                _ = SaveUserPCNNumber();
            }
        }
        #endregion

        #region Queries
        private async Task SaveUserPCNNumber()
        {
            bool? result = false;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            try
            {
                // Surrounding spaces are removed before sending, e.g. " A123 " is stored as
                // "A123".
                result = await (VMService.DataService.SSSharedAPI.UpdateUserPCNNumber(new UpdateUserPCNNumberRequest { UserId = _selectedUserId,PCNNumber = PcnNumber.Trim() },token)).WithCatchCancellation();
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // A null result leaves the view open and dirty with no alert. True and false both
            // clear dirty state and close the view after the matching success or error alert.
            if (result.HasValue)
            {
                if (result == true)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "PCN Number changed successfully.");
                    if (_refreshParentAfterSave != null)
                    {
                        _refreshParentAfterSave();
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "PCN changed failed.");
                }
                ClearIsDirty();
                CloseAfterSave();
            }
        }

        #endregion

        #region validation

        private void AddValidationRules()
        {
            // Rejects null, empty or whitespace-only input, so "   " fails validation rather than
            // being trimmed and saved as an empty number.
            ValidationRules.Add(nameof(PcnNumber), delegate () { return string.IsNullOrWhiteSpace(PcnNumber) ? "PCN Number is mandatory." : null; });
        }
        #endregion

        #region override methods

        protected override void Initialise()
        {
            AddValidationRules();
        }
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null) SaveCommand.RaiseCanExecuteChanged();
        }

        public override async Task RefreshAsync(object parameter)
        {
            if (parameter is Dictionary<string, object> input)
            {
                // The dictionary indexer throws KeyNotFoundException if "SelectedId" or "Action"
                // is missing. An "Action" value that isn't an Action becomes null and is then
                // simply not called.
                _selectedUserId = input["SelectedId"].ToString();
                _refreshParentAfterSave = input["Action"] as Action;
                if (!string.IsNullOrWhiteSpace(_selectedUserId))
                {
                    await GetUserDetils();
                }
                Refresh(parameter);
            }
        }
        public override void Cleanup()
        {
            _refreshParentAfterSave = null;
            _saveCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
