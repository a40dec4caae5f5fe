/*
 * Drives saving a ledger voucher from this data-entry tab, plus the documents tied to it.
 * PassVoucherForSaving reads the approval settings, checks the balances and sets the voucher's
 * next status. It then opens the save dialog, handing it DisplayAlertAfterSave and ExportData as
 * callbacks. For a queued save, SendRequestIdForNotification records the request id, and
 * AfterVoucherSaved matches the response to that id before calling DisplayAlertAfterSave. The
 * fields VoucherCreateRequestId, _isExport, _oldStatus and the _savingAs flags carry state between
 * these calls, and the helpers at the end manage header and line documents.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class ConsolidatedDataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        #region Functions
        /// <summary>
        /// Returns true when DataEntry is null or every row on or after the cut-off passes
        /// Validate; rows before the cut-off are not checked.
        /// </summary>
        private bool ValidateJournal()
        {
            bool isAllValid = true;
            if (DataEntry != null && DataEntry.Any(x => !x.IsBeforeCutOff))
            {
                // ForEach runs Validate on every such row instead of stopping at the first
                // failure, so each invalid row gets its own validation result.
                DataEntry.Where(x => !x.IsBeforeCutOff).ToList().ForEach(
                   x =>
                   {
                       if (!x.Validate())
                           isAllValid = false;
                   });
            }
            return isAllValid;
        }

        private void SendRequestIdForNotification(string voucherSaveRequestId)
        {
            if (NavigationContext != null)
            {
                if (_voucher != null)
                {
                    // Shows the busy state for the voucher while the queued save runs;
                    // AfterVoucherSaved clears it when the matching response arrives.
                    _isBusyStatusChanged.Invoke(_voucher, true);
                }
                // AfterVoucherSaved ignores any response whose ResponseId differs from this value,
                // so it must be set before the request is sent.
                VoucherCreateRequestId = voucherSaveRequestId;
                CustomQueueRequest queueRequest = new CustomQueueRequest
                {
                    RequestId = voucherSaveRequestId,
                    HideDownloadedDocumentOnUI = false
                };
                // The message is scoped to this tab's NavigationContext.ID, and nothing is sent
                // when there is no navigation context.
                Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(queueRequest, ChangeTypes.Custom, NavigationContext.ID));
            }
        }

        /// <summary>
        /// Callback given to the save dialog. It records the export choice, and it exports at once
        /// only when no queued save is pending.
        /// </summary>
        private void ExportData(bool isExport)
        {
            _isExport = isExport;
            _IsExportFromDialog = false;
            // With a pending request id, the export waits until DisplayAlertAfterSave runs, so it
            // reflects the saved voucher number.
            if (isExport && string.IsNullOrWhiteSpace(VoucherCreateRequestId))
            {
                _IsExportFromDialog = true;
                ExportDataEntryList();
            }
        }

        /// <summary>
        /// Shows the outcome of a save and decides whether the tab stays open. Nothing happens for
        /// an empty voucher number or a null Parameter.
        /// </summary>
        private async void DisplayAlertAfterSave(string voucherNumberSaved, bool isExport, bool isCalledForBatchSave = false)
        {
            if (!String.IsNullOrEmpty(voucherNumberSaved))
            {
                if (Parameter != null)
                {
                    _isBusyStatusChanged.Invoke(_voucher, false);
                    // Keeps the voucher number so the same voucher can be launched again when the
                    // tab is revisited.
                    _newVoucherNo = voucherNumberSaved; //To get launched when navigating back to this tab from view-rates

                    LedgerCustomEntity savedData = new LedgerCustomEntity();
                    if (!string.IsNullOrWhiteSpace(VoucherCreateRequestId))
                    {
                        // It reads the field _isExport, set by ExportData, rather than the
                        // isExport argument. Clearing the request id first stops a second export
                        // for the same save.
                        if (_isExport)
                        {
                            VoucherCreateRequestId = null;
                            await ExportDataEntryListAsync();
                            // The export is already done, so the later close checks treat this
                            // save as a plain save and may close the tab.
                            isExport = false;
                        }
                    }

                    // The alert text and CallingView follow the voucher status. For example, a
                    // Submitted voucher gets "awaiting for Approval" and the pending-approval
                    // view.
                    savedData = Parameter.Entity;
                    savedData.VoucherNo = voucherNumberSaved;

                    DialogParameters parameters = new DialogParameters();
                    if (this._voucher.Status == GLVoucherStatus.Draft)
                    {
                        parameters.Content = $"Voucher Number {voucherNumberSaved} saved as draft successfully.";
                        savedData.CallingView = EvraTo.Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.RetrieveDraftVouchers;
                    }
                    else if (this._voucher.Status == GLVoucherStatus.Submitted)
                    {
                        parameters.Content = $"Voucher Number {voucherNumberSaved} awaiting for Approval.";
                        savedData.CallingView = EvraTo.Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.RetrievePendingApprovalVouchers;
                    }
                    else if (this._voucher.Status == GLVoucherStatus.Approved)
                    {
                        parameters.Content = $"Voucher Number {voucherNumberSaved} approved successfully.";
                        savedData.CallingView = EvraTo.Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.EditVoucher;
                    }
                    else if (this._voucher.Status == GLVoucherStatus.Rejected)
                    {
                        parameters.Content = $"Voucher Number {voucherNumberSaved} rejected successfully.";
                        savedData.CallingView = EvraTo.Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.RejectedVoucher;
                    }
                    else
                    {
                        parameters.Content = $"Voucher Number {voucherNumberSaved} saved successfully.";
                        savedData.CallingView = EvraTo.Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.EditVoucher;
                    }

                    // Header documents are saved under the new voucher number before the refresh
                    // message, so a refreshed list can already see them.
                    await SaveHeaderDocument(savedData.AccoutingCompanyDetails.CoyId, savedData.VoucherNo);

                    Messenger.Default.Send<bool>(true, "Refresh");
                    parameters.Closed = returnValue =>
                    {
                        bool closeOnly = false;
                        // Remove DeletedList and track changes
                        RemoveDeletedAndChangedTrack();
                        ClearNavigationContext();
                        // The dialog closes the tab only when it is not dirty and the voucher was
                        // approved or rejected from the pending-approval list, is an undo journal
                        // entry, or came from the rejected-voucher list; export keeps the tab open.
                        if (this.Parameter != null &&
                            (!(!(this.Parameter.Entity.CallingView == EvraTo.Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.RetrievePendingApprovalVouchers &&
                            this._voucher.Status == GLVoucherStatus.Approved) &&
                            !(this.Parameter.Entity.CallingView == EvraTo.Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.RetrievePendingApprovalVouchers &&
                            this._voucher.Status == GLVoucherStatus.Rejected) &&
                            this.Parameter.Entity.CallingView != EvraTo.Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.UndoJournalEntry) ||
                            this.Parameter.Entity.CallingView == EvraTo.Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.RejectedVoucher))
                        {
                            if (NavigationContext != null && !NavigationContext.IsDirty)
                            {
                                closeOnly = true;
                                if (!isExport)
                                {
                                    NavigationContext.Close();
                                }
                            }
                        }
                        // The save-mode flags are reset here as well as in PassVoucherForSaving,
                        // so the next save starts in normal mode.
                        _savingAsDraft = false;
                        _savingAsApproved = false;
                        _savingAsRejected = false;
                    };

                    // A draft stays open and is reloaded through the refresh callback. Any other
                    // status clears the context and closes the tab before the alert, unless an
                    // export is still pending.
                    if (_voucher.Status == GLVoucherStatus.Draft)
                    {
                        if (_refreshAfterSave != null)
                            _refreshAfterSave(savedData);
                    }
                    else
                    {
                        ClearNavigationContext();
                        if (!isExport)
                        {
                            NavigationContext.Close();
                        }
                    }
                    VMService.DialogService.Alert(parameters);
                }
            }
        }

        /// <summary>
        /// Handles queue responses. Only the response whose ResponseId equals
        /// VoucherCreateRequestId is handled; every other response is ignored.
        /// </summary>
        private void AfterVoucherSaved(object sender, CustomQueueResponse voucherSavedMessage)
        {
            if (voucherSavedMessage != null && string.Equals(voucherSavedMessage.ResponseId, VoucherCreateRequestId))
            {
                string responseString = voucherSavedMessage.MessageContent;
                if (voucherSavedMessage.IsSuccess)
                {
                    _isBusyStatusChanged.Invoke(_voucher, false);
                    if (!string.IsNullOrWhiteSpace(responseString))
                    {
                        // The voucher number is read as the 8 characters after the 15-character
                        // prefix "Voucher Number ". This needs a message of at least 23
                        // characters, or Substring throws.
                        int subStringIndex = "Voucher Number ".Length;
                        string voucherNumber = responseString.Substring(subStringIndex, 8);
                        DisplayAlertAfterSave(voucherNumber, _isExport);
                    }
                    // The tab-visibility callback runs on every successful response, even when the
                    // message is empty and no alert is shown.
                    if (_changeTabsVisibility != null)
                        _changeTabsVisibility();
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(responseString))
                    {
                        // On failure the server message is shown as a warning and lists are
                        // refreshed. The busy state set for the request is not cleared on this
                        // path.
                        VMService.DialogService.AlertOnUI(MessageType.Warning, responseString);
                        Messenger.Default.Send<bool>(true, "Refresh");
                    }
                }
            }
        }

        /// <summary>
        /// Prepares a voucher for saving and opens the save dialog. Either balance check can stop
        /// it before the dialog opens.
        /// </summary>
        private async void PassVoucherForSaving()
        {
            bool requiredApproval = false;
            int voucherDocumentCount = 0;
            // Approve and reject actions skip the settings lookup, so requiredApproval stays false
            // for them.
            if (!_savingAsRejected && !_savingAsApproved)
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // Call API to check setting
                AccCompanyDetail accSettings = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanySettingsById(Parameter.Entity.AccoutingCompanyDetails.CoyId, token);
                if (accSettings != null)
                {
                    // The ternary binds last, so the whole && chain is its condition. Approval is
                    // required only when the voucher is neither Recharge nor InterCompany and the
                    // global flag is on. The global flag is the vessel one for non-Entity
                    // companies and the entity one otherwise. CoyReqApproval must also have a
                    // value, and that value is the result.
                    requiredApproval = _voucher.VoucherType != JournalType.Recharge && _voucher.VoucherType != JournalType.InterCompany && (Parameter.Entity.AccoutingCompanyDetails.CoyCoyType != AccountingCompanyType.Entity ? VMService.ModuleService.GlobalSettings.IsVesselLedgerApprovalAvailable : VMService.ModuleService.GlobalSettings.IsEntityLedgerApprovalAvailable) && accSettings.CoyReqApproval.HasValue ? accSettings.CoyReqApproval.Value : false;
                }

                // The first attempt records the starting status, and later attempts restore it.
                // The status changes below then always start from the original status, even after
                // a try that stopped on a balance check.
                if (!_oldStatus.HasValue)
                    _oldStatus = _voucher.Status;
                else
                    _voucher.Entity.Status = _oldStatus.Value;
            }

            // Vouchers that already have a number count their successfully uploaded ledger
            // documents. If the lookup is cancelled, the count stays 0.
            if (!string.IsNullOrWhiteSpace(_voucher.VoucherNumber))
            {
                var documentRequest = new CloudDocumentDetailsSearchRequest
                {
                    DocumentCategories = new List<string> { EnumsHelper.GetKeyValue(DocumentCategory.LedgerDocument) },
                    MatchedIdentifiers = new List<string> { _voucher.VoucherNumber },
                    CoyId = _voucher.AccountingCompanyId,
                    CloudUploadStatus = Convert.ToInt16(EnumsHelper.GetKeyValue(CloudUploadStatus.Success))
                };
                ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken tokenDoc = CreateCurrentCancelationToken();
                try
                {
                    AddIsBusy();
                    voucherDocumentCount = await VMService.DataService.SolmeLixDocumentServiceAPI.GetCloudDocumentCount(documentRequest, tokenDoc);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }

            // The voucher must be balanced overall and for each date. Either failure shows a
            // warning and stops before any status change or dialog.
            if (DataEntry.Summary.BaseBalance != 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, Messages.DebitAndCreditBalanceNotMatchingMessage);
                return;
            }
            else if (!DataEntry.IsBalanceByDateValid())
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, Messages.BalanceByDateNotMatchingMessage);
                return;
            }

            // Status rules: a Draft becomes Submitted when approval is required, otherwise Posted.
            // An edited Approved voucher goes back to Submitted unless _currentStatus is still
            // Approved. A Rejected voucher re-saved normally goes back to Submitted when approval
            // is required. Any other case keeps its status.
            if (_voucher.Status == GLVoucherStatus.Draft)
                _voucher.Entity.Status = requiredApproval ? GLVoucherStatus.Submitted : GLVoucherStatus.Posted;
            else if (_voucher.Status == GLVoucherStatus.Approved && !_savingAsApproved && requiredApproval && _currentStatus != GLVoucherStatus.Approved)
                _voucher.Entity.Status = GLVoucherStatus.Submitted;
            else if (_voucher.Status == GLVoucherStatus.Approved && !_savingAsApproved && requiredApproval && _currentStatus == GLVoucherStatus.Approved)
                _voucher.Entity.Status = GLVoucherStatus.Approved;
            else if (_voucher.Status == GLVoucherStatus.Rejected && _savingAsRejected)//For Reject All Function - sent to mark it as Update for Undo Action for Full Rejected Vouchers
                _voucher.Entity.Details = null; //to make action: EntityAction.Update - if Entity.Details == null
            else if (_voucher.Status == GLVoucherStatus.Rejected && !_savingAsRejected && requiredApproval)
                _voucher.Entity.Status = GLVoucherStatus.Submitted;

            // Documents added in this session but not yet uploaded are added to the count. For
            // example, 2 stored plus 1 new shows 3.
            if (_newVoucherDocList != null && _newVoucherDocList.Any())
            {
                voucherDocumentCount += _newVoucherDocList.Count;
            }

            SaveDataEntryDialogDetailsViewModel dialogDetailsViewModel = new SaveDataEntryDialogDetailsViewModel(DataEntry.Count,
                Parameter.Entity.AccoutingCompanyDetails.CoyCurr,
                DataEntry.Summary.DebitBalance,
                DataEntry.Summary.CreditBalance,
                voucherDocumentCount,
                DataEntry.Where(x => x.IsDocumentAttached).Count(),
                _voucher);

            // Fund Recharge
            if (_voucher.VoucherType == JournalType.FundRecharge)
            {
                dialogDetailsViewModel.FundRequestDetail = Parameter.Entity.FundRequestDetail;
            }

            // Inter Vessel Save setting
            if (_voucher.VoucherType == JournalType.InterAccount)
            {
                dialogDetailsViewModel.InterVesselChildCoyId = ChildCoyId;
                dialogDetailsViewModel.InterVesselIsChildVoucher = !IsChildVoucher;
            }

            dialogDetailsViewModel.AccountingCompanyType = Parameter.Entity.AccoutingCompanyDetails.CoyCoyType;
            // The dialog calls DisplayAlertAfterSave after the save and ExportData for the export
            // choice. The save-mode flags are reset right after the dialog is opened, not when it
            // closes.
            VMService.ModuleNavigationService.Ledger.SaveDataEntry(NavigationContext, dialogDetailsViewModel, DisplayAlertAfterSave, ExportData);
            _savingAsDraft = false;
            _savingAsApproved = false;
            _savingAsRejected = false;
        }

        /// <summary>
        /// Clears the deleted-rows list and the dirty flags of each row, its debit and credit
        /// accounts and their auxiliaries. When DataEntry is empty nothing is cleared, including
        /// DeletedList.
        /// </summary>
        private void RemoveDeletedAndChangedTrack()
        {
            if (DataEntry != null && DataEntry.Any())
            {
                if (DataEntry.DeletedList != null)
                {
                    DataEntry.DeletedList.Clear();
                }
                foreach (GeneralLedgerAddEditViewModel childEntity in DataEntry)
                {
                    childEntity.ClearIsDirty();
                    if (childEntity.DebitAccount != null)
                    {
                        childEntity.DebitAccount.ClearIsDirty();
                        if (childEntity.DebitAccount.Auxiliary != null)
                        {
                            childEntity.DebitAccount.Auxiliary.ClearIsDirty();
                        }
                    }
                    if (childEntity.CreditAccount != null)
                    {
                        childEntity.CreditAccount.ClearIsDirty();
                        if (childEntity.CreditAccount.Auxiliary != null)
                        {
                            childEntity.CreditAccount.Auxiliary.ClearIsDirty();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Deletes the cloud documents attached to deleted rows, looked up by each row's GLTId.
        /// </summary>
        private async Task RemoveDocumentsOfDeletedLines()
        {
            //Removing the documents corresponding to the lines deleted
            if (DataEntry != null && DataEntry.DeletedList != null && DataEntry.DeletedList.Any())
            {
                List<string> GltIds = new List<string>();
                foreach (GeneralLedgerVoucherDetail deletedItem in DataEntry.DeletedList)
                {
                    // At most one id is taken per deleted row. The debit side is preferred, and
                    // the credit side is checked only when the debit account has no attached
                    // document.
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
                    List<CloudDocumentSearchResponse> cloudDocList = await LedgerDocumentCollectionViewModel.GetCloudDocumentList(GltIds, _voucher.AccountingCompanyId);
                    if (cloudDocList != null)
                    {
                        foreach (CloudDocumentSearchResponse cloudDoc in cloudDocList)
                        {
                            // Each delete gets a fresh cancellation token, and the delete result
                            // is not checked, so a failed delete does not stop the rest.
                            CancellationToken cancelToken = CreateCurrentCancelationToken();
                            bool response = await VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(cloudDoc.CloudDocumentIdentifier, cancelToken);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The list is created once and shared with the document view, so documents added across
        /// several visits build up. PassVoucherForSaving counts them.
        /// </summary>
        private void AddVoucherDocument()
        {
            if (_newVoucherDocList == null)
            {
                _newVoucherDocList = new SpecialisedObservableCollection<LedgerCloudDocumentWrapper>();
            }
            // The allowed extensions are loaded in the background while the view opens; the task
            // is not awaited.
            Task extensionTask = GetAllowedExtension(CreateCurrentCancelationToken());
            VMService.ModuleNavigationService.Ledger.AddVoucherHeaderDocumentView(NavigationContext, _newVoucherDocList, AccountingCompanyType.Head);
        }

        /// <summary>
        /// Adding a voucher document is possible only when the journal has at least one row.
        /// </summary>
        private bool CanAddVoucherDocument()
        {
            return DataEntry != null && DataEntry.Any();
        }
        /// <summary>
        /// Sends a queue request for this tab whose downloaded file is opened and whose success
        /// message is shown.
        /// </summary>
        private void SendRequestMessenger(string _reportRequestId)
        {
            CustomQueueRequest queueRequest = new CustomQueueRequest();
            queueRequest.RequestId = _reportRequestId;
            queueRequest.OpenDownloadedFile = true;
            queueRequest.ShowFileDownloadedMessage = true;
            queueRequest.SuccessMessage = "Auto attach FR document(s) successfully.";
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(queueRequest, ChangeTypes.Custom, NavigationContext.ID));
        }

        /// <summary>
        /// Stores the allowed file extensions in CloudEntityExtensionDetails. If the call is
        /// cancelled, the previous value is kept, and the busy count is always balanced through
        /// finally.
        /// </summary>
        private async Task GetAllowedExtension(CancellationToken token)
        {
            AddIsBusy();
            try { CloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000031", null, token); }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }
        #endregion
    }
}
