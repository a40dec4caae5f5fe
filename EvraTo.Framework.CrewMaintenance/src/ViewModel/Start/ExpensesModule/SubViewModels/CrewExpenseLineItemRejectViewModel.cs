/*
 * Drives a dialog that rejects a set of crew expense line items, or marks them as needing
 * correction. Refresh reads the line item ids, the mode flag, an optional completion callback and
 * optional crew ids from a parameter dictionary. It then starts loading the matching reason list
 * and the current user. Save is enabled once a reason is picked and goes ahead only when the
 * remarks pass validation. It sends one request for all line items, shows the outcome, notifies
 * the crew ids when the request succeeded, then runs the callback and closes.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.Model.CrewNotifications;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServiceContracts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.SubViewModels
{
    public class CrewExpenseLineItemRejectViewModel : BaseNavigationViewModel
    {
        #region Private Members
        /// <summary>
        /// Callback supplied by the opener. It runs after every save that passes validation,
        /// whether the service reported success, an error or a cancellation, so the parent can
        /// reload its grid.
        /// </summary>
        private Action _onSaveActionCompleted = null;
        /// <summary>
        /// Crew ids to notify. It stays null when the opener passes none, and then no notifications
        /// are sent.
        /// </summary>
        List<String> _crewIds;
        /// <summary>
        /// Current user, loaded from Refresh. Its UserId is stamped as the creator of each
        /// notification.
        /// </summary>
        User _user;
        string _buttonLabel;
        private List<RejectionReason> _reasonList;
        private RejectionReason _selectedReason;
        private string _remarks;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;

        #endregion
        #region Public Properties
        /// <summary>
        /// Set from the IsCorrectionRequired parameter. True selects the correction-required
        /// reasons, service call and texts; false selects the rejection ones.
        /// </summary>
        public bool _isCorrectionRequired { get; set; }
        /// <summary>
        /// Ids of the expense detail lines, sent together in one request.
        /// </summary>
        public List<int> _lineItemIdsList { get; set; }

        public string ButtonLabel
        {
            get
            {
                return _buttonLabel;
            }

            set
            {
                Set(() => ButtonLabel, ref _buttonLabel, value);
            }
        }
        public List<RejectionReason> ReasonList
        {
            get
            {
                return _reasonList;
            }

            set
            {
                Set(() => ReasonList, ref _reasonList, value);
            }
        }

        public RejectionReason SelectedReason
        {
            get
            {
                return _selectedReason;
            }
            set
            {

                // Set returns true only when the value changed. Re-querying CanSave then enables
                // or disables the save button as a reason is picked or cleared.
                if (Set(() => SelectedReason, ref _selectedReason, value))
                {
                    _saveCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public string Remarks
        {
            get
            {
                return _remarks;
            }

            set
            {
                Set(() => Remarks, ref _remarks, value);
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first read, and gated by CanSave on a selected reason.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel));
            }
        }
        #endregion

        #region Ctor

        public CrewExpenseLineItemRejectViewModel() : base("Reject", "Reject")
        {
            // Validate checks this in Save. Whitespace-only remarks fail, as do empty or null
            // ones.
            AddPropertyValidation(() => Remarks, () => string.IsNullOrWhiteSpace(this.Remarks) ? "Remarks cannot be blank." : string.Empty);

        }

        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // CrewExpenseLineItems and IsCorrectionRequired must be present, because the
                // indexer throws for a missing key. The callback and the crew ids are optional and
                // are checked with ContainsKey.
                Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
                _lineItemIdsList = parameters["CrewExpenseLineItems"] as List<int>;
                _isCorrectionRequired = (bool)parameters["IsCorrectionRequired"];
                // The same text serves as both dialog title and button label, for example
                // "Correction Required" when the flag is true.
                Title = _isCorrectionRequired ? "Correction Required" : "Reject";
                ButtonLabel = Title;

                if (parameters.ContainsKey("CrewExpenseRefeshAction"))
                {
                    _onSaveActionCompleted = parameters["CrewExpenseRefeshAction"] as Action;
                }

                if (parameters.ContainsKey("CrewId"))
                {
                    _crewIds = parameters["CrewId"] as List<String>;
                }
            }

            // Both loaders are async void. They start without being awaited and run alongside the
            // user lookup that follows.
            if (_isCorrectionRequired)
                GetExpenseCorrectionRequiredReasonsList();
            else
                GetExpenseRejectionList();

            await GetUserDetails();
        }
        #endregion

        #region Methods  
        private async Task GetUserDetails()
        {
            AddIsBusy();
            try
            {
                // A cancelled lookup is swallowed and leaves _user unset.
                _user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async void GetExpenseCorrectionRequiredReasonsList()
        {
            List<RejectionReason> reason = null;
            AddIsBusy();
            try
            {
                reason = await VMService.DataService.CrewExpensesService.GetCorrectionRequiredReasons(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled, null or empty fetch leaves ReasonList unchanged, so the picker keeps
            // any earlier list.
            if (reason != null && reason.Any())
            {
                ReasonList = reason;
            }
        }

        private async void GetExpenseRejectionList()
        {
            List<RejectionReason> reason = null;
            AddIsBusy();
            try
            {
                // A default token never signals cancellation, so this fetch is not tied to the
                // view's current token the way the correction-reason fetch is.
                CancellationToken cancellationToken = new CancellationToken();
                reason = await VMService.DataService.CrewExpensesService.GetRejectionReasons(cancellationToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (reason != null && reason.Any())
            {
                ReasonList = reason;
            }
        }

        /// <summary>
        /// Decides when save button should be enabled.
        /// </summary>
        private bool CanSave()
        {
            return SelectedReason != null;
        }

        /// <summary>
        /// Calls the service to save data.
        /// </summary>
        private async void Save()
        {
            // Taken once, so the save call and the notifications that follow share the same token.
            CancellationToken token = GetCurrentCancellationToken();

            // Applies the Remarks rule from the constructor. If it fails, nothing is sent and the
            // dialog stays open.
            bool isValid = Validate();
            if (isValid)
            {
                // All selected line items share one reason and one remark.
                LineDetailActionReasonRequest request = new LineDetailActionReasonRequest
                {
                    ExpenseDetailIds = this._lineItemIdsList,
                    ReasonId = SelectedReason.Id,
                    Remark = Remarks
                };
                // Stays null if the call is cancelled; in that case neither branch below shows a
                // message.
                CrewExpenseResult<List<CrewExpenseError>> result = null;

                AddIsBusy();
                try
                {
                    result = _isCorrectionRequired
                        ? await VMService.DataService.CrewExpensesService.CorrectionRequiredExpenseDetails(request, token)
                        : await VMService.DataService.CrewExpensesService.RejectExpenseDetails(request, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                // Notifications are awaited before the callback and the close below, so the crew
                // alerts appear while the dialog is still open.
                if (result != null && result.Success)
                {
                    string successMessage = _isCorrectionRequired ? "Selected line item(s) marked as Correction Required" : "Selected line item(s) rejected successfully";
                    VMService.DialogService.AlertOnUI(MessageType.Success, successMessage);
                    if (_crewIds != null)
                    {
                        await SendNotification(token);
                    }
                }
                else if (result != null)
                {
                    // A failure shows the error message returned by the service.
                    VMService.DialogService.AlertOnUI(MessageType.Error, result.Error.ErrorMessage);
                    
                }
               
                // update the status in parent screen grid (line item status) to rejeceted
                if (_onSaveActionCompleted != null)
                {
                    _onSaveActionCompleted.Invoke();
                }

                // Closes after success, a service error or a cancellation alike.
                CloseAfterSave();

            }
        }
        /// <summary>
        /// Sends each crew id a notification, plus a second copy to crew ids that are registered
        /// mobile users. For example, crew ids A and B with only B registered gives three calls: A
        /// with delivery order 2, B with 2, then B with 0.
        /// </summary>
        private async Task SendNotification(CancellationToken token)
        {
            //To know CrewId mapped with MobileUserCrewId

            List<String> registerMobileCrewIds = await GetCrewRegisteredMobileUserIdsAsync(_crewIds, token);

            string title = _isCorrectionRequired ? "Expense needs correction" : "Expense claim rejected";
            string message = _isCorrectionRequired ? "You have submitted an expense claim that requires a correction, please login to your Crew Connect App."
                : "You have submitted an expense claim that has been rejected, please login to your Crew Connect App for further information.";
            // Holds only the most recent send result. It drives the per-crew error alert, and
            // after the loop the single success alert, which therefore reflects only the last crew
            // id processed.
            bool isnotificationSend = false;
            AddIsBusy();
            foreach (string crewId in _crewIds)
            {
                //To send notification to seafarer

                bool isCrewRegisteredMobileUser = ((registerMobileCrewIds != null && registerMobileCrewIds.Any()) && registerMobileCrewIds.Contains(crewId));

                // CreatedBy reads _user.UserId, so the user lookup started in Refresh must have
                // finished by now.
                UpdateCrewSeafarerNotification updateDetails = new UpdateCrewSeafarerNotification()
                {
                    CrewId = crewId,
                    Title = string.Format(title),
                    Message = string.Format(message),
                    Data = null,
                    Status = "0",
                    CategoryId = "VGR400000012",
                    Webhook = null,
                    AssignedDeliveryOrder = new List<string>() { "2" },
                    CreatedBy = _user.UserId,
                    CreatedOn = DateTime.Now,

                };

                try
                {
                    //Webhook is intended only seafarer

                    isnotificationSend = await VMService.DataService.CrewNotificationService.AddSeafarerNotification(updateDetails, token);

                    //To Send notification to registered mobile user

                    if (isCrewRegisteredMobileUser)
                    {
                        // The same object is sent again, so the second send differs from the first
                        // only in delivery order.
                        updateDetails.AssignedDeliveryOrder = new List<string>() { "0" };
                        isnotificationSend = await VMService.DataService.CrewNotificationService.AddSeafarerNotification(updateDetails, token);

                    }
                }
                catch (OperationCanceledException)
                {

                }

                // If the first send was cancelled, the value tested here is the one left by the
                // previous crew id.
                if (!isnotificationSend)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to send notification.");

                }
            }

            if (isnotificationSend)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Success! Crew will receive a Notification shortly with further details.");
            }

            RemoveIsBusy();
        }

        private void Cancel()
        {
            Close();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the crew ids that the crewing service reports as registered mobile users, or
        /// null if the call is cancelled.
        /// </summary>
        private async Task<List<String>> GetCrewRegisteredMobileUserIdsAsync(List<String> crewIdList, CancellationToken token)
        {
            CrewRegisteredMobileUserRequest request = new CrewRegisteredMobileUserRequest();

            List<string> crewIds = null;

            AddIsBusy();
            try
            {
                request.CrewIds = crewIdList;
                crewIds = await VMService.DataService.CrewingDataserviceAPI.GetCrewRegisteredMobileUserIds(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            return crewIds;
        }

        #endregion

        public override void Cleanup()
        {
            // Refresh stored the list objects passed by the opener, so Clear empties those same
            // instances before the references are dropped.
            if (_lineItemIdsList != null)
            {
                _lineItemIdsList.Clear();
                _lineItemIdsList = null;
            }
            if (_reasonList != null)
            {
                _reasonList.Clear();
                _reasonList = null;
            }
            // Cleared through the property, so bindings are notified and the save command is
            // re-queried before _saveCommand is dropped below.
            if (SelectedReason != null)
            {
                SelectedReason = null;
            }
            if (_crewIds != null)
            {
                _crewIds.Clear();
                _crewIds = null;
            }
            _user = null;
            _saveCommand = null;
            _cancelCommand = null;
            _onSaveActionCompleted = null;
            base.Cleanup();
        }


    }
}
