/*
 * View model for a ledger's transaction list. It holds the loaded rows, a transaction-state
 * filter, the optional balance columns a user can tick, and the accounting company record that
 * most row actions read. The owner constructs it with a callback that runs when the state filter
 * changes. It then awaits SetAccoutingCompanyDetails to load the company into
 * LedgerParameterForAuxTransaction, and calls SetParameters to build the currency labels from it.
 * Row commands (navigate, invoice, detail, download) read that company record, and export writes
 * the visible grid to an in-memory xlsx handed to the document service. TransactionListOnRefresh
 * should follow each reload, and Cleanup releases child view models and cached commands.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using CommonServiceLocator;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Navigation;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;

using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public partial class TransactionListControlViewModel : BaseViewModel
    {
        #region Context menu
        /// <summary>
        /// Menu items for the transaction rows. Cleanup clears the list and then drops it.
        /// </summary>
        private List<MenuItem> _transactionContextMenu;
        /// <summary>
        /// Gets or sets the transaction context menu.
        /// </summary>
        /// <value> The transaction context menu. </value>
        public List<MenuItem> TransactionContextMenu
        {
            get { return _transactionContextMenu; }
            set { Set(() => TransactionContextMenu, ref _transactionContextMenu, value); }
        }

        #endregion // Context menu

        #region Ledgers
        /// <summary>
        /// The loaded rows. OpenTransactionDetailDialogue refreshes them after a save, and
        /// SetSelectedColumnsNumber asks them whether a running balance can be calculated.
        /// </summary>
        private TransactionPreviewViewModel _transactionList;
        public TransactionPreviewViewModel TransactionList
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
        #endregion // Ledgers

        #region Properties
        /// <summary>
        /// Account text used twice by ExportTransaction: as the export file name prefix and as the
        /// worksheet header.
        /// </summary>
        private string _selectedAccount;
        public string SelectedAccount
        {
            get
            {
                return _selectedAccount;
            }
            set
            {
                Set(() => SelectedAccount, ref _selectedAccount, value);
            }
        }

        /// <summary>
        /// This field is public, so writing it directly skips Set and therefore skips the owner's
        /// callback below.
        /// </summary>
        public TransactionState? selectedTransactionStateFilter;
        public TransactionState? SelectedTransactionStateFilter
        {
            get
            {
                return selectedTransactionStateFilter;

            }
            set
            {
                // Set returns true only when the value really changes, so the callback runs once
                // per change and not when the same state is assigned again. Cleanup assigning null
                // also triggers it if a filter was set.
                if (Set(() => SelectedTransactionStateFilter, ref selectedTransactionStateFilter, value))
                {
                    if (_onTransitionStateChanged != null)
                    {
                        _onTransitionStateChanged.Invoke();
                    }
                }
            }
        }

        /// <summary>
        /// True only when the filter is System, the search filters exist and their aux value is
        /// blank. For example, System with AuxValue "" gives true, while System with any aux text
        /// gives false. Nothing raises a change for this property here, so bindings only see a new
        /// value when another notification re-reads it.
        /// </summary>
        public bool IsSelectedTransactionStateAll
        {
            get
            {
                return SelectedTransactionStateFilter == TransactionState.System && SearchFilters != null && string.IsNullOrWhiteSpace(SearchFilters.AuxValue);
            }
        }


        /// <summary>
        /// A plain public field with no change notification. Cleanup nulls it just before base
        /// cleanup.
        /// </summary>
        public GLTransactionFilter SearchFilters;

        /// <summary>
        /// Column header text produced by SetParameters. It contains a line break so the header
        /// shows on two lines.
        /// </summary>
        private string _localAmountCurrency;
        public string LocalAmountCurrency
        {
            get
            {
                return _localAmountCurrency;
            }
            set
            {
                Set(() => LocalAmountCurrency, ref _localAmountCurrency, value);
            }
        }

        /// <summary>
        /// Copy of the IsSelected state of the LocalBalance entry in AdditionalColumnsWrapper, kept
        /// in step by SetSelectedColumnsNumber.
        /// </summary>
        private bool _isLocalCurrencyChecked;
        public bool IsLocalCurrencyChecked
        {
            get
            {
                return _isLocalCurrencyChecked;
            }
            set
            {
                Set(() => IsLocalCurrencyChecked, ref _isLocalCurrencyChecked, value);
            }
        }


        /// <summary>
        /// Company context for every row action. SetAccoutingCompanyDetails replaces it with a
        /// fresh view model, and NavigateToLedger, ShowInvoiceDetails and
        /// OpenTransactionDetailDialogue all read AccoutingCompanyDetails from its Entity.
        /// </summary>
        public LedgerViewModel _ledgerParameterForAuxTransaction;
        public LedgerViewModel LedgerParameterForAuxTransaction
        {
            get
            {
                return _ledgerParameterForAuxTransaction;
            }
            set
            {
                Set(() => LedgerParameterForAuxTransaction, ref _ledgerParameterForAuxTransaction, value);
            }
        }

        /// <summary>
        /// Copy of the IsSelected state of the GroupReportingBalance entry, set by
        /// SetSelectedColumnsNumber.
        /// </summary>
        private bool _isBaseUSDChecked;
        public bool IsBaseUSDChecked
        {
            get
            {
                return _isBaseUSDChecked;
            }
            set
            {
                Set(() => IsBaseUSDChecked, ref _isBaseUSDChecked, value);
            }
        }

        /// <summary>
        /// Copy of the IsSelected state of the RunningBalance entry. It stays false when a
        /// constructor did not offer that column.
        /// </summary>
        private bool _isRunningBalanceOrigChecked;
        public bool IsRunningBalanceOrigChecked
        {
            get
            {
                return _isRunningBalanceOrigChecked;
            }
            set
            {
                Set(() => IsRunningBalanceOrigChecked, ref _isRunningBalanceOrigChecked, value);
            }
        }
        /// <summary>
        /// Filled by SetParameters from the company currency code. It stays null until company
        /// details are loaded.
        /// </summary>
        private string _functionalCurrency;
        public string FunctionalCurrency
        {
            get
            {
                return _functionalCurrency;
            }
            set
            {
                Set(() => FunctionalCurrency, ref _functionalCurrency, value);
            }
        }


        string _exportFileName;
        public string ExportFileName
        {
            get
            {
                return _exportFileName;
            }
            set
            {
                Set(() => ExportFileName, ref _exportFileName, value);
            }
        }
        #endregion //Properties

        #region UI Grouping List
        /// <summary>
        /// The checkable extra columns. Both constructors fill it with two or three entries, all
        /// unselected, and SetSelectedColumnsNumber keeps its SelectedItemCount equal to the number
        /// of ticked entries.
        /// </summary>
        private SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper> _additionalColumnsWrapper;
        public SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get { return _additionalColumnsWrapper; }
            set
            {
                Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value);
            }
        }

        #endregion UI Grouping List

        /// <summary>
        /// Owner-supplied callback, run by the SelectedTransactionStateFilter setter. It may be
        /// null, in which case filter changes notify nothing further.
        /// </summary>
        private readonly Action _onTransitionStateChanged;

        /// <summary>
        /// Get-only flags set only by the first constructor. The second constructor leaves both
        /// false.
        /// </summary>
        public bool IsBeforeSearch { get; }

        public bool IsAfterSearch { get; }

        /// <summary>
        /// The second constructor writes this field directly, so no property change is raised at
        /// construction.
        /// </summary>
        private bool _isInvisible;
        public bool IsInvisible
        {
            get { return _isInvisible; }
            set
            {
                Set(() => IsInvisible, ref _isInvisible, value);
            }
        }

        #region Commands
        /// <summary>
        /// Each command is created on first read and cached. Cleanup nulls the backing fields, so a
        /// later read builds a fresh command.
        /// </summary>
        private RelayCommand<TransactionViewModelWrapper> _downloadInvoiceDocumentCommand;
        public RelayCommand<TransactionViewModelWrapper> DownloadInvoiceDocumentCommand
            => _downloadInvoiceDocumentCommand ?? (_downloadInvoiceDocumentCommand = new RelayCommand<TransactionViewModelWrapper>(DownloadInvoiceDocument));

        private RelayCommand<TransactionViewModelWrapper> _navigateTransactionCommand;
        public RelayCommand<TransactionViewModelWrapper> NavigateTransactionCommand
            => _navigateTransactionCommand ?? (_navigateTransactionCommand = new RelayCommand<TransactionViewModelWrapper>(NavigateToLedger));

        private RelayCommand<TransactionViewModelWrapper> _showInvoiceDetailsCommand;
        public RelayCommand<TransactionViewModelWrapper> ShowInvoiceDetailsCommand
            => _showInvoiceDetailsCommand ?? (_showInvoiceDetailsCommand = new RelayCommand<TransactionViewModelWrapper>(ShowInvoiceDetails));

        private RelayCommand<TransactionViewModelWrapper> _transactionDetailCommand;
        public RelayCommand<TransactionViewModelWrapper> TransactionDetailCommand
            => _transactionDetailCommand ?? (_transactionDetailCommand = new RelayCommand<TransactionViewModelWrapper>(TransactionDetailCommandAction));


        private RelayCommand<object> _additionalColumnCheckUncheckedCommand;
        public RelayCommand<object> AdditionalColumnCheckUncheckedCommand => _additionalColumnCheckUncheckedCommand
                    ?? (_additionalColumnCheckUncheckedCommand = new RelayCommand<object>(SetSelectedColumnsNumber));

        /// <summary>
        /// Enabled only while the grid has rows. TransactionListOnRefresh raises CanExecuteChanged
        /// so this is re-checked after reloads.
        /// </summary>
        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand => _exportCommand
                    ?? (_exportCommand = new RelayCommand<VGridView>(Export, CanExport));

        /// <summary>
        /// Enabled whenever a grid is supplied, even if it has no active filters.
        /// </summary>
        private RelayCommand<VGridView> _clearFilterCommand;
        /// <summary>
        /// Clear Filters
        /// </summary>
        public RelayCommand<VGridView> ClearFilterCommand
            => _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters));
        #endregion Commands

        /// <summary>
        /// The running-balance column is offered only when showRunningBalCheckBox is true.
        /// Otherwise only the group-reporting and local balance columns exist, and all start
        /// unchecked. isBeforeSearch and isAfterSearch are kept as given.
        /// </summary>
        public TransactionListControlViewModel(INavigationContext navigationContext, Action onTransitionStateChanged, bool showRunningBalCheckBox = true, bool isBeforeSearch = false, bool isAfterSearch = false) : base(navigationContext)
        {
            IsBeforeSearch = isBeforeSearch;
            IsAfterSearch = isAfterSearch;
            // Entries are added in the order group reporting, local, then running balance.
            // SetSelectedColumnsNumber matches entries by enum value, not by position.
            if (showRunningBalCheckBox)
            {
                AdditionalColumnsWrapper = new SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper>(NavigationContext);
                AdditionalColumnsWrapper.Add(new PurchaseLedgerListAdditionalColumnsWrapper()
                {
                    IsSelected = false,
                    AdditionalColumn = LedgerListAdditionalColumnsEnum.GroupReportingBalance,
                });
                AdditionalColumnsWrapper.Add(new PurchaseLedgerListAdditionalColumnsWrapper()
                {
                    IsSelected = false,
                    AdditionalColumn = LedgerListAdditionalColumnsEnum.LocalBalance,
                });
                AdditionalColumnsWrapper.Add(new PurchaseLedgerListAdditionalColumnsWrapper()
                {
                    IsSelected = false,
                    AdditionalColumn = LedgerListAdditionalColumnsEnum.RunningBalance,
                });
            }
            else
            {
                AdditionalColumnsWrapper = new SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper>(NavigationContext);
                AdditionalColumnsWrapper.Add(new PurchaseLedgerListAdditionalColumnsWrapper()
                {
                    IsSelected = false,
                    AdditionalColumn = LedgerListAdditionalColumnsEnum.GroupReportingBalance,
                });
                AdditionalColumnsWrapper.Add(new PurchaseLedgerListAdditionalColumnsWrapper()
                {
                    IsSelected = false,
                    AdditionalColumn = LedgerListAdditionalColumnsEnum.LocalBalance,
                });
            }
            // Stored last, and never changed afterwards because the field is readonly.
            this._onTransitionStateChanged = onTransitionStateChanged;
        }

        /// <summary>
        /// Builds the same column set as the other constructor, also stores isVisible, and leaves
        /// IsBeforeSearch and IsAfterSearch false.
        /// </summary>
        public TransactionListControlViewModel(INavigationContext navigationContext, Action onTransitionStateChanged, bool showRunningBalCheckBox, bool isVisible) : base(navigationContext)
        {
            if (showRunningBalCheckBox)
            {
                AdditionalColumnsWrapper = new SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper>(NavigationContext);
                AdditionalColumnsWrapper.Add(new PurchaseLedgerListAdditionalColumnsWrapper()
                {
                    IsSelected = false,
                    AdditionalColumn = LedgerListAdditionalColumnsEnum.GroupReportingBalance,
                });
                AdditionalColumnsWrapper.Add(new PurchaseLedgerListAdditionalColumnsWrapper()
                {
                    IsSelected = false,
                    AdditionalColumn = LedgerListAdditionalColumnsEnum.LocalBalance,
                });
                AdditionalColumnsWrapper.Add(new PurchaseLedgerListAdditionalColumnsWrapper()
                {
                    IsSelected = false,
                    AdditionalColumn = LedgerListAdditionalColumnsEnum.RunningBalance,
                });
            }
            else
            {
                AdditionalColumnsWrapper = new SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper>(NavigationContext);
                AdditionalColumnsWrapper.Add(new PurchaseLedgerListAdditionalColumnsWrapper()
                {
                    IsSelected = false,
                    AdditionalColumn = LedgerListAdditionalColumnsEnum.GroupReportingBalance,
                });
                AdditionalColumnsWrapper.Add(new PurchaseLedgerListAdditionalColumnsWrapper()
                {
                    IsSelected = false,
                    AdditionalColumn = LedgerListAdditionalColumnsEnum.LocalBalance,
                });
            }
            // Stored in the field behind IsInvisible exactly as passed, with no inversion.
            this._isInvisible = isVisible;
            this._onTransitionStateChanged = onTransitionStateChanged;
        }

        #region Commands Methods
        /// <summary>
        /// Handler for AdditionalColumnCheckUncheckedCommand, which receives the toggled column
        /// entry. It recounts the selected entries and copies the entry's IsSelected to the
        /// matching flag. Null or any non-wrapper argument does nothing.
        /// </summary>
        public void SetSelectedColumnsNumber(object item)
        {
            PurchaseLedgerListAdditionalColumnsWrapper columnWrapper = null;
            if (item != null)
            {
                columnWrapper = item as PurchaseLedgerListAdditionalColumnsWrapper;
            }

            if (AdditionalColumnsWrapper != null && columnWrapper != null)
            {
                // Recounts all entries instead of adding or subtracting one, so repeated calls for
                // the same entry stay correct. For example, with Local and Running ticked the
                // count is 2.
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();

                // The as-cast gives null when the value is not this enum, so such an entry matches
                // no branch and only the count changes.
                if (columnWrapper.AdditionalColumn as LedgerListAdditionalColumnsEnum? == LedgerListAdditionalColumnsEnum.LocalBalance)
                {
                    IsLocalCurrencyChecked = columnWrapper.IsSelected;
                }
                else if (columnWrapper.AdditionalColumn as LedgerListAdditionalColumnsEnum? == LedgerListAdditionalColumnsEnum.GroupReportingBalance)
                {
                    IsBaseUSDChecked = columnWrapper.IsSelected;
                }
                else if (columnWrapper.AdditionalColumn as LedgerListAdditionalColumnsEnum? == LedgerListAdditionalColumnsEnum.RunningBalance)
                {
                    IsRunningBalanceOrigChecked = columnWrapper.IsSelected;
                    // Alerts only when the column is being switched on over a non-empty list that
                    // reports it cannot calculate a running balance. The flag stays set either
                    // way.
                    if(TransactionList != null && TransactionList.Any() == true && IsRunningBalanceOrigChecked == true && TransactionList.CanCalculateRunningBalance == false)
                    {
                        base.VMService.DialogService.AlertOnUI(MessageType.Error, "Running Balance cannot be calculated.");
                    }
                }
            }
        }

        /// <summary>
        /// Builds the currency labels from the loaded company. It does nothing until
        /// SetAccoutingCompanyDetails has filled AccoutingCompanyDetails. For example, a local
        /// currency of EUR gives "LOCAL\nAMOUNT (EUR)".
        /// </summary>
        public void SetParameters()
        {
            if (LedgerParameterForAuxTransaction != null && LedgerParameterForAuxTransaction.Entity != null && LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails != null)
            {
                FunctionalCurrency = LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails.CoyCurr;
                LocalAmountCurrency = "LOCAL\nAMOUNT (" + LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails.CoyLocalCurr + ")";
                // The setter already notifies when the text changes. This extra raise notifies
                // bindings even when the text is unchanged.
                this.RaisePropertyChanged(() => LocalAmountCurrency);
            }
        }

        /// <summary>
        /// Replaces LedgerParameterForAuxTransaction with a fresh view model, then awaits the
        /// company record for coyId. Callers await this before SetParameters or any row action. A
        /// cancellation is swallowed and leaves the new view model without company details, while
        /// other exceptions reach the caller after busy is removed.
        /// </summary>
        public async Task SetAccoutingCompanyDetails(string coyId)
        {
            try
            {
                // Swaps the current cancellation token before the request. GetInvoiceDocument uses
                // the same pair, so both work through one current token.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                AddIsBusy();
                // Assigned before the await, so during loading the property already holds a ledger
                // whose company details are empty.
                LedgerParameterForAuxTransaction = new LedgerViewModel(new LedgerCustomEntity(), NavigationContext, needsToCreateFilter: false);
                LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(coyId, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Starts GetInvoiceDocument without awaiting it, so the command returns at once while the
        /// download continues.
        /// </summary>
        private void DownloadInvoiceDocument(TransactionViewModelWrapper selectedDocument)
        {
            Task task = GetInvoiceDocument(selectedDocument);
        }

        /// <summary>
        /// Downloads the invoice file for a row and opens it. A null row does nothing and adds no
        /// busy state.
        /// </summary>
        private async Task GetInvoiceDocument(TransactionViewModelWrapper selectedDocument)
        {
            if (selectedDocument != null)
            {
                // Busy is added once per download and removed in the finally block.
                AddIsBusy();
                {
                    try
                    {
                        ReleaseCurrentCancelationToken();
                        var cancelToken = CreateCurrentCancelationToken();

                        // Identifies the invoice by the row's invoice entity id, company id and
                        // voucher number.
                        var requestParams = new DownloadInvoiceDocumentRequest
                        {
                            EttId = selectedDocument.InvoiceEttId,
                            CoyId = selectedDocument.CoyId,
                            InhVoucher = selectedDocument.GltVoucher
                        };

                        string path = await base.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(requestParams, cancelToken);
                        // Process.Start on a file path opens it with the shell's default
                        // application. A blank path means nothing is opened.
                        if (!string.IsNullOrWhiteSpace(path))
                        {
                            Process.Start(path);
                        }
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the ledger view for the row's voucher. An AUTO voucher of an AP payment, AR refund
        /// or general journal must carry a pay run number, otherwise an error is shown. Without
        /// loaded company details it returns silently.
        /// </summary>
        private void NavigateToLedger(TransactionViewModelWrapper selectedVoucher)
        {
            if (selectedVoucher != null && selectedVoucher.Entity != null)
            {
                // The voucher text is trimmed and uppercased, so " auto " also counts as AUTO, and
                // the journal code is uppercased before it is compared with each key value.
                if (selectedVoucher.Entity.GltVoucher.Trim().ToUpper().Equals("AUTO") && (selectedVoucher.Entity.JrnType.ToUpper().Equals(EnumsHelper.GetKeyValue(JournalType.AP_Payment)) == true || selectedVoucher.Entity.JrnType.ToUpper().Equals(EnumsHelper.GetKeyValue(JournalType.AR_Refund)) == true || selectedVoucher.Entity.JrnType.ToUpper().Equals(EnumsHelper.GetKeyValue(JournalType.General)) == true))
                {
                    if (string.IsNullOrWhiteSpace(selectedVoucher.Entity.GltPayrunno) == true)
                    {
                        base.VMService.DialogService.AlertOnUI(MessageType.Error, Messages.PayRunNumberNullMessage);
                        return;
                    }
                }
                if (LedgerParameterForAuxTransaction == null || LedgerParameterForAuxTransaction.Entity == null || LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails == null)
                    return;
                // The key joins voucher, company id and the calling view name. For example,
                // voucher V100 in company C1 gives "V100C1SearchForVoucher".
                base.VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(new LedgerCustomEntity()
                {
                    VoucherNo = selectedVoucher.Entity.GltVoucher,
                    PayRunNumber = selectedVoucher.Entity.GltVoucher.Trim().ToUpper().Equals("AUTO") ? selectedVoucher.Entity.GltPayrunno : null,
                    CallingView = EvraTo.Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.SearchForVoucher,
                    TransactionDate = selectedVoucher.Entity.GltDateTran,
                    AccoutingCompanyDetails = LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails,
                    AccCompPreview = LedgerParameterForAuxTransaction.Entity.AccCompPreview,
                    EntryType = (EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType)Enum.Parse(typeof(EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType), EnumsHelper.GetEnumItemFromKeyValue(typeof(EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType), selectedVoucher.Entity.JrnType.ToUpper())),
                    HasInvoice = selectedVoucher.HasInvoice
                }, key: (selectedVoucher.Entity.GltVoucher + LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails.CoyId + EvraTo.Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.SearchForVoucher.ToString()));
            }
        }

        /// <summary>
        /// Opens the invoice dialog only when the row has a company, a voucher and an invoice. It
        /// reads the company type from LedgerParameterForAuxTransaction without checks, so company
        /// details must be loaded first.
        /// </summary>
        private void ShowInvoiceDetails(TransactionViewModelWrapper selectedInvoice)
        {
            if (selectedInvoice != null && !string.IsNullOrEmpty(selectedInvoice.CoyId) && !string.IsNullOrEmpty(selectedInvoice.GltVoucher) && selectedInvoice.HasInvoice)
            {
                // Shipping-invoice companies get the entity invoice dialog; every other company
                // type gets the general invoice dialog.
                if (this.LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.ShippingInvoice)
                {
                    base.VMService.ModuleNavigationService.Common.EntityInvoiceMainDialogView(NavigationContext, selectedInvoice.CoyId, selectedInvoice.GltVoucher, null);
                }
                else
                {
                    base.VMService.ModuleNavigationService.Common.InvoiceMainDialogView(NavigationContext, selectedInvoice.CoyId, selectedInvoice.GltVoucher, null, true, false, null, false);
                }
            }
        }

        /// <summary>
        /// Handler for TransactionDetailCommand. A null row is ignored.
        /// </summary>
        private void TransactionDetailCommandAction(TransactionViewModelWrapper transaction)
        {
            if (transaction != null)
            {
                OpenTransactionDetailDialogue(transaction);
            }
        }

        /// <summary>
        /// Opens the edit dialog of one transaction line; cash receipts and payments open as
        /// on-account payments. The list reloads once the dialog saves.
        /// </summary>
        private void OpenTransactionDetailDialogue(TransactionViewModelWrapper transactionVM)
        {
            var isOnAccountPayment = false;
            var jrnType = transactionVM.Entity != null ? transactionVM.Entity.JrnType : null;
            if (!string.IsNullOrEmpty(jrnType))
            {
                // Exact comparison against the key values of six journal types. Any other code, or
                // a missing one, opens as a regular transaction.
                if (jrnType == JournalType.CashReceipt.GetKeyValue()
                    || jrnType == JournalType.CashReceiptReversal.GetKeyValue()
                    || jrnType == JournalType.NonComMgmtRcpt.GetKeyValue()
                    || jrnType == JournalType.NonComMgmtRcptRev.GetKeyValue()
                    || jrnType == JournalType.CashPayment.GetKeyValue()
                    || jrnType == JournalType.BulkVesselInvoiceCashPayment.GetKeyValue())
                {
                    isOnAccountPayment = true;
                }
            }

            // Both the company details and the entity may be absent here. In that case null
            // details are passed on below.
            var companyDetails = LedgerParameterForAuxTransaction != null && LedgerParameterForAuxTransaction.Entity != null ? LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails : null;
            // Without company details, the dialog gets Vessel as the company type.
            var coyType = companyDetails != null ? companyDetails.CoyCoyType : AccountingCompanyType.Vessel;
            // The refresh callback uses ?., so it does nothing if the list has been cleared by the
            // time the dialog saves.
            VMService.ModuleNavigationService.Ledger.TransactionEditDialogueView(NavigationContext, transactionVM.Entity, new Action(() => TransactionList?.Refresh()), true, coyType, isOnAccountPayment, companyDetails);
        }

        /// <summary>
        /// A missing grid, or one with zero items, disables export.
        /// </summary>
        private bool CanExport(VGridView dataGrid)
        {
            return (dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0);
        }

        /// <summary>
        /// Because this is async void, an exception thrown by the export is shown as an alert
        /// here instead of reaching a caller.
        /// </summary>
        private async void Export(VGridView dataGrid)
        {
            try
            {
                await ExportTransaction(dataGrid);
            }
            catch (Exception ex)
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Builds an xlsx of the grid, including its filters, and hands it to the document service
        /// as a download. Busy is held only around the download, and any exception reaches Export's
        /// catch.
        /// </summary>
        private async Task ExportTransaction(VGridView dataGrid)
        {
            // Name is account, short date with slashes turned into hyphens, then hour, minute and
            // second with no padding or separator. For example, 9:05:07 becomes "957".
            string exportFileName = (string.Format("{0}-{1} {2}{3}{4}",
                                                    SelectedAccount,
                                                    DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"),
                                                    DateTime.Now.Hour,
                                                    DateTime.Now.Minute,
                                                    DateTime.Now.Second));

            // A format string with no arguments, so the header is the account text itself.
            string header = (string.Format(SelectedAccount));
            // Save file. 
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            // The workbook is built entirely in memory and rewound to position zero, so the
            // document service reads it from the start.
            Stream stream = new System.IO.MemoryStream();
            formatProvider.Export(EvraTo.Framework.Common.Module.Helper.Data.ExportGridHelper.CreateWorkbook(dataGrid, header, withFilters: true), stream);

            stream.Seek(0, System.IO.SeekOrigin.Begin);
            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The identifier is the file name plus the provider's first supported extension.
            response.Identifier = exportFileName + formatProvider.SupportedExtensions.First();

            // Busy covers only the download call, and the finally removes it even when the call
            // throws.
            AddIsBusy();
            {
                string file;
                try
                {
                    file = await base.VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator() { }, new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A blank result skips both the success message and opening the file.
                if (!string.IsNullOrWhiteSpace(file))
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Info, "Exported successfully.");
                    Process.Start(file);
                }
            }
        }

        /// <summary>
        /// Call after the list contents change so the export command re-runs CanExport. It does
        /// nothing if the command was never read.
        /// </summary>
        public void TransactionListOnRefresh()
        {
            if (_exportCommand != null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanClearFilters(VGridView _datagrid)
        {
            return _datagrid != null;
        }

        /// <summary>
        /// Clears every column's filter. Notifications are suspended around the loop so the grid
        /// handles the change as one batch on resume instead of once per column.
        /// </summary>
        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (GridViewColumn column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }
        #endregion Commands Methods



        /// <summary>
        /// Releases child view models, resets the state filter, clears the menu and drops cached
        /// commands before base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Cleans up through the backing field, so no property change is raised for the list.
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

            // Assigned through the property, so if a filter was set the owner's callback runs here
            // while SearchFilters is still present.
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
            {
                _exportCommand = null;
            }

            // Dropping the cached commands means a later read of these properties creates new
            // instances.
            _navigateTransactionCommand = null;
            _transactionDetailCommand = null;
            _downloadInvoiceDocumentCommand = null;
            _showInvoiceDetailsCommand = null;
            //Must be last
            SearchFilters = null;
            base.Cleanup();
        }
    }
}
