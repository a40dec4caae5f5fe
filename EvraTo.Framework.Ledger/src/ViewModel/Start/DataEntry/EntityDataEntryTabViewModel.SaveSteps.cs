/*
 * Runs the save flow of a voucher data-entry tab. PassVoucherForSaving works out whether approval
 * is required, adjusts the voucher status, checks posting dates and balances, counts documents and
 * opens the save dialog, handing it DisplayAlertAfterSave and ExportData. When a save is queued,
 * SendRequestIdForNotification stores the request id and broadcasts it. AfterVoucherSaved then
 * matches queue responses against that id, extracts the voucher number and calls
 * DisplayAlertAfterSave. That method links bank-file vouchers, saves header documents, shows the
 * result alert and closes the tab. The methods share _voucher, VoucherCreateRequestId, _isExport,
 * _newVoucherDocList and the _savingAsDraft, _savingAsApproved and _savingAsRejected flags.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class EntityDataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        /// <summary>
        /// Compresses the input uncompressed string to memory stream and convert to base64 string 
        /// </summary>
        /// <param name="uncompressedString">Uncompressed string that needs to be compressed</param>
        /// <returns>Compressed String</returns>
        public static string CompressToMemoryStream(string uncompressedString)
        {
            byte[] compressedBytes;

            // The text is encoded as UTF-8 before compression, so a null input throws from
            // Encoding.GetBytes.
            using (MemoryStream uncompressedStream = new MemoryStream(Encoding.UTF8.GetBytes(uncompressedString)))
            {
                using (MemoryStream compressedStream = new MemoryStream())
                {
                    // leaveOpen is true so compressedStream survives the deflater's disposal.
                    // Disposing the deflater flushes its final block, so the bytes must be read
                    // only after this inner using block ends, or the output would be truncated.
                    using (DeflateStream compressorStream = new DeflateStream(compressedStream, CompressionLevel.Fastest, true))
                    {
                        uncompressedStream.CopyTo(compressorStream);
                    }
                    compressedBytes = compressedStream.ToArray();
                }
            }

            // Base64 makes the binary result text-safe at about four characters per three bytes,
            // so 30 compressed bytes become 40 characters.
            return Convert.ToBase64String(compressedBytes);
        }

        #region Methods

        /// <summary>
        /// Checks for the voucher is valid bank voucher
        /// </summary>
        /// <returns> Is the voucher is a bank voucher</returns>
        private bool IsBankVoucherValid()
        {
            // A row matches when either side's selected account is a bank account. A missing
            // lookup or empty selection counts as false instead of throwing. An empty DataEntry
            // yields false.
            return DataEntry.Where(x => (x.DebitAccountLookup != null && x.DebitAccountLookup.SelectedItem != null ? x.DebitAccountLookup.SelectedItem.IsBankAccount : false) ||
                                         (x.CreditAccountLookup != null && x.CreditAccountLookup.SelectedItem != null ? x.CreditAccountLookup.SelectedItem.IsBankAccount : false)).Any();
        }

        /// <summary>
        /// Checks the validation of all the GridRow items
        /// </summary>
        /// <returns>Returns the Validity values of all rows</returns>
        private bool ValidateJournal()
        {
            // Stays true when DataEntry is null or every row is before the cutoff, because such
            // rows are never validated.
            var isValid = true;

            if (DataEntry != null && DataEntry.Any(x => !x.IsBeforeCutOff))
            {
                // ForEach over the list runs Validate on every eligible row instead of stopping at
                // the first failure, as Any or All would.
                DataEntry.Where(x => !x.IsBeforeCutOff).ToList().ForEach(x =>
                {
                    if (!x.Validate())
                    {
                        isValid = false;
                    }
                });
            }

            return isValid;
        }

        /// <summary>
        /// Nothing is stored or sent without a NavigationContext. In that case
        /// VoucherCreateRequestId keeps its old value, and AfterVoucherSaved will not match the new
        /// request.
        /// </summary>
        private void SendRequestIdForNotification(string voucherSaveRequestId)
        {
            if (NavigationContext != null)
            {
                if (_voucher != null)
                {
                    // Marks the voucher busy until a response arrives; AfterVoucherSaved or
                    // DisplayAlertAfterSave clears it.
                    _isBusyStatusChanged(_voucher, true);
                }

                // AfterVoucherSaved compares incoming ResponseId values with this id to pick out
                // the response to this save.
                VoucherCreateRequestId = voucherSaveRequestId;

                CustomQueueRequest queueRequest = new CustomQueueRequest();
                queueRequest.RequestId = voucherSaveRequestId;
                queueRequest.HideDownloadedDocumentOnUI = false;

                // The tab's NavigationContext.ID is passed with the added request so the message
                // is tied to this tab.
                Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(queueRequest, ChangeTypes.Added, NavigationContext.ID));
            }
        }

        private void ExportData(bool isExport)
        {
            // The flag is read later by DisplayAlertAfterSave and AfterVoucherSaved, so it must be
            // set even when no export happens now.
            _isExport = isExport;
            _IsExportFromDialog = false;

            // With no pending save request, the export runs at once from the dialog. Otherwise it
            // waits until DisplayAlertAfterSave handles the saved response.
            if (isExport && string.IsNullOrWhiteSpace(VoucherCreateRequestId))
            {
                _IsExportFromDialog = true;
                ExportDataEntryList();
            }
        }

        private async void DisplayAlertAfterSave(string voucherNumberSaved, bool isExport, bool isCalledForBatchSave = false)
        {
            // Batch saves skip the alert: busy state and change tracking are cleared and the tab
            // is closed at once.
            if (isCalledForBatchSave)
            {
                _isBusyStatusChanged(_voucher, false);
                RemoveDeletedAndChangedTrack();
                ClearNavigationContext();
                NavigationContext.Close();
                if (Parameter != null && (Parameter.Entity.CallingView == MainGridMenu.RetrievePendingApprovalVouchers && _voucher.Status == GLVoucherStatus.Approved || Parameter.Entity.CallingView == MainGridMenu.RetrievePendingApprovalVouchers && _voucher.Status == GLVoucherStatus.Rejected || Parameter.Entity.CallingView == MainGridMenu.UndoJournalEntry || Parameter.Entity.CallingView == MainGridMenu.RejectedVoucher))
                {
                    if (NavigationContext != null && !NavigationContext.IsDirty)
                    {
                        NavigationContext.Close();
                    }
                }
                return;
            }
            else
            {
                // An empty voucher number or a null Parameter does nothing at all, so busy state
                // and the saving flags are left unchanged.
                if (!string.IsNullOrEmpty(voucherNumberSaved))
                {
                    if (Parameter != null)
                    {
                        // Mapping happens only for an APSBankFile voucher that carries bank-file
                        // reference details or a mapping flag, and only when the saved number
                        // differs from the number the voucher held before saving. The request
                        // links that earlier number to the saved one.
                        if (_voucher.VoucherType == JournalType.APSBankFile && Parameter.Entity != null && (Parameter.Entity.APSBankFileReferenceDetails != null || (_mappingResponse != null && _mappingResponse.IsAPSBankFileJournalVoucher)) && _voucher.Entity.VoucherNumber != voucherNumberSaved)
                        {
                            await VMService.DataService.SSFinanceAPI.SaveAPSBankFileVoucherMapping(new APSBankFileVoucherMappingRequest()
                            {
                                CoyId = Parameter.Entity.AccoutingCompanyDetails.CoyId,
                                ABFId = (Parameter.Entity.APSBankFileReferenceDetails != null ? Parameter.Entity.APSBankFileReferenceDetails.APSBankFileId : null),
                                JVReferenceNumber = (Parameter.Entity.APSBankFileReferenceDetails != null ? Parameter.Entity.APSBankFileReferenceDetails.JVReference : null),
                                VoucherNo = voucherNumberSaved,
                                TempVoucher = _voucher.Entity.VoucherNumber
                            }, GetCurrentCancellationToken());

                            // The supporting PDF is generated only when a bank-file reference
                            // string exists to feed the report.
                            if (Parameter.Entity.APSBankFileReferenceDetails != null && Parameter.Entity.APSBankFileReferenceDetails.APSBankFileReference != null)
                            {
                                await GenerateAPSSupportingDocument(voucherNumberSaved, Parameter.Entity.APSBankFileReferenceDetails.APSBankFileReference);
                            }
                        }

                        _isBusyStatusChanged(_voucher, false);

                        // The final number is kept in _newVoucherNo.
                        _newVoucherNo = voucherNumberSaved;

                        LedgerCustomEntity savedData = new LedgerCustomEntity();

                        // A queued save with export chosen exports here. The id is cleared first,
                        // and isExport is then forced false so the tab still closes below and in
                        // the Closed callback.
                        if (!string.IsNullOrWhiteSpace(VoucherCreateRequestId) && _isExport)
                        {
                            VoucherCreateRequestId = null;
                            ExportDataEntryListAsync(DataEntry);
                            isExport = false;
                        }

                        savedData = Parameter.Entity;
                        savedData.VoucherNo = voucherNumberSaved;
                        DialogParameters alertParameters = new DialogParameters();
                        // The status picks both the alert text and the CallingView stored on the
                        // entity. For example, AwaitingForApproval maps to the pending-approval
                        // list. Posted and any other status fall to the last branch and map to
                        // EditVoucher.
                        if (_voucher.Status == GLVoucherStatus.Draft)
                        {
                            alertParameters.Content = $"Voucher Number {voucherNumberSaved} saved as draft successfully.";
                            savedData.CallingView = MainGridMenu.RetrieveDraftVouchers;
                        }
                        else if (_voucher.Status == GLVoucherStatus.AwaitingForApproval)
                        {
                            alertParameters.Content = $"Voucher Number {voucherNumberSaved} awaiting for Approval.";
                            savedData.CallingView = MainGridMenu.RetrievePendingApprovalVouchers;
                        }
                        else if (_voucher.Status == GLVoucherStatus.Approved)
                        {
                            alertParameters.Content = $"Voucher Number {voucherNumberSaved} approved successfully.";
                            savedData.CallingView = MainGridMenu.EditVoucher;
                        }
                        else if (_voucher.Status == GLVoucherStatus.Rejected)
                        {
                            alertParameters.Content = $"Voucher Number {voucherNumberSaved} rejected successfully.";
                            savedData.CallingView = MainGridMenu.RejectedVoucher;
                        }
                        else
                        {
                            alertParameters.Content = $"Voucher Number {voucherNumberSaved} saved successfully.";
                            savedData.CallingView = MainGridMenu.EditVoucher;
                        }

                        // Header documents are saved under the final voucher number, not the
                        // temporary one.
                        await SaveHeaderDocument(savedData.AccoutingCompanyDetails.CoyId, savedData.VoucherNo);

                        // The generated supporting PDF was queued in _newVoucherDocList by path.
                        // It is deleted only after SaveHeaderDocument has run.
                        if (!string.IsNullOrWhiteSpace(_apsSupportingDocumentForDelete))
                        {
                            if (File.Exists(_apsSupportingDocumentForDelete))
                            {
                                File.Delete(_apsSupportingDocumentForDelete);
                            }
                        }

                        // Broadcasts a refresh to listeners registered under the "RefreshEntity"
                        // token.
                        Messenger.Default.Send(true, "RefreshEntity");

                        // Runs when the alert is dismissed. It resets the three saving flags so
                        // the next save starts from a clean state.
                        alertParameters.Closed = (returnValue) =>
                        {
                            var isClosed = false;
                            RemoveDeletedAndChangedTrack();
                            ClearNavigationContext();
                            // The tab is closed here only for approving or rejecting from the
                            // pending-approval list, or for the undo and rejected-voucher views,
                            // and only when nothing is left unsaved.
                            if (Parameter != null && ((Parameter.Entity.CallingView == MainGridMenu.RetrievePendingApprovalVouchers && _voucher.Status == GLVoucherStatus.Approved)
                                || (Parameter.Entity.CallingView == MainGridMenu.RetrievePendingApprovalVouchers && _voucher.Status == GLVoucherStatus.Rejected) || Parameter.Entity.CallingView == MainGridMenu.UndoJournalEntry || Parameter.Entity.CallingView == MainGridMenu.RejectedVoucher))
                            {
                                if (NavigationContext != null && !NavigationContext.IsDirty)
                                {
                                    isClosed = true;
                                    // An export keeps the tab open so the exported list can still
                                    // be produced.
                                    if (!isExport)
                                    {
                                        NavigationContext.Close();
                                    }
                                }
                            }

                            _savingAsDraft = false;
                            _savingAsApproved = false;
                            _savingAsRejected = false;
                        };

                        // Unless exporting, the tab closes before the alert is shown, and the
                        // alert's Closed callback runs later.
                        ClearNavigationContext();
                        if (!isExport)
                        {
                            NavigationContext.Close();
                        }

                        VMService.DialogService.Alert(alertParameters);
                    }
                }
            }
        }

        /// <summary>
        /// Generates the APS supporting document
        /// </summary>
        /// <param name="voucher">Voucher number</param>
        /// <param name="apsBankFileReference">APS Bank File referece</param>
        private async Task GenerateAPSSupportingDocument(string voucher, string apsBankFileReference)
        {
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy count is
            // restored on success, cancellation or any other exception.
            AddIsBusy();
            // The anonymous object carries the bank-file reference as the report's only data
            // field, rendered with the ChromePdf recipe.
            JsReportRequest reportRequest = new JsReportRequest("i966IpDRK", EvraTo.Framework.Common.ViewModel.Data.JsReportEnums.Recipe.ChromePdf, null, new { apsBankFileReference });

            try
            {
                // The queue request hides the UI alert and the downloaded document and does not
                // open the file, so the report is fetched silently to a local path.
                string reportFilePath = await VMService.DataService.JSReportManagementAPI.GetReportFilePath(reportRequest, new CustomQueueRequest() { HideAlertOnUIMessage = true, HideDownloadedDocumentOnUI = true, OpenDownloadedFile = false });

                // A missing file is ignored, and then no document is added and nothing is marked
                // for deletion.
                if (File.Exists(reportFilePath))
                {
                    // Remembered so DisplayAlertAfterSave can delete the file after the header
                    // documents are saved.
                    _apsSupportingDocumentForDelete = reportFilePath;
                    await GetAllowedExtension(GetCurrentCancellationToken());
                    if (_newVoucherDocList == null)
                    {
                        // The list is created lazily so a voucher without new documents keeps it
                        // null, which PassVoucherForSaving treats as zero added documents.
                        _newVoucherDocList = new SpecialisedObservableCollection<LedgerCloudDocumentWrapper>();
                    }

                    _newVoucherDocList.Add(new LedgerCloudDocumentWrapper(NavigationContext, null, null, null, reportFilePath));
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Responses to other requests are ignored, and so is a null message.
        /// </summary>
        private void AfterVoucherSaved(object sender, CustomQueueResponse voucherSavedMessage)
        {
            if (voucherSavedMessage != null && string.Equals(voucherSavedMessage.ResponseId, VoucherCreateRequestId))
            {
                var msg = voucherSavedMessage.MessageContent;

                if (voucherSavedMessage.IsSuccess)
                {
                    _isBusyStatusChanged(_voucher, false);

                    if (!string.IsNullOrWhiteSpace(msg))
                    {
                        // The voucher number is taken as the eight characters after the "Voucher
                        // Number " prefix. For example, "Voucher Number 12345678 saved" gives
                        // start index 15 and "12345678".
                        int startIndex = "Voucher Number ".Length;
                        string vocNo = msg.Substring(startIndex, 8);

                        DisplayAlertAfterSave(vocNo, _isExport);
                    }

                    // The tab-visibility callback is optional and runs only after a successful
                    // response.
                    if (_changeTabsVisibility != null)
                    {
                        _changeTabsVisibility();
                    }
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(msg))
                    {
                        // A failed save shows the service's message as an error and still
                        // refreshes listeners.
                        VMService.DialogService.AlertOnUI(MessageType.Error, msg);
                        Messenger.Default.Send(true, "RefreshEntity");
                    }
                }
            }
        }

        private async void PassVoucherForSaving()
        {
            var requiredApproval = false;
            var voucherDocumentCount = 0;

            // Approval need and status restoration are skipped when the save was started as an
            // explicit approval or rejection.
            if (!_savingAsRejected && !_savingAsApproved)
            {
                if (_acccompanyEntity != null)
                {
                    // CopyVoucher always requires approval. Bank vouchers use
                    // CoyReqApprovalBankVoucher. Other types need both the global ledger-approval
                    // setting and CoyReqApproval. A null setting counts as not required.
                    requiredApproval = Parameter.Entity.CallingView != MainGridMenu.CopyVoucher
                                    ? (_voucher.VoucherType != JournalType.BankVoucher
                                        ? (VMService.ModuleService.GlobalSettings.IsEntityLedgerApprovalAvailable && _acccompanyEntity.CoyReqApproval.HasValue ? _acccompanyEntity.CoyReqApproval.Value : false)
                                        : (_acccompanyEntity.CoyReqApprovalBankVoucher.HasValue ? _acccompanyEntity.CoyReqApprovalBankVoucher.Value : false))
                                    : true;
                }

                // The first attempt records the original status, and later attempts restore it.
                // This way, status changes made by an earlier attempt do not compound on a retry.
                if (_oldStatus == null)
                {
                    _oldStatus = _voucher.Status;
                }
                else
                {
                    _voucher.Entity.Status = _oldStatus.Value;
                }
            }

            // With no approval required, a voucher still awaiting approval or previously rejected
            // is approved automatically, unless the user is rejecting it.
            if (!requiredApproval && !_savingAsRejected && (_voucher.Entity.Status == GLVoucherStatus.AwaitingForApproval || _voucher.Entity.Status == GLVoucherStatus.Rejected))
            {
                _voucher.Entity.Status = GLVoucherStatus.Approved;
                _savingAsApproved = true;
            }

            // Only transaction dates after the last day of the current month count as future. In a
            // 30-day month, a row dated the 1st of next month blocks posting and one dated the
            // 30th does not.
            int lastDayOfMonth = DateTime.DaysInMonth(DateTime.Today.Date.Year, DateTime.Today.Date.Month);

            // The block applies only to BankVoucher and APSBankFile types, and only when the
            // voucher is being approved, is already posted or approved, or is a draft going
            // straight to posting.
            if (DataEntry.Any(x => x.TransactionDate.Value.Date > new DateTime(DateTime.Today.Date.Year, DateTime.Today.Date.Month, lastDayOfMonth))
                && (_savingAsApproved
                    || (_currentStatus != null && _currentStatus == GLVoucherStatus.Posted) || _currentStatus == GLVoucherStatus.Approved || (_voucher.Status == GLVoucherStatus.Draft && !requiredApproval)) && (_voucher.VoucherType == JournalType.BankVoucher || _voucher.VoucherType == JournalType.APSBankFile))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, Messages.PostingDateGreaterThanMonthEndDateMessage);
                return;
            }

            // Only an existing voucher number has uploaded linked documents to count, so a new
            // voucher starts at zero.
            if (!string.IsNullOrWhiteSpace(_voucher.VoucherNumber))
            {
                CloudDocumentDetailsSearchRequest documentRequest = new CloudDocumentDetailsSearchRequest
                {
                    DocumentCategories = new List<string> { EnumsHelper.GetKeyValue(DocumentCategory.VoucherLinking) },
                    MatchedIdentifiers = new List<string> { _voucher.VoucherNumber },
                    CoyId = _voucher.AccountingCompanyId,
                    CloudUploadStatus = Convert.ToInt16(EnumsHelper.GetKeyValue(CloudUploadStatus.UploadSuccess))
                };

                // The previous cancellation token is released before a new one is made for the
                // document count call.
                ReleaseCurrentCancelationToken();

                CancellationToken tokenDoc = CreateCurrentCancelationToken();
                voucherDocumentCount = await VMService.DataService.SolmeLixDocumentServiceAPI.GetCloudDocumentCount(documentRequest, tokenDoc);
            }

            // A non-zero base balance means debits and credits differ. For example, 100 debit
            // against 90 credit leaves 10 and stops the save before any status change.
            if (DataEntry.Summary.BaseBalance != 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, Messages.DebitAndCreditBalanceNotMatchingMessage);
            }
            else if (!DataEntry.IsBalanceByDateValid())
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, Messages.BalanceByDateNotMatchingMessage);
            }
            else
            {
                // Status transitions: a draft goes to awaiting approval or straight to posted. An
                // approved voucher edited under approval rules returns to awaiting approval unless
                // its current status was already approved. A rejected voucher resubmitted under
                // approval rules goes back to awaiting approval.
                if (_voucher.Status == GLVoucherStatus.Draft)
                {
                    _voucher.Entity.Status = requiredApproval ? GLVoucherStatus.AwaitingForApproval : GLVoucherStatus.Posted;
                }
                else if (_voucher.Status == GLVoucherStatus.Approved && !_savingAsApproved && requiredApproval && _currentStatus != GLVoucherStatus.Approved)
                {
                    _voucher.Entity.Status = GLVoucherStatus.AwaitingForApproval;
                }
                else if (_voucher.Status == GLVoucherStatus.Approved && !_savingAsApproved && requiredApproval && _currentStatus == GLVoucherStatus.Approved)
                {
                    _voucher.Entity.Status = GLVoucherStatus.Approved;
                }
                else if (_voucher.Status == GLVoucherStatus.Rejected && _savingAsRejected)
                {
                    _voucher.Entity.Details = null;
                }
                else if (_voucher.Status == GLVoucherStatus.Rejected && !_savingAsRejected && requiredApproval)
                {
                    _voucher.Entity.Status = GLVoucherStatus.AwaitingForApproval;
                }

                if (_newVoucherDocList != null && _newVoucherDocList.Any())
                {
                    // Documents added in this session are added to the uploaded count, so the
                    // dialog shows the total.
                    voucherDocumentCount = voucherDocumentCount + _newVoucherDocList.Count;
                }

                // The dialog receives the row count, company currency, debit and credit totals,
                // the document count and the number of rows with attachments.
                var dialogDetailsViewModel = new SaveDataEntryDialogDetailsViewModel(DataEntry.Count, Parameter.Entity.AccoutingCompanyDetails.CoyCurr, this.DataEntry.Summary.DebitBalance,
                    this.DataEntry.Summary.CreditBalance, voucherDocumentCount,
                    DataEntry.Where(x => x.IsDocumentAttached).Count(), _voucher);
                dialogDetailsViewModel.AccountingCompanyType = Parameter.Entity.AccoutingCompanyDetails.CoyCoyType;
                // A missing company entity or a null setting means documents are not required for
                // submission.
                dialogDetailsViewModel.DocForVoucherSubmitRequired = _acccompanyEntity != null ? _acccompanyEntity.CoyDocForVoucherSubmitRequired.GetValueOrDefault() : false;

                // The dialog is given DisplayAlertAfterSave and ExportData as callbacks.
                VMService.ModuleNavigationService.Ledger.SaveDataEntry(NavigationContext, dialogDetailsViewModel, DisplayAlertAfterSave, ExportData);
                // The saving flags are reset right after the dialog is opened, not after the save
                // finishes.
                _savingAsDraft = false;
                _savingAsApproved = false;
                _savingAsRejected = false;
            }
        }
        #endregion Methods
    }
}
