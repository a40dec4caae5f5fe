/*
 * Backs a transaction list control for one accounting entity. It holds the display toggles and the
 * optional-column choices, and turns row commands into an invoice download, ledger, invoice, order
 * or edit navigation, or an Excel export of the grid. The caller supplies SearchFilters for the
 * company id and aux value, and loads the company record through SetAccoutingCompanyDetails or
 * LedgerParameterForAuxTransaction; ledger navigation, SetParameters and the edit dialog read that
 * record. Checking an entry in AdditionalColumnsWrapper goes through SetSelectedColumnsNumber,
 * which sets the matching visibility flag. Async work is wrapped in AddIsBusy/RemoveIsBusy, and
 * Cleanup releases the child view models and the cached commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Controls.Model;
using EvraTo.Framework.Resource.Controls.StyleSelectors;
using DownloadInvoiceDocument = EvraTo.Contracts.Custom.Accounts.DownloadInvoiceDocument;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public partial class EntityTransactionListControlViewModel : BaseViewModel
    {
        #region Fields

        private List<MenuItem> _transactionContextMenu;
        private EntityTransactionPreviewViewModel _transactionList;
        private string _selectedAccount;
        /// <summary>
        /// Public backing field of SelectedTransactionStateFilter. Writing it directly skips both
        /// the change notification and the state-change callback.
        /// </summary>
        public TransactionState? selectedTransactionStateFilter = null;
        /// <summary>
        /// Read by the invoice, order and download actions for AccountingCompanyId, and by
        /// IsSelectedTransactionStateAll for AuxValue. When it is null, those actions do nothing
        /// and that flag is false.
        /// </summary>
        public GLTransactionFilter SearchFilters;
        private string _localAmountCurrency;
        private bool _isLocalCurrencyChecked;
        private bool _isTaxCodeColumnVisible;
        /// <summary>
        /// Public backing field of LedgerParameterForAuxTransaction. Its
        /// Entity.AccoutingCompanyDetails is the company record that ledger navigation,
        /// SetParameters and the edit dialog depend on.
        /// </summary>
        public LedgerViewModel _ledgerParameterForAuxTransaction;
        private bool _isBaseUSDChecked;
        private bool _isRunningBalanceOrigChecked;
        private bool _isInvoiceNumberVisible;
        private string _functionalCurrency;
        private string _exportFileName;
        /// <summary>
        /// Holds the optional-column entries shown to the user. The constructors fill it with four
        /// or five entries, depending on whether the running balance entry is included.
        /// </summary>
        private SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper> _additionalColumnsWrapper;
        /// <summary>
        /// Called only when SelectedTransactionStateFilter actually changes value. It is null for
        /// the navigation-context-only constructor.
        /// </summary>
        private readonly Action _onTransitionStateChanged;
        private bool _isInvisible;
        private bool _isProcurementAssigned;
        private bool _isShowCheckboxColumn;

        #endregion

        public List<MenuItem> TransactionContextMenu
        {
            get { return _transactionContextMenu; }
            set { Set(() => TransactionContextMenu, ref _transactionContextMenu, value); }
        }

        public EntityTransactionPreviewViewModel TransactionList
        {
            get { return _transactionList; }
            set { Set(() => TransactionList, ref _transactionList, value); }
        }

        public string SelectedAccount
        {
            get { return _selectedAccount; }
            set { Set(() => SelectedAccount, ref _selectedAccount, value); }
        }

        public TransactionState? SelectedTransactionStateFilter
        {
            get { return selectedTransactionStateFilter; }
            set
            {
                // Set returns true only when the new value differs from the old one, so assigning
                // the same filter again does not call the callback.
                if (Set(() => SelectedTransactionStateFilter, ref selectedTransactionStateFilter, value))
                {
                    if (_onTransitionStateChanged != null)
                        _onTransitionStateChanged();
                }

            }
        }

        public bool IsSelectedTransactionStateAll
        {
            get
            {
                // True only when all three hold: the filter is AtoZ, SearchFilters exists, and
                // AuxValue is blank. The property is computed on each read and raises no change
                // notification of its own.
                return SelectedTransactionStateFilter == TransactionState.AtoZ && SearchFilters != null && String.IsNullOrWhiteSpace(SearchFilters.AuxValue);
            }
        }

        public string LocalAmountCurrency
        {
            get { return _localAmountCurrency; }
            set { Set(() => LocalAmountCurrency, ref _localAmountCurrency, value); }
        }

        public bool IsLocalCurrencyChecked
        {
            get { return _isLocalCurrencyChecked; }
            set { Set(() => IsLocalCurrencyChecked, ref _isLocalCurrencyChecked, value); }
        }

        public bool IsTaxCodeColumnVisible
        {
            get { return _isTaxCodeColumnVisible; }
            set { Set(() => IsTaxCodeColumnVisible, ref _isTaxCodeColumnVisible, value); }
        }
         
        public LedgerViewModel LedgerParameterForAuxTransaction
        {
            get { return _ledgerParameterForAuxTransaction; }
            set { Set(() => LedgerParameterForAuxTransaction, ref _ledgerParameterForAuxTransaction, value); }
        }

        public bool IsBaseUSDChecked
        {
            get { return _isBaseUSDChecked; }
            set { Set(() => IsBaseUSDChecked, ref _isBaseUSDChecked, value); }
        }

        public bool IsRunningBalanceOrigChecked
        {
            get { return _isRunningBalanceOrigChecked; }
            set { Set(() => IsRunningBalanceOrigChecked, ref _isRunningBalanceOrigChecked, value); }
        }

        public bool IsInvoiceNumberVisible
        {
            get { return _isInvoiceNumberVisible; }
            set { Set(() => IsInvoiceNumberVisible, ref _isInvoiceNumberVisible, value); }
        }

        public string FunctionalCurrency
        {
            get { return _functionalCurrency; }
            set { Set(() => FunctionalCurrency, ref _functionalCurrency, value); }
        }

        public string ExportFileName
        {
            get { return _exportFileName; }
            set { Set(() => ExportFileName, ref _exportFileName, value); }
        }

        public SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get { return _additionalColumnsWrapper; }
            set { Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value); }
        }

        public bool IsInvisible
        {
            get { return _isInvisible; }
            set { Set(() => IsInvisible, ref _isInvisible, value); }
        }

        public bool IsProcurementAssigned
        {
            get { return _isProcurementAssigned; }
            set { Set(() => IsProcurementAssigned, ref _isProcurementAssigned, value); }
        }

        public bool IsShowCheckboxColumn
        {
            get { return _isShowCheckboxColumn; }
            set { Set(() => IsShowCheckboxColumn, ref _isShowCheckboxColumn, value); }
        }
        #region Command

        
        private RelayCommand<EntityTransactionViewModelWrapper> _downloadInvoiceDocumentCommand;
        public RelayCommand<EntityTransactionViewModelWrapper> DownloadInvoiceDocumentCommand
        {
            get
            {
                // Each command is created on first read and cached. Cleanup clears these fields,
                // so the next read builds a fresh command.
                return _downloadInvoiceDocumentCommand ?? (_downloadInvoiceDocumentCommand
                           = new RelayCommand<EntityTransactionViewModelWrapper>(DownloadInvoiceDocument));
            }
        }

        private RelayCommand<EntityTransactionViewModelWrapper> _navigateTransactionCommand;
        public RelayCommand<EntityTransactionViewModelWrapper> NavigateTransactionCommand
        {
            get
            {
                return _navigateTransactionCommand ?? (_navigateTransactionCommand
                           = new RelayCommand<EntityTransactionViewModelWrapper>(NavigateToLedger));
            }
        }

        private RelayCommand<EntityTransactionViewModelWrapper> _showInvoiceDetailsCommand;
        public RelayCommand<EntityTransactionViewModelWrapper> ShowInvoiceDetailsCommand
        {
            get
            {
                return _showInvoiceDetailsCommand ?? (_showInvoiceDetailsCommand
                           = new RelayCommand<EntityTransactionViewModelWrapper>(ShowInvoiceDetails));
            }
        }

        private RelayCommand<EntityTransactionViewModelWrapper> _transactionDetailCommand;
        public RelayCommand<EntityTransactionViewModelWrapper> TransactionDetailCommand
        {
            get
            {
                return _transactionDetailCommand ?? (_transactionDetailCommand
                    = new RelayCommand<EntityTransactionViewModelWrapper>(TransactionDetailCommandAction));
            }
        }

        private RelayCommand<object> _additionalColumnCheckUncheckedCommand;
        public RelayCommand<object> AdditionalColumnCheckUncheckedCommand
        {
            get { return _additionalColumnCheckUncheckedCommand ?? (_additionalColumnCheckUncheckedCommand = new RelayCommand<object>(SetSelectedColumnsNumber)); }
        }
        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand
        {
            // CanExport gates this command, and it is re-evaluated only when
            // TransactionListOnRefresh raises CanExecuteChanged.
            get { return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export, CanExport)); }
        }

        private RelayCommand<EntityTransactionViewModelWrapper> _navigateOrderCommand;
        public RelayCommand<EntityTransactionViewModelWrapper> NavigateOrderCommand
        {
            get
            {
                return _navigateOrderCommand ?? (_navigateOrderCommand
                           = new RelayCommand<EntityTransactionViewModelWrapper>(NavigateOrder));
            }
        }
        #endregion

        #region Constructor

        public EntityTransactionListControlViewModel(INavigationContext navigationContext, Action onTransitionStateChanged, bool showRunningBalCheckBox) : base(navigationContext)
        {
            // This constructor hides the checkbox column. The four-argument overload shows it.
            IsShowCheckboxColumn = false;
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper>(NavigationContext);
            // The entries are added in a fixed order: group reporting balance, local balance,
            // optional running balance, invoice number, tax code. All start unselected, so every
            // extra column starts hidden.
            AdditionalColumnsWrapper.Add(new PurchaseLedgerListAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = LedgerListAdditionalColumnsEnum.GroupReportingBalance });
            AdditionalColumnsWrapper.Add(new PurchaseLedgerListAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = LedgerListAdditionalColumnsEnum.LocalBalance });
            // The running balance entry exists only when the caller asks for it. Without it,
            // SetSelectedColumnsNumber never sets IsRunningBalanceOrigChecked.
            if (showRunningBalCheckBox)
            {
                AdditionalColumnsWrapper.Add(new PurchaseLedgerListAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = LedgerListAdditionalColumnsEnum.RunningBalance });
            }
            AdditionalColumnsWrapper.Add(new PurchaseLedgerListAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = LedgerListAdditionalColumnsEnum.InvoiceNumber });
            AdditionalColumnsWrapper.Add(new PurchaseLedgerListAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = LedgerListAdditionalColumnsEnum.TaxCode });
            _onTransitionStateChanged = onTransitionStateChanged;
        }
        public EntityTransactionListControlViewModel(INavigationContext navigationContext, Action onTransitionStateChanged, bool showRunningBalCheckBox, bool isVisible) : base(navigationContext)
        {
            IsShowCheckboxColumn = true;
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper>(NavigationContext);
            AdditionalColumnsWrapper.Add(new PurchaseLedgerListAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = LedgerListAdditionalColumnsEnum.GroupReportingBalance });
            AdditionalColumnsWrapper.Add(new PurchaseLedgerListAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = LedgerListAdditionalColumnsEnum.LocalBalance });
            if (showRunningBalCheckBox)
            {
                AdditionalColumnsWrapper.Add(new PurchaseLedgerListAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = LedgerListAdditionalColumnsEnum.RunningBalance });
            }
            AdditionalColumnsWrapper.Add(new PurchaseLedgerListAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = LedgerListAdditionalColumnsEnum.InvoiceNumber });
            AdditionalColumnsWrapper.Add(new PurchaseLedgerListAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = LedgerListAdditionalColumnsEnum.TaxCode });
            // The isVisible argument is written straight into the IsInvisible backing field, so no
            // property change is raised for it during construction.
            _isInvisible = isVisible;
            _onTransitionStateChanged = onTransitionStateChanged;
        }
        /// <summary>
        /// Chains with no state-change callback and no running balance entry.
        /// </summary>
        public EntityTransactionListControlViewModel(INavigationContext navigationContext) : this(navigationContext, null, false)
        {
        }
        public EntityTransactionListControlViewModel()
        {
            // Used only by the designer. Outside design mode this leaves NavigationContext,
            // AdditionalColumnsWrapper and TransactionList unset.
            if (IsInDesignMode)
            {
                TransactionList = new EntityTransactionPreviewViewModel();
            }
        }
        #endregion

        #region Function
        /// <summary>
        /// Called by AdditionalColumnCheckUncheckedCommand with the toggled entry. Any item that is
        /// not a column wrapper is ignored.
        /// </summary>
        public void SetSelectedColumnsNumber(object item)
        {
            PurchaseLedgerListAdditionalColumnsWrapper wrapper = null;
            if (item != null)
                wrapper = item as PurchaseLedgerListAdditionalColumnsWrapper;
            if (AdditionalColumnsWrapper != null && wrapper != null)
            {
                // Recounts over the whole collection rather than adjusting by one. For example,
                // with local balance and tax code checked, SelectedItemCount becomes 2.
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();
                // The as-cast yields null when AdditionalColumn is not this enum type, so no
                // branch matches and only the count is updated.
                if (wrapper.AdditionalColumn as LedgerListAdditionalColumnsEnum? == LedgerListAdditionalColumnsEnum.LocalBalance)
                {
                    IsLocalCurrencyChecked = wrapper.IsSelected;
                }
                else if (wrapper.AdditionalColumn as LedgerListAdditionalColumnsEnum? == LedgerListAdditionalColumnsEnum.GroupReportingBalance)
                {
                    IsBaseUSDChecked = wrapper.IsSelected;
                }
                else if (wrapper.AdditionalColumn as LedgerListAdditionalColumnsEnum? == LedgerListAdditionalColumnsEnum.RunningBalance)
                {
                    IsRunningBalanceOrigChecked = wrapper.IsSelected;
                    // The flag is still set to true. The error appears only when the column is
                    // being switched on, the list has rows, and the list reports it cannot compute
                    // running balances.
                    if (TransactionList != null && TransactionList.Any() && IsRunningBalanceOrigChecked && TransactionList.CanCalculateRunningBalance == false)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Running Balance cannot be calculated.");
                    }
                }
                else if (wrapper.AdditionalColumn as LedgerListAdditionalColumnsEnum? == LedgerListAdditionalColumnsEnum.InvoiceNumber)
                {
                    IsInvoiceNumberVisible = wrapper.IsSelected;
                }
                else if (wrapper.AdditionalColumn as LedgerListAdditionalColumnsEnum? == LedgerListAdditionalColumnsEnum.TaxCode)
                {
                    IsTaxCodeColumnVisible = wrapper.IsSelected;
                }
            }
        }

        /// <summary>
        /// Does nothing unless the company record is loaded. Until then FunctionalCurrency and
        /// LocalAmountCurrency keep their previous values.
        /// </summary>
        public void SetParameters()
        {
            if (LedgerParameterForAuxTransaction != null && LedgerParameterForAuxTransaction.Entity != null && LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails != null)
            {
                FunctionalCurrency = LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails.CoyCurr;
                // Builds a two-line column header; for example, local currency EUR gives "LOCAL"
                // on one line and "AMOUNT (EUR)" on the next.
                LocalAmountCurrency  = "LOCAL\nAMOUNT (" + LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails.CoyLocalCurr + ")";
                // Set already notifies when the text changes. This call notifies even when the
                // text is unchanged.
                RaisePropertyChanged(()=>LocalAmountCurrency);
            }
        }
        /// <summary>
        /// Swaps in a fresh LedgerViewModel before the await, so until the lookup returns, the
        /// record exists but its company details are null and NavigateToLedger stops early.
        /// </summary>
        public async Task SetAccoutingCompanyDetails(string coyId)
        {
            try
            {
                // Uses the same release/create token pair as GetInvoiceDocument, so starting
                // either one replaces the current token of the base view model.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                AddIsBusy();
                LedgerParameterForAuxTransaction = new LedgerViewModel(new LedgerCustomEntity(), NavigationContext, false);
                LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(coyId, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }
        private void DownloadInvoiceDocument(EntityTransactionViewModelWrapper selectedDocument)
        {
            // The returned task is not awaited, so the command returns at once while the download
            // continues.
            Task task = GetInvoiceDocument(selectedDocument);
        }

        private async Task GetInvoiceDocument(EntityTransactionViewModelWrapper selectedDocument)
        {
            // Without a selected row or a company id, nothing happens and busy is never raised.
            if (selectedDocument != null && SearchFilters != null && !String.IsNullOrEmpty(SearchFilters.AccountingCompanyId))
            {
                AddIsBusy();
                try
                {
                    ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = CreateCurrentCancelationToken();

                    string path = String.Empty;
                    // The request identifies the document by the row's document id, the filter's
                    // company id and the row's voucher number. The call returns a local path, or
                    // an empty string when nothing was saved.
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest()
                    {
                        EttId = selectedDocument.DocumentEttId,
                        CoyId = SearchFilters.AccountingCompanyId,
                        InhVoucher = selectedDocument.GltVoucher
                    }, null, cancelToken);

                    // Process.Start hands the saved file path to the operating system, which opens
                    // it with the default application for its type.
                    if (!String.IsNullOrWhiteSpace(path))
                        Process.Start(path);
                }
                catch (OperationCanceledException)
                {

                }
                // Runs after success, cancellation or any other exception.
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private void NavigateToLedger(EntityTransactionViewModelWrapper selectedVoucher)
        {
            if (selectedVoucher != null && selectedVoucher.Entity != null)
            {
                var txn = selectedVoucher.Entity;

                // Trims the voucher and ignores its case; for example, " auto " counts as an
                // automatic voucher.
                bool isAuto = txn.GltVoucher.Trim().ToUpper().Equals("AUTO");

                // Only automatic vouchers of the payment state, receipt state or AR payment
                // journal types need a pay run number. For those rows the user sees an error and
                // no ledger opens when it is blank.
                if (isAuto &&
                    (txn.JrnType.ToUpper().Equals(EnumsHelper.GetKeyValue(JournalType.PaymentState)) ||
                     txn.JrnType.ToUpper().Equals(EnumsHelper.GetKeyValue(JournalType.ReceiptState)) ||
                     txn.JrnType.ToUpper().Equals(EnumsHelper.GetKeyValue(JournalType.ARPayment))))
                {
                    if (string.IsNullOrWhiteSpace(txn.GltPayrunno))
                    {
                        VMService.DialogService.AlertOnUI(
                            MessageType.Error,
                            Framework.Ledger.Model.Messages.PayRunNumberNullMessage
                        );
                        return;
                    }
                }

                // The ledger view needs the company details loaded earlier by
                // SetAccoutingCompanyDetails; without them navigation stops.
                if (LedgerParameterForAuxTransaction == null || LedgerParameterForAuxTransaction.Entity == null || LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails == null)
                    return;
                // The pay run number is passed only for automatic vouchers. The company details
                // and preview are copied from the loaded record.
                var ledgerCustom = new LedgerCustomEntity
                {
                    VoucherNo = txn.GltVoucher,
                    PayRunNumber = isAuto ? txn.GltPayrunno : null,

                    CallingView = MainGridMenu.SearchForVoucher,
                    TransactionDate = txn.GltDateTran,

                    AccoutingCompanyDetails = LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails,
                    AccCompPreview = LedgerParameterForAuxTransaction.Entity.AccCompPreview,

                    EntryType = (JournalType)Enum.Parse(
                        typeof(JournalType),
                        EnumsHelper.GetEnumItemFromKeyValue(typeof(JournalType), txn.JrnType.ToUpper())
                    ),

                    HasInvoice = selectedVoucher.HasInvoice
                };

                // The second argument joins the voucher number, the company id and CallingView.
                // For example, voucher V100 in company C1 gives "V100C1" followed by the string
                // form of the calling view.
                VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(
                    ledgerCustom,
                    ledgerCustom.VoucherNo +
                    ledgerCustom.AccoutingCompanyDetails.CoyId +
                    ledgerCustom.CallingView
                );
            }
        }

        private void ShowInvoiceDetails(EntityTransactionViewModelWrapper selectedInvoice)
        {
            // Needs a company id, a voucher number and a row flagged as having an invoice.
            // Otherwise the click does nothing.
            if (selectedInvoice != null && SearchFilters != null && !String.IsNullOrEmpty(SearchFilters.AccountingCompanyId) && !String.IsNullOrEmpty(selectedInvoice.GltVoucher) && selectedInvoice.HasInvoice)
            {
                // AR invoices and AR credit notes open the AR invoice dialog, and every other
                // journal type opens the general invoice dialog. Unlike NavigateToLedger, the
                // journal key is compared as stored, without upper-casing.
                if(selectedInvoice.JrnType == EnumsHelper.GetKeyValue(JournalType.ARInvoice) || selectedInvoice.JrnType == EnumsHelper.GetKeyValue(JournalType.ARInvoiceCN))
                {
                    VMService.ModuleNavigationService.Common.EntityARInvoiceMainDialogView(NavigationContext, SearchFilters.AccountingCompanyId, selectedInvoice.GltVoucher, null);
                } else
                {
                    VMService.ModuleNavigationService.Common.EntityInvoiceMainDialogView(NavigationContext, SearchFilters.AccountingCompanyId, selectedInvoice.GltVoucher, null);
                }
            }
        }

        private void TransactionDetailCommandAction(EntityTransactionViewModelWrapper transaction)
        {
            if (transaction != null)
                OpenTransactionDetailDialogue(transaction);
        }

        /// <summary>
        /// Opens the edit dialog of one entity transaction line; bank, cash, contra and credit card
        /// lines allow corrections. The list reloads once the dialog saves.
        /// </summary>
        private void OpenTransactionDetailDialogue(EntityTransactionViewModelWrapper transactionVM)
        {
            var isCorrectionAllowed = false;
            // A row without an entity gets no journal type, so correction stays off and a null
            // transaction id is passed to the dialog.
            var jrnType = transactionVM.Entity != null ? transactionVM.Entity.JrnType : null;
            if (!string.IsNullOrEmpty(jrnType) && (jrnType == EnumsHelper.GetKeyValue(JournalType.CashPayment) || jrnType == EnumsHelper.GetKeyValue(JournalType.CashReceipt)
                || jrnType == EnumsHelper.GetKeyValue(JournalType.BankReceipt) || jrnType == EnumsHelper.GetKeyValue(JournalType.BankPayment)
                || jrnType == EnumsHelper.GetKeyValue(JournalType.ContraReceipt)
                || jrnType == EnumsHelper.GetKeyValue(JournalType.CreditCardPayment)))
            {
                isCorrectionAllowed = true;
            }

            // Passes null company details when SetAccoutingCompanyDetails has not run or has not
            // finished.
            var companyDetails = LedgerParameterForAuxTransaction != null && LedgerParameterForAuxTransaction.Entity != null ? LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails : null;
            // The refresh callback reads TransactionList when the dialog saves, not when it opens.
            // After Cleanup has cleared the list, the callback does nothing.
            VMService.ModuleNavigationService.Ledger.EntityTransactionEditDialogView(NavigationContext, transactionVM.Entity != null ? transactionVM.Entity.GltId : null, new Action(() => TransactionList?.Refresh()), true, isCorrectionAllowed, companyDetails);
        }

        private bool CanExport(VGridView dataGrid)
        {
            // Export is enabled only when the grid shows at least one row.
            return dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0;
        }

        /// <summary>
        /// Async void command handler. Any exception from building or saving the workbook,
        /// including a grid with no REC NO column, is shown as an error alert instead of being
        /// thrown.
        /// </summary>
        private async void Export(VGridView dataGrid)
        {
            try
            {
                await ExportTransaction(dataGrid);
            }
            catch (Exception ex)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
            }
        }
        private void NavigateOrder(EntityTransactionViewModelWrapper purchaseOrder)
        {
            // Opens the procurement item view only when procurement is assigned, a company id is
            // set and the row carries an order number.
            if (purchaseOrder != null && SearchFilters != null && !String.IsNullOrEmpty(SearchFilters.AccountingCompanyId) && !String.IsNullOrEmpty(purchaseOrder.GltOrder) && IsProcurementAssigned)
            {

                VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(purchaseOrder.GltOrder, SearchFilters.AccountingCompanyId);
            }
        }

        private async Task ExportTransaction(VGridView dataGrid)
        {
            // The local name hides the ExportFileName property, which is not changed. The name is
            // the account, the short date with slashes and backslashes turned into dashes, then
            // hour, minute and second joined without padding; for example, 14:03:09 gives "1439".
            string ExportFileName = string.Format("{0}-{1} {2}{3}{4}", SelectedAccount, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            string header = String.Format(SelectedAccount);
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();
            var columns = GetExportColumn(dataGrid);
            // The copy holds the same column objects, so a visibility change made through either
            // list shows in both.
            List<GridViewBoundColumnBase> columnswithrecno = new List<GridViewBoundColumnBase>();
            foreach(var item in columns)
            {
                columnswithrecno.Add(item);
            }
            // Expects a column headed exactly "REC NO". It is made visible only while the workbook
            // is built and hidden again afterwards, whatever its state was before.
            columnswithrecno.FirstOrDefault(x => x.Header.Equals("REC NO")).IsVisible = true;
            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, columnswithrecno);
            columns.FirstOrDefault(x => x.Header.Equals("REC NO")).IsVisible = false;
            formatProvider.Export(workbook, stream);
            // Rewinds the memory stream after writing so the download service reads the workbook
            // from its first byte.
            stream.Seek(0, SeekOrigin.Begin);

            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // Adds the provider's first supported extension to the generated name, which is .xlsx
            // for the XLSX provider.
            response.Identifier = ExportFileName + formatProvider.SupportedExtensions.First();

            // Busy covers only the save step, not building the workbook, and is released even if
            // the save throws.
            AddIsBusy();
            string path;
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new Framework.Common.Model.CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                RemoveIsBusy();
            }
            // A blank path means nothing was saved, so the success alert and the file opening are
            // skipped.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.OK, "Exported successfully.");
                Process.Start(path);
            }
        }

        /// <summary>
        /// Virtual so a derived view model can choose which columns to export. By default it
        /// returns every bound column in grid order, hidden ones included.
        /// </summary>
        protected virtual IList<GridViewBoundColumnBase> GetExportColumn(VGridView dataGrid)
        {
            IList<GridViewBoundColumnBase> columns = dataGrid.Columns.OfType<GridViewBoundColumnBase>().Select(c => c).ToList();

            return columns;
        }


        /// <summary>
        /// Called when the transaction list reloads, so the export button reflects the new row
        /// count. It has no effect until ExportCommand has been read once.
        /// </summary>
        public void TransactionListOnRefresh()
        {
            if (_exportCommand != null)
                _exportCommand.RaiseCanExecuteChanged();
        }
        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // Cleans up the child list through its field, so no property change is raised. The
            // later TransactionList check then finds null and is skipped.
            if (_transactionList != null)
            {
                _transactionList.Cleanup();
                _transactionList = null;
            }

            if (_ledgerParameterForAuxTransaction != null)
            {
                _ledgerParameterForAuxTransaction.Cleanup();
                _ledgerParameterForAuxTransaction = null;
            }

            // Goes through the property, so a non-null filter triggers the state-change callback
            // once more during cleanup.
            SelectedTransactionStateFilter = null;

            if (TransactionList != null)
            {
                TransactionList.Cleanup();
                TransactionList = null;
            }

            if (TransactionContextMenu != null)
            {
                TransactionContextMenu.Clear();
                TransactionContextMenu = null;
            }

            if (_exportCommand != null)
                _exportCommand = null;

            // Dropping the cached commands lets any later read build new ones instead of reusing
            // the old handlers.
            _navigateTransactionCommand = null;
            _transactionDetailCommand = null;
            _downloadInvoiceDocumentCommand = null;
            _showInvoiceDetailsCommand = null;
            _navigateOrderCommand = null;
            SearchFilters = null;
            // Runs the base cleanup last, after every child of this view model has been released.
            base.Cleanup();
        }

        #endregion
    }
}
