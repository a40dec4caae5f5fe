/*
 * Uploads a voucher's pending header documents, logs and refreshes their audit trail, loads debit
 * and credit auxiliary descriptions, opens a linked voucher, and loads the voucher itself.
 * SaveHeaderDocument uploads the queued list one file at a time. Only when every file succeeds
 * does it call GetLogsOnDocument for each one, which broadcasts a grid-refresh message when the
 * log call succeeds. The auxiliary loaders share the _isGettingAuxiliaryValues flag that
 * CanGetAuxiliariesDescriptions reads. NavigateToLedger may first call CheckVoucher, which calls
 * GetEnumBasedOnVoucherType, to learn the linked voucher's journal type. Most service calls
 * release the current cancellation token and create a new one first, so each request runs under a
 * new token.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Reports;
using EvraTo.DataServices.Shared.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class DataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        #region Methods
        /// <summary>
        /// Does nothing when no documents are queued. With more than ten queued it only warns and
        /// keeps the list, so eleven files upload none until some are removed.
        /// </summary>
        private async Task SaveHeaderDocument(string accountingCompanyId, string voucherNumber)
        {
            if (_newVoucherDocList != null && _newVoucherDocList.Any()) //new header document
            {
                if (_newVoucherDocList.Count <= 10)
                {
                    int documentsSavedSuccessfully = 0;
                    // A new token is created for this save, although the upload call below reads
                    // it through GetCurrentCancellationToken.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    // Tells the owner that this voucher is busy. The finally block sends false, so
                    // the busy state clears even when the upload loop is cancelled.
                    if (_isBusyStatusChanged != null && _voucher != null)
                        _isBusyStatusChanged(this._voucher, true);
                    try
                    {
                        // Uploads run one after another, each awaited, so a cancellation stops the
                        // loop with only part of the list sent.
                        foreach (LedgerCloudDocumentWrapper headerDocument in _newVoucherDocList)
                        {
                            CloudEntityExtensionDetail extDetail = null;
                            // Picks the extension detail by a case-insensitive match on the file's
                            // extension, so "Scan.PDF" gives ".PDF" and matches a ".pdf" entry.
                            // When nothing matches, null is passed to the upload.
                            if (CloudEntityExtensionDetails != null && CloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(headerDocument.FileName).Extension.ToLower()))
                            {
                                extDetail = CloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(headerDocument.FileName).Extension.ToLower());
                            }
                            var response = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew()
                            {
                                CoyId = accountingCompanyId,
                            },
                               voucherNumber, headerDocument.FileName, headerDocument.DocumentDescription, false, extDetail, GetCurrentCancellationToken());

                            // A null response or OperationSuccess of false counts as not saved.
                            // Only cancellation is caught here, so any other exception leaves the
                            // method after the finally block.
                            if (response != null && response.OperationSuccess)
                                documentsSavedSuccessfully++;

                            extDetail = null;

                        }
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        if (_isBusyStatusChanged != null && _voucher != null)
                            _isBusyStatusChanged(this._voucher, false);
                    }
                    // Re-evaluated after the busy flag is cleared, so the save command reflects
                    // the finished upload.
                    SaveCommand.RaiseCanExecuteChanged();
                    // With 5 queued and 3 saved, this reports "Could not save 2 out of 5
                    // document(s)." and no audit logs are requested.
                    if (_newVoucherDocList != null && documentsSavedSuccessfully != _newVoucherDocList.Count)
                        VMService.DialogService.AlertOnUI(MessageType.Info, string.Format("Could not save {0} out of {1} document(s).", _newVoucherDocList.Count - documentsSavedSuccessfully, _newVoucherDocList.Count));
                    else if (_newVoucherDocList != null && documentsSavedSuccessfully == _newVoucherDocList.Count)
                    {
                        // Iterates a snapshot because GetLogsOnDocument is awaited inside the
                        // loop. Header documents pass a null GLT id and isDeleted false.
                        foreach (var x in _newVoucherDocList.ToList())
                        {
                            await this.GetLogsOnDocument(accountingCompanyId, voucherNumber, null, x.DocumentDescriptionTrimWrapper, false);
                        }
                    }

                    // The header-document copy is requested only for an inter-vessel journal
                    // voucher pending approval, and only when at least one upload succeeded, even
                    // a partial one.
                    if (documentsSavedSuccessfully > 0 && this._voucher != null && this._voucher.VoucherType == JournalType.InterVesselJournalVoucher && this._voucher.Status == GLVoucherStatus.PendingForApproval)
                    {
                        string correlationId = null;
                        var request = new CopyGLVoucherRequest();
                        request.CoyId = accountingCompanyId;
                        request.VoucherNumber = voucherNumber;

                        // The copy request gets its own new token, separate from the upload token.
                        ReleaseCurrentCancelationToken();
                        var tokenCopyDocs = CreateCurrentCancelationToken();
                        this.AddIsBusy();
                        try
                        {
                            correlationId = await this.VMService.DataService.SSFinanceAPI.CopyGLVoucherHeaderDocument(request, tokenCopyDocs);
                        }
                        catch (OperationCanceledException) { }
                        finally
                        {
                            this.RemoveIsBusy();
                        }
                        // A non-blank correlation id means the copy was queued. A cancelled call
                        // leaves it null, so no message is shown.
                        if (!string.IsNullOrWhiteSpace(correlationId))
                            this.VMService.DialogService.AlertOnUI(MessageType.Success, "Copy header document request has been queued for processing.");
                    }

                    // Cleared after any run that passed the ten-file check, including partial
                    // failures, so documents that failed are not retried by the next save.
                    if (_newVoucherDocList != null)
                    {
                        _newVoucherDocList.Cleanup();
                        _newVoucherDocList = null;
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("Cannot upload more than {0} files.", 10));
                }
            }
        }

        /// <summary>
        /// The description sent is capped at 62 characters: a 70-character description sends its
        /// first 62, and one of 62 or fewer is sent unchanged. documentDescription must not be null
        /// because its Length is read.
        /// </summary>
        public async Task GetLogsOnDocument(string coyId, string voucherId, string gltId, string documentDescription, bool isDeleted)
        {
            var isSuccessful = false;
            try
            {
                this.AddIsBusy();
                this.ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                isSuccessful = await this.VMService.DataService.AccountsServiceCoreAPI.GetLedgerDocumentAuditLog(new GetLedgerDocumentAuditLogRequest
                {
                    CoyId = coyId,
                    VoucherId = voucherId,
                    GltId = gltId,
                    DocumentDescription = documentDescription.Length >= 62 ? documentDescription.Substring(0, 62) : documentDescription,
                    IsDelete = isDeleted
                }, cancelToken);

            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();

            }
            // Sends nothing when the log call returns false or is cancelled. On success, an empty
            // wrapper goes out under the "RefreshLedgerAuditLogs" token, so only receivers
            // registered with that token react.
            if (isSuccessful)
            {
                Messenger.Default.Send<LedgerCloudDocumentWrapper>(new LedgerCloudDocumentWrapper(), "RefreshLedgerAuditLogs"); //refresh audit log document grid 
            }
        }

        /// <summary>
        /// Forwards document busy messages only when their ContextId matches this tab's navigation
        /// context, so busy signals from other tabs do not toggle this voucher.
        /// </summary>
        private void VoucherDocumentBusyStatusChanged(LedgerCloudDocumentWrapper message)
        {
            if (message != null && this.NavigationContext != null && message.ContextId == this.NavigationContext.ID && _isBusyStatusChanged != null)
                _isBusyStatusChanged(this._voucher, message.MarkIsBusy);
        }

        public bool CanCancel()
        {
            return true;
        }

        /// <summary>
        /// CanExecute for the auxiliary commands. It stays false while either the debit or the
        /// credit load is running, so loads do not overlap.
        /// </summary>
        private bool CanGetAuxiliariesDescriptions(GeneralLedgerVoucherAccount argument)
        {
            return !_isGettingAuxiliaryValues;
        }

        /// <summary>
        /// Edit mode rebuilds the selected row's debit auxiliary view model, reloads its lookups,
        /// then calls SetStartMarkDirty. Read-only mode toggles the read-only auxiliary panel of a
        /// matching row. The shared flag is reset after either branch.
        /// </summary>
        private async void GetDebitAuxiliaryDescriptions(GeneralLedgerVoucherAccount selectedAccount)
        {
            _isGettingAuxiliaryValues = true;
            if (this.Parameter != null && this.Parameter.Entity != null && this.Parameter.Entity.EnableEdit)
            {
                if (this.DataEntry != null && this.DataEntry.SelectedItem != null && this.DataEntry.SelectedItem.DebitAuxiliaryLookups != null && selectedAccount != null)
                {
                    try
                    {
                        if (this.DataEntry.SelectedItem.DebitAccount.Auxiliary != null)
                        {
                            // Wraps the existing auxiliary entity in a new view model before the
                            // lookups reload.
                            this.DataEntry.SelectedItem.DebitAccount.Auxiliary = new AuxiliaryDetailViewModel(this.DataEntry.SelectedItem.DebitAccount.Auxiliary.Entity, NavigationContext, false);
                        }
                        await this.DataEntry.SelectedItem.DebitAuxiliaryLookups.GetAuxiliaries();

                        if (this.DataEntry.SelectedItem.DebitAccount.Auxiliary != null)
                        {
                            // Runs only after the lookups have finished loading.
                            this.DataEntry.SelectedItem.DebitAccount.Auxiliary.SetStartMarkDirty();
                        }
                    }
                    catch (OperationCanceledException) { }
                }
            }

            else
            {

                if (selectedAccount != null && !string.IsNullOrEmpty(selectedAccount.GLTId))
                {
                    // Takes only the first row that has debit auxiliaries on the same GLT id, so
                    // of two such rows only the first one toggles.
                    var generalLedgerViewModelClicked = this.DataEntry.Where(de => de.DebitAuxiliaryCount > 0 && de.Entity.DebitAccount != null && de.Entity.DebitAccount.GLTId == selectedAccount.GLTId).FirstOrDefault();
                    if (generalLedgerViewModelClicked != null)
                    {
                        // The first click shows the panel and fetches its descriptions. The next
                        // click hides it without fetching again.
                        if (!generalLedgerViewModelClicked.ShowReadOnlyDebitAux)
                        {
                            generalLedgerViewModelClicked.ShowReadOnlyDebitAux = true;
                            try
                            {
                                await generalLedgerViewModelClicked.DebitAuxiliaryReadOnly.GetDescriptions();

                            }
                            catch (OperationCanceledException) { }
                        }
                        else
                        {
                            generalLedgerViewModelClicked.ShowReadOnlyDebitAux = false;
                        }
                    }
                }
            }
            _isGettingAuxiliaryValues = false;
        }

        /// <summary>
        /// Mirrors the debit loader on the credit side, using the same shared flag, so a credit
        /// load also blocks a debit load.
        /// </summary>
        private async void GetCreditAuxiliaryDescriptions(GeneralLedgerVoucherAccount selectedAccount)
        {
            _isGettingAuxiliaryValues = true;
            if (this.Parameter != null && this.Parameter.Entity != null && this.Parameter.Entity.EnableEdit)
            {
                if (this.DataEntry != null && this.DataEntry.SelectedItem != null && this.DataEntry.SelectedItem.CreditAuxiliaryLookups != null && selectedAccount != null)
                {
                    try
                    {

                        // Replaces the credit auxiliary view model with a new one over the same
                        // entity before the lookups reload.
                        if (this.DataEntry.SelectedItem.CreditAccount.Auxiliary != null)
                        {
                            this.DataEntry.SelectedItem.CreditAccount.Auxiliary = new AuxiliaryDetailViewModel(this.DataEntry.SelectedItem.CreditAccount.Auxiliary.Entity, NavigationContext, false);
                        }
                        await this.DataEntry.SelectedItem.CreditAuxiliaryLookups.GetAuxiliaries();

                        if (this.DataEntry.SelectedItem.CreditAccount.Auxiliary != null)
                        {
                            this.DataEntry.SelectedItem.CreditAccount.Auxiliary.SetStartMarkDirty();
                        }
                    }
                    catch (OperationCanceledException) { }
                }
            }

            else
            {

                if (selectedAccount != null && !string.IsNullOrEmpty(selectedAccount.GLTId))
                {
                    // Matches on the credit account's GLT id and credit auxiliary count, and takes
                    // only the first match.
                    var generalLedgerViewModelClicked = this.DataEntry.Where(de => de.CreditAuxiliaryCount > 0 && de.Entity.CreditAccount != null && de.Entity.CreditAccount.GLTId == selectedAccount.GLTId).FirstOrDefault();
                    if (generalLedgerViewModelClicked != null)
                    {
                        // Opening the panel fetches descriptions; closing it just hides the panel.
                        if (!generalLedgerViewModelClicked.ShowReadOnlyCreditAux)
                        {
                            generalLedgerViewModelClicked.ShowReadOnlyCreditAux = true;
                            try
                            {
                                await generalLedgerViewModelClicked.CreditAuxiliaryReadOnly.GetDescriptions();
                            }
                            catch (OperationCanceledException) { }
                        }
                        else
                        {
                            generalLedgerViewModelClicked.ShowReadOnlyCreditAux = false;
                        }
                    }
                }
            }
            _isGettingAuxiliaryValues = false;
        }

        /// <summary>
        /// Acts only when the row has a linked voucher and the tab has an entity with accounting
        /// company details. A row without a journal type is first resolved through CheckVoucher.
        /// </summary>
        private async void NavigateToLedger(GeneralLedgerAddEditViewModel selectedVoucher)
        {
            if (selectedVoucher != null && selectedVoucher.Entity != null && !string.IsNullOrEmpty(selectedVoucher.Entity.LinkVoucher) && this.Parameter != null && this.Parameter.Entity != null)
            {
                var account = this.Parameter.Entity.AccoutingCompanyDetails;
                if (account != null)
                {
                    if (string.IsNullOrEmpty(selectedVoucher.JrnType))
                    {
                        await this.CheckVoucher(selectedVoucher);
                    }

                    // The category must be exactly "Invoice" after trimming. An unresolved or
                    // empty category falls through to opening a ledger tab.
                    if (!string.IsNullOrEmpty(selectedVoucher.JrnCategory) && selectedVoucher.JrnCategory.Trim().Equals("Invoice"))
                    {
                        this.VMService.ModuleNavigationService.Common.InvoiceMainDialogView(NavigationContext, account.CoyId, selectedVoucher.Entity.LinkVoucher, null, true, false);

                    }
                    else
                    {
                        LedgerCustomEntity editEntityView = new LedgerCustomEntity();
                        editEntityView.VoucherNo = selectedVoucher.Entity.LinkVoucher;
                        editEntityView.CallingView = MainGridMenu.SearchForVoucher;
                        editEntityView.AccoutingCompanyDetails = this.Parameter.Entity.AccoutingCompanyDetails;
                        editEntityView.AccCompPreview = this.Parameter.Entity.AccCompPreview;
                        // Only inter-vessel vouchers set an entry type. Other vouchers keep the
                        // new entity's default.
                        if (selectedVoucher.IsInterVesselVoucher)
                        {
                            editEntityView.EntryType = JournalType.InterVesselJournalVoucher;
                        }

                        // The tab key joins voucher number, company id and calling view name, for
                        // example "V1" + "C1" + "SearchForVoucher" gives "V1C1SearchForVoucher".
                        this.VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(editEntityView, editEntityView.VoucherNo + editEntityView.AccoutingCompanyDetails.CoyId + editEntityView.CallingView.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Maps the tab's VoucherType description to an enum member name, then parses it. A blank
        /// or missing value yields GeneralJournalVoucher, and a name that is not a member makes
        /// Enum.Parse throw.
        /// </summary>
        private JournalType GetEnumBasedOnVoucherType()
        {
            if (this.Parameter != null && !string.IsNullOrWhiteSpace(this.Parameter.VoucherType))
            {
                return (JournalType)Enum.Parse(typeof(JournalType), EnumsHelper.GetEnumItemFromDescription(typeof(JournalType), this.Parameter.VoucherType));
            }
            return JournalType.GeneralJournalVoucher; //default              
        }

        private async Task CheckVoucher(GeneralLedgerAddEditViewModel selectedVoucher)
        {
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            AssociateVoucherDetail associateVoucherDetail = null;
            JournalType _voucherType = GetEnumBasedOnVoucherType();
            List<JournalType> journalTypes = new List<JournalType>() { _voucherType };
            // General journal, stock journal and transaction sheet vouchers widen the existence
            // check to the linked journal types listed here. Every other type checks only its own
            // type.
            if (_voucherType.Equals(JournalType.GeneralJournalVoucher) || _voucherType.Equals(JournalType.StockJournalVoucher) || _voucherType.Equals(JournalType.TransactionSheet))
            {
                journalTypes.AddRange(new List<JournalType>() { JournalType.CreditNote, JournalType.EquipmentTrasnferJournal, JournalType.DebitNote, JournalType.SupplierInvoiceVoucher, JournalType.CustomerInvoiceVoucher, JournalType.ExpenseClaim, JournalType.TransactionSheet, JournalType.GeneralJournalVoucher, JournalType.RepairWorkOrderJournalVoucher, JournalType.RepairNotification, JournalType.WorkOnboard, JournalType.StockReceiptVoucher, JournalType.BankTransferJournal, JournalType.WireTransferJournal });
            }

            this.AddIsBusy();
            try
            {
                associateVoucherDetail = await this.VMService.DataService.AccountsServiceCoreAPI.CheckVoucherExist(this.Parameter.Entity.AccoutingCompanyDetails.CoyId,
                    selectedVoucher.Entity.LinkVoucher, journalTypes, cancelToken);

            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
            // The category and type are copied only when the service returns a journal type. A
            // null result, including after cancellation, shows the not-present message instead.
            if (associateVoucherDetail != null && associateVoucherDetail.JrnType != null)
            {
                selectedVoucher.JrnCategory = associateVoucherDetail.JrnCategory;
                selectedVoucher.JrnType = associateVoucherDetail.JrnType;
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Info, EvraTo.Framework.Ledger.Model.Messages.VoucherNotPresentMessage);
            }
        }

        /// <summary>
        /// Company-type accounting companies load lines through a paged collection and return null
        /// at once. Other companies fetch the voucher directly. Callers also get null after
        /// cancellation.
        /// </summary>
        private async Task<GeneralLedgerVoucher> GetVoucherAsync(System.Threading.CancellationToken cancelToken, LedgerViewModel parameter)
        {
            VoucherRequest requestParameters = new VoucherRequest()
            {
                AccountingCompanyId = parameter.Entity.AccoutingCompanyDetails.CoyId
                , VoucherNumber = parameter.Entity.VoucherNo
            };
            // The transaction date is sent only when the voucher was opened from the voucher
            // search.
            if (parameter.Entity.CallingView == MainGridMenu.SearchForVoucher)
            {
                requestParameters.TransactionDate = parameter.Entity.TransactionDate;
            }

            // A voucher number of "AUTO", in any case and with surrounding spaces, also sends the
            // payrun number. The journal type is set in both branches.
            if (parameter.Entity.VoucherNo.Trim().ToUpper() == "AUTO")
            {
                requestParameters.PayrunNumber = parameter.Entity.PayRunNumber;
                requestParameters.JournalType = parameter.Entity.EntryType;
            }
            else
            {
                requestParameters.JournalType = parameter.Entity.EntryType;
            }

            try
            {

                if (parameter.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Company)
                {

                    requestParameters.ChartHeaderId = parameter.Entity.AccoutingCompanyDetails.ChhId;

                    // The collection gets SetVoucherHeaderDetails as a callback. Its load-complete
                    // handler is attached before Refresh, so the handler is in place when the load
                    // finishes.
                    GLTransactionLines = new GeneralLedgerVoucherDetailCollectionViewModel(this.NavigationContext, requestParameters, SetVoucherHeaderDetails);

                    GLTransactionLines.OnRefreshComplete += OnPagedListLoaded;

                    GLTransactionLines.Refresh();



                }
                else
                {

                    // Non-company accounting companies return the service result directly.
                    return await this.VMService.DataService.AccountsServiceCoreAPI.GetGLTransByCoyIdAndVoucherNo(requestParameters, cancelToken);

                }

            }
            catch (OperationCanceledException) { }

            return null;


        }
        #endregion
    }
}
