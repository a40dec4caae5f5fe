/*
 * Provides the detail pane for looking up a voucher number across an accounting company and its
 * parent and child companies. Refresh loads company data in parallel. It then builds a
 * consolidated ledger view model, and from it derives LedgerCustomParameter and the list of
 * companies the user can pick from. Search swaps in a new SearchVoucherPreviewViewModel for the
 * picked company and voucher number. Choosing a result fetches that company's details again, fills
 * LedgerCustomParameter, and opens an invoice dialog or a ledger view. The setters of VoucherNo
 * and SelectedAccountingCompanyId re-query SearchCommand's CanExecute, so the search button tracks
 * user input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using System.Windows;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Ledger.Model;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SearchVoucherConsolidated
{
    public class SearchVoucherConsolidatedStartItemViewModel : DetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {      
        #region Fields
        /// <summary>
        /// Filled by GetAccountingCompanyDetailsAsync when isReturn is false, then copied into the
        /// ledger entity by SetLedgerViewModel; if that fetch is cancelled it keeps its previous
        /// value.
        /// </summary>
        private AccCompanyDetail _acccompanyEntity = null;
        /// <summary>
        /// Built in SetLedgerViewModel; supplies the child company list for SetParentChildCoyList
        /// and the VesselId that NavigateVessel uses.
        /// </summary>
        private LedgerConsolidatedViewModel ledgerData = null;
        private AccountingCompanyDetailViewModel _accountingCompanyDetail;
        /// <summary>
        /// Created by SetLedgerViewModel and later changed in place by NavigateToLedgerAsync before
        /// being handed to ledger navigation; CanSearch stays false while it is null.
        /// </summary>
        private LedgerCustomEntity _ledgerCustomParameter;
        /// <summary>
        /// Companies offered for selection, rebuilt as a new collection on every Refresh so the
        /// parent company is always present once.
        /// </summary>
        private SpecialisedObservableCollection<AccCompanyHierarchyResponse> _parentChildCoyList;
        /// <summary>
        /// Holds the whole hierarchy entry, not just an id; only its CoyId is read by CanSearch,
        /// Search and NavigateToLedgerAsync.
        /// </summary>
        private AccCompanyHierarchyResponse _selectedAccountingCompanyId;
        private string _voucherNo;
        private SearchVoucherPreviewViewModel _transactionList;
        #endregion

        #region Public Poerties
        public AccountingCompanyDetailViewModel AccountingCompanyDetail
        {
            get
            {
                return _accountingCompanyDetail;
            }

            set
            {
                Set(() => AccountingCompanyDetail, ref _accountingCompanyDetail, value);
            }
        }

        public LedgerCustomEntity LedgerCustomParameter
        {
            get
            {
                return _ledgerCustomParameter;
            }

            set
            {
                Set(() => LedgerCustomParameter, ref _ledgerCustomParameter, value);
            }
        }

        public SpecialisedObservableCollection<AccCompanyHierarchyResponse> ParentChildCoyList
        {
            get
            {
                return _parentChildCoyList;
            }

            set
            {
                Set(() => ParentChildCoyList, ref _parentChildCoyList, value);
            }
        }

        public AccCompanyHierarchyResponse SelectedAccountingCompanyId
        {
            get
            {
                return _selectedAccountingCompanyId;
            }

            set
            {

                Set(() => SelectedAccountingCompanyId, ref _selectedAccountingCompanyId, value);
                // Selection is one of the CanSearch inputs, so the search command must re-evaluate
                // after every change.
                RaiseCommandChanges();
            }
        }

        public string VoucherNo
        {
            get
            {
                return _voucherNo;
            }

            set
            {

                Set(() => VoucherNo, ref _voucherNo, value);
                RaiseCommandChanges();
            }
        }

        public SearchVoucherPreviewViewModel TransactionList
        {
            get
            {
                return _transactionList;
            }

            set
            {

                Set(() => TransactionList, ref _transactionList, value);
            }
        }
        #endregion

        #region Commands
        private GalaSoft.MvvmLight.Command.RelayCommand _navigateVesselCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand NavigateVesselCommand
        {
            get
            {
                // Created lazily and cached; Cleanup nulls the field, so a later get builds a
                // fresh command.
                return _navigateVesselCommand ?? (_navigateVesselCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateVessel));
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand _searchCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand SearchCommand
        {
            get
            {
                // CanSearch is only re-queried when RaiseCommandChanges fires, which the VoucherNo
                // and selection setters do.
                return _searchCommand ?? (_searchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Search, CanSearch));
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand<TransactionparticularViewModel> _navigateTransactionCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand<TransactionparticularViewModel> NavigateTransactionCommand
        {
            get
            {
                return _navigateTransactionCommand ?? (_navigateTransactionCommand = new GalaSoft.MvvmLight.Command.RelayCommand<TransactionparticularViewModel>(NavigateToLedgerAsync));
            }
        }

        private GalaSoft.MvvmLight.Command.RelayCommand<TransactionViewModelWrapper> _transactionDetailCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand<TransactionViewModelWrapper> TransactionDetailCommand
        {
            get
            {
                return _transactionDetailCommand ?? (_transactionDetailCommand = new GalaSoft.MvvmLight.Command.RelayCommand<TransactionViewModelWrapper>(TransactionDetailCommandAction));
            }
        }
        #endregion

        #region Constructor
        public SearchVoucherConsolidatedStartItemViewModel(INavigationContext context) : base(context)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Acts only when given an AccountingCompanyPreviewWrapperViewModel; any other parameter
        /// leaves the pane untouched. Results, voucher number and selection are cleared first, so a
        /// previous company's search never shows against a new one.
        /// </summary>
        public async override void Refresh(object parameter)
        {
            if (parameter is AccountingCompanyPreviewWrapperViewModel refParamter)
            {
                TransactionList = new SearchVoucherPreviewViewModel();
                VoucherNo = null;
                SelectedAccountingCompanyId = null;
                CancellationToken token = GetCurrentCancellationToken();
                // All three loads share one token and run together; SetLedgerViewModel must wait
                // for them because it reads _acccompanyEntity, which the second call fills.
                await Task.WhenAll(GetAccountCompanyAdditionalInfo(refParamter.AccountingCompanyId, token), GetAccountingCompanyDetailsAsync(refParamter.AccountingCompanyId, token, false), refParamter.ShowCoyDetails(refParamter.AccountingCompanyId, token));
                SetLedgerViewModel(refParamter);
                base.Refresh(parameter);
            }
        }

        /// <summary>
        /// Cancellation is swallowed and AccountingCompanyDetail is only replaced when an entity
        /// came back, so a cancelled or empty call keeps the earlier detail. The busy counter is
        /// decremented in finally so it balances even on failure.
        /// </summary>
        private async Task GetAccountCompanyAdditionalInfo(string coyId, CancellationToken token)
        {
            AddIsBusy();
            AccountingCompanyDetail entity = null;
            try
            {
                entity = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(coyId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (entity != null)
            {
                AccountingCompanyDetail = new AccountingCompanyDetailViewModel(entity, NavigationContext);
            }
        }

        /// <summary>
        /// With isReturn true the fetched company is returned; with false it is stored in
        /// _acccompanyEntity and null is returned. A cancelled call returns null in both modes.
        /// </summary>
        private async Task<AccCompanyDetail> GetAccountingCompanyDetailsAsync(string coyId, CancellationToken token, bool isReturn)
        {
            AddIsBusy();
            try
            {
                if (isReturn)
                {
                    return await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(coyId, token);
                }
                else
                {
                    _acccompanyEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(coyId, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            return null;          
        }
        /// <summary>
        /// Releases the current cancellation token and takes a fresh one, then asks for active
        /// companies by role with a default PagedRequest. The request carries a Ships menu item
        /// whose identifier is the company id. Returns an empty list, never null, when nothing
        /// matches or the call is cancelled.
        /// </summary>
        private async Task<List<AccountingCompanyPreview>> GetAccountCompanyAdditionalInfo(AccountingCompanySearchRequest request)
        {
            var response = new List<AccountingCompanyPreview>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                UserMenuItem selectUserMenuItem = new UserMenuItem();
                selectUserMenuItem.UserMenuItemType = UserMenuItemType.Ships;
                selectUserMenuItem.DisplayText = null;
                selectUserMenuItem.Identifier = request.AccountingCompanyId;

                CorePagedRequest<GetActiveAccCompanyByRolePagedRequest> req = new CorePagedRequest<GetActiveAccCompanyByRolePagedRequest>(
                   new PagedRequest(),
                   new GetActiveAccCompanyByRolePagedRequest
                   {
                       MenuItem = selectUserMenuItem,
                       SearchRequest = request
                   });
                PagedResponse<List<AccountingCompanyPreview>> details = await VMService.DataService.AccountsServiceCoreAPI.GetActiveAccCompanyByRolePaged(req, token);

                // Copies the result into a new list so the caller does not hold the response's own
                // list.
                if (details != null && details.Result != null && details.Result.Any())
                    response = details.Result.Select(x => x).ToList();
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            return response;
        }

        /// <summary>
        /// Wraps the preview entity in a new LedgerConsolidatedViewModel and attaches the
        /// already-fetched company details. It then seeds LedgerCustomParameter with
        /// SearchForVoucher as calling view plus those details, the preview and the entry type.
        /// Refresh ignores the returned value; the method works through ledgerData and the
        /// properties it sets.
        /// </summary>
        private LedgerConsolidatedViewModel SetLedgerViewModel(AccountingCompanyPreviewWrapperViewModel entity)
        {
            ledgerData = new LedgerConsolidatedViewModel(new LedgerCustomEntity() { AccCompPreview = entity.Entity }, NavigationContext);
            ledgerData.IsChildCoy = entity.IsChildCoy;
            ledgerData.ParentChildCoyList = entity.ParentChildCoyList;
            ledgerData.Entity.AccoutingCompanyDetails = _acccompanyEntity;

            if (ledgerData != null && ledgerData.Entity != null)
            {
                LedgerCustomParameter = new LedgerCustomEntity();
                LedgerCustomParameter.CallingView = Data.Enumerations.MainGridMenu.SearchForVoucher;
                LedgerCustomParameter.AccoutingCompanyDetails = ledgerData.Entity.AccoutingCompanyDetails;
                LedgerCustomParameter.AccCompPreview = ledgerData.Entity.AccCompPreview;
                LedgerCustomParameter.EntryType = ledgerData.Entity.EntryType;
            }

            SetParentChildCoyList();
            return ledgerData;
        }
       
        /// <summary>
        /// Rebuilds the picker from ledgerData's child list and adds an entry for the company
        /// itself if no entry has the same CoyId. Example: details CoyId "C7" and VesselName
        /// "Aurora" give DisplayText "C7 - Aurora". A null CoyId joins as empty text, giving " -
        /// Aurora".
        /// </summary>
        public void SetParentChildCoyList()
        {
            if (ParentChildCoyList != null)
            {
                ParentChildCoyList.Clear();
                ParentChildCoyList = null;
            }

            // Requires SetLedgerViewModel to have run first: ledgerData is dereferenced here
            // without a check.
            ParentChildCoyList = new SpecialisedObservableCollection<AccCompanyHierarchyResponse>(ledgerData.ParentChildCoyList);
            var parentCoy = new AccCompanyHierarchyResponse
            {
                CoyId = (ledgerData != null && ledgerData.Entity != null && ledgerData.Entity.AccoutingCompanyDetails != null) ? ledgerData.Entity.AccoutingCompanyDetails.CoyId : null,
                VesselName = (ledgerData != null && ledgerData.Entity != null && ledgerData.Entity.AccCompPreview != null) ? ledgerData.Entity.AccCompPreview.VesselName : null,
            };

            parentCoy.DisplayText = parentCoy.CoyId + " - " + parentCoy.VesselName;

            if (ParentChildCoyList != null && !ParentChildCoyList.Any(x => x.CoyId == parentCoy.CoyId))
            {
                ParentChildCoyList.Add(parentCoy);
            }
        }
        /// <summary>
        /// Does nothing until Refresh has built ledgerData and it carries a VesselId.
        /// </summary>
        private void NavigateVessel()
        {
            if (ledgerData is LedgerConsolidatedViewModel localLedgerViewModel && localLedgerViewModel.VesselId != null)
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(localLedgerViewModel.VesselId, false, false);
            }
        }

        /// <summary>
        /// Search needs the ledger parameter from Refresh, a non-blank voucher number and a
        /// selected company with a non-blank CoyId.
        /// </summary>
        private bool CanSearch()
        {
            return LedgerCustomParameter != null && !string.IsNullOrWhiteSpace(VoucherNo) && SelectedAccountingCompanyId != null && !string.IsNullOrWhiteSpace(SelectedAccountingCompanyId.CoyId);
        }

        /// <summary>
        /// Assigning a new preview model replaces the previous result set; the old one is not
        /// cleaned up here.
        /// </summary>
        private void Search()
        {
            if (SelectedAccountingCompanyId != null)
            {
                TransactionList = new SearchVoucherPreviewViewModel(SelectedAccountingCompanyId.CoyId, VoucherNo);
            }
        }

        /// <summary>
        /// Runs only with LedgerCustomParameter, a selected company and a non-null row. Company
        /// details are fetched with the current token before the preview lookup swaps in a new one.
        /// LedgerCustomParameter is overwritten only with non-null results, so values from an
        /// earlier company remain when a fetch returns nothing.
        /// </summary>
        private async void NavigateToLedgerAsync(TransactionparticularViewModel selectedTransactionType)
        {
            if (LedgerCustomParameter != null && SelectedAccountingCompanyId != null)
            {
                if (selectedTransactionType != null)
                {
                    var request = new AccountingCompanySearchRequest
                    {
                        AccountingCompanyId = SelectedAccountingCompanyId.CoyId,
                    };
                    AccountingCompanyPreview accCompPreview = new AccountingCompanyPreview();

                    // isReturn true keeps _acccompanyEntity, and with it the Refresh state,
                    // unchanged.
                    AccCompanyDetail accCompEntity = await GetAccountingCompanyDetailsAsync(SelectedAccountingCompanyId.CoyId, GetCurrentCancellationToken(), true);

                    List<AccountingCompanyPreview> result = await GetAccountCompanyAdditionalInfo(request);
                    if (result != null && result.Any())
                    {
                        // The preview starts as an empty object and is replaced by the first
                        // match; an empty lookup leaves that empty object in place.
                        accCompPreview = result.FirstOrDefault();
                    }

                    if (accCompEntity != null)
                    {
                        LedgerCustomParameter.AccoutingCompanyDetails = accCompEntity;
                    }

                    if (accCompPreview != null)
                    {
                        LedgerCustomParameter.AccCompPreview = accCompPreview;
                    }

                    LedgerCustomParameter.VoucherNo = selectedTransactionType.VoucherNumber;
                    LedgerCustomParameter.PayRunNumber = selectedTransactionType.PayrunNumber;
                    LedgerCustomParameter.CallingView = Data.Enumerations.MainGridMenu.SearchForVoucher;
                    // The row's journal type text is upper-cased, mapped through EnumsHelper to a
                    // JournalType member name and parsed; Enum.Parse throws if the helper's result
                    // is not a member name.
                    LedgerCustomParameter.EntryType = (JournalType)(Enum.Parse(typeof(JournalType), EnumsHelper.GetEnumItemFromKeyValue(typeof(JournalType), selectedTransactionType.JournalType.ToUpper())));

                    // Chooses among three routes. Invoiced SalesInvoice or CreditNote rows open
                    // the receivable invoice dialog. Other invoiced rows open the general invoice
                    // dialog. Rows without an invoice open the vessel account ledger.
                    if (selectedTransactionType.HasInvoice)
                    {
                        if (LedgerCustomParameter.EntryType == JournalType.SalesInvoice
                           || LedgerCustomParameter.EntryType == JournalType.CreditNote)
                        {
                            // No invoice header id is passed, so the dialog has only company id
                            // and voucher number to locate the invoice. The memo flag comes from
                            // the AccountsReceivable security key permission.
                            var parameter = new Dictionary<string, object>()
                            {
                                { "AccountingCompanyId", SelectedAccountingCompanyId.CoyId },
                                { "VoucherNo", selectedTransactionType.VoucherNumber },
                                { "InvoiceHeaderId", null },
                                {
                                    "AllowToCreateOrReplyToMemo",
                                    VMService.ModuleService.GetSecurityKey("AccountsReceivable", "CA6A45C9-B5D0-4FB9-93B1-C69B81A2F940")
                                        .Permission
                                },
                                {"ShowVchat", false},
                            };
                            VMService.ModuleNavigationService.Common.VesselConsolidatedARInvoiceDialog(
                                NavigationContext, parameter);
                        }
                        else
                        {
                            VMService.ModuleNavigationService.Common.InvoiceMainDialogView(
                                NavigationContext, SelectedAccountingCompanyId.CoyId, selectedTransactionType.VoucherNumber);
                        }
                    }
                    else
                    {
                        // The second argument joins voucher number, company id (fetched details
                        // first, else the selection) and the calling view name. Example: voucher
                        // "V100", company "C7" give "V100C7SearchForVoucher".
                        VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(LedgerCustomParameter, LedgerCustomParameter.VoucherNo + (LedgerCustomParameter.AccoutingCompanyDetails != null ? LedgerCustomParameter.AccoutingCompanyDetails.CoyId : SelectedAccountingCompanyId.CoyId) + LedgerCustomParameter.CallingView);
                    }
                }
            }
        }
        /// <summary>
        /// Opens the edit dialog for a result row as a Vessel company. The flag is true only when
        /// the row's journal type key matches one of the ten listed credit/debit note, WIP
        /// provision or WIP reversal types. LedgerCustomParameter is dereferenced, so this relies
        /// on Refresh having completed.
        /// </summary>
        private void TransactionDetailCommandAction(TransactionViewModelWrapper selectedTransaction)
        {            
            if (selectedTransaction != null)
            {
                bool isJournalTypeCorresponding = false;
                if (selectedTransaction != null && selectedTransaction.JournalType != null && !string.IsNullOrEmpty(selectedTransaction.JournalType.JrnType))
                {
                    if (selectedTransaction.JournalType.JrnType == EnumsHelper.GetKeyValue(JournalType.VesselCreditNote) ||
                        selectedTransaction.JournalType.JrnType == EnumsHelper.GetKeyValue(JournalType.VesselDebitNote) ||
                        selectedTransaction.JournalType.JrnType == EnumsHelper.GetKeyValue(JournalType.VesselAuditCreditNote) ||
                        selectedTransaction.JournalType.JrnType == EnumsHelper.GetKeyValue(JournalType.VesselAuditDebitNote) ||
                        selectedTransaction.JournalType.JrnType == EnumsHelper.GetKeyValue(JournalType.ManagementCreditNote) ||
                        selectedTransaction.JournalType.JrnType == EnumsHelper.GetKeyValue(JournalType.ManagementDebitNote) ||
                        selectedTransaction.JournalType.JrnType == EnumsHelper.GetKeyValue(JournalType.ManNonInvWIPCreditNote) ||
                        selectedTransaction.JournalType.JrnType == EnumsHelper.GetKeyValue(JournalType.ManNonInvWIPDebitNote) ||
                        selectedTransaction.JournalType.JrnType == EnumsHelper.GetKeyValue(JournalType.WIPProvision) ||
                        selectedTransaction.JournalType.JrnType == EnumsHelper.GetKeyValue(JournalType.WIPReversal))
                    {
                        isJournalTypeCorresponding = true;
                    }
                }

                VMService.ModuleNavigationService.Ledger.TransactionEditDialogueView(NavigationContext, selectedTransaction.Entity, null, false, AccountingCompanyType.Vessel, isJournalTypeCorresponding, LedgerCustomParameter.AccoutingCompanyDetails);
            }            
        }

        /// <summary>
        /// Skips the notification while the command has never been created, which also avoids
        /// creating it from the property setters.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (_searchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Disposes the child view models this pane created, drops the cached parameter and
        /// commands, then lets the base class finish.
        /// </summary>
        public override void Cleanup()
        {
            if (_transactionList != null)
            {
                _transactionList.Cleanup();
                _transactionList.Clear();
                _transactionList = null;
            }

            if (_ledgerCustomParameter != null)
            {
                _ledgerCustomParameter = null;
            }

            if (_accountingCompanyDetail != null)
            {
                _accountingCompanyDetail.Cleanup();
                _accountingCompanyDetail = null;
            }

            _searchCommand = null;
            _transactionDetailCommand = null;
            _navigateVesselCommand = null;
            _navigateTransactionCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
