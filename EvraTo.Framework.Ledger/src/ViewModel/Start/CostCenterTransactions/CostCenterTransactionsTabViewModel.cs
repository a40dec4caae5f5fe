/*
 * Searches the ledger transactions of one chosen account and company over a date range and
 * open/closed state, optionally narrowed by an auxiliary name and value, and exports, opens or
 * downloads documents for the rows found. Refresh fills the company list, the financial years and
 * the account lookup from the tab parameter. The financial-year and date setters keep the
 * selectable range and a computed financial period in fields that the two date validators read.
 * Picking an account or company fetches the applicable auxiliaries. Search sends the collected
 * state to a new paged transaction list. ClearSearch resets a flag and calls Refresh, so the
 * lookup, list and dates are rebuilt.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;
using EvraTo.Framework.Ledger.ViewModel.Start.TransactionConsolidated;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;

namespace EvraTo.Framework.Ledger.ViewModel.Start.CostCenterTransactions
{
    /// <summary>
    /// The ViewModel-class of the cost centre transactions tab.
    /// It searches the transactions of a selected account within a date range.
    /// </summary>

    public partial class CostCenterTransactionsTabViewModel : TabItemViewModel<LedgerConsolidatedViewModel>
    {
        #region Private Members

        /// <summary>
        /// whether the financial period is taken from the company's financial year dates
        /// </summary>
        private bool _clearFinancialPeriod;

        /// <summary>
        /// financial period start
        /// </summary>
        private DateTime _financialPeriodStart;

        /// <summary>
        ///  financial period  end
        /// </summary>
        private DateTime _financialPeriodEnd;

        /// <summary>
        ///  culture
        /// </summary>
        private CultureInfo _cultureToRestore;

        /// <summary>
        /// List of Financial years of company
        /// </summary>
        private List<AccountingFinancialYearDetail> _financialYearList;

        /// <summary>
        /// selected FinancialYear
        /// </summary>
        private AccountingFinancialYearDetail _selectedFinancialYear;

        /// <summary>
        /// From Date
        /// </summary>
        private DateTime? _fromDate;

        /// <summary>
        /// To date
        /// </summary>
        private DateTime? _toDate = DateTime.Now;

        /// <summary>
        /// Start Date to be selected
        /// </summary>
        private DateTime _selectableStartDate;

        /// <summary>
        /// End Date to be selected
        /// </summary>
        private DateTime _selectableEndDate;

        /// <summary>
        /// transaction state filter
        /// </summary>
        private List<TransactionState> _transactionStateFilter;

        /// <summary>
        /// selected TransactionStateFilter 
        /// </summary>
        public TransactionState? selectedTransactionStateFilter;

        /// <summary>
        /// List of all transactions
        /// </summary>
        private TransactionConsListCollectionViewModel _transactionList;

        /// <summary>
        /// AccountLookup control
        /// </summary>
        private ChartDetailAccountLookupControlViewModel _accountLookup;

        /// <summary>
        /// Stores value if search results are reset OR not 
        /// </summary>
        private bool _isResultReset;

        /// <summary>
        /// Ledger parameter used for auxiliary transactions
        /// </summary>
        public LedgerConsolidatedViewModel _ledgerParameterForAuxTransaction;

        /// <summary>
        /// applicable account axiliaries
        /// </summary>
        private ObservableCollection<Auxiliary> _applicableAccountAuxiliaries;

        /// <summary>
        /// selected applicable account axiliary
        /// </summary>
        private Auxiliary? _selectedApplicableAccountAxiliary;

        /// <summary>
        /// auxiliaryValues parameter
        /// </summary>
        private List<AuxiliaryResponse> _auxiliaryValues;

        /// <summary>
        /// selected auxialry values
        /// </summary>
        private string _selectedAuxiliaryValue;

        /// <summary>
        /// functionalCurrency
        /// </summary>
        private string _functionalCurrency;

        /// <summary>
        /// ParentChildCoyList
        /// </summary>
        private SpecialisedObservableCollection<AccCompanyHierarchyResponse> _parentChildCoyList;

        /// <summary>
        /// SelectedAccountingCompanyId
        /// </summary>
        private AccCompanyHierarchyResponse _selectedAccountingCompanyId;

        /// <summary>
        /// Running Balance original currency flag
        /// </summary>
        private bool _isRunningBalanceOrigChecked = false;

        /// <summary>
        /// AdditionalColumnsWrapper collection
        /// </summary>
        private SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper> _additionalColumnsWrapper;

        #region Attachments and Notes

        /// <summary>
        /// VoucherDocumentList parameter
        /// </summary>
        private LedgerDocumentCollectionViewModel _voucherDocumentList;

        #endregion

        #endregion

        #region Command

        /// <summary>
        /// SearchCommand
        /// </summary>
        private RelayCommand _searchCommand;

        /// <summary>
        /// ClearSearchCommand
        /// </summary>
        private RelayCommand _clearSearchCommand;
        
        /// <summary>
        /// NavigateTransactionCommand parameter
        /// </summary>
        private RelayCommand<TransactionConsWrapperViewModel> _navigateTransactionCommand;

        /// <summary>
        /// ShowInvoiceDetailsCommand parameter
        /// </summary>
        private RelayCommand<TransactionConsWrapperViewModel> _showInvoiceDetailsCommand;

        /// <summary>
        /// TransactionDetailCommand parameter
        /// </summary>
        private RelayCommand<TransactionConsWrapperViewModel> _transactionDetailCommand;

        /// <summary>
        /// export command
        /// </summary>
        private RelayCommand<VGridView> _exportCommand;

        /// <summary>
        /// clear grid column filters command
        /// </summary>
        private RelayCommand<VGridView> _clearFilterCommand;

        /// <summary>
        /// AdditionalColumnCheckUncheckedCommand parameter
        /// </summary>
        private RelayCommand<object> _additionalColumnCheckUncheckedCommand;

        /// <summary>
        /// DownloadInvoiceDocumentCommand
        /// </summary>
        private RelayCommand<TransactionConsWrapperViewModel> _downloadInvoiceDocumentCommand;

        /// <summary>
        /// GetSelectedVoucherDocumentsCommand parameter
        /// </summary>
        private RelayCommand _getSelectedVoucherDocumentsCommand;

        /// <summary>
        /// Get All Document Command
        /// </summary>
        private RelayCommand<TransactionConsWrapperViewModel> _getVoucherDocumentsCommand;

        #endregion

        #region Public Members

        #region common Public Properties
        /// <summary>
        /// list of Financial years of company
        /// </summary>
        public List<AccountingFinancialYearDetail> FinancialYearList
        {
            get
            {
                return _financialYearList;
            }
            set
            {
                // Set stores the value and raises PropertyChanged only when it differs from the
                // current one; the other properties here follow the same pattern.
                Set(() => FinancialYearList, ref _financialYearList, value);
            }
        }

        /// <summary>
        /// Selected Financial Year
        /// </summary>
        public AccountingFinancialYearDetail SelectedFinancialYear
        {
            get
            {
                return _selectedFinancialYear;
            }
            set
            {
                // SetFromAndToDate runs on every assignment, null included. A year copies its own
                // start and end into the dates and the selectable range, while null falls back to
                // the company-wide range, so SetFinancialYear and RefreshList both reset the dates
                // through this setter.
                Set(() => SelectedFinancialYear, ref _selectedFinancialYear, value);
                SetFromAndToDate();
            }
        }

        /// <summary>
        /// Gets or sets the  from Date.
        /// </summary>
        /// <value>
        /// The  from Date.
        /// </value> 
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }
            set
            {
                Set(() => FromDate, ref _fromDate, value);
                // FromOrToDateChanging recomputes _financialPeriodStart and _financialPeriodEnd
                // around the new date, and only when no financial year is selected. Writing
                // _fromDate directly, as SetFromAndToDate and ValidateToDate do, skips this step.
                if (value.HasValue && value != null)
                {
                    FromOrToDateChanging(value.Value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the  to Date.
        /// </summary>
        /// <value>
        /// The  to Date.
        /// </value> 
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }
            set
            {
                // Same as FromDate: the period window is recomputed around the new To date, so
                // whichever date was set last decides the window the validators check against
                // while _clearFinancialPeriod is true.
                Set(() => ToDate, ref _toDate, value);
                if (value.HasValue && value != null)
                {
                    FromOrToDateChanging(value.Value);
                }
            }
        }

        /// <summary>
        /// start date to be selected
        /// </summary>
        public DateTime SelectableStartDate
        {
            get
            {
                return _selectableStartDate;
            }
            set
            {
                // ValidateFromDate rejects any From date earlier than this value in its general
                // branch; SetFromAndToDate and the validators themselves rewrite it.
                Set(() => SelectableStartDate, ref _selectableStartDate, value);
            }
        }

        /// <summary>
        /// End date to be selected
        /// </summary>
        public DateTime SelectableEndDate
        {
            get
            {
                return _selectableEndDate;
            }
            set
            {
                // ValidateToDate rejects any To date later than this value in its general branch;
                // without a selected year it is eighteen months after the moment it was computed.
                Set(() => SelectableEndDate, ref _selectableEndDate, value);
            }
        }

        /// <summary>
        /// Transaction State Filter
        /// </summary>
        public List<TransactionState> TransactionStateFilter
        {
            get
            {
                return _transactionStateFilter;
            }
            set
            {
                // Filled once in the constructor with Both, Open and Closed, and emptied by
                // Cleanup.
                Set(() => TransactionStateFilter, ref _transactionStateFilter, value);
            }
        }

        /// <summary>
        /// Selected Transaction  State.
        /// </summary>
        /// <value>
        ///  the Selected Transaction State.
        /// </value> 
        public TransactionState? SelectedTransactionStateFilter
        {
            get
            {
                return selectedTransactionStateFilter;
            }
            set
            {
                // The state decides which rule set ValidateFromDate and ValidateToDate apply, and
                // CanSearch needs it to be non-null; Refresh resets it to Both.
                Set(() => SelectedTransactionStateFilter, ref selectedTransactionStateFilter, value);
            }
        }

        /// <summary>
        /// collection of transactions
        /// </summary>
        public TransactionConsListCollectionViewModel TransactionList
        {
            get
            {
                return _transactionList;
            }
            set
            {
                // Replaced by each Search and set to null by RefreshList. While it is null the
                // date validators report only a missing date, and CanDownlaodSelectedDocs returns
                // false.
                Set(() => TransactionList, ref _transactionList, value);
            }
        }

        /// <summary>
        /// Gets or sets the account lookup control viewModel.
        /// </summary>
        /// <value>
        /// the account lookup control viewModel.
        /// </value>
        public ChartDetailAccountLookupControlViewModel AccountLookup
        {
            get
            {
                return _accountLookup;
            }
            set
            {
                // Recreated by BindLookUpControls, which also wires
                // AccountListControl_SelectedChangedAsync as its selection callback; its
                // SelectedItem supplies the account code for Search and FillAuxiliaryValues.
                Set(() => AccountLookup, ref _accountLookup, value);
            }
        }

        /// <summary>
        /// Whether search results are reset OR not
        /// </summary>
        public bool IsResultReset
        {
            get
            {
                return _isResultReset;
            }
            set
            {
                // RefreshList rebuilds the lookup and the list only while this is false and then
                // sets it true; ClearSearch writes the field back to false before it calls
                // Refresh.
                Set(() => IsResultReset, ref _isResultReset, value);
            }
        }

        /// <summary>
        /// _ledgerParameterForAuxTransaction
        /// </summary>
        /// <value>
        /// _ledgerParameterForAuxTransaction
        /// </value>
        public LedgerConsolidatedViewModel LedgerParameterForAuxTransaction
        {
            get { return _ledgerParameterForAuxTransaction; }
            // Holds the parameter passed to the last accepted Refresh; SetParameters reads the
            // functional currency from it after each search.
            set { Set(() => LedgerParameterForAuxTransaction, ref _ledgerParameterForAuxTransaction, value); }
        }

        /// <summary>
        /// holds the value of applicable account axiliaries
        /// </summary>
        public ObservableCollection<Auxiliary> ApplicableAccountAuxiliaries
        {
            get { return _applicableAccountAuxiliaries; }
            // Null rather than empty when the account has none of the auxiliary flags set, because
            // FillApplicableAuxiliaries assigns it that way.
            set { Set(() => ApplicableAccountAuxiliaries, ref _applicableAccountAuxiliaries, value); }
        }

        /// <summary>
        /// holds the value of selected applicable account axiliary value
        /// </summary>
        public Auxiliary? SelectedApplicableAccountAxiliary
        {
            get { return _selectedApplicableAccountAxiliary; }
            set
            {
                Set(() => SelectedApplicableAccountAxiliary, ref _selectedApplicableAccountAxiliary, value);
                if (value != null)
                {
                    // A non-null auxiliary starts FillAuxiliaryValues with the current account,
                    // company, dates and state. The task is not awaited, so the setter returns
                    // first and AuxiliaryValues is assigned when the service answers.
                    Task.WhenAll(new Task[]
                    {
                        FillAuxiliaryValues()
                    });
                }
                else
                {
                    // Clearing the auxiliary also drops the values fetched for it, so a value list
                    // from an earlier auxiliary does not stay on screen.
                    if (AuxiliaryValues != null)
                    {
                        AuxiliaryValues.Clear();
                        AuxiliaryValues = null;
                    }
                }
            }
        }

        /// <summary>
        /// holds the valued of auxiliary values
        /// </summary>
        public List<AuxiliaryResponse> AuxiliaryValues
        {
            get
            {
                // Reading the list while it is null and an auxiliary is selected starts a fetch
                // and still returns null. The values appear once FillAuxiliaryValues assigns them
                // and raises PropertyChanged.
                if (_auxiliaryValues == null && _selectedApplicableAccountAxiliary != null)
                {
                    Task.WhenAll(new Task[]
                    {
                        FillAuxiliaryValues()
                    });
                }
                return _auxiliaryValues;
            }
            set
            {
                Set(() => AuxiliaryValues, ref _auxiliaryValues, value);
            }
        }

        /// <summary>
        /// Determines if auxiliary values has items or not.
        /// </summary>
        /// <value>
        ///   true if auxiliary values has items; otherwise, false.
        /// </value>
        public bool IsAuxiliaryValuesHasItems
        {
            get
            {
                // Goes through the AuxiliaryValues getter, so reading this flag can itself start a
                // fetch. FillAuxiliaryValues and the clearing paths raise its change notice
                // explicitly, because no setter does.
                return AuxiliaryValues != null && AuxiliaryValues.Count() > 0;
            }
        }

        /// <summary>
        /// holds the value of selected auxiliary value.
        /// </summary>
        /// <value>
        /// The selected auxiliary value.
        /// </value>
        public string SelectedAuxiliaryValue
        {
            get { return _selectedAuxiliaryValue; }
            // Sent unchanged as AuxValue in both the search request and the auxiliary-value
            // filter; ClearSearch sets it back to null.
            set { Set(() => SelectedAuxiliaryValue, ref _selectedAuxiliaryValue, value); }
        }

        /// <summary>
        /// holds the value of functional currency
        /// </summary>
        public string FunctionalCurrency
        {
            get { return _functionalCurrency; }
            set
            {
                // Filled by SetParameters from the company's CoyCurr after a search.
                Set(() => FunctionalCurrency, ref _functionalCurrency, value);
            }
        }

        /// <summary>
        /// holds the value of ParentChildCoyList
        /// </summary>
        public SpecialisedObservableCollection<AccCompanyHierarchyResponse> ParentChildCoyList
        {
            get { return _parentChildCoyList; }
            set
            {
                // Rebuilt by SetParentChildCoyList on every accepted Refresh; afterwards it
                // contains one entry for the current company.
                Set(() => ParentChildCoyList, ref _parentChildCoyList, value);
            }
        }

        /// <summary>
        /// holds the value of SelectedAccountingCompanyId
        /// </summary>
        public AccCompanyHierarchyResponse SelectedAccountingCompanyId
        {
            get { return _selectedAccountingCompanyId; }
            set
            {
                // A new company can change which auxiliaries apply, so GetAuxiliaries clears the
                // old ones and refetches for the lookup's current account. RaiseCommandChanges
                // then re-evaluates CanSearch, which needs a company.
                Set(() => SelectedAccountingCompanyId, ref _selectedAccountingCompanyId, value);
                GetAuxiliaries(AccountLookup != null ? AccountLookup.SelectedItem : null);
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Gets or sets the value for running balance orig checked
        /// </summary>
        public bool IsRunningBalanceOrigChecked
        {
            get { return _isRunningBalanceOrigChecked; }
            set
            {
                // Read only when Search builds the transaction list, so a change reaches the grid
                // after the next search. SetSelectedColumnsNumber keeps it in step with the
                // RunningBalance checkbox.
                Set(() => IsRunningBalanceOrigChecked, ref _isRunningBalanceOrigChecked, value);
            }
        }

        /// <summary>
        /// AdditionalColumnsWrapper lookup collection
        /// </summary>
        public SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get { return _additionalColumnsWrapper; }
            // The constructor fills it with a single RunningBalance entry;
            // SetSelectedColumnsNumber recomputes its SelectedItemCount.
            set { Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value); }
        }

        #region Attachments and Notes

        /// <summary>
        /// VoucherDocumentList parameter
        /// </summary>
        /// <value>
        /// The VoucherDocumentList collection.
        /// </value>
        public LedgerDocumentCollectionViewModel VoucherDocumentList { get { return _voucherDocumentList; } set { Set(() => VoucherDocumentList, ref _voucherDocumentList, value); } }

        #endregion
        #endregion

        #region Commands

        /// <summary>
        /// SearchCommand
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // Commands are created on first read. CanSearch is re-queried only when
                // RaiseCommandChanges calls RaiseCanExecuteChanged, which happens after account or
                // company changes and after Refresh and Search.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        /// <summary>
        /// ClearSearchCommand
        /// </summary>
        public RelayCommand ClearSearchCommand
        {
            get
            {
                // No CanExecute delegate, so the command stays enabled; ClearSearch itself does
                // nothing while Parameter is null.
                return _clearSearchCommand ?? (_clearSearchCommand = new RelayCommand(ClearSearch));
            }
        }

        /// <summary>
        /// NavigateTransactionCommand  command.
        /// </summary>
        public RelayCommand<TransactionConsWrapperViewModel> NavigateTransactionCommand
        {
            get
            {
                // Receives the clicked row. NavigateToLedgerAsync is async void, so the command
                // returns before the ledger view opens.
                return _navigateTransactionCommand ?? (_navigateTransactionCommand = new RelayCommand<TransactionConsWrapperViewModel>(NavigateToLedgerAsync));
            }
        }

        /// <summary>
        /// ShowInvoiceDetailsCommand  command.
        /// </summary>
        public RelayCommand<TransactionConsWrapperViewModel> ShowInvoiceDetailsCommand
        {
            get
            {
                return _showInvoiceDetailsCommand ?? (_showInvoiceDetailsCommand = new RelayCommand<TransactionConsWrapperViewModel>(ShowInvoiceDetails));
            }
        }

        /// <summary>
        /// TransactionDetailCommand command.
        /// </summary>
        public RelayCommand<TransactionConsWrapperViewModel> TransactionDetailCommand
        {
            get
            {
                return _transactionDetailCommand ?? (_transactionDetailCommand = new RelayCommand<TransactionConsWrapperViewModel>(TransactionDetails));
            }
        }

        /// <summary>
        /// Gets the  export command.
        /// </summary>
        /// <value>
        /// The  export command.
        /// </value>
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                // The grid itself is the parameter, because the export reads its columns, items
                // and language.
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(ExportTransactionList));
            }
        }

        /// <summary>
        /// Gets the  clear grid column filter command.
        /// </summary>
        /// <value>
        /// The  clear grid column filter command.
        /// </value>
        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters));
            }
        }

        /// <summary>
        /// AdditionalColumnCheckUncheckedCommand  command.
        /// </summary>
        public RelayCommand<object> AdditionalColumnCheckUncheckedCommand
        {
            get
            {
                // The parameter is the toggled wrapper item; SetSelectedColumnsNumber ignores
                // anything of another type.
                return _additionalColumnCheckUncheckedCommand ?? (_additionalColumnCheckUncheckedCommand = new RelayCommand<object>(SetSelectedColumnsNumber));
            }
        }

        /// <summary>
        /// DownloadInvoiceDocumentCommand Command
        /// </summary>
        public RelayCommand<TransactionConsWrapperViewModel> DownloadInvoiceDocumentCommand
        {
            get
            {
                return _downloadInvoiceDocumentCommand ?? (_downloadInvoiceDocumentCommand = new RelayCommand<TransactionConsWrapperViewModel>(DownloadInvoiceDocument));
            }
        }

        /// <summary>
        /// Gets command to download selected Financial period document.
        /// </summary>
        /// <value>
        /// command to download selected Financial period document.
        /// </value>
        public RelayCommand GetSelectedVoucherDocumentsCommand
        {
            get
            {
                // This same instance is passed into each new
                // TransactionConsListCollectionViewModel, and RaiseCommandChanges refreshes its
                // CanExecute.
                return _getSelectedVoucherDocumentsCommand ?? (_getSelectedVoucherDocumentsCommand = new RelayCommand(DownlaodSelectedDocs, CanDownlaodSelectedDocs));
            }
        }

        /// <summary>
        /// Gets command to GetVoucherDocumentsCommand.
        /// </summary>
        /// <value>
        /// command to GetVoucherDocumentsCommand.
        /// </value>
        public RelayCommand<TransactionConsWrapperViewModel> GetVoucherDocumentsCommand
        {
            get
            {
                // Loads the documents of one row's voucher into VoucherDocumentList.
                return _getVoucherDocumentsCommand ?? (_getVoucherDocumentsCommand = new RelayCommand<TransactionConsWrapperViewModel>(GetLineDetailsList));
            }
        }

        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CostCenterTransactionsTabViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public CostCenterTransactionsTabViewModel(INavigationContext navigationContext) : base(navigationContext, "COST CENTRE TRANSACTIONS", true)
        {
            // Both is listed first, and Refresh later selects it as the default state.
            this.TransactionStateFilter = new List<TransactionState>
            {
                 TransactionState.Both,
                 TransactionState.Open,
                 TransactionState.Closed,
            };
            // An empty list with no request exists from construction, so TransactionList is
            // non-null before the first Refresh; RefreshList discards it when it rebuilds.
            this.TransactionList = new TransactionConsListCollectionViewModel(NavigationContext, null, null);

            SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper> data = new SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper>(NavigationContext);
            // RunningBalance is the only optional column and starts unchecked, which matches the
            // false default of IsRunningBalanceOrigChecked.
            data.Add(new PurchaseLedgerListAdditionalColumnsWrapper()
            {
                IsSelected = false,
                AdditionalColumn = Data.Enumerations.LedgerListAdditionalColumnsEnum.RunningBalance
            });
            AdditionalColumnsWrapper = data;
            // Registers ValidateFromDate and ValidateToDate against the two date properties.
            AddValidationRules();
        }

        #endregion

        #region Refresh

        /// <summary>
        /// Refreshes the tab with the given parameter.
        /// </summary>
        /// <param name="parameter">The ledger parameter.</param>
        public override void Refresh(LedgerConsolidatedViewModel parameter)
        {
            // A parameter without company details is ignored, and the tab keeps its previous
            // state.
            if (parameter != null && parameter.Entity != null && parameter.Entity.AccoutingCompanyDetails != null)
            {
                LedgerParameterForAuxTransaction = parameter;
                SelectedTransactionStateFilter = TransactionState.Both;
                SetParentChildCoyList();
                // SetFinancialYear selects the company's current year. But when _isResultReset is
                // false, RefreshList sets SelectedFinancialYear back to null and ToDate to today,
                // so a rebuild ends on the company-wide range.
                SetFinancialYear();
                RefreshList();
                // Re-evaluates search and download availability for the reset state.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Sets the parent and child company list.
        /// </summary>
        public void SetParentChildCoyList()
        {
            if (ParentChildCoyList != null)
            {
                ParentChildCoyList.Clear();
                ParentChildCoyList = null;
            }
            ParentChildCoyList = new SpecialisedObservableCollection<AccCompanyHierarchyResponse>(Parameter.ParentChildCoyList);
            // The current company is built from the parameter's own details. Its display text is
            // id, " - ", vessel name, e.g. CoyId C1 with vessel name V gives "C1 - V"; a missing
            // vessel name gives "C1 - ".
            AccCompanyHierarchyResponse parentCoy = new AccCompanyHierarchyResponse()
            {
                CoyId = Parameter == null || Parameter.Entity == null || Parameter.Entity.AccoutingCompanyDetails == null ? null : Parameter.Entity.AccoutingCompanyDetails.CoyId,
                VesselName = Parameter == null || Parameter.Entity == null || Parameter.Entity.AccCompPreview == null ? null : Parameter.Entity.AccCompPreview.VesselName
            };
            parentCoy.DisplayText = parentCoy.CoyId + " - " + parentCoy.VesselName;
            // It is added only when no entry already has that CoyId, so the current company
            // appears once.
            if (ParentChildCoyList != null && !ParentChildCoyList.Any(x => x.CoyId == parentCoy.CoyId))
            {
                ParentChildCoyList.Add(parentCoy);
            }
        }

        #endregion

        #region Private members

        /// <summary>
        /// Adds the validation rules.
        /// </summary>
        private void AddValidationRules()
        {
            // Each validator is bound to its own property, yet both read both dates and may
            // rewrite the other date's backing field.
            AddPropertyValidation(() => FromDate, () => { return ValidateFromDate(); });
            AddPropertyValidation(() => ToDate, () => { return ValidateToDate(); });
        }

        /// <summary>
        /// validation of 'from date'.
        /// </summary>
        private string ValidateFromDate()
        {
            // The rules depend on the selected state. With no list or no state selected, only a
            // missing From date is reported.
            if (_fromDate != null)
            {
                if (TransactionList != null && SelectedTransactionStateFilter == TransactionState.Both)
                {
                    // Taken when the company's financial year start and end are known and To is
                    // later than the year end. Then From only has to be on or after the year start
                    // and not after To. E.g. for a year from 1 April to 31 March and a To in the
                    // following May, a From of 1 April passes and a From of the 31 March before it
                    // fails.
                    if (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null && _toDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd != null && _toDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd)
                    {
                        if (_fromDate.Value.Date < Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart)
                        {
                            return "Selected range is not in financial period.";
                        }
                        else if (_toDate != null && _fromDate.Value.Date > _toDate.Value.Date)
                        {
                            return "From Date should be less than or equal to To Date.";
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                    else
                    {
                        // Otherwise From must be on or after SelectableStartDate and, when no
                        // financial year is selected, on or after the start of the period that
                        // FromOrToDateChanging last computed.
                        if (_fromDate.Value.Date < SelectableStartDate.Date || (_fromDate.Value.Date < _financialPeriodStart && _clearFinancialPeriod))
                        {
                            return "Selected range is not in financial period.";
                        }
                        else if (_toDate != null && _fromDate.Value.Date > _toDate.Value.Date)
                        {
                            return "From Date should be less than or equal to To Date.";
                        }
                        // When the company has no financial years but has vessel management
                        // details, the selectable range is rebuilt and the span is capped at one
                        // year by pulling To back.
                        if (Parameter != null && ((this.FinancialYearList == null || (this.FinancialYearList != null && !this.FinancialYearList.Any())) && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail != null && Parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail.Any()))
                        {
                            // The year is fixed; the month and day come from CoyFinYearStart, or
                            // are 1 and 1 when it is missing.
                            int y = 1998;
                            int m = Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null ? Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value.Month : 1;
                            int d = Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null ? Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value.Day : 1;
                            this.SelectableStartDate = new DateTime(y, m, d);
                            this.SelectableEndDate = DateTime.Now.AddMonths(18);
                            if (_fromDate.Value >= SelectableStartDate)
                            {
                                // If To is more than a year after From, To becomes exactly one
                                // year after From. The field is written directly and
                                // PropertyChanged raised, so the ToDate setter and its
                                // FromOrToDateChanging call are bypassed. E.g. From 10 January and
                                // To 20 March of the next year give To 10 January of the next
                                // year.
                                if (_toDate != null && _fromDate.Value.AddYears(1) < _toDate.Value)
                                {
                                    _toDate = _fromDate.Value.AddYears(1);
                                    this.RaisePropertyChanged(() => ToDate);
                                }
                                return string.Empty;
                            }
                            // A From date before the rebuilt SelectableStartDate is rejected here.
                            return "Date Out of Range.";
                        }
                    }
                }
                else if (TransactionList != null && SelectedTransactionStateFilter == TransactionState.Open)
                {
                    // For open transactions, From must not be after To and must be less than two
                    // years before it: a From exactly two years before To is rejected, and one day
                    // later passes.
                    if (_toDate != null && _fromDate.Value.Date > _toDate.Value.Date)
                    {
                        return "From Date should be less than or equal to To Date.";
                    }
                    else if (_toDate != null && _fromDate.Value <= _toDate.Value.AddYears(-2))
                    {
                        return "Closed transactions can be searched within range of 2 years.";
                    }
                }
                else if (TransactionList != null && SelectedTransactionStateFilter == TransactionState.Closed)
                {
                    // Closed transactions have no span limit, only the order of the two dates.
                    if (_toDate != null && _fromDate.Value.Date > _toDate.Value.Date)
                    {
                        return "From Date should be less than or equal to To Date.";
                    }
                }
                // Any case not rejected above passes, including the general branch when its
                // rebuild condition does not hold.
                return string.Empty;
            }
            else
            {
                return "From date is missing.";
            }
        }

        /// <summary>
        /// validation of 'To Date'.
        /// </summary>
        private string ValidateToDate()
        {
            if (_toDate != null)
            {
                if (TransactionList != null && SelectedTransactionStateFilter == TransactionState.Both)
                {
                    // Mirror of the From check. When To lies after the company's financial year
                    // end, only the From-versus-year-start rule and the order rule apply, reported
                    // from the To side.
                    if (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null && _toDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd != null && _toDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd)
                    {
                        if (_fromDate != null && _fromDate.Value.Date < Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart)
                        {
                            return "Selected range is not in financial period.";
                        }
                        else if (_fromDate != null && _toDate.Value.Date < _fromDate.Value.Date)
                        {
                            return "To Date should be greater than or equal to From Date.";
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                    else
                    {
                        // Otherwise To must not pass SelectableEndDate and, without a selected
                        // year, must not pass the end of the period computed by
                        // FromOrToDateChanging.
                        if (_toDate != null && (_toDate.Value.Date > this.SelectableEndDate.Date || (_toDate.Value.Date > _financialPeriodEnd && _clearFinancialPeriod)))
                        {
                            return "Selected range is not in financial period.";
                        }
                        else if (_fromDate != null && _toDate.Value.Date < _fromDate.Value.Date)
                        {
                            return "To Date should be greater than or equal to From Date.";
                        }
                        if (Parameter != null && ((this.FinancialYearList == null || (this.FinancialYearList != null && !this.FinancialYearList.Any())) && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail != null && Parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail.Any()))
                        {
                            int y = 1998;
                            int m = Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null ? Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value.Month : 1;
                            int d = Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null ? Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value.Day : 1;
                            this.SelectableStartDate = new DateTime(y, m, d);
                            this.SelectableEndDate = DateTime.Now.AddMonths(18);
                            if (_toDate.Value >= SelectableStartDate)
                            {
                                // Mirror of the From case: if From is more than a year before To,
                                // From becomes exactly one year before To by writing the field, so
                                // the FromDate setter does not run. E.g. To 10 March with From 1
                                // February of the previous year gives From 10 March of the
                                // previous year.
                                if (_fromDate != null && _toDate.Value.AddYears(-1) > _fromDate.Value)
                                {
                                    _fromDate = _toDate.Value.AddYears(-1);
                                    this.RaisePropertyChanged(() => FromDate);
                                }
                                return string.Empty;
                            }
                            return "Date Out of Range.";
                        }
                    }
                }
                else if (TransactionList != null && SelectedTransactionStateFilter == TransactionState.Open)
                {
                    // Uses the same open-state comparisons as ValidateFromDate, so both date
                    // fields show matching errors.
                    if (_fromDate != null && _toDate.Value.Date < _fromDate.Value.Date)
                    {
                        return "To Date should be greater than or equal to From Date.";
                    }
                    else if (_fromDate != null && _fromDate <= _toDate.Value.AddYears(-2))
                    {
                        return "Closed transactions can be searched within range of 2 years.";
                    }
                }
                else if (TransactionList != null && SelectedTransactionStateFilter == TransactionState.Closed)
                {
                    if (_fromDate != null && _toDate.Value.Date < _fromDate.Value.Date)
                    {
                        return "To Date should be greater than or equal to From Date.";
                    }
                }
                return string.Empty;
            }
            else
            {
                return "To date is missing.";
            }
        }

        /// <summary>
        /// SetFinancialYear
        /// </summary>
        private void SetFinancialYear()
        {
            // Needs at least one financial year on the company; otherwise only the list is reset.
            if (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.AccountingFinancialYears != null && Parameter.Entity.AccoutingCompanyDetails.AccountingFinancialYears.Any())
            {
                // Years that share a start date are collapsed to the first one, so each start date
                // appears once in the list.
                FinancialYearList = Parameter.Entity.AccoutingCompanyDetails.AccountingFinancialYears
                    .GroupBy(x => x.AfyStartDate)
                    .Select(group => group.FirstOrDefault()).ToList();
                if (FinancialYearList != null && FinancialYearList.Any())
                {
                    // Preselects the year that starts on the company's CoyFinYearStart. No match
                    // yields null, and in either case the setter runs SetFromAndToDate.
                    SelectedFinancialYear = FinancialYearList.Where(x => x.AfyStartDate == Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart).ToList().FirstOrDefault();
                }
                else
                {
                    SelectedFinancialYear = null;
                }
                this.RaisePropertyChanged(() => SelectedFinancialYear);

            }
            else
            {
                // Without years, the list becomes empty instead of null only if a list existed
                // before. The validators treat null and empty alike.
                if (FinancialYearList != null)
                {
                    FinancialYearList = new List<AccountingFinancialYearDetail>();
                    this.RaisePropertyChanged(() => FinancialYearList);
                }
            }
        }

        /// <summary>
        /// SetFromAndToDate
        /// </summary>
        private void SetFromAndToDate()
        {

            // A selected year fixes both dates and the selectable range to that year, and turns
            // off the period recomputation in FromOrToDateChanging.
            if (SelectedFinancialYear != null)
            {
                // Backing fields are written directly, so the date setters and their
                // FromOrToDateChanging calls do not run while the values are half updated; the
                // change notices are raised at the end.
                _fromDate = SelectedFinancialYear.AfyStartDate;
                _toDate = SelectedFinancialYear.AfyEndDate;
                this.SelectableStartDate = SelectedFinancialYear.AfyStartDate;
                this.SelectableEndDate = SelectedFinancialYear.AfyEndDate;
                _clearFinancialPeriod = false;
                _financialPeriodStart = SelectableStartDate;
                _financialPeriodEnd = SelectableEndDate;
            }
            else
            {
                // Without a year, the selectable range runs from the fixed year, using the
                // company's year-start month and day, up to eighteen months from now.
                // _clearFinancialPeriod makes the validators also check the computed period.
                if (Parameter != null)
                {
                    int y = 1998;
                    int m = Parameter.Entity == null || Parameter.Entity.AccoutingCompanyDetails == null || !Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.HasValue ? 1 : Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value.Month;
                    int d = Parameter.Entity == null || Parameter.Entity.AccoutingCompanyDetails == null || !Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.HasValue ? 1 : Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value.Day;
                    this.SelectableStartDate = new DateTime(y, m, d);
                    this.SelectableEndDate = DateTime.Now.AddMonths(18);
                    _financialPeriodStart = SelectableStartDate;
                    _financialPeriodEnd = SelectableEndDate;
                    _clearFinancialPeriod = true;
                    // The dates default to the company's financial year start and end, or to the
                    // twelve months up to now when company details are missing. A null
                    // CoyFinYearStart leaves From null, which ValidateFromDate reports as missing.
                    _fromDate = Parameter.Entity == null || Parameter.Entity.AccoutingCompanyDetails == null ? DateTime.Now.AddYears(-1) : Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart;
                    _toDate = Parameter.Entity == null || Parameter.Entity.AccoutingCompanyDetails == null ? DateTime.Now : Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd;
                }
                this.RaisePropertyChanged(() => SelectedFinancialYear);
            }
            this.RaisePropertyChanged(() => FromDate);
            this.RaisePropertyChanged(() => ToDate);
        }

        /// <summary>
        /// fromDateChanged and toDateChanged
        /// </summary>
        /// <param name="selectedDate"> selected From Date and to Date</param>
        private void FromOrToDateChanging(DateTime selectedDate)
        {
            // Runs only without a selected financial year and only for dates whose year has four
            // digits. It slides a window the length of the company's financial year until the
            // window contains the date, and stores that window as the period the validators check.
            if (selectedDate.Year.ToString().Length == 4 && _clearFinancialPeriod && Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null)
            {
                selectedDate = selectedDate.Date;
                var startDate = Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value;
                var endDate = Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd.Value;
                // The month count is the year's span in days divided by the constant and rounded
                // up. E.g. a year from 1 April to 31 March spans 364 or 365 days; 364 / 30.436806
                // ≈ 11.96, which gives 12 months.
                TimeSpan ts = startDate.Subtract(endDate);
                double numOfMonths = Math.Ceiling(Math.Abs(ts.TotalDays / 30.436806));
                // A 29 February date moves back to the 28th when the company year ends on a 28th,
                // so it is matched against windows that end on 28 February.
                if (DateTime.IsLeapYear(selectedDate.Year) && selectedDate.Month == 2 && selectedDate.Day == 29 && endDate.Day == 28)
                {
                    selectedDate = selectedDate.AddDays(-1);
                }
                while (startDate.Year >= 1998 || endDate.Year <= DateTime.Now.AddYears(1).Year)
                {
                    // The date belongs to the window when it is on or after the start and is
                    // either within the end or before the start plus the month count. In the
                    // second case the stored end is the start plus the month count less one day,
                    // e.g. start 1 April, end 30 March and a date of 31 March store an end of 31
                    // March.
                    if (selectedDate >= startDate && (selectedDate <= endDate || selectedDate < startDate.AddMonths((int)numOfMonths)))
                    {
                        _financialPeriodStart = startDate;
                        _financialPeriodEnd = selectedDate > endDate ? startDate.AddMonths((int)numOfMonths).AddDays(-1) : endDate;
                        break;
                    }
                    else if (selectedDate < startDate)
                    {
                        // Dates before the window shift both bounds back by the month count. E.g.
                        // a date 15 months before a 1 April start moves the window back twice, 24
                        // months in all.
                        startDate = startDate.AddMonths(-(int)numOfMonths);
                        endDate = endDate.AddMonths(-(int)numOfMonths);
                        // After shifting into February of a leap year, the end moves forward a day
                        // when the selected day is the 29th, so a window ending 28 February ends
                        // on 29 February instead.
                        if (DateTime.IsLeapYear(endDate.Year) && endDate.Month == 2 && selectedDate.Day == 29)
                        {
                            endDate = endDate.AddDays(1);
                        }
                        continue;
                    }
                    else if (selectedDate > endDate)
                    {
                        // Dates after the window shift both bounds forward by the month count, and
                        // the loop tests the date again.
                        startDate = startDate.AddMonths((int)numOfMonths);
                        endDate = endDate.AddMonths((int)numOfMonths);
                    }
                }

            }
        }

        /// <summary>
        /// Refresh
        /// </summary>
        public void RefreshList()
        {
            // Applicable auxiliaries are dropped on every call, and the selected auxiliary is
            // announced again so bindings re-read it.
            if (ApplicableAccountAuxiliaries != null)
            {
                ApplicableAccountAuxiliaries.Clear();
                ApplicableAccountAuxiliaries = null;
                this.RaisePropertyChanged(() => SelectedApplicableAccountAxiliary);
            }

            // The rest is rebuilt only once per reset, so a repeated Refresh without ClearSearch
            // keeps the results and the chosen account. The list and lookup are cleaned, a new
            // lookup is bound and the flag is set.
            if (!_isResultReset)
            {
                if (TransactionList != null)
                {
                    TransactionList.Cleanup();
                    TransactionList = null;
                }
                if (AccountLookup != null)
                {
                    AccountLookup.Cleanup();
                    AccountLookup = null;
                }
                BindLookUpControls();
                _isResultReset = true;
                // Clearing the year runs SetFromAndToDate, which restores the company-wide range.
                // ToDate is then set through its setter, so FromOrToDateChanging recomputes the
                // period around today at midnight.
                SelectedFinancialYear = null;
                ToDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                this.RaisePropertyChanged(() => SelectedFinancialYear);
            }
        }

        /// <summary>
        /// BindLookUpControls
        /// </summary>
        private void BindLookUpControls()
        {
            // Without a chart header id no lookup is created, so AccountLookup stays null and
            // CanSearch stays false.
            if (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.ChhId != null)
            {

                this.AccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountListControl_SelectedChangedAsync, "LEDGER");
                // Limits the lookup to accounts of the company's chart whose posting key is that
                // of AccountType.L, excluding paying accounts and not restricted to active ones.
                this.AccountLookup.Filter = new ChartAccountDetailRequest()
                {
                    ChartHeaderId = Parameter.Entity.AccoutingCompanyDetails.ChhId,
                    ChdPosting = EnumsHelper.GetKeyValue(AccountType.L),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = false
                };
            }
        }

        /// <summary>
        /// AccountListControl_SelectedChangedAsync
        /// </summary>
        /// <param name="selectedItem">Selected ChartAccount</param>
        private async void AccountListControl_SelectedChangedAsync(ChartAccountDetailResponseViewModel selectedItem)
        {
            // Auxiliaries are fetched only when both an account and a company with a non-blank id
            // are chosen. Otherwise the auxiliary list and values are cleared, so nothing from
            // another account remains.
            if (selectedItem != null && SelectedAccountingCompanyId != null && !string.IsNullOrWhiteSpace(SelectedAccountingCompanyId.CoyId))
            {
                await GetApplicableAuxiliaries(selectedItem);
            }
            else
            {
                if (AuxiliaryValues != null)
                {
                    AuxiliaryValues.Clear();
                    AuxiliaryValues = null;
                    this.RaisePropertyChanged(() => IsAuxiliaryValuesHasItems);
                }

                if (ApplicableAccountAuxiliaries != null)
                {
                    ApplicableAccountAuxiliaries.Clear();
                    ApplicableAccountAuxiliaries = null;
                }
            }
            // Runs on both paths because CanSearch depends on the selected account.
            RaiseCommandChanges();

        }

        /// <summary>
        /// GetAuxiliaries
        /// </summary>
        /// <param name="selectedItem">Selected ChartAccount</param>
        private async void GetAuxiliaries(ChartAccountDetailResponseViewModel selectedItem)
        {
            // Async void because a property setter calls it. Old values and auxiliaries are
            // cleared first, so the lists are empty while the new fetch runs.
            if (AuxiliaryValues != null)
            {
                AuxiliaryValues.Clear();
                AuxiliaryValues = null;
                this.RaisePropertyChanged(() => IsAuxiliaryValuesHasItems);
            }

            if (ApplicableAccountAuxiliaries != null)
            {
                ApplicableAccountAuxiliaries.Clear();
                ApplicableAccountAuxiliaries = null;
            }

            // The fetch needs an account selected in the lookup and a company with a non-blank id.
            // The caller passes the lookup's own SelectedItem, so the test and the fetch see the
            // same account.
            if (AccountLookup != null && AccountLookup.SelectedItem != null && _selectedAccountingCompanyId != null && !string.IsNullOrWhiteSpace(_selectedAccountingCompanyId.CoyId))
            {
                await GetApplicableAuxiliaries(selectedItem);
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// GetApplicableAuxiliaries
        /// </summary>
        /// <param name="selectedItem">Selected ChartAccount</param>
        private async Task GetApplicableAuxiliaries(ChartAccountDetailResponseViewModel selectedItem)
        {
            // Calls ReleaseCurrentCancelationToken, then creates a new token for this call; a
            // cancellation ends the method without an error.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // AddIsBusy is matched by RemoveIsBusy in finally, so the busy count drops on success,
            // cancellation or failure.
            AddIsBusy();
            AuxiliarySearchRequest auxRequest = new AuxiliarySearchRequest();
            auxRequest.AccountId = selectedItem != null ? selectedItem.AccountId : null;
            // Falls back to the parameter's own company when none is selected, although both
            // callers reach this point only with a company selected.
            auxRequest.AccountingCompanyId = SelectedAccountingCompanyId != null ? SelectedAccountingCompanyId.CoyId : Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null ? Parameter.Entity.AccoutingCompanyDetails.CoyId : null;
            try
            {
                ApplicableAccountAuxiliaries aux = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(auxRequest, token).ConfigureAwait(true);
                if (aux != null)
                {
                    FillApplicableAuxiliaries(aux);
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
        /// FillApplicableAuxiliaries
        /// </summary>
        /// <param name="aux">Selected account's applicable auxiliaries</param>
        private void FillApplicableAuxiliaries(ApplicableAccountAuxiliaries aux)
        {
            if (aux != null)
            {
                ObservableCollection<Auxiliary> applicableAccountAuxiliaries = new ObservableCollection<Auxiliary>();
                // Each flag is compared with true, so a null flag counts as not applicable; the
                // entries are added in a fixed order.
                if (aux.AuxClaims == true)
                {
                    applicableAccountAuxiliaries.Add(Auxiliary.Claims);
                }
                if (aux.AuxGeneral1 == true)
                {
                    applicableAccountAuxiliaries.Add(Auxiliary.General1);
                }
                if (aux.AuxGeneral3 == true)
                {
                    applicableAccountAuxiliaries.Add(Auxiliary.General2);
                }
                if (aux.AuxNationality == true)
                {
                    applicableAccountAuxiliaries.Add(Auxiliary.Nationality);
                }
                if (aux.AuxRank == true)
                {
                    applicableAccountAuxiliaries.Add(Auxiliary.Rank);
                }
                if (aux.AuxSeasonal == true)
                {
                    applicableAccountAuxiliaries.Add(Auxiliary.Seasonal);
                }
                if (aux.AuxVessel == true)
                {
                    applicableAccountAuxiliaries.Add(Auxiliary.Vessel);
                }
                ApplicableAccountAuxiliaries = applicableAccountAuxiliaries != null && applicableAccountAuxiliaries.Any() ? applicableAccountAuxiliaries : null;
                // Resetting the selection runs its setter, which clears any values fetched for the
                // previous account's auxiliary.
                SelectedApplicableAccountAxiliary = null;
            }
        }

        /// <summary>
        /// fill auxiliary values asynchronously
        /// </summary>
        private async Task FillAuxiliaryValues()
        {
            // The filter mirrors the search request: the lookup's account, the selected or
            // parameter company, both dates, the state (Both when none is selected), and the
            // selected auxiliary and value.
            GLTransactionFilter filters = new GLTransactionFilter();
            filters.AccountCode = AccountLookup != null && AccountLookup.SelectedItem != null ? AccountLookup.SelectedItem.AccountId : null;
            filters.AccountingCompanyId = SelectedAccountingCompanyId != null ? SelectedAccountingCompanyId.CoyId : Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null ? Parameter.Entity.AccoutingCompanyDetails.CoyId : null;
            filters.FromDate = _fromDate.Value;
            filters.ToDate = _toDate.Value;
            filters.TransactionState = SelectedTransactionStateFilter == null ? TransactionState.Both : SelectedTransactionStateFilter.Value;
            filters.AuxName = SelectedApplicableAccountAxiliary;
            filters.AuxValue = SelectedAuxiliaryValue;
            // Uses the same release-then-create token sequence as GetApplicableAuxiliaries. A
            // cancellation leaves AuxiliaryValues as it was, because the exception comes before
            // the assignment.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                AuxiliaryValues = await VMService.DataService.AccountsServiceCoreAPI.GetAuxValuesByGLTransFilters(filters, token).ConfigureAwait(true);
                // Raised by hand, because IsAuxiliaryValuesHasItems has no setter of its own.
                this.RaisePropertyChanged(() => IsAuxiliaryValuesHasItems);
            }
            catch (OperationCanceledException) { }
            RemoveIsBusy();

        }

        /// <summary>
        /// Whether can search 
        /// </summary>
        /// <returns>true if can search , false otherwise</returns>
        private bool CanSearch()
        {
            // Search needs a state, a lookup with a chosen account, and a company. The dates are
            // checked later, when Search calls Validate.
            return (SelectedTransactionStateFilter != null && AccountLookup != null && AccountLookup.SelectedItem != null && SelectedAccountingCompanyId != null);
        }

        /// <summary>
        /// Search 
        /// </summary>
        public void Search()
        {
            // Nothing happens unless Parameter is set and Validate passes, so the date rules above
            // apply before every search.
            if (Parameter != null && this.Validate())
            {
                // AccountLookup.SelectedItem is dereferenced here; CanSearch keeps the command
                // disabled while it is null.
                var transactionDetailRequest = new TransactionConsDetailRequest
                {
                    AccountCode = AccountLookup.SelectedItem.AccountId,
                    CoyId = SelectedAccountingCompanyId != null ? SelectedAccountingCompanyId.CoyId : Parameter.Entity == null || Parameter.Entity.AccoutingCompanyDetails == null ? null : Parameter.Entity.AccoutingCompanyDetails.CoyId,
                    IsFetchSingleCoy = SelectedAccountingCompanyId != null && !string.IsNullOrWhiteSpace(SelectedAccountingCompanyId.CoyId) ? true : false,
                    FromDate = DateTime.SpecifyKind(_fromDate.Value.Date, DateTimeKind.Unspecified),
                    ToDate = DateTime.SpecifyKind(_toDate.Value.Date, DateTimeKind.Unspecified),
                };
                // The state is sent as the integer parsed from its enum key value.
                if (SelectedTransactionStateFilter != null)
                {
                    var searchTransactionState = SelectedTransactionStateFilter != null ? SelectedTransactionStateFilter.Value : TransactionState.Both;
                    transactionDetailRequest.TransactionState = int.Parse(EnumsHelper.GetKeyValue(searchTransactionState));
                }
                // The auxiliary name is sent as its key value only when one is selected, while
                // AuxValue is sent in every case.
                if (SelectedApplicableAccountAxiliary != null)
                {
                    var auxNameValue = SelectedApplicableAccountAxiliary != null ? SelectedApplicableAccountAxiliary.Value : Auxiliary.Rank;
                    transactionDetailRequest.AuxName = EnumsHelper.GetKeyValue(auxNameValue);
                }
                transactionDetailRequest.AuxValue = SelectedAuxiliaryValue;
                // The new list gets the request and a financial-year start: the selected year's
                // start, else the company's CoyFinYearStart, else the computed period start. It
                // also gets the chart header id, the running-balance flag, RaiseCommandChanges as
                // a callback, and the download command.
                TransactionList = new TransactionConsListCollectionViewModel(NavigationContext, transactionDetailRequest,
                        SelectedFinancialYear == null ?
                                Parameter == null || (Parameter.Entity == null || Parameter.Entity.AccoutingCompanyDetails == null || !Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.HasValue) ? _financialPeriodStart : Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value :
                                SelectedFinancialYear.AfyStartDate, Parameter == null || (Parameter.Entity == null || Parameter.Entity.AccoutingCompanyDetails == null) ? null : Parameter.Entity.AccoutingCompanyDetails.ChhId,
                     IsRunningBalanceOrigChecked, RaiseCommandChanges, GetSelectedVoucherDocumentsCommand);
                // OnRefreshComplete clears the busy state when loading finishes; Cleanup detaches
                // this handler again.
                TransactionList.AutoPage = true;
                TransactionList.OnRefreshComplete += OnCompleteTransactionList;

                // The functional currency and the account caption are set after loading has
                // started. They come from the parameter and the lookup, not from the results.
                TransactionList.Refresh();
                this.SetParameters();
                TransactionList.SelectedAccount = AccountLookup.SelectedItem.ChartAccountDisplay;
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Cleans the search.
        /// </summary>
        private void ClearSearch()
        {
            if (Parameter != null)
            {
                // Setting _isResultReset to false first makes the Refresh at the end rebuild the
                // lookup and list and reset the dates.
                _isResultReset = false;
                if (SelectedApplicableAccountAxiliary != null)
                {
                    this.SelectedApplicableAccountAxiliary = null;
                }
                if (this.TransactionList != null)
                {
                    TransactionList.SelectedAccount = string.Empty;
                }
                if (this.AuxiliaryValues != null)
                {
                    AuxiliaryValues.Clear();
                    AuxiliaryValues = null;
                }
                this.RaisePropertyChanged(() => SelectedApplicableAccountAxiliary);
                // Clearing the company runs its setter, which clears the auxiliaries and their
                // values through GetAuxiliaries.
                SelectedAccountingCompanyId = null;
                SelectedAuxiliaryValue = null;
                // Refresh does nothing unless Parameter carries company details. When it does, the
                // state goes back to Both and the company list and years are reloaded.
                Refresh(Parameter);
            }
        }

        ///<Summary>
        /// OnCompleteTransactionList 
        ///<Summary>
        private void OnCompleteTransactionList()
        {
            // ClearIsBusy is used here, not the AddIsBusy/RemoveIsBusy pairing used elsewhere.
            ClearIsBusy();
        }

        /// <summary>
        /// Navigate to LedgerAsync
        /// </summary>
        /// <param name="selectedVoucher">Selected voucher</param>
        private async void NavigateToLedgerAsync(TransactionConsWrapperViewModel selectedVoucher)
        {
            if (selectedVoucher != null && selectedVoucher.Entity != null)
            {
                // Vouchers numbered AUTO with journal type AU, CP or NA need a pay run number;
                // without one an error is shown and nothing opens. The voucher is trimmed and
                // upper-cased, so " auto " also matches.
                if (selectedVoucher.Entity.GltVoucher.Trim().ToUpper().Equals("AUTO") && (selectedVoucher.Entity.JournalTypeId.ToUpper().Equals(EnumsHelper.GetKeyValue(JournalType.AU)) || selectedVoucher.Entity.JournalTypeId.ToUpper().Equals(EnumsHelper.GetKeyValue(JournalType.CP)) || selectedVoucher.Entity.JournalTypeId.ToUpper().Equals(EnumsHelper.GetKeyValue(JournalType.NA))))
                {
                    if (string.IsNullOrWhiteSpace(selectedVoucher.Entity.GltPayrunno))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, Messages.PayRunNumberNullMessage);
                        return;
                    }
                }
                LedgerCustomEntity editView = new LedgerCustomEntity();
                editView.VoucherNo = selectedVoucher.Entity.GltVoucher;
                // The pay run number is set only for AUTO vouchers and stays null for every other
                // voucher.
                editView.PayRunNumber = selectedVoucher.Entity.GltVoucher.Trim().ToUpper().Equals("AUTO") ? selectedVoucher.Entity.GltPayrunno : null;
                editView.CallingView = Data.Enumerations.MainGridMenu.SearchForVoucher;
                editView.TransactionDate = selectedVoucher.Entity.GltDateTran;
                AccountingCompanySearchRequest accountingCompanySearchRequest = new AccountingCompanySearchRequest()
                {
                    AccountingCompanyId = selectedVoucher.CoyId
                };

                AccountingCompanyPreview accCompPreview = new AccountingCompanyPreview();
                // The full company details and the role-filtered company preview are loaded one
                // after the other. The preview stays a new, empty object when none is returned.
                AccCompanyDetail accCompEntity = await GetAccountingCompanyDetailsAsync(selectedVoucher.CoyId);
                var result = await GetAccountCompanyAdditionalInfo(accountingCompanySearchRequest);
                if (result != null && result.Any())
                {
                    accCompPreview = result.FirstOrDefault();
                }
                if (accCompEntity != null)
                {
                    editView.AccoutingCompanyDetails = accCompEntity;
                }
                if (accCompPreview != null)
                {
                    editView.AccCompPreview = accCompPreview;
                }
                // The journal type id is upper-cased, mapped back to its enum name through its key
                // value, and parsed into JournalType.
                editView.EntryType = (JournalType)Enum.Parse(typeof(JournalType), EnumsHelper.GetEnumItemFromKeyValue(typeof(JournalType), selectedVoucher.Entity.JournalTypeId.ToUpper()));
                editView.HasInvoice = selectedVoucher.HasInvoice;
                // The ledger opens only when company details were loaded. The view key joins
                // voucher, company id and calling-view name, e.g. voucher V1 and company C1 give
                // "V1C1SearchForVoucher".
                if (editView != null && editView.AccoutingCompanyDetails != null)
                {
                    this.VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(editView, editView.VoucherNo + editView.AccoutingCompanyDetails.CoyId + editView.CallingView);
                }
            }
        }

        /// <summary>
        /// GetAccountingCompanyDetailsAsync
        /// </summary>
        /// <param name="accountingCompanyId"> accountingCompanyId Id Parameter</param>
        private async Task<AccCompanyDetail> GetAccountingCompanyDetailsAsync(string accountingCompanyId)
        {
            // Releases the current token, then takes the one from GetCurrentCancellationToken. A
            // cancellation returns null, and NavigateToLedgerAsync then skips opening the ledger.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                return await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(accountingCompanyId, token).ConfigureAwait(true);
            }
            catch (OperationCanceledException)
            {
                return null;
            }
            finally
            {
                RemoveIsBusy();
            }

        }

        /// <summary>
        /// GetAccountCompanyAdditionalInfo
        /// </summary>
        /// <param name="request">Accounting company search request</param>
        private async Task<List<AccountingCompanyPreview>> GetAccountCompanyAdditionalInfo(AccountingCompanySearchRequest request)
        {
            var response = new List<AccountingCompanyPreview>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // The company is looked up through a role-filtered paged call, identified by a
                // menu item of type AccountingCompanies that carries the company id. The paging
                // object is created with no properties set.
                var item = new UserMenuItem
                {
                    UserMenuItemType = UserMenuItemType.AccountingCompanies,
                    DisplayText = null,
                    Identifier = request.AccountingCompanyId
                };

                var req = new CorePagedRequest<GetActiveAccCompanyByRolePagedRequest>(new EvraTo.DataServices.Shared.Contracts.PagedRequest()
                {

                }, new GetActiveAccCompanyByRolePagedRequest
                {
                    MenuItem = item,
                    SearchRequest = request
                });
                var details = await VMService.DataService.AccountsServiceCoreAPI.GetActiveAccCompanyByRolePaged(req, token).ConfigureAwait(true);
                // An empty list, not null, comes back when there is no result or the call is
                // cancelled.
                if (details != null && details.Result != null && details.Result.Any())
                    response = details.Result.Select(x => x).ToList();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return response;
        }

        /// <summary>
        /// ShowInvoiceDetails
        /// </summary>
        /// <param name="selectedInvoice">Selected transaction</param>
        private void ShowInvoiceDetails(TransactionConsWrapperViewModel selectedInvoice)
        {
            // The invoice dialog opens only for rows with a company id, a voucher number and
            // HasInvoice set.
            if (selectedInvoice != null && selectedInvoice.Entity != null && !string.IsNullOrEmpty(selectedInvoice.Entity.CoyId) && !string.IsNullOrEmpty(selectedInvoice.Entity.GltVoucher) && selectedInvoice.HasInvoice)
            {
                this.VMService.ModuleNavigationService.Common.InvoiceMainDialogView(NavigationContext, selectedInvoice.Entity.CoyId, selectedInvoice.Entity.GltVoucher, null, true, false, null, false);
            }
        }
        /// <summary>
        /// Opens the transaction dialog of the chosen line, read only, with the line mapped to a
        /// general ledger transaction.
        /// </summary>
        private void TransactionDetails(TransactionConsWrapperViewModel selectedTransaction)
        {
            if (selectedTransaction != null && selectedTransaction.Entity != null)
            {
                // The tab's own company details go along with the mapped line, or null when the
                // parameter has none.
                var companyDetails = Parameter != null && Parameter.Entity != null ? Parameter.Entity.AccoutingCompanyDetails : null;
                VMService.ModuleNavigationService.Ledger.TransactionEditDialogueView(NavigationContext, MappingGLTransaction(selectedTransaction.Entity), null, false, AccountingCompanyType.Vessel, false, companyDetails);
            }
        }

        /// <summary>
        /// Mapping for GL Transaction
        /// </summary>
        /// <param name="entity"> Transaction Consolidated Response entity</param>
        public GeneralLedgerTransactionDetail MappingGLTransaction(TransactionConsDetailResponse entity)
        {
            // Copies a fixed subset of fields, renaming Text to GltText and Reference to GltRef
            // and wrapping the journal fields in a new JournalTypeDetail. Unlisted fields keep
            // their defaults, and a null entity gives null.
            if (entity != null)
            {
                var glTransaction = new GeneralLedgerTransactionDetail();
                glTransaction.CoyId = entity.CoyId;
                glTransaction.GltId = entity.GltId;
                glTransaction.GltVoucher = entity.GltVoucher;
                glTransaction.GltAmountOrig = entity.GltAmountOrig;
                glTransaction.GltAmountBase = entity.GltAmountBase;
                glTransaction.CurId = entity.CurId;
                glTransaction.JournalType = new JournalTypeDetail()
                {
                    JrnType = entity.JournalTypeId,
                    JrnShortDesc = entity.JournalShortDesc,
                    JrnDesc = entity.JournalTypeDescription,
                    JrnCategory = entity.JournalCategory
                };
                glTransaction.GltDateTran = entity.GltDateTran;
                glTransaction.DocumentCount = entity.DocumentCount;
                glTransaction.InvoiceDocumentId = entity.InvoiceDocumentId;
                glTransaction.InvoiceEttId = entity.InvoiceEttId;
                glTransaction.GltText = entity.Text;
                glTransaction.GltRef = entity.Reference;
                glTransaction.GltPayrunno = entity.GltPayrunno;
                return glTransaction;
            }
            else
                return null;
        }

        /// <summary>
        /// Sets the parameters.
        /// </summary>
        public void SetParameters()
        {
            // Reads from LedgerParameterForAuxTransaction, the parameter of the last accepted
            // Refresh.
            if (LedgerParameterForAuxTransaction != null && LedgerParameterForAuxTransaction.Entity != null && LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails != null)
            {
                FunctionalCurrency = LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails.CoyCurr;
                this.RaisePropertyChanged(() => FunctionalCurrency);
            }
        }

        /// <summary>
        /// Raises the canExecute changed
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Checks the backing fields, so raising never creates a command that has not been read
            // yet.
            if (_searchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            if (_getSelectedVoucherDocumentsCommand != null)
            {
                GetSelectedVoucherDocumentsCommand.RaiseCanExecuteChanged();
            }
            // Also announces the selected state and the list's account caption again, so bound
            // controls refresh together with the commands.
            this.RaisePropertyChanged(() => SelectedTransactionStateFilter);
            this.RaisePropertyChanged(() => TransactionList.SelectedAccount);
        }

        /// <summary>
        /// Exports the transaction list.
        /// </summary>
        /// <param name="dataGrid">grid to export</param>
        private async void ExportTransactionList(VGridView dataGrid)
        {
            // Any failure in the export, the download step included, is shown as an error dialog
            // instead of escaping the async void handler.
            if (dataGrid != null)
            {
                try
                {
                    await ExportTransactionListAsync(dataGrid);
                }
                catch (Exception ex)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
                }
            }
        }

        ///<summary>
        /// ExportTransactionListAsync in excel format
        ///</summary>
        ///<param name="dataGrid">  grid view info</param>
        private async Task ExportTransactionListAsync(VGridView dataGrid)
        {
            // The culture is switched before the workbook is built, so values are formatted in the
            // grid's language; finally restores it even when the download fails.
            SetCulture(dataGrid);
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            // The file name joins the short date, with slashes and backslashes turned into dashes,
            // and the unpadded hour, minute and second; e.g. 14, 7 and 9 give "14-7-9".
            string fileName = string.Format("Transaction_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            Stream stream = new MemoryStream();
            Workbook workbook = CreateWorkbook(dataGrid, dataGrid);
            formatProvider.Export(workbook, stream);
            // The stream is rewound after the export, so the download service reads the workbook
            // from its first byte.
            stream.Seek(0, SeekOrigin.Begin);
            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The extension is the first one the XLSX provider lists.
            response.Identifier = fileName + (formatProvider.SupportedExtensions).First();
            AddIsBusy();
            string path;
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                RemoveIsBusy();
                RestoreCulture();
            }
            // An empty path ends the export without a message; otherwise the user is told and the
            // file is opened with Process.Start.
            if (!string.IsNullOrEmpty(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully");
                Process.Start(path);
            }

        }

        ///<summary>
        /// SetCulture
        ///</summary>
        ///<param name="dataGrid"> grid view info</param>
        private void SetCulture(VGridView dataGrid)
        {
            // Only grids that respect their localization language switch the culture. The old
            // culture is saved only when it differs, so RestoreCulture has nothing to undo
            // otherwise.
            if (dataGrid != null && dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo cultureInfo = null;
                {
                    cultureInfo = (dataGrid.Language.GetSpecificCulture()); //Respect Xml:lang, which were specified in XAML. Or user can set them by C#.
                }
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, cultureInfo.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = cultureInfo;
                }
            }
        }

        ///<summary>
        /// RestoreCulture
        ///</summary>
        private void RestoreCulture()
        {
            // Resetting the saved culture to null makes a second call do nothing.
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Creates the workbook.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <param name="dataGrid">grid view info</param>
        /// <returns>The workbook.</returns>
        private Workbook CreateWorkbook(RadGridView grid, VGridView dataGrid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            // Undo history is turned off, so the many cell writes are not recorded.
            workbook.History.IsEnabled = false;

            // Only bound columns are exported, in their displayed order. Every helper indexes
            // worksheet columns by position in this list, so list column i is worksheet column i.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            worksheet = worksheet.SetWidthOfColumns(grid.GroupDescriptors.Count, columns);
            SetFormatForColumn(worksheet, columns);
            int shownRows = 0;
            // Data placement shifts by one row through shownRows: the first item lands in row 3
            // below the header, or in row 2, the header's place, when headers are hidden.
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                shownRows = 1;
            }
            AddDataRows(workbook, worksheet, shownRows, 0, grid.Items, columns, dataGrid);

            return workbook;
        }

        /// <summary>
        /// Sets the format for column.
        /// </summary>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="columns">The columns.</param>
        private void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            ThemableFontFamily myFontFamily = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));
            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(myFontFamily);
                worksheet.Columns[i].SetIsWrapped(true);
                // 8 points become about 10.67 through PointToPixelConverter.
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                // Columns hidden in the grid are still exported, but hidden in the sheet.
                worksheet.Columns[i].SetHidden(!columns[i].IsVisible);

                // Left and Right map directly; every other alignment, Center and Justify included,
                // becomes centred.
                System.Windows.TextAlignment textAlignment = columns[i].TextAlignment;
                if (textAlignment == System.Windows.TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (textAlignment == System.Windows.TextAlignment.Right)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                }
                else
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }
            }
        }

        /// <summary>
        /// Adds the header row.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="numberOfGroupDescriptors">The number of grouped columns.</param>
        /// <param name="columns">The columns.</param>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // Adjust header count to hide grouped columns
            numberOfGroupDescriptors = 0;
            // With the group count forced to zero, the headers start at column 0, the same column
            // where AddDataRows starts the data.
            int headerStartIndex = numberOfGroupDescriptors > 0 ? 2 * numberOfGroupDescriptors : numberOfGroupDescriptors;
            // Bump height of header row to show more lines.
            worksheet.Rows[3].SetHeight(new RowHeight(PointToPixelConverter(60), true));
            // The named style is registered once and applied by name to every header cell.
            CellStyle headerCellStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            headerCellStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerCellStyle);
            for (int i = 0; i < columns.Count; i++)
            {
                // TextBlock headers export their text and other non-null headers their ToString; a
                // null header leaves the cell empty but still styled.
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[2, headerStartIndex + i].SetValue((columns[i].Header as System.Windows.Controls.TextBlock).Text);
                }
                else
                {
                    if (columns[i].Header != null)
                    {
                        worksheet.Cells[2, headerStartIndex + i].SetValue(columns[i].Header.ToString());
                    }
                }
                worksheet.Cells[2, headerStartIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Adds the data rows.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="startRowIndex">The start row index.</param>
        /// <param name="startColumnIndex">The start column index.</param>
        /// <param name="items">The items.</param>
        /// <param name="columns">The columns.</param>
        /// <param name="dataGrid">grid view info</param>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns, VGridView dataGrid)
        {
            // Registered once and applied by name to each data cell below.
            CellStyle dataRowCellStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            dataRowCellStyle = Resource.Helpers.SpreadsheetHelper.SetGridDataRowStyle(dataRowCellStyle);

            //  rows showing filters
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, columns.Count - 1)].Merge();
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
            // The title fills the merged block of rows 0 and 1 across all exported columns. It
            // shows both dates as "dd MMM yyyy", the state and the account display text, with
            // empty text for missing parts.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue(string.Format("TRANSACTIONS   \n From Date  -  {0}     To Date  -  {1}     State  -  {2}     Account Code  -  {3}",
                _fromDate.HasValue ? _fromDate.Value.Date.ToString("dd MMM yyyy") : "",
                _toDate.HasValue ? _toDate.Value.Date.ToString("dd MMM yyyy") : "", SelectedTransactionStateFilter != null ? SelectedTransactionStateFilter.Value : TransactionState.Both,
                AccountLookup != null && AccountLookup.SelectedItem != null ? AccountLookup.SelectedItem.ChartAccountDisplay : ""));
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            IFill patternFill = new PatternFill(PatternType.Gray125, System.Windows.Media.Colors.White, System.Windows.Media.Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(patternFill);
            // Heights are set for items.Count + 3 rows, which covers the two title rows, the
            // header row and one row per item. Row 2, the header, gets 30 points and the rest get
            // 20.
            for (int row = 0; row < items.Count + 3; row++)
            {
                if (row == 2)
                {
                    worksheet.Rows[row].SetHeight(new RowHeight(PointToPixelConverter(30), true));
                }
                else
                {
                    worksheet.Rows[row].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }
                // Cell values are written only while an items source is bound.
                if (dataGrid.ItemsSource != null && row < items.Count)
                {
                    for (int column = 0; column < columns.Count; column++)
                    {
                        object cellValue = columns[column].GetValueForItem(items[row]);
                        // Dates are written as short date text, so the sheet receives strings, not
                        // date values.
                        if (cellValue != null && cellValue is DateTime)
                        {
                            cellValue = ((DateTime)cellValue).Date.ToShortDateString();
                        }

                        // Decimals are rounded to two places with the default banker's rounding,
                        // e.g. 12.345 becomes 12.34, and are then written as numbers formatted
                        // "#,##0.00".
                        if (cellValue != null && cellValue is decimal)
                        {
                            cellValue = decimal.Round(((decimal)cellValue), 2);
                        }

                        // Two rows are skipped for the title, so with a header the first item goes
                        // to worksheet row 1 + 0 + 2 = 3.
                        int worksheetRowIndex = (startRowIndex + row) + 2;
                        int worksheetColumnIndex = startColumnIndex + column;

                        if ((cellValue != null && cellValue is decimal))
                        {
                            double convertedValue = 0;
                            convertedValue = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                            worksheet.Cells[worksheetRowIndex, worksheetColumnIndex].SetFormat(new CellValueFormat("#,##0.00"));
                            worksheet.Cells[worksheetRowIndex, worksheetColumnIndex].SetValue(convertedValue);
                        }
                        else
                        {
                            // Every other value is written as text with the "@" format.
                            worksheet.Cells[worksheetRowIndex, worksheetColumnIndex].SetFormat(new CellValueFormat("@"));
                            string regexToRemove = "";
                            worksheet.Cells[worksheetRowIndex, worksheetColumnIndex].SetValue(cellValue != null ? Regex.Replace(cellValue.ToString(), regexToRemove, "", RegexOptions.Compiled) : null);
                        }
                        worksheet.Cells[worksheetRowIndex, worksheetColumnIndex].SetStyleName("GridDataRowStyle");
                    }
                }
            }
        }

        /// <summary>
        /// Point to pixel converter
        /// </summary>
        /// <param name="point">point to convert</param>
        /// <returns>converted record</returns>
        private static double PointToPixelConverter(double point)
        {
            // One point is 4/3 pixel at 96 DPI, so dividing by 0.75 converts: 8 gives 10.67, 20
            // gives 26.67, 60 gives 80.
            return point / 0.75;
        }
        /// <summary>
        /// Clears the filters.
        /// </summary>
        /// <param name="dataGrid">grid view info</param>
        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Notifications are suspended while every column clears its filters and resumed
                // once, so the grid is notified after all columns are cleared, not once per
                // column.
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (GridViewColumn column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Invokes when Additional Column Checked or UnChecked for Search grid
        /// </summary> 
        public void SetSelectedColumnsNumber(object item)
        {
            PurchaseLedgerListAdditionalColumnsWrapper checkedItem = null;

            if (item != null)
            {
                // A parameter of another type becomes null, and the call then does nothing.
                checkedItem = item as PurchaseLedgerListAdditionalColumnsWrapper;
            }

            if (this.AdditionalColumnsWrapper != null && checkedItem != null)
            {

                // SelectedItemCount is recounted from all wrappers, not adjusted by one.
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Where(x => x.IsSelected == true).Count();

                // Only the RunningBalance entry has a side effect: it copies its check state to
                // IsRunningBalanceOrigChecked.
                if (checkedItem.AdditionalColumn as LedgerListAdditionalColumnsEnum? == LedgerListAdditionalColumnsEnum.RunningBalance)
                {
                    IsRunningBalanceOrigChecked = checkedItem.IsSelected;
                    // If results already exist and the list reports that it cannot compute a
                    // running balance, the user is warned when the column is checked.
                    if (TransactionList != null && TransactionList.Any() && IsRunningBalanceOrigChecked && !TransactionList.CanCalculateRunningBalance)
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Error, "Running Balance cannot be calculated.");
                    }
                }
            }
        }

        /// <summary>
        /// DownloadInvoiceDocument
        /// </summary>
        /// <param name="selectedDocument">selected transaction</param> 
        private void DownloadInvoiceDocument(TransactionConsWrapperViewModel selectedDocument)
        {
            // The task is started and not awaited, so the command returns at once.
            Task task = GetInvoiceDocument(selectedDocument);
        }
        /// <summary>
        /// Gets the invoice document.
        /// </summary>
        private async Task GetInvoiceDocument(TransactionConsWrapperViewModel selectedDocument)
        {
            if (selectedDocument != null)
            {
                // AddIsBusy comes before the try, and RemoveIsBusy after the catch runs after
                // success or cancellation.
                AddIsBusy();
                try
                {
                    ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = CreateCurrentCancelationToken();
                    var path = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest
                    {
                        EttId = selectedDocument.InvoiceDocumentId,
                        CoyId = selectedDocument.CoyId,
                        InhVoucher = selectedDocument.GltVoucher
                    }, null, cancelToken).ConfigureAwait(true);

                    // A blank path means no file is opened.
                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        Process.Start(path);
                    }
                }
                catch (OperationCanceledException)
                {

                }
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// can download multiple documents
        /// </summary>
        private bool CanDownlaodSelectedDocs()
        {
            // Needs at least one selected row that has attached documents or an invoice document
            // id.
            return TransactionList != null && TransactionList.SelectedItems != null && TransactionList.SelectedItems.Count > 0 && TransactionList.SelectedItems.Where(x => x.DocumentCount > 0 || !string.IsNullOrEmpty(x.InvoiceDocumentId)).Any();
        }

        /// <summary>
        /// Downloads multiple documents
        /// </summary>
        private void DownlaodSelectedDocs()
        {
            // Starts GetDocuments without awaiting it, so the command returns at once.
            Task task = GetDocuments();
        }

        /// <summary>
        /// GetDocuments
        /// </summary>
        private async Task GetDocuments()
        {
            var docList = await GetDocumentDetails();
            if (docList != null && docList.Any())
            {
                // More than 2000 documents are refused with a message before the folder dialog
                // opens.
                if (docList.Count <= 2000)
                {
                    System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                    DownloadMultipleDocumentInBackgroundHelper downloadInBackgroundHelper = new DownloadMultipleDocumentInBackgroundHelper();
                    // Nothing is queued if the folder dialog is cancelled.
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // Queues a background zip download from the cloud into the chosen folder,
                        // each file named company id, underscore, voucher number, e.g. "C1_V1".
                        // Cloud documents use InvoiceDocumentId as their Ett id; others use
                        // InvoiceDocumentEttId.
                        downloadInBackgroundHelper.DownloadDocumentsFromCloud(new DocumentDownloadParameters
                        {
                            Parameters = docList.Select(y => new VoucherDocumentCount
                            {
                                AccountingCompanyId = y.AccountingCompanyId,
                                VoucherNo = y.VoucherNo,
                                InvoiceDocumentId = y.InvoiceDocumentId,
                                UserDefinedFileName = y.AccountingCompanyId + "_" + y.VoucherNo,
                                IsCloud = y.IsCloud,
                                DocumentEtxId = y.DocumentEtxId,
                                InvoiceDocumentEttId = y.IsCloud ? y.InvoiceDocumentId : y.InvoiceDocumentEttId
                            }).ToList(),
                            QueueRequest = new CustomQueueRequest()
                            {
                                HideDownloadedDocumentOnUI = true,
                                OpenDownloadedFile = false
                            },
                            SelectedPath = dialog.SelectedPath,
                            DownloadStartMessage = "Documents download have been queued for processing.",
                            ServiceMethod = DocumentDownloadServiceMethod.DownloadZipFromCloud,
                            DownloadFinishSuccessMessage = "Documents downloaded successfully at selected location.",
                            CountMessageHeader = "General Ledger",
                        });
                    }
                }
                else
                {
                    this.VMService.DialogService.Alert(string.Format("cannot download more than {0} documents at a time.", 2000.ToString()));
                }
            }
            else
            {
                // Reached both when nothing was found and when the fetch ended early and returned
                // no documents.
                this.VMService.DialogService.Alert("No document found");
            }
        }

        /// <summary>
        /// GetDocumentDetails
        /// </summary>
        private async Task<List<VoucherDocumentCount>> GetDocumentDetails()
        {
            var token = CreateCurrentCancelationToken();
            PagedResponse<List<DataServices.Shared.Contracts.Accounts.VoucherDocumentCount>> result = new PagedResponse<List<DataServices.Shared.Contracts.Accounts.VoucherDocumentCount>>();
            List<VoucherDocumentCount> totalVouchers = new List<VoucherDocumentCount>();
            int? totalPages = null;
            // Pages of 500 are requested, starting at page 1.
            var pageRequest = new EvraTo.DataServices.Shared.Contracts.PagedRequest()
            {
                PageNumber = 1,
                PageSize = 500
            };
            AddIsBusy();
            try
            {
                // The page count comes from the first response. The loop runs until the page
                // number passes it, a response has no result, or the token is cancelled; e.g.
                // TotalPages 3 gives requests for pages 1, 2 and 3.
                while ((totalPages == null || pageRequest.PageNumber <= totalPages) && !token.IsCancellationRequested)
                {
                    if (TransactionList != null && TransactionList.SelectedItems != null)
                    {
                        // The company comes from the first selected row, so all selected vouchers
                        // are looked up under that one company, and duplicate voucher numbers are
                        // sent once.
                        result = await VMService.DataService.AccountsServiceCoreAPI.GetVesselGeneralLedgerTransactionsDocIds(new CorePagedRequest<GetVesselGeneralLedgerTransactionsDocIdsRequest>(pageRequest, new GetVesselGeneralLedgerTransactionsDocIdsRequest
                        {
                            CoyId = TransactionList.SelectedItems.First().CoyId,
                            VoucherNumber = TransactionList.SelectedItems.Select(x => x.GltVoucher).Distinct().ToList()
                        }), token);
                    }

                    if (result != null && result.Result != null)
                    {
                        totalVouchers.AddRange(result.Result);
                        if (totalPages == null)
                        {
                            totalPages = result.TotalPages;
                            pageRequest.TotalRecords = result.TotalRecords;
                        }
                    }
                    else
                    {
                        // A missing result sets the page count to zero, which ends the loop.
                        totalPages = 0;
                    }

                    pageRequest.PageNumber++;
                }
            }
            catch (Exception) { }
            finally
            {
                RemoveIsBusy();
            }
            // Any exception ends paging, and the documents gathered so far are returned.
            return totalVouchers;
        }

        /// <summary>
        /// Gets the line details list.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private async void GetLineDetailsList(TransactionConsWrapperViewModel parameter)
        {
            // The previous document list is cleaned up before a new one is created for this row's
            // company and voucher. PropertyChanged is raised again after GetData, so bindings
            // re-read the filled list.
            if (VoucherDocumentList != null)
            {
                VoucherDocumentList.Cleanup();
                VoucherDocumentList = null;
            }
            VoucherDocumentList = new LedgerDocumentCollectionViewModel(this.NavigationContext, parameter.CoyId, parameter.GltVoucher, null, false, false, null, false, AccountingCompanyType.VSL, false);
            await VoucherDocumentList.GetData();
            this.RaisePropertyChanged(() => VoucherDocumentList);
        }
        #endregion

        #region Cleanup

        /// <summary>
        /// Cleans the up.
        /// </summary>
        public override void Cleanup()
        {
            // Releases lists, lookups and child view models and drops the commands, so a later
            // read of a command property builds a new one.
            if (TransactionStateFilter != null && TransactionStateFilter.Any())
            {
                TransactionStateFilter.Clear();
                TransactionStateFilter = null;
            }
            if (_parentChildCoyList != null)
            {
                _parentChildCoyList.Clear();
                _parentChildCoyList = null;
            }
            if (_accountLookup != null)
            {
                _accountLookup.Cleanup();
                _accountLookup = null;
            }
            if (_auxiliaryValues != null)
            {
                _auxiliaryValues.Clear();
                _auxiliaryValues = null;
            }
            if (_applicableAccountAuxiliaries != null)
            {
                _applicableAccountAuxiliaries.Clear();
                ApplicableAccountAuxiliaries = null;
            }
            if (_transactionList != null)
            {
                // The completion handler is detached before the list is cleaned, so the list keeps
                // no reference back to this tab.
                _transactionList.OnRefreshComplete -= OnCompleteTransactionList;
                _transactionList.Cleanup();
                _transactionList = null;
            }
            if (_transactionStateFilter != null)
            {
                _transactionStateFilter.Clear();
                _transactionStateFilter = null;
            }
            if (_accountLookup != null)
            {
                _accountLookup.Clear();
                _accountLookup = null;
            }

            if (_financialYearList != null)
            {
                _financialYearList = null;
            }
            if (_selectedFinancialYear != null)
            {
                _selectedFinancialYear = null;
            }

            if (_additionalColumnsWrapper != null)
            {
                _additionalColumnsWrapper.Cleanup();
                _additionalColumnsWrapper = null;
            }
            if (_voucherDocumentList != null)
            {
                _voucherDocumentList.Cleanup();
                _voucherDocumentList = null;
            }
            _selectedAccountingCompanyId = null;
            _selectedApplicableAccountAxiliary = null;
            _searchCommand = null;
            _clearSearchCommand = null;
            _navigateTransactionCommand = null;
            _downloadInvoiceDocumentCommand = null;
            _getSelectedVoucherDocumentsCommand = null;
            _getVoucherDocumentsCommand = null;
            // base.Cleanup runs last, after this tab's own state is released.
            base.Cleanup();
        }
        #endregion

    }
}
