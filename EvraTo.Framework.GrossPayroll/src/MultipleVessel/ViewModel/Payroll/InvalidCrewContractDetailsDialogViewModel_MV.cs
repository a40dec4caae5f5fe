/*
 * Shows seafarers whose payroll cannot proceed because they have no contract or more than one, and
 * lets the user start a crew data sync. Refresh reads a dictionary: an offsigner flag sets the
 * button label and note text, each invalid contract response is wrapped in
 * InvalidCrewContractResponseWrapperViewModel, and an optional close callback is kept. SyncCommand
 * sends a sync request for the pay id of the first listed row, broadcasts the returned id through
 * the messenger and closes the dialog on success. Close runs the stored callback before the base
 * close, and Cleanup releases the list, the command and the callback.
 */
namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    #region Usings
   
    using System;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using System.Collections.Generic;
    using System.Linq;
    using EvraTo.Contracts.Custom.GrossPayroll;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.GrossPayroll.ViewModel.Data;
    
    #endregion


    public class InvalidCrewContractDetailsDialogViewModel_MV : BaseNavigationViewModel
    {

        #region Members
        /// <summary>
        /// Set from IsCalledForOffsigner; when true, it selects the Continue wording, which lets
        /// processing go on for the valid seafarers.
        /// </summary>
        bool _isForOffsignerCrews = false;
        /// <summary>
        /// Optional callback taken from the OnClosed key and run by Close.
        /// </summary>
        private Action _OnClosed = null;
        #endregion

        #region Properties

        private SpecialisedObservableCollection<InvalidCrewContractResponseWrapperViewModel> _invalidCrewContractList;
        /// <summary>
        /// InvalidCrewContractList
        /// </summary>
        public SpecialisedObservableCollection<InvalidCrewContractResponseWrapperViewModel> InvalidCrewContractList
        {
            get { return _invalidCrewContractList; }
            set { Set(() => InvalidCrewContractList, ref _invalidCrewContractList, value); }
        }

        private string _closeButtonLabel;
        /// <summary>
        /// CloseButtonLabel
        /// </summary>
        public string CloseButtonLabel
        {
            get { return _closeButtonLabel; }
            set { Set(() => CloseButtonLabel, ref _closeButtonLabel, value); }
        }

        private string _noteText;
        /// <summary>
        /// NoteText
        /// </summary>
        public string NoteText
        {
            get { return _noteText; }
            set { Set(() => NoteText, ref _noteText, value); }
        }


        private RelayCommand _syncCommand;
        /// <summary>
        /// Gets the SyncCommand.
        /// </summary>
        public RelayCommand SyncCommand
        {
            get
            {
                // Created on first read and cached until Cleanup sets the field to null.
                return _syncCommand ??
                       (_syncCommand =
                        new RelayCommand(SyncCrewDetails));
            }
        }

        #endregion
        public InvalidCrewContractDetailsDialogViewModel_MV()
            : base("Missing or Multiple Contracts", "Missing or Multiple Contracts", null)
        {

        }
        #region Methods
        /// <summary>
        /// A non-null parameter is expected to be a Dictionary&lt;string, object&gt; holding
        /// IsCalledForOffsigner as a bool and invalidCrewContracts as a
        /// List&lt;InvalidCrewContractResponse&gt;. OnClosed is the only key checked for presence.
        /// A null parameter leaves the dialog unchanged.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var param = parameter as Dictionary<string, object>;

                // The value is unboxed with a direct cast, so it must be a bool.
                _isForOffsignerCrews = (bool)param["IsCalledForOffsigner"];
                if (_isForOffsignerCrews)
                {
                    CloseButtonLabel = "Continue";
                    NoteText = " The following seafarer(s) have either no contracts or multiple contracts available. Hence, the payroll cannot be processed further. Kindly contact the relevant crew manager to create a contract if it is missing or in case of multiple contracts, mark the irrelevant as inactive to process further. You can still process the payroll for the valid seafarers. Click on Continue to proceed further.";
                }
                else
                {
                    CloseButtonLabel = "Close";
                    NoteText = " The following seafarer(s) have either no contracts or multiple contracts available. Hence, the payroll cannot be processed further. Kindly contact the relevant crew manager to create a contract if it is missing or in case of multiple contracts, mark the irrelevant as inactive to process further.";
                }
                var res = param["invalidCrewContracts"] as List<InvalidCrewContractResponse>;
                // The list is rebuilt on each Refresh, and its rows keep the order of the response
                // list.
                InvalidCrewContractList = new SpecialisedObservableCollection<InvalidCrewContractResponseWrapperViewModel>();
                InvalidCrewContractList.AddRange(res.Select(item => new InvalidCrewContractResponseWrapperViewModel(item, NavigationContext)));

                if (param.ContainsKey("OnClosed"))
                {
                    _OnClosed = param["OnClosed"] as Action;
                }

            }
        }


        /// <summary>
        /// Declared async void so the command can start it without awaiting. With a null or empty
        /// list, no request is sent.
        /// </summary>
        private async void SyncCrewDetails()
        {
            if (_invalidCrewContractList != null && _invalidCrewContractList.Any())
            {
                // Only the first row's PayId is sent, so one request covers the whole list shown;
                // estimated earnings are processed in the same sync.
                var request = new SyncCrewDataRequest()
                {
                    PayId = _invalidCrewContractList.FirstOrDefault().PayId,
                    ProcessEstimatedEarnings =true
                };
                string response = null;
                // The busy indicator is added before the call and removed in finally, so it clears
                // whether the call returns, is cancelled or throws.
                AddIsBusy();
                var token = GetCurrentCancellationToken();
                // A cancellation is caught here and leaves response null, which then leads to the
                // failure alert below.
                try
                {
                    response = await VMService.DataService.GrossPayrollServiceCoreAPI.SyncCrewDataToPayrollBatch_MV(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A non-blank response is treated as the sync request id. It is sent to recipients
                // registered for the SetSyncRequestIdToken token, then a success alert is shown
                // and the dialog closes.
                if (!string.IsNullOrWhiteSpace(response))
                {
                    Messenger.Default.Send(response, "SetSyncRequestIdToken");
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Crew data sync initiated.");
                    CloseAfterSave();
                    
                }
                else
                { 
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Crew data sync initiation failed."); }
            }
        }
        #endregion

        /// <summary>
        /// The stored callback runs before base.Close, so the caller is notified first.
        /// </summary>
        public override void Close()
        {
            if (_OnClosed != null)
            {
                _OnClosed();
            }
            base.Close();
        }
        /// <summary>
        /// The list's Cleanup runs before the field is nulled. The command and callback are dropped
        /// as well, so a later read of SyncCommand builds a new command.
        /// </summary>
        public override void Cleanup()
        {
            if (_invalidCrewContractList != null)
            {
                _invalidCrewContractList.Cleanup();
                _invalidCrewContractList = null;
            }

            _syncCommand = null;
            _OnClosed = null;
            base.Cleanup();
        }

    }
}
