/*
 * Uploads a voucher's pending header documents, requests document audit logs, shows or reloads
 * debit and credit auxiliary details, opens a linked voucher, and loads a voucher for this tab.
 * SaveHeaderDocument uploads each pending document in turn. It then either warns about failures or
 * requests an audit log per document, queues a header-document copy for final-posted inter-vessel
 * vouchers, and finally clears the pending list. Busy state is reported through the
 * _isBusyStatusChanged callback during uploads and through AddIsBusy/RemoveIsBusy for the other
 * calls, and each service call first replaces the shared current cancellation token. The two
 * auxiliary methods share _isGettingAuxiliaryValues, which CanGetAuxiliariesDescriptions reads to
 * refuse a second request while one is running. GetVoucherAsync either starts a paged line load,
 * whose callback SetVoucherHeaderDetails builds _voucher, or returns a voucher fetched directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Ledger.ViewModel.Start.Reports;
using EvraTo.Framework.Resource.Utilities;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    public partial class ConsolidatedDataEntryTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        #region Internal Methods/Functions

        /// <summary>
        /// Does nothing when _newVoucherDocList is null or empty; otherwise it uploads the pending
        /// documents and then clears them.
        /// </summary>
        async Task SaveHeaderDocument(string accountingCompanyId, string voucherNumber)
        {
            if (_newVoucherDocList != null && _newVoucherDocList.Any())
            {
                // At most 10 documents per save; with 11 pending, nothing is uploaded, the error
                // below is shown, and the list is kept for another attempt.
                if (_newVoucherDocList.Count <= 10)
                {
                    // Counts only uploads whose response reports OperationSuccess; this is later
                    // compared with the list count.
                    int documentsSavedSuccessfully = 0;
                    // The previous shared token is released before a new one is created; the
                    // uploads read it back through GetCurrentCancellationToken.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();

                    // The voucher-level busy callback is raised only when both the callback and
                    // the voucher exist, and the finally block mirrors the same check.
                    if (_isBusyStatusChanged != null && _voucher != null)
                    {
                        _isBusyStatusChanged(_voucher, true);
                    }

                    try
                    {
                        foreach (LedgerCloudDocumentWrapper headerDocument in _newVoucherDocList)
                        {
                            CloudEntityExtensionDetail extDetail = null;
                            // DetExtension is compared without regard to case against the file's
                            // extension, which includes its leading dot, so "Scan.PDF" yields
                            // ".pdf"; with no match, extDetail stays null and is passed as null.
                            if (CloudEntityExtensionDetails != null && CloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(headerDocument.FileName).Extension.ToLower()))
                            {
                                extDetail = CloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(headerDocument.FileName).Extension.ToLower());
                            }

                            // Each upload is awaited before the next starts; a null response or a
                            // failed operation only leaves the counter unchanged, and the loop
                            // moves on.
                            ApiCloudDocumentUploadResponse response = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew { CoyId = accountingCompanyId }, voucherNumber, headerDocument.FileName, headerDocument.DocumentDescription, false, extDetail, GetCurrentCancellationToken());
                            if (response != null && response.OperationSuccess)
                            {
                                ++documentsSavedSuccessfully;
                            }

                            extDetail = null;
                        }
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        // Busy is cleared even when cancellation stops the loop; documents not
                        // reached stay uncounted, so the warning below includes them.
                        if (_isBusyStatusChanged != null && _voucher != null)
                        {
                            _isBusyStatusChanged(_voucher, false);
                        }
                    }

                    // Lets the save command re-check whether it can run now that the uploads have
                    // finished.
                    SaveCommand.RaiseCanExecuteChanged();

                    // Example: 5 pending and 3 saved gives "Could not save 2 out of 5
                    // document(s)." In that case no audit logs are requested.
                    if (_newVoucherDocList != null && documentsSavedSuccessfully != _newVoucherDocList.Count)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("Could not save {0} out of {1} document(s).", (_newVoucherDocList.Count - documentsSavedSuccessfully), _newVoucherDocList.Count));
                    }
                    else if (_newVoucherDocList != null && documentsSavedSuccessfully == _newVoucherDocList.Count)
                    {
                        // Each audit-log request is awaited in turn, so the requests run one after
                        // another and this method continues only once they finish.
                        foreach (var x in _newVoucherDocList.ToList())
                        {
                            // Header documents pass null as the line id and false for deletion;
                            // each call toggles its own busy state and replaces the shared token.
                            await GetLogsOnDocument(accountingCompanyId, voucherNumber, null, x.DocumentDescriptionTrimWrapper, false);
                        }
                    }

                    // The copy step needs at least one successful upload, even if others failed,
                    // and applies only to inter-vessel vouchers.
                    if (documentsSavedSuccessfully > 0 && _voucher != null && _voucher.VoucherType == JournalType.InterVessel)
                    {
                        // Only a final-posted voucher queues the copy; any other status skips it
                        // silently.
                        if (_voucher.Status == GLVoucherStatus.FinalPosted)
                        {
                            string correlationId = null;
                            var request = new CopyGLVoucherRequest
                            {
                                CoyId = accountingCompanyId,
                                VoucherNumber = voucherNumber
                            };

                            // The copy request gets its own fresh token, because the upload token
                            // is no longer current.
                            ReleaseCurrentCancelationToken();
                            CancellationToken tokenCopyDocs = CreateCurrentCancelationToken();

                            AddIsBusy();
                            try
                            {
                                // The service answers with a correlation id; on cancellation it
                                // stays null, and no message follows.
                                correlationId = await VMService.DataService.SSFinanceAPI.CopyGLVoucherHeaderDocument(request, tokenCopyDocs);
                            }
                            catch (OperationCanceledException)
                            {
                            }
                            finally
                            {
                                RemoveIsBusy();
                            }

                            // A null, empty or blank id shows nothing; any other id confirms that
                            // the request was queued.
                            if (!string.IsNullOrWhiteSpace(correlationId))
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Information, "Copy header document request has been queued for processing.");
                            }
                        }
                    }

                    // Runs whether the uploads succeeded or not, so failed documents are dropped
                    // rather than retried on the next save.
                    if (_newVoucherDocList != null)
                    {
                        _newVoucherDocList.Cleanup();
                        _newVoucherDocList = null;
                    }
                }
                else
                {
                    // Shown instead of uploading; the pending list is left as it was.
                    VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Cannot upload more than {0} files.", 10));
                }
            }
        }

        /// <summary>
        /// Load the Audit log list for the files uploaded
        /// </summary>
        /// <returns></returns>
        public async Task GetLogsOnDocument(string coyId,string voucherId, string gltId, string documentDescription, bool isDeleted)
        {
            // Stays false on cancellation, so no refresh message is sent in that case.
            bool isSuccessful = false;
            try
            {
                // Placed inside the try so the finally's RemoveIsBusy always pairs with it.
                AddIsBusy();

                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                // Keeps the first 62 characters, so an 80-character description is sent as 62 and
                // a shorter one is unchanged; the description must not be null.
                string docDescription = documentDescription.Length >= 62 ? documentDescription.Substring(0, 62) : documentDescription;
                isSuccessful = await VMService.DataService.AccountsServiceCoreAPI.GetLedgerDocumentAuditLog(new GetLedgerDocumentAuditLogRequest()
                {
                    CoyId = coyId,
                    VoucherId = voucherId,
                    GltId = gltId,
                    DocumentDescription = docDescription,
                    IsDelete = isDeleted
                }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (isSuccessful)
            {
                // Sends an empty wrapper under the "RefreshLedgerAuditLogs" token; the message
                // carries no data and only prompts registered listeners to reload.
                Messenger.Default.Send(new LedgerCloudDocumentWrapper(), "RefreshLedgerAuditLogs");
            }
        }

        /// <summary>
        /// Ignores messages from other tabs by matching ContextId to this tab's
        /// NavigationContext.ID, then forwards the message's MarkIsBusy flag for the current
        /// voucher.
        /// </summary>
        void VoucherDocumentBusyStatusChanged(LedgerCloudDocumentWrapper message)
        {
            if (message != null && NavigationContext != null && message.ContextId == NavigationContext.ID)
            {
                if (_isBusyStatusChanged != null)
                {
                    _isBusyStatusChanged(_voucher, message.MarkIsBusy);
                }
            }
        }

        /// <summary>
        /// Always true, so cancelling is never disabled by this check.
        /// </summary>
        public bool CanCancel()
        {
            return true;
        }

        /// <summary>
        /// The argument is not used; returns false while either auxiliary load is running.
        /// </summary>
        private bool CanGetAuxiliariesDescriptions(GeneralLedgerVoucherAccount argument)
        {
            return (!_isGettingAuxiliaryValues);
        }

        /// <summary>
        /// In edit mode, reloads the selected row's debit auxiliary lookups; in view mode, shows or
        /// hides the read-only debit auxiliary of the clicked row.
        /// </summary>
        private async void GetDebitAuxiliaryDescriptions(GeneralLedgerVoucherAccount selectedAccount)
        {
            _isGettingAuxiliaryValues = true;

            //edit mode when the voucher can be edited
            if (Parameter != null && Parameter.Entity != null && Parameter.Entity.EnableEdit)
            {
                // Without a selected row, its debit lookups or an account argument, nothing loads,
                // but the flag is still reset at the end.
                if (DataEntry != null && DataEntry.SelectedItem != null && DataEntry.SelectedItem.DebitAuxiliaryLookups != null && selectedAccount != null)
                {
                    try
                    {
                        // An existing auxiliary is replaced by a new view model over the same
                        // entity before the lookups load.
                        if (DataEntry.SelectedItem.DebitAccount.Auxiliary != null)
                        {
                            DataEntry.SelectedItem.DebitAccount.Auxiliary =
                                new AuxiliaryDetailViewModel(DataEntry.SelectedItem.DebitAccount.Auxiliary.Entity, NavigationContext);
                        }

                        // Marking happens after this await, so the starting point is taken once
                        // the lookups have loaded.
                        await DataEntry.SelectedItem.DebitAuxiliaryLookups.GetAuxiliaries();
                        // The clean state is marked only when the debit auxiliary exists.
                        if (DataEntry.SelectedItem.DebitAccount.Auxiliary != null)
                        {
                            DataEntry.SelectedItem.DebitAccount.Auxiliary.SetStartMarkDirty();
                        }
                    }
                    catch (OperationCanceledException)
                    {
                    }
                }
            }
            else
            {
                //view mode when the voucher is locked
                if (selectedAccount != null && !string.IsNullOrEmpty(selectedAccount.GLTId))
                {
                    // Picks the first row that has debit auxiliaries and whose debit account
                    // carries the clicked GLTId; with no such row, nothing changes.
                    var generalLedgerViewModelClicked = this.DataEntry.Where(de => de.DebitAuxiliaryCount > 0 && de.Entity.DebitAccount != null && de.Entity.DebitAccount.GLTId == selectedAccount.GLTId).FirstOrDefault();

                    //hide and show readonly auxiliary
                    if (generalLedgerViewModelClicked != null)
                    {
                        // Acts as a toggle: the first click shows the panel and loads its
                        // descriptions, the next hides it, and showing it again reloads them.
                        if (!generalLedgerViewModelClicked.ShowReadOnlyDebitAux)
                        {
                            generalLedgerViewModelClicked.ShowReadOnlyDebitAux = true;
                            try
                            {
                                await generalLedgerViewModelClicked.DebitAuxiliaryReadOnly.GetDescriptions();
                            }
                            catch (OperationCanceledException)
                            {
                            }
                        }
                        else
                        {
                            generalLedgerViewModelClicked.ShowReadOnlyDebitAux = false;
                        }
                    }
                }
            }

            // Re-enables CanGetAuxiliariesDescriptions once either mode finishes.
            _isGettingAuxiliaryValues = false;
        }

        /// <summary>
        /// Mirrors the debit version, using the selected row's credit account, credit lookups and
        /// read-only credit auxiliary.
        /// </summary>
        private async void GetCreditAuxiliaryDescriptions(GeneralLedgerVoucherAccount selectedAccount)
        {
            _isGettingAuxiliaryValues = true;

            //edit mode when the voucher can be edited
            if (Parameter != null && Parameter.Entity != null && Parameter.Entity.EnableEdit)
            {
                if (DataEntry != null && DataEntry.SelectedItem != null && DataEntry.SelectedItem.CreditAuxiliaryLookups != null && selectedAccount != null)
                {
                    try
                    {
                        if (DataEntry.SelectedItem.CreditAccount.Auxiliary != null)
                        {
                            DataEntry.SelectedItem.CreditAccount.Auxiliary =
                                new AuxiliaryDetailViewModel(DataEntry.SelectedItem.CreditAccount.Auxiliary.Entity, NavigationContext);
                        }

                        await DataEntry.SelectedItem.CreditAuxiliaryLookups.GetAuxiliaries();
                        // The clean state is marked only when the credit auxiliary exists.
                        if (DataEntry.SelectedItem.CreditAccount.Auxiliary != null)
                        {
                            DataEntry.SelectedItem.CreditAccount.Auxiliary.SetStartMarkDirty();
                        }
                    }
                    catch (OperationCanceledException)
                    {
                    }
                }
            }
            else
            {
                //view mode when the voucher is locked
                if (selectedAccount != null && !string.IsNullOrEmpty(selectedAccount.GLTId))
                {
                    // Same lookup as the debit path, keyed on credit auxiliary count and the
                    // credit account's GLTId.
                    var generalLedgerViewModelClicked = this.DataEntry.Where(de => de.CreditAuxiliaryCount > 0 && de.Entity.CreditAccount != null && de.Entity.CreditAccount.GLTId == selectedAccount.GLTId).FirstOrDefault();

                    //hide and show readonly auxiliary
                    if (generalLedgerViewModelClicked != null)
                    {
                        if (!generalLedgerViewModelClicked.ShowReadOnlyCreditAux)
                        {
                            generalLedgerViewModelClicked.ShowReadOnlyCreditAux = true;
                            try
                            {
                                await generalLedgerViewModelClicked.CreditAuxiliaryReadOnly.GetDescriptions();
                            }
                            catch (OperationCanceledException)
                            {
                            }
                        }
                        else
                        {
                            generalLedgerViewModelClicked.ShowReadOnlyCreditAux = false;
                        }
                    }
                }
            }

            // Re-enables CanGetAuxiliariesDescriptions once the credit load or toggle finishes.
            _isGettingAuxiliaryValues = false;
        }

        /// <summary>
        /// Opens the voucher linked from the selected line; nothing happens without a LinkVoucher
        /// or the accounting company details.
        /// </summary>
        private void NavigateToLedger(GeneralLedgerAddEditViewModel selectedVoucher)
        {
            if (selectedVoucher != null && selectedVoucher.Entity != null &&
                !string.IsNullOrEmpty(selectedVoucher.Entity.LinkVoucher))
            {
                if (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null)
                {
                    // The category is trimmed and compared case-sensitively, so " Invoice " opens
                    // the invoice dialog while "invoice" goes to the ledger view.
                    if (!string.IsNullOrEmpty(selectedVoucher.JrnCategory) &&
                        selectedVoucher.JrnCategory.Trim().Equals("Invoice"))
                    {
                        VMService.ModuleNavigationService.Common.InvoiceMainDialogView(NavigationContext,
                            Parameter.Entity.AccoutingCompanyDetails.CoyId, selectedVoucher.Entity.LinkVoucher, null, true,
                            false);
                    }
                    else
                    {
                        // The ledger view opens the linked voucher as if it came from a voucher
                        // search, keeping the current company and preview settings.
                        var nextModel = new LedgerCustomEntity
                        {
                            VoucherNo = selectedVoucher.Entity.LinkVoucher,
                            CallingView = MainGridMenu.SearchForVoucher,
                            AccoutingCompanyDetails = Parameter.Entity.AccoutingCompanyDetails,
                            AccCompPreview = Parameter.Entity.AccCompPreview
                        };

                        // Inter-vessel links keep their journal type, so the opened ledger treats
                        // the voucher as inter-vessel.
                        if (selectedVoucher.IsInterVesselVoucher)
                        {
                            nextModel.EntryType = JournalType.InterVessel;
                        }

                        // The key joins voucher number, company id and the calling view's enum
                        // name, e.g. "JV001"+"C01"+"SearchForVoucher" gives
                        // "JV001C01SearchForVoucher".
                        VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(nextModel, (nextModel.VoucherNo + nextModel.AccoutingCompanyDetails.CoyId + nextModel.CallingView));
                    }
                }
            }
        }

        /// <summary>
        /// Needs parameter.Entity and its company details to be set; returns null for
        /// general-ledger companies and on cancellation.
        /// </summary>
        private async Task<GeneralLedgerVoucher> GetVoucherAsync(CancellationToken cancelToken, LedgerViewModel parameter)
        {
            var requestParameters = new VoucherRequest
            {
                AccountingCompanyId = parameter.Entity.AccoutingCompanyDetails.CoyId,
                VoucherNumber = parameter.Entity.VoucherNo,

            };
            // The transaction date is sent only when the voucher was opened from the search view.
            if (parameter.Entity.CallingView == MainGridMenu.SearchForVoucher)
            {
                requestParameters.TransactionDate = parameter.Entity.TransactionDate;
            }

            // "AUTO" matches after trimming and upper-casing, so " auto" also adds the payrun
            // number; the journal type is set in both branches.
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
                // General-ledger companies start a paged line load that is not awaited; _voucher
                // is built later through SetVoucherHeaderDetails, and OnPagedListLoaded runs when
                // the refresh completes.
                if (parameter.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.GeneralLedger)
                {
                    requestParameters.ChartHeaderId = parameter.Entity.AccoutingCompanyDetails.ChhId;
                    GLTransactionLines = new GeneralLedgerVoucherDetailCollectionViewModel(NavigationContext, requestParameters, SetVoucherHeaderDetails);
                    GLTransactionLines.OnRefreshComplete += OnPagedListLoaded;
                    GLTransactionLines.Refresh();
                }
                else
                {
                    // Other company types fetch the voucher directly and return it.
                    return await VMService.DataService.AccountsServiceCoreAPI.GetGLTransByCoyIdAndVoucherNo(requestParameters, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            return null;
        }

        /// <summary>
        /// Builds _voucher from a transaction line returned by the paged load; it does nothing
        /// without a line or the company details.
        /// </summary>
        private void SetVoucherHeaderDetails(GeneralLedgerTransactionLine voucher)
        {
            if (voucher != null && Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null)
            {
                // A missing status is set to the Quoted key value, so the parse below always gets
                // a status.
                voucher.GltStatus = voucher.GltStatus != null ? voucher.GltStatus : EnumsHelper.GetKeyValue(GLVoucherStatus.Quoted);
                    // IsOpen is true only when GltOpen equals 1; status and journal type are
                    // mapped from key values back to enum names, with JrnType upper-cased first.
                    GeneralLedgerVoucher modelVoucher = new GeneralLedgerVoucher
                    {
                        AccountingCompanyId = Parameter.Entity.AccoutingCompanyDetails.CoyId,
                        IsOpen = voucher.GltOpen.HasValue ? voucher.GltOpen.Value == 1 : false,
                        PayrunNumber = voucher.GltPayrunno,
                        Status = (GLVoucherStatus)Enum.Parse(typeof(GLVoucherStatus),EnumsHelper.GetEnumItemFromKeyValue(typeof(GLVoucherStatus), voucher.GltStatus)),
                        VoucherNumber = Parameter.Entity.VoucherNo,
                        VoucherType = (JournalType)Enum.Parse(typeof(JournalType), EnumsHelper.GetEnumItemFromKeyValue(typeof(JournalType), voucher.JrnType.ToUpper()))
                    };

                    // Replaces the header that SaveHeaderDocument and the busy callbacks pass to
                    // _isBusyStatusChanged.
                    _voucher = new GeneralLedgerVoucherHeaderViewModel(modelVoucher, NavigationContext);
                    // The chart header id comes from the company details, not from the line.
                    _voucher.ChartHeaderId = Parameter.Entity.AccoutingCompanyDetails.ChhId;
                
            }
        }
        #endregion Internal Methods/Functions
    }
}
