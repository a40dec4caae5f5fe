/*
 * Drives a voucher search screen for one accounting company and routes a chosen result to the
 * matching ledger, invoice or transaction dialog. Refresh takes the selected company wrapper,
 * loads its extra detail and its full company record, and stores them in LedgerCustomParameter.
 * Search stays disabled until Refresh has filled that parameter and a voucher number is typed. The
 * result rows then drive NavigateToLedger and OpenTransactionDetailDialogue, which both read the
 * company details that Refresh stored. Cleanup releases the child view models and commands when
 * the screen closes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class LedgerSearchVoucherDetailViewModel : DetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        /// <summary>
        /// Replaced on each successful additional-info load; Cleanup calls its Cleanup before
        /// dropping it.
        /// </summary>
        private AccountingCompanyDetailViewModel _accountingCompanyDetail;
        private string _voucherNo;
        private LedgerCustomEntity _ledgerCustomParameter;
        private SearchVoucherPreviewViewModel _transactionList;
        /// <summary>
        /// Set only by the runtime constructor and left at its default by the design-time one; it
        /// decides which transaction edit dialog opens.
        /// </summary>
        private AccountingCompanyType _coyType;
        /// <summary>
        /// Kept from the latest refresh so NavigateVessel can read its VesselId.
        /// </summary>
        private LedgerViewModel _ledgerViewModel;
        /// <summary>
        /// Incremented at the start of each Refresh so an older refresh that finishes late can see
        /// it is stale and stop.
        /// </summary>
        private int _refreshVersion;

        public AccountingCompanyDetailViewModel AccountingCompanyDetail
        {
            get { return _accountingCompanyDetail; }
            set { Set(() => AccountingCompanyDetail, ref _accountingCompanyDetail, value); }
        }
        public string VoucherNo
        {
            get { return _voucherNo; }
            set { Set(() => VoucherNo, ref _voucherNo, value); }
        }
        public LedgerCustomEntity LedgerCustomParameter
        {
            get { return _ledgerCustomParameter; }
            set { Set(() => LedgerCustomParameter, ref _ledgerCustomParameter, value); }
        }
        public SearchVoucherPreviewViewModel TransactionList
        {
            get { return _transactionList; }
            set { Set(() => TransactionList, ref _transactionList, value); }
        }
        /// <summary>
        /// Computed rather than stored, so the property setter gives no notification for it and
        /// Refresh raises it by hand; false whenever the parameter or its company details are null.
        /// </summary>
        public bool IsEntityAccountingCompany => (LedgerCustomParameter != null && LedgerCustomParameter.AccoutingCompanyDetails != null && LedgerCustomParameter.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity) ? true : false;

        private RelayCommand<TransactionparticularViewModel> _navigateTransactionCommand;
        private RelayCommand<TransactionViewModelWrapper> _transactionDetailCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _voucherNumberChangedCommand;
        private RelayCommand _navigateVesselCommand;

        public RelayCommand<TransactionparticularViewModel> NavigateTransactionCommand => _navigateTransactionCommand ?? (_navigateTransactionCommand = new RelayCommand<TransactionparticularViewModel>(NavigateToLedger));
        public RelayCommand<TransactionViewModelWrapper> TransactionDetailCommand => _transactionDetailCommand ?? (_transactionDetailCommand = new RelayCommand<TransactionViewModelWrapper>(TransactionDetailCommandAction));
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
        /// <summary>
        /// Bound to voucher-number edits so the Search button re-checks CanSearch on every change
        /// to the text.
        /// </summary>
        public RelayCommand VoucherNumberChangedCommand => _voucherNumberChangedCommand ?? (_voucherNumberChangedCommand = new RelayCommand(() => SearchCommand?.RaiseCanExecuteChanged()));
        public RelayCommand NavigateVesselCommand => _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel));
        /// <summary>
        /// Design-time constructor: fills sample data only when a designer hosts the view, so
        /// bindings have something to show.
        /// </summary>
        public LedgerSearchVoucherDetailViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                LedgerCustomParameter = new LedgerCustomEntity();
                VoucherNo = "V";
                LedgerCustomParameter.AccoutingCompanyDetails = new AccCompanyDetail() { CoyId = "DEMO", CoyCmpName = "Sample Holdings" };
                TransactionList = new SearchVoucherPreviewViewModel();
            }
        }
        public LedgerSearchVoucherDetailViewModel(INavigationContext context, AccountingCompanyType coyType) : base(context)
        {
            _coyType = coyType;
        }

        private void NavigateVessel()
        {
            // This does nothing unless the ledger view model built on refresh has a VesselId.
            LedgerViewModel vm = _ledgerViewModel;
            if (vm != null && vm.VesselId != null)
            {
                // The two false flags are passed as given; the navigation service decides what
                // they mean.
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(vm.VesselId, false, false);
            }
        }

        /// <summary>
        /// Loads extra detail for the company and wraps it in a new AccountingCompanyDetail view
        /// model.
        /// </summary>
        private async Task GetAccountCompanyAdditionalInfo(string coyId)
        {
            var token = this.CreateCurrentCancelationToken();
            // Paired with RemoveIsBusy in the finally block, so the busy count drops even when the
            // call throws.
            AddIsBusy();
            AccountingCompanyDetail entity = null;
            try
            {
                entity = await VMService.DataService.AccountsServiceCoreAPI
                    .GetAccCompanyAdditionalInfo(coyId, token);
            }
            catch (OperationCanceledException) { }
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
        /// Example: with the parameter set, VoucherNo "  " is rejected and "V100" is accepted.
        /// </summary>
        private bool CanSearch() => (LedgerCustomParameter != null && !string.IsNullOrWhiteSpace(VoucherNo));

        public override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // The `as` cast gives null if the argument is some other type, and viewModel is
                // read right away on the next lines.
                var viewModel = parameter as AccountingCompanyPreviewWrapperViewModel;
                LedgerCustomEntity customLedger = new LedgerCustomEntity();
                var refreshVersion = ++_refreshVersion;
                await GetAccountCompanyAdditionalInfo(viewModel.AccountingCompanyId);
                // If another Refresh began while this one awaited, this call stops here and leaves
                // the newer call to fill the screen, including base.Refresh.
                if (refreshVersion != _refreshVersion) return;
                LedgerViewModel Parameter = new LedgerViewModel(new LedgerCustomEntity() { AccCompPreview = viewModel.Entity }, NavigationContext, true);
                _ledgerViewModel = Parameter;
                // The result list is emptied for the newly selected company.
                TransactionList = new SearchVoucherPreviewViewModel();

                // customLedger is created just above, so both checks pass and this block runs on
                // every non-null refresh.
                if (customLedger != null && customLedger.AccoutingCompanyDetails == null)
                {
                    // The token made in GetAccountCompanyAdditionalInfo is released before a new
                    // one is made for this second request.
                    this.ReleaseCurrentCancelationToken();
                    var cancelToken = this.CreateCurrentCancelationToken();
                    AddIsBusy();
                    try
                    {
                        Parameter.Entity.AccoutingCompanyDetails = await VMService.DataService.AccountsServiceCoreAPI
                            .GetAccountingCompanyById(Parameter.Entity.AccCompPreview.AccountingCompanyId, cancelToken);
                    }
                    catch (OperationCanceledException) { }
                    finally { RemoveIsBusy(); }

                    // Clearing the voucher number makes CanSearch false until the user types a new
                    // one.
                    VoucherNo = "";
                    customLedger.CallingView = MainGridMenu.SearchForVoucher;
                    customLedger.AccoutingCompanyDetails = Parameter.Entity.AccoutingCompanyDetails;
                    customLedger.AccCompPreview = Parameter.Entity.AccCompPreview;
                    customLedger.EntryType = Parameter.Entity.EntryType;
                    // The setter replaces the whole object, so bindings and CanSearch see the
                    // filled company details at once.
                    LedgerCustomParameter = customLedger;
                    RaisePropertyChanged(() => IsEntityAccountingCompany);
                }
                // Called last, after the company data has loaded, and skipped for a null
                // parameter.
                base.Refresh(parameter);
            }
        }

        /// <summary>
        /// Changes the shared LedgerCustomParameter in place, then opens a view for the chosen row:
        /// an invoice dialog when the row has an invoice, otherwise a bank voucher or a vessel
        /// account ledger.
        /// </summary>
        private void NavigateToLedger(TransactionparticularViewModel selectedTransactionType)
        {
            LedgerCustomParameter.VoucherNo = selectedTransactionType.VoucherNumber;
            LedgerCustomParameter.PayRunNumber = selectedTransactionType.PayrunNumber;
            LedgerCustomParameter.CallingView = MainGridMenu.SearchForVoucher;
            // The row's journal-type key is upper-cased, mapped to an enum item name by
            // EnumsHelper, and then parsed into JournalType.
            LedgerCustomParameter.EntryType = (JournalType)Enum.Parse(typeof(JournalType), EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(JournalType), selectedTransactionType.JournalType.ToUpper()));
            if (selectedTransactionType.HasInvoice)
            {
                // invoice
                if (IsEntityAccountingCompany)
                {
                    // For entity companies, AR debit notes and invoice/credit notes open the AR
                    // invoice dialog, and every other invoice type opens the general entity
                    // invoice dialog.
                    if (LedgerCustomParameter.EntryType == JournalType.ARDNEntity || LedgerCustomParameter.EntryType == JournalType.InvoiceCreditNoteEntity)
                    {

                        VMService.ModuleNavigationService.Common.EntityARInvoiceMainDialogView(NavigationContext, LedgerCustomParameter.AccoutingCompanyDetails.CoyId, selectedTransactionType.VoucherNumber);
                    }
                    else
                    {

                        VMService.ModuleNavigationService.Common.EntityInvoiceMainDialogView(NavigationContext, LedgerCustomParameter.AccoutingCompanyDetails.CoyId, selectedTransactionType.VoucherNumber);
                    }
                }
                else
                {
                    VMService.ModuleNavigationService.Common.InvoiceMainDialogView(NavigationContext, LedgerCustomParameter.AccoutingCompanyDetails.CoyId, selectedTransactionType.VoucherNumber);
                }
            }
            else
            {
                if (LedgerCustomParameter.EntryType == JournalType.ChequeAndCashEntity)
                {
                    // The second argument joins voucher number, company id and calling view; e.g.
                    // "V100", "C1" and SearchForVoucher give "V100C1SearchForVoucher".
                    VMService.ModuleNavigationService.Ledger.CreateBankVoucher(LedgerCustomParameter, LedgerCustomParameter.VoucherNo + LedgerCustomParameter.AccoutingCompanyDetails.CoyId + LedgerCustomParameter.CallingView);
                }
                else
                {
                    // Every non-invoice row that is not a cheque-and-cash entry ends here, using
                    // the same joined key as the bank voucher branch.
                    VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(LedgerCustomParameter, LedgerCustomParameter.VoucherNo + LedgerCustomParameter.AccoutingCompanyDetails.CoyId + LedgerCustomParameter.CallingView);
                }
            }
        }

        private void TransactionDetailCommandAction(TransactionViewModelWrapper transaction)
        {
            if (transaction != null)
            {
                OpenTransactionDetailDialogue(transaction);
            }
        }

        /// <summary>
        /// Works out whether the row is a manual-style journal and opens the edit dialog that fits
        /// the company type.
        /// </summary>
        private void OpenTransactionDetailDialogue(TransactionViewModelWrapper selectedTransaction)
        {
            bool isManualJournal = false;
            if (selectedTransaction != null && selectedTransaction.JournalType != null && !string.IsNullOrEmpty(selectedTransaction.JournalType.JrnType))
            {
                // Each JournalType is turned into its stored key and compared with the row's
                // JrnType; a match with any of these ten types sets the manual-journal flag.
                if (selectedTransaction.JournalType.JrnType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.AssetEntity) ||
                      selectedTransaction.JournalType.JrnType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.EstimationEntity) ||
                      selectedTransaction.JournalType.JrnType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.RecurrentManualEntity) ||
                      selectedTransaction.JournalType.JrnType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.ManualEntity) ||
                      selectedTransaction.JournalType.JrnType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.MonthEndAccrualManualEntity) ||
                      selectedTransaction.JournalType.JrnType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.BankTransferFlows) ||
                      selectedTransaction.JournalType.JrnType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.PurchaseAdjustmentFlows) ||
                      selectedTransaction.JournalType.JrnType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.SalesAdjustmentFlows) ||
                      selectedTransaction.JournalType.JrnType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.IntercompanyMiscellaneousFlows) ||
                      selectedTransaction.JournalType.JrnType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(JournalType.AutoTransferFlows))
                {
                    isManualJournal = true;
                }
            }

            // Vessel companies pass the whole transaction entity, while other companies pass only
            // its GltId.
            if (_coyType == AccountingCompanyType.Vessel)
            {
                VMService.ModuleNavigationService.Ledger.TransactionEditDialogueView(NavigationContext, selectedTransaction.Entity, null, false, _coyType, isManualJournal, LedgerCustomParameter.AccoutingCompanyDetails);
            }
            else
            {
                VMService.ModuleNavigationService.Ledger.EntityTransactionEditDialogView(NavigationContext, selectedTransaction.Entity.GltId, null, false, isManualJournal, LedgerCustomParameter.AccoutingCompanyDetails);
            }
        }

        /// <summary>
        /// Each search builds a new preview view model for the company id and voucher number, and
        /// the property setter notifies the view.
        /// </summary>
        private void Search()
        {
            TransactionList = new SearchVoucherPreviewViewModel(LedgerCustomParameter.AccoutingCompanyDetails.CoyId, VoucherNo);
        }

        /// <summary>
        /// Writes to the backing fields directly, so no property-change notifications are raised
        /// while the screen is being torn down.
        /// </summary>
        public override void Cleanup()
        {
            if (_transactionList != null)
            {
                _transactionList.Cleanup();
                // The list is both cleaned up and cleared before the reference is dropped.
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
            // A command set to null here would be rebuilt by its property getter if the screen is
            // used again.
            _searchCommand = null;
            _transactionDetailCommand = null;
            _voucherNumberChangedCommand = null;
            base.Cleanup();
        }
    }
}
