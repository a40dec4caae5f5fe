/*
 * Backs a confirmation dialog that submits an inter-company general ledger voucher request.
 * RefreshAsync reads the request, the company details, the document count, the status and the
 * caller's callbacks from a dictionary. It then re-raises the status-driven texts, starts a
 * background lookup of whether the company requires documents, and adds a rejection-reason rule
 * when the status is Rejected. Save blocks when documents are required but none are attached, then
 * validates and sends the request. On success it broadcasts "Refresh", calls the close callback
 * and then the export callback. Cleanup drops the callbacks and the company details.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;

namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselGeneralLedgerConsolidated
{
    public class SaveInterCoDataEntryDialogViewModel : BaseNavigationViewModel
    {
        #region Declaration        
        /// <summary>
        /// Supplied by the caller under "ClosedAction"; receives the saved responses and the
        /// IsExport flag, only after a save that returns results.
        /// </summary>
        private Action<List<InterCoGLVoucherResponse>, bool> _saveClosed;
        /// <summary>
        /// Supplied under "ExportAction"; Save passes true only when the save returned results and
        /// IsExport is set, and false otherwise.
        /// </summary>
        private Action<bool> _exportData;
        private AccCompanyDetail _accoutingCompanyDetails;
        private IntercoGeneralLedgerVoucherRequest _saveInterCoRequest;
        /// <summary>
        /// Taken from "VoucherDocumentCount"; feeds the attached-documents message, the KPI and the
        /// document-required check.
        /// </summary>
        private int _voucherDocumentCount;
        /// <summary>
        /// Set by the caller; decides the posting message, the button text and whether a rejection
        /// reason must be given.
        /// </summary>
        private GLVoucherStatus Status;
        /// <summary>
        /// Filled in asynchronously by GetDocumentRequiredFlag, and stays false until the settings
        /// arrive or if the lookup is cancelled or returns null.
        /// </summary>
        bool IsDocRequired;        
        bool _isExport = false;
        private string _reasonForRejection;
        #endregion       

        #region Properties

        public bool IsExport
        {
            get => _isExport;
            set => Set(() => IsExport, ref _isExport, value);
        }

        public string DocumentsAttachedMessage
        {
            get
            {
                // The second argument is always passed as 0.
                return Ledger.Model.Messages.DocumentsAttachedOnSaveMessage(_voucherDocumentCount, 0);
            }
        }

        public KPI DocumentsAttachedKPI
        {
            get
            {
                return DocumentsAttachedKPIOnSave(_voucherDocumentCount);
            }
        }

        public string PostingMessage
        {
            get
            {
                // Submitted and ApprovedAndPosted share the posting text, Rejected gets its own,
                // and every other status, including the default value, falls back to the draft
                // text.
                if (Status == GLVoucherStatus.Submitted || Status == GLVoucherStatus.ApprovedAndPosted)
                {
                    return Messages.EntryToBePostedToGLTransactionMessage;
                }
                else if (Status == GLVoucherStatus.Rejected)
                {
                    return Messages.EntryToBeSavedAsRejectedMessage;
                }
                else
                {
                    return Messages.EntryToBeSavedAsDraftMessage;
                }
            }
        }

        public string SaveCommandContent
        {
            get
            {
                if (Status == GLVoucherStatus.Submitted || Status == GLVoucherStatus.ApprovedAndPosted)
                {
                    return "Approve and Post";
                }
                else
                {
                    return "Submit";
                }
            }
        }

        public bool IsReject
        {
            get => Status == GLVoucherStatus.Rejected;
        }

        public string ReasonForRejection
        {
            get => _reasonForRejection;
            set
            {
                // Set returns true only when the value actually changes, so re-entering the same
                // text does not mark the dialog dirty.
                if (Set(() => ReasonForRejection, ref _reasonForRejection, value))
                {
                    AddIsDirty();
                }
            }
        }

        #endregion

        #region Commands

        private RelayCommand _saveCommand;
        /// <summary>
        /// Created lazily on first access; Cleanup nulls the field, so a later access builds a new
        /// command.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        #endregion

        #region Constructor

        public SaveInterCoDataEntryDialogViewModel() : base(String.Empty, String.Empty)
        {
            _accoutingCompanyDetails = new AccCompanyDetail();            
        }

        #endregion

        #region Public methods

        public async override Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // Each key is optional, and a missing key leaves the field's previous value in
                // place.
                var parameters = parameter as Dictionary<string, object>;
                if (parameters.ContainsKey("SaveInterCoRequest"))
                {
                    _saveInterCoRequest = (IntercoGeneralLedgerVoucherRequest)parameters["SaveInterCoRequest"];
                }
                if (parameters.ContainsKey(EvraTo.Framework.Common.ModuleNavigation.Ledger.Constants.AccountingCompanyDetails))
                {
                    _accoutingCompanyDetails = (AccCompanyDetail)parameters[EvraTo.Framework.Common.ModuleNavigation.Ledger.Constants.AccountingCompanyDetails];
                }
                if (parameters.ContainsKey("VoucherDocumentCount"))
                {
                    _voucherDocumentCount = (int)parameters["VoucherDocumentCount"];
                }
                if (parameters.ContainsKey("Status"))
                {
                    Status = (GLVoucherStatus)parameters["Status"];
                }


                // These properties are computed from the fields set above and have no setters, so
                // the bindings only refresh through these explicit notifications.
                RaisePropertyChanged(() => IsReject);
                RaisePropertyChanged(() => ReasonForRejection);
                RaisePropertyChanged(() => PostingMessage);
                RaisePropertyChanged(() => DocumentsAttachedMessage);
                RaisePropertyChanged(() => DocumentsAttachedKPI);
                RaisePropertyChanged(() => SaveCommandContent);


                // For example, a CoyId of "ABC" gives "General Ledger Transaction - ABC", while a
                // null or empty CoyId appends null, leaving just "General Ledger Transaction".
                Title = "General Ledger Transaction" + (!string.IsNullOrEmpty(_accoutingCompanyDetails.CoyId) ? " - " + _accoutingCompanyDetails.CoyId : null);
                // The task is discarded, so RefreshAsync carries on without waiting and
                // IsDocRequired is set whenever the lookup completes.
                _ = GetDocumentRequiredFlag();
                if (parameters.ContainsKey("ClosedAction") && parameters["ClosedAction"] != null)
                {
                    // The as cast yields null for a delegate of any other type.
                    _saveClosed = (parameters["ClosedAction"] as Action<List<InterCoGLVoucherResponse>, bool>);
                }
                if (parameters.ContainsKey("ExportAction"))
                {
                    _exportData = (Action<bool>)parameters["ExportAction"];
                }
                // The rejection-reason rule is registered only when the status is Rejected at
                // refresh time.
                if (IsReject)
                {
                    AddValidationRules();
                }
                RaiseCommandChanges();
            }
        }

        public override void RaiseCommandChanges()
        {
            // The null check covers a refresh that happens before the command has ever been
            // requested.
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #endregion

        #region Save and navigation control
        protected async void Save()
        {
            // For example, with IsDocRequired true and a count of 0, the alert shows and the
            // dialog stays open.
            if ((IsDocumentRequired()))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, Ledger.Model.Messages.NoDocumentsAttached);
                return;
            }

            if (CanSave() && Validate())
            {
                ReleaseCurrentCancelationToken();

                AddIsBusy();
                List<InterCoGLVoucherResponse> result = new List<InterCoGLVoucherResponse>();
                try
                {
                    // This is the same request object the caller passed in, so the rejection
                    // reason is written onto the caller's instance.
                    IntercoGeneralLedgerVoucherRequest request = _saveInterCoRequest;
                    request.ReasonForRejection = ReasonForRejection;

                    // If the call is cancelled, result keeps the empty list created above, so
                    // control falls into the failure branch.
                    result = await VMService.DataService.SSFinanceAPI.SaveIntercoGeneralLedgerVoucher(request, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                    //intentationally empty                    
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A null or empty response counts as a failed save.
                if ((result != null) && (result.Any()))
                {
                    // Sends a boolean on the default messenger under the "Refresh" token for any
                    // listeners registered on it.
                    Messenger.Default.Send(true, "Refresh");
                    VMService.DialogService.AlertOnUI(MessageType.Message, "Inter company vouchers saved successfully.");
                    
                    if (NavigationContext != null && NavigationContext.IsDirty)
                        ClearIsDirty();

                    // The close callback runs first, then the export callback with the IsExport
                    // choice.
                    _saveClosed.Invoke(result, IsExport);

                    if (IsExport)
                    {
                        _exportData.Invoke(true);
                    }
                    else
                    {
                        _exportData.Invoke(false);
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Voucher save cannot be initiated.");
                    _exportData.Invoke(false);
                }
            }
            else
            {
                return;
            }
            // Runs after both a successful and an unsuccessful save, so the dialog closes in
            // every case except the missing-document alert and a failed validation.
            Close();
        }

        private bool CanSave()
        {
            return true;
        }

        private async Task GetDocumentRequiredFlag()
        {
            // Reset at the start so a value from an earlier refresh does not carry over while the
            // new lookup is pending.
            IsDocRequired = false;
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                // The settings are looked up by the CoyId of the company details received in
                // RefreshAsync.
                var result = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanySettingsById(_accoutingCompanyDetails.CoyId, token);

                if (result != null)
                {
                    // The nullable flag maps to true only when it holds true; null and false both
                    // give false.
                    IsDocRequired = result.CoyDocForVoucherSubmitRequired is true ? result.CoyDocForVoucherSubmitRequired.Value : false;
                }
            }
            catch (OperationCanceledException)
            {
                //intentionally empty
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool IsDocumentRequired()
        {
            // For example, required with 2 documents gives false and lets the save go on, while
            // required with 0 documents gives true.
            return (IsDocRequired && _voucherDocumentCount <= 0);
        }

        public void AddValidationRules()
        {
            if (IsReject)
            {
                // An empty string means the property is valid, and a reason of only whitespace
                // counts as missing.
                AddPropertyValidation(() => ReasonForRejection, () =>
                {
                    return (string.IsNullOrWhiteSpace(ReasonForRejection)) ? "Reason for rejection is missing" : string.Empty;
                });
            }
        }

        /// <summary>
        /// The result is Critical only for a vessel-type company with no documents, and Normal
        /// otherwise; for example, a vessel with 0 documents is Critical and a vessel with 1 is
        /// Normal.
        /// </summary>
        public KPI DocumentsAttachedKPIOnSave(int voucherDocumentCount)
        {
            if (_accoutingCompanyDetails != null)
            {
                if (_accoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Vessel && voucherDocumentCount <= 0)
                {
                    return KPI.Critical;
                }
            }
            return KPI.Normal;
        }

        private void SendRequestMessenger(string _reportRequestId)
        {
            // Builds a queue request that opens the downloaded file and shows a success message,
            // then broadcasts it as a data change tagged with this view's navigation ID.
            var customQueueRequest = new CustomQueueRequest();
            customQueueRequest.RequestId = _reportRequestId;
            customQueueRequest.OpenDownloadedFile = true;
            customQueueRequest.ShowFileDownloadedMessage = true;
            customQueueRequest.SuccessMessage = "Auto attach FR document(s) successfully.";

            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(customQueueRequest, ChangeTypes.Data, NavigationContext.ID));
        }
        #endregion

        #region Clean up
        public override void Cleanup()
        {
            // Dropping the company details and the delegates means the dialog no longer holds
            // references to the caller's objects after cleanup.
            if (_accoutingCompanyDetails != null)
            {
                _accoutingCompanyDetails = null;
            }
            _saveClosed = null;
            _saveCommand = null;
            _exportData = null;
            base.Cleanup();
        }
        #endregion
    }
}
