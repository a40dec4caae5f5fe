/*
 * Runs the save workflow for a ledger data-entry voucher. PassVoucherForSaving checks whether
 * approval is required, sets the voucher status and checks that the voucher balances. It then
 * builds a summary view model and passes it to the navigation service, along with
 * DisplayAlertAfterSave and ExportData as callbacks. For queued saves,
 * SendRequestIdForNotification stores VoucherCreateRequestId and broadcasts the request, and
 * AfterVoucherSaved matches the response back by that ID before showing the result. The methods
 * share state through _isExport, VoucherCreateRequestId, _oldStatus and the
 * _savingAsDraft/_savingAsApproved/_savingAsRejected flags. Helpers clear dirty tracking, delete
 * cloud documents of removed lines and prepare header-document uploads.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class DataEntryTabViewModel
    {
        #region Methods

        /// <summary>
        /// Only lines that are not before the cut-off are checked. ForEach calls Validate on every
        /// such line instead of stopping at the first failure, so all invalid lines get flagged.
        /// Returns true when DataEntry is null or every line is before the cut-off.
        /// </summary>
        private bool ValidateJournal()
        {
            // Stays true unless at least one checked line fails validation.
            bool result = true;

            if (DataEntry != null && DataEntry.Any(x => !x.IsBeforeCutOff))
            {
                DataEntry.Where(x => !x.IsBeforeCutOff).ToList().ForEach(x =>
                {
                    if (!x.Validate())
                    {
                        result = false;
                    }
                });
            }

            return result;
        }

        /// <summary>
        /// Does nothing without a navigation context. Otherwise it marks the voucher busy and
        /// stores the request ID, so AfterVoucherSaved can recognise the matching queue response.
        /// </summary>
        private void SendRequestIdForNotification(string voucherSaveRequestId)
        {
            if (NavigationContext != null)
            {
                if (_voucher != null)
                {
                    _isBusyStatusChanged(_voucher, true);
                }

                VoucherCreateRequestId = voucherSaveRequestId;
                CustomQueueRequest request = new CustomQueueRequest { RequestId = voucherSaveRequestId, HideDownloadedDocumentOnUI = false };
                // The message carries the navigation context ID, which ties the queued request to
                // this tab.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(
                            new EntityChangedMessage<Framework.Common.Model.CustomQueueRequest>(request,
                                                                                                ChangeTypes.Added,
                                                                                                base.NavigationContext.ID)
                                                                                                );  //pass context id
            }
        }

        /// <summary>
        /// Callback from the save dialog. When no queued request is pending, the export runs at
        /// once and is flagged as coming from the dialog. Otherwise only _isExport is recorded, and
        /// DisplayAlertAfterSave exports once the queued save reports back.
        /// </summary>
        private void ExportData(bool isExport)
        {
            _isExport = isExport;
            _IsExportFromDialog = false;
            if (isExport && string.IsNullOrWhiteSpace(VoucherCreateRequestId))
            {
                _IsExportFromDialog = true;
                ExportDataEntryList();
            }
        }

        /// <summary>
        /// This is async void, so callers cannot await it or observe its exceptions. It does
        /// nothing when the voucher number is empty or Parameter is null. isCalledForBatchSave is
        /// not read in the body.
        /// </summary>
        private async void DisplayAlertAfterSave(string voucherNumberSaved, bool isExport, bool isCalledForBatchSave = false)
        {
            if (!string.IsNullOrEmpty(voucherNumberSaved))
            {

                if (Parameter != null)
                {
                    _isBusyStatusChanged(_voucher, false);
                    _newVoucherNo = voucherNumberSaved;
                    LedgerCustomEntity savedData = new LedgerCustomEntity();

                    // The request ID is cleared before the awaited export so that the export path
                    // runs once per queued save. isExport is then set to false, so the steps below
                    // no longer hold the tab open for the export.
                    if (!string.IsNullOrWhiteSpace(VoucherCreateRequestId) && _isExport)
                    {
                        VoucherCreateRequestId = null;
                        await ExportDataEntryListAsync();
                        isExport = false;
                    }

                    savedData = Parameter.Entity;
                    savedData.VoucherNo = voucherNumberSaved;

                    DialogParameters dialogParameters = new DialogParameters();

                    // Each voucher status maps to an alert text and a CallingView. For example,
                    // Approve gives "awaiting for Approval" with RetrievePendingApprovalVouchers.
                    // Any status not listed falls back to the generic "saved successfully" with
                    // EditVoucher.
                    if (_voucher.Status == GLVoucherStatus.Draft)
                    {
                        dialogParameters.Content = string.Format("Voucher Number {0} saved as draft successfully.", voucherNumberSaved);
                        savedData.CallingView = Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.RetrieveDraftVouchers;
                    }
                    else if (_voucher.Status == GLVoucherStatus.Approve)
                    {
                        dialogParameters.Content = string.Format("Voucher Number {0} awaiting for Approval.", voucherNumberSaved);
                        savedData.CallingView = Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.RetrievePendingApprovalVouchers;
                    }
                    else if (_voucher.Status == GLVoucherStatus.Approved)
                    {
                        dialogParameters.Content = string.Format("Voucher Number {0} approved successfully.", voucherNumberSaved);
                        savedData.CallingView = Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.EditVoucher;

                    }
                    else if (_voucher.Status == GLVoucherStatus.Rejected)
                    {
                        dialogParameters.Content = string.Format("Voucher Number {0} rejected successfully.", voucherNumberSaved);
                        savedData.CallingView = Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.RejectedVoucher;
                    }
                    else
                    {
                        dialogParameters.Content = string.Format("Voucher Number {0} saved successfully.", voucherNumberSaved);
                        savedData.CallingView = Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.EditVoucher;
                    }

                    // The header document is saved under the company ID and the new voucher number
                    // before any listeners are told to refresh.
                    await SaveHeaderDocument(savedData.AccoutingCompanyDetails.CoyId, savedData.VoucherNo);

                    // Broadcasts true with the "Refresh" token so that subscribed views reload.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<bool>(true, "Refresh");

                    // Runs when the user closes the alert. Dirty tracking and the navigation
                    // context are cleared first, so the tab no longer counts as changed when the
                    // close decision is made.
                    dialogParameters.Closed = new Action<bool?>((bool? returnValue) =>
                    {
                        bool isCloseTab = false;

                        RemoveDeletedAndChangedTrack();
                        ClearNavigationContext();

                        if (Parameter != null)
                        {
                            // By De Morgan, this is true when the calling view is
                            // RetrievePendingApprovalVouchers and the status is Approved or
                            // Rejected. It is also true when the calling view is UndoJournalEntry,
                            // and whenever it is RejectedVoucher.
                            if (!((Parameter.Entity.CallingView != Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.RetrievePendingApprovalVouchers || _voucher.Status != GLVoucherStatus.Approved) &&
                          (Parameter.Entity.CallingView != Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.RetrievePendingApprovalVouchers || _voucher.Status != GLVoucherStatus.Rejected) &&
                            Parameter.Entity.CallingView != Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.UndoJournalEntry) || Parameter.Entity.CallingView == Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.RejectedVoucher)
                            {
                                // A context that is still dirty keeps the tab open. An export in
                                // progress also prevents the close.
                                if (NavigationContext != null && !NavigationContext.IsDirty)
                                {
                                    isCloseTab = true;
                                    if (!isExport)
                                    {
                                        // If the calling tab is Dataentry close the Tab only
                                        NavigationContext.Close();
                                    }
                                }
                            }
                        }
                        // Reset here as well as at the end of PassVoucherForSaving, so the next
                        // save starts without a pending draft, approve or reject mode.
                        _savingAsDraft = false;
                        _savingAsApproved = false;
                        _savingAsRejected = false;

                    });

                    // Drafts stay open and get refreshed through the callback. Every other status
                    // clears the context and closes the tab before the alert appears, unless an
                    // export is running.
                    if (_voucher.Status == GLVoucherStatus.Draft)
                    {
                        //Send Saved Entity as parameter for the Below  Refresh Action to Refresh Draft
                        if (_refreshAfterSave != null)
                            _refreshAfterSave(savedData);
                    }
                    else
                    {
                        ClearNavigationContext();
                        if (!isExport)
                            base.NavigationContext.Close();
                    }

                    base.VMService.DialogService.Alert(dialogParameters);
                }
            }
        }

        /// <summary>
        /// Handles queue responses. Responses whose ResponseId differs from VoucherCreateRequestId
        /// are ignored, which includes every response once the ID has been cleared.
        /// </summary>
        private void AfterVoucherSaved(object sender, Framework.Common.Model.CustomQueueResponse voucherSavedMessage)
        {
            if (voucherSavedMessage != null && string.Equals(voucherSavedMessage.ResponseId, VoucherCreateRequestId))
            {
                string messageContent = voucherSavedMessage.MessageContent;
                if (voucherSavedMessage.IsSuccess)
                {
                    _isBusyStatusChanged(_voucher, false);

                    if (!string.IsNullOrWhiteSpace(messageContent))
                    {
                        // Takes the 8 characters that follow the 15-character prefix "Voucher
                        // Number ". For example, "Voucher Number AB123456 saved" yields
                        // "AB123456". Substring throws if the message is shorter than 23
                        // characters.
                        int startIndex = "Voucher Number ".Length;
                        string voucherNumber = messageContent.Substring(startIndex, 8);
                        // Not awaited, because DisplayAlertAfterSave is async void. Tab visibility
                        // is updated straight away.
                        DisplayAlertAfterSave(voucherNumber, _isExport);
                    }
                    if (_changeTabsVisibility != null)
                        _changeTabsVisibility();
                }
                else
                {
                    // A failed response shows an error and triggers a refresh only when it carries
                    // message text. An empty failure message produces no feedback.
                    if (!string.IsNullOrWhiteSpace(messageContent))
                    {
                        base.VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, messageContent);
                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<bool>(true, "Refresh");
                    }
                }
            }
        }

        /// <summary>
        /// Async void. It returns early with an error alert on balance failures, and in that case
        /// the _savingAs flags are not reset. The approval lookup and document count are awaited
        /// before the balance checks run.
        /// </summary>
        private async void PassVoucherForSaving()
        {
            bool RequiredApproval = false;
            int voucherDocumentCount = 0;

            // When saving as rejected or approved, the approval lookup and the status snapshot are
            // skipped, and RequiredApproval stays false.
            if (!_savingAsRejected && !_savingAsApproved)
            {
                base.ReleaseCurrentCancelationToken();
                var token = base.CreateCurrentCancelationToken();
                AccCompanyDetail accCompanyDetail = await base.VMService.DataService.AccountsServiceCoreAPI.GetAccCompanySettingsById(Parameter.Entity.AccoutingCompanyDetails.CoyId, token);
                if (accCompanyDetail != null)
                {
                    // The entity approval setting applies only to Entity-type companies. Every
                    // other company type uses the vessel setting.
                    bool isApproveLedgeRactiverequire = Parameter.Entity.AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity ? base.VMService.ModuleService.GlobalSettings.IsVesselLedgerApprovalAvailable : base.VMService.ModuleService.GlobalSettings.IsEntityLedgerApprovalAvailable;
                    // The whole && chain is the ternary's condition. RequiredApproval is true only
                    // when the voucher is neither Accrual nor Reversal, the global setting is on,
                    // and the company's CoyReqApproval is set to true.
                    RequiredApproval = _voucher.VoucherType != JournalType.Accrual && _voucher.VoucherType != JournalType.Reversal && isApproveLedgeRactiverequire && accCompanyDetail.CoyReqApproval.HasValue ? accCompanyDetail.CoyReqApproval.Value : false;
                }

                // The first call records the original status. Later calls restore it, which undoes
                // the status change made further down. For example, a Draft moved to Approve by
                // one attempt returns to Draft before the next attempt recomputes it.
                if (_oldStatus == null)
                {
                    _oldStatus = _voucher.Status;
                }
                else
                {
                    _voucher.Entity.Status = _oldStatus.Value;
                }
            }
            // Counts the cloud documents already uploaded for this voucher in the general-ledger
            // category. A voucher with no number yet keeps a count of 0.
            if (!string.IsNullOrWhiteSpace(_voucher.VoucherNumber))
            {
                CloudDocumentDetailsSearchRequest documentRequest = new CloudDocumentDetailsSearchRequest
                {
                    DocumentCategories = new List<string>
                      {
                          DocumentCategory.GeneralLedger.GetKeyValue()
                      },
                    MatchedIdentifiers = new List<string> { _voucher.VoucherNumber },
                    CoyId = _voucher.AccountingCompanyId,
                    CloudUploadStatus = Convert.ToInt16(CloudUploadStatus.Uploaded.GetKeyValue())
                };

                base.ReleaseCurrentCancelationToken();
                var tokenDoc = base.CreateCurrentCancelationToken();
                voucherDocumentCount = await base.VMService.DataService.SolmeLixDocumentServiceAPI.GetCloudDocumentCount(documentRequest, tokenDoc);
            }

            // Debits and credits must net to zero in base currency before the save dialog opens.
            if (DataEntry.Summary.BaseBalance != 0)
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Error, Model.Messages.DebitAndCreditBalanceNotMatchingMessage);
                return;
            }

            if (!DataEntry.IsBalanceByDateValid())
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Error, Model.Messages.BalanceByDateNotMatchingMessage);
                return;
            }

            // Status transitions: Draft becomes Approve when approval is required and Submit
            // otherwise. Approved becomes Approve unless _currentStatus is already Approved.
            // Rejected with a reject-save keeps its status but drops its Details. Rejected without
            // one becomes Approve when approval is required. Any other combination is left
            // unchanged.
            if (_voucher.Status == GLVoucherStatus.Draft)//Save==Draft
            {
                _voucher.Entity.Status = RequiredApproval ? GLVoucherStatus.Approve : GLVoucherStatus.Submit;
            }
            else if (_voucher.Status == GLVoucherStatus.Approved && !_savingAsApproved && RequiredApproval && _currentStatus != GLVoucherStatus.Approved)
            { _voucher.Entity.Status = GLVoucherStatus.Approve; }
            else if (_voucher.Status == GLVoucherStatus.Approved && !_savingAsApproved && RequiredApproval && _currentStatus == GLVoucherStatus.Approved)
            { _voucher.Entity.Status = GLVoucherStatus.Approved; }
            else if (_voucher.Status == GLVoucherStatus.Rejected && _savingAsRejected)
            {
                _voucher.Entity.Details = null;
            }
            else if (_voucher.Status == GLVoucherStatus.Rejected && !_savingAsRejected && RequiredApproval)
            { _voucher.Entity.Status = GLVoucherStatus.Approve; }

            // Adds the header documents chosen but not yet uploaded. For example, 2 uploaded plus
            // 1 pending gives 3.
            if (_newVoucherDocList != null && _newVoucherDocList.Any())
            {

                voucherDocumentCount = voucherDocumentCount + _newVoucherDocList.Count();
            }

            // The dialog receives the line count, company currency, debit and credit totals, the
            // document count and the number of lines with an attachment.
            SaveDataEntryDialogDetailsViewModel dialogDetailsViewModel = new SaveDataEntryDialogDetailsViewModel
                (DataEntry.Count,
                Parameter.Entity.AccoutingCompanyDetails.CoyCurr,
                DataEntry.Summary.DebitBalance,
                DataEntry.Summary.CreditBalance,
                voucherDocumentCount,
                DataEntry.Where(x => x.IsDocumentAttached == true).Count(), _voucher
                );

            if (_voucher.VoucherType == JournalType.FundRequest)
            {
                dialogDetailsViewModel.FundRequestDetail = Parameter.Entity.FundRequestDetail;                
            }
            if(_voucher.VoucherType == JournalType.InterVesselCoyVoucher)
            {
                dialogDetailsViewModel.InterVesselChildCoyId = ChildCoyId;
                dialogDetailsViewModel.InterVesselIsChildVoucher = !IsChildVoucher;
            }

            dialogDetailsViewModel.AccountingCompanyType = Parameter.Entity.AccoutingCompanyDetails.CoyCoyType;
            // Defaults to false when the company entity or its flag is null.
            dialogDetailsViewModel.DocForVoucherSubmitRequired = _acccompanyEntity != null ? _acccompanyEntity.CoyDocForVoucherSubmitRequired.GetValueOrDefault() : false;

            // The dialog reports back through DisplayAlertAfterSave and ExportData. The flags
            // below are reset as soon as this call returns, not when the dialog closes.
            base.VMService.ModuleNavigationService.Ledger.SaveDataEntry(base.NavigationContext,
                                                                        dialogDetailsViewModel,
                                                                        DisplayAlertAfterSave,
                                                                        ExportData);
            _savingAsDraft = false;
            _savingAsApproved = false;
            _savingAsRejected = false;
        }

        /// <summary>
        /// Makes the current lines count as saved. It empties DeletedList and clears the dirty
        /// state on each line, its debit and credit accounts, and their auxiliaries. It does
        /// nothing when there are no lines.
        /// </summary>
        private void RemoveDeletedAndChangedTrack()
        {
            if (DataEntry != null && DataEntry.Any())
            {
                if (DataEntry.DeletedList != null)
                {
                    DataEntry.DeletedList.Clear();
                }

                foreach (var item in DataEntry)
                {
                    item.ClearIsDirty();

                    if (item.DebitAccount != null)
                    {
                        item.DebitAccount.ClearIsDirty();
                        if (item.DebitAccount.Auxiliary != null)
                        {
                            item.DebitAccount.Auxiliary.ClearIsDirty();
                        }
                    }

                    if (item.CreditAccount != null)
                    {
                        item.CreditAccount.ClearIsDirty();
                        if (item.CreditAccount.Auxiliary != null)
                        {
                            item.CreditAccount.Auxiliary.ClearIsDirty();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects at most one GLTId per deleted line. The debit side wins, and the credit side is
        /// checked only when the debit side has no attachment. The matching cloud documents are
        /// then looked up and deleted one by one.
        /// </summary>
        private async Task RemoveDocumentsOfDeletedLines()
        {
            if (DataEntry != null && DataEntry.DeletedList != null && DataEntry.DeletedList.Any())
            {
                List<string> GltIds = new List<string>();
                foreach (var deletedItem in DataEntry.DeletedList)
                {
                    if (deletedItem.DebitAccount != null && deletedItem.DebitAccount.IsDocumentAttached)
                    {
                        GltIds.Add(deletedItem.DebitAccount.GLTId);
                    }
                    else if (deletedItem.CreditAccount != null && deletedItem.CreditAccount.IsDocumentAttached)
                    {
                        GltIds.Add(deletedItem.CreditAccount.GLTId);
                    }
                }

                if (GltIds != null && GltIds.Any())
                {
                    var result = await LedgerDocumentCollectionViewModel.GetCloudDocumentList(GltIds, _voucher.AccountingCompanyId);
                    
                    if (result != null)
                    {
                        foreach (var item in result)
                        {
                            // Each delete gets a newly created token. The response is not
                            // inspected.
                            var cancelToken = base.CreateCurrentCancelationToken();
                            var response = await base.VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(item.CloudDocumentIdentifier, cancelToken);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The collection is created once and kept. PassVoucherForSaving adds its count to the
        /// document total shown in the save dialog.
        /// </summary>
        private void AddVoucherDocument()
        {
            if (_newVoucherDocList == null)
            {
                _newVoucherDocList = new Common.ViewModel.SpecialisedObservableCollection<LedgerCloudDocumentWrapper>();
            }

            // The allowed-extension lookup starts without being awaited, while the upload view
            // opens immediately.
            Task getAllowedExtension = GetAllowedExtension(base.CreateCurrentCancelationToken());

            base.VMService.ModuleNavigationService.Ledger.AddVoucherHeaderDocumentView(base.NavigationContext, _newVoucherDocList, AccountingCompanyType.Vessel);
        }

        /// <summary>
        /// Adding a voucher document needs at least one data-entry line.
        /// </summary>
        private bool CanAddVoucherDocument()
        {
            return this.DataEntry != null && this.DataEntry.Any();
        }

        /// <summary>
        /// Queues a request whose downloaded file is opened and announced with the given success
        /// text. It is routed by the navigation context ID.
        /// </summary>
        private void SendRequestMessenger(string _reportRequestId)
        {
            CustomQueueRequest queueRequest = new CustomQueueRequest();
            queueRequest.RequestId = _reportRequestId;
            queueRequest.OpenDownloadedFile = true;
            queueRequest.ShowFileDownloadedMessage = true;
            queueRequest.SuccessMessage = "Auto attach FR document(s) successfully.";
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(
                        new EntityChangedMessage<Framework.Common.Model.CustomQueueRequest>(queueRequest,
                                                                                            ChangeTypes.Added,
                                                                                            base.NavigationContext.ID)
                                                                                            );  //pass context id
        }

        /// <summary>
        /// AddIsBusy and RemoveIsBusy are paired through finally, so the busy counter is balanced
        /// on success, cancellation or error. A cancellation is swallowed and leaves
        /// CloudEntityExtensionDetails unchanged, while other exceptions fault the returned task.
        /// </summary>
        private async Task GetAllowedExtension(System.Threading.CancellationToken token)
        {
            base.AddIsBusy();

            try
            {
                CloudEntityExtensionDetails = await base.VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000031", null, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                base.RemoveIsBusy();
            }
        }

        #endregion Methods
    }
}
