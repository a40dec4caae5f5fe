/*
 * Runs a transactions tab that searches ledger transactions for one chosen account, across a
 * parent company and its related companies, within a date range and a state filter of All, Open or
 * Closed. Refresh rebuilds the company list, picks the financial year and the default dates, and
 * then calls RefreshList, which resets the lookup and the list. Search builds a
 * TransactionConsDetailRequest and replaces TransactionList with it. The date setters,
 * FromOrToDateChanging and the two date validators all read and write the same selectable-range
 * and financial-period fields, so their results depend on which branch of SetFromAndToDate ran
 * last. Row commands open ledger, invoice and transaction dialogs, and ExportTransactionList
 * writes the grid to an xlsx workbook.
 */
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Shapes;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using System.Windows;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;
using EvraTo.Framework.Common.Module.ViewModelBase;
using Microsoft.Win32;
using Unity;
using System.Windows.Media;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Helpers;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using System.Globalization;
namespace EvraTo.Framework.Ledger.ViewModel.Start.TransactionConsolidated
{
    /// <summary>
    /// Represents the Transaction Start page view model
    /// </summary>
    public partial class TransactionConsolidatedTabViewModel : TabItemViewModel<LedgerConsolidatedViewModel>
    {
        /// <summary>
        /// Clear financial period boolean, when date time is out of bound
        /// </summary>
        private bool _clearFinancialPeriod = false;
        /// <summary>
        /// Start Date of Financial period
        /// </summary>
        private DateTime _financialPeriodStart;
        /// <summary>
        /// End Date of Financial Period
        /// </summary>
        private DateTime _financialPeriodEnd;

        /// <summary>
        /// Set to true only when the tab is filled from account balance navigation. While it is
        /// true, SetFinancialYear sets IsNavigatedFromAccountBalance again. Only ClearSearch sets
        /// it back to false.
        /// </summary>
        private bool _refreshSelectedFinancialPeriod;

        /// <summary>
        /// Holds the thread culture that SetCulture saved before switching to the grid's culture
        /// for export. RestoreCulture puts it back and sets this field to null, so null means there
        /// is nothing to restore.
        /// </summary>
        private CultureInfo _cultureToRestore;
        /// <summary>
        /// Represents the list of Financial year for the selected company
        /// </summary>
        private List<AccountingFinancialYearDetail> _financialYearList;

        /// <summary>
        /// Represents the selected Business Year
        /// </summary>
        private AccountingFinancialYearDetail _selectedFinancialYear;

        /// <summary>
        /// Represents the from date value
        /// </summary>
        private DateTime? _fromDate;

        /// <summary>
        /// Represents the to date value
        /// </summary>
        private DateTime? _toDate = DateTime.Now;

        /// <summary>
        /// Represents selectable Start date
        /// </summary>
        private DateTime _selectableStartDate;

        /// <summary>
        /// Represents selectable End date
        /// </summary>
        private DateTime _selectableEndDate;

        /// <summary>
        /// Represents the selectable Transaction State list
        /// </summary>
        private List<EvraTo.DataServices.Shared.Enumerations.Accounts.TransactionState> _transactionStateFilter;

        /// <summary>
        /// Represents the selected Transaction State filter
        /// </summary>
        public TransactionState? selectedTransactionStateFilter;

        /// <summary>
        /// Represents the transaction List
        /// </summary>
        private TransactionConsListCollectionViewModel _transactionList;

        /// <summary>
        /// Represents the Account Lookup
        /// </summary>
        private ChartDetailAccountLookupControlViewModel _accountLookup;

        /// <summary>
        /// Account Balance Parameters
        /// </summary>
        private AccountBalanceConsDetailResponseViewModel _accountBalanceParameter;

        /// <summary>
        /// Represents whether the navigation is from account balance screen as dialog view
        /// </summary>
        private bool _isNavigatedFromAccountBalance;

        /// <summary>
        /// Represents whether the navigation from account balance screen or not
        /// </summary>
        private bool _isResultReset;

        /// <summary>
        /// Represents page data to navigate to LedgerMainDialogView 
        /// </summary>
        public LedgerConsolidatedViewModel _ledgerParameterForAuxTransaction;

        /// <summary>
        /// Holds the company's base currency code, copied from CoyCurr by SetParameters after each
        /// search.
        /// </summary>
        private string _functionalCurrency;
        /// <summary>
        /// Represents page to get the company list for html actions
        /// </summary>
        private SpecialisedObservableCollection<AccCompanyHierarchyResponse> _parentChildCoyList;

        /// <summary>
        /// Holds the company picked in the company selector. When it is null, Search falls back to
        /// the company in Parameter and sends IsFetchSingleCoy as false.
        /// </summary>
        private AccCompanyHierarchyResponse _selectedAccountingCompanyId;

       /// <summary>
        /// Represents the financial year list
        /// </summary>
        public List<AccountingFinancialYearDetail> FinancialYearList
        {
            get { return _financialYearList; }
            set { this.Set<List<AccountingFinancialYearDetail>>(() => this.FinancialYearList, ref _financialYearList, value); }
        }

        /// <summary>
        /// Represents the selected financial year
        /// </summary>
        public AccountingFinancialYearDetail SelectedFinancialYear
        {
            get { return _selectedFinancialYear; }
            set
            {
                // The year is stored before SetFromAndToDate runs because that method reads
                // _selectedFinancialYear. Assigning null does not clear the dates; it runs the
                // fallback branch, which opens the wide selectable range and takes the dates from
                // the company's year.
                this.Set<AccountingFinancialYearDetail>(() => this.SelectedFinancialYear, ref _selectedFinancialYear, value);
                SetFromAndToDate();
            }
        }
        /// <summary>
        /// Represents from date
        /// </summary>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                // Set raises no change when the value is equal, but the lines below still run, so
                // the financial period is recomputed even for a repeated date.
                this.Set<DateTime?>(() => this.FromDate, ref _fromDate, value);
                if (value.HasValue)
                {
                    if (value.HasValue)
                    {
                        // FromOrToDateChanging runs only for a non-null date. It recomputes the
                        // financial period around this date while no financial year is selected.
                        FromOrToDateChanging(value.Value);
                    }
                }
                // RaiseCommandChanges re-raises SelectedTransactionStateFilter, both dates and the
                // selected account, and refreshes any command created so far. Changing one date
                // therefore updates the bindings of the other date too.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Represents to date
        /// </summary>
        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                this.Set<DateTime?>(() => this.ToDate, ref _toDate, value);
                if (value.HasValue)
                {
                    if (value.HasValue)
                    {
                        // This follows the same flow as FromDate. Both dates write the same two
                        // period fields, so the period found for whichever date changed last is
                        // the one the validators compare against.
                        FromOrToDateChanging(value.Value);
                    }
                }
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Represents selectable Start date
        /// </summary>
        public DateTime SelectableStartDate
        {
            get { return _selectableStartDate; }
            set
            {
                Set<DateTime>(() => SelectableStartDate, ref _selectableStartDate, value);
            }
        }

        /// <summary>
        /// Represents selectable End date
        /// </summary>
        public DateTime SelectableEndDate
        {
            get { return _selectableEndDate; }
            set
            {
                Set<DateTime>(() => SelectableEndDate, ref _selectableEndDate, value);
            }
        }

        /// <summary>
        /// Represents the selectable Transaction State list
        /// </summary>
        public List<EvraTo.DataServices.Shared.Enumerations.Accounts.TransactionState> TransactionStateFilter
        {
            get { return _transactionStateFilter; }
            set { this.Set<List<EvraTo.DataServices.Shared.Enumerations.Accounts.TransactionState>>(() => this.TransactionStateFilter, ref _transactionStateFilter, value); }
        }

        /// <summary>
        /// Represents the selected Transaction State filter
        /// </summary>
        public TransactionState? SelectedTransactionStateFilter
        {
            get { return selectedTransactionStateFilter; }
            set
            {
                // Set returns true only when the value really changes, so both date rules rerun
                // only on a real filter change. The rules branch on this filter; for example,
                // Closed adds the two-year limit.
                if (Set(() => SelectedTransactionStateFilter, ref selectedTransactionStateFilter, value))
                {
                    ValidateToFromDate();
                }
            }
        }

        /// <summary>
        /// Represents the transaction List
        /// </summary>
        public TransactionConsListCollectionViewModel TransactionList
        {
            get { return _transactionList; }
            set
            {
                this.Set<TransactionConsListCollectionViewModel>(() => this.TransactionList, ref _transactionList, value);
            }
        }

        /// <summary>
        /// Represents the Account Lookup
        /// </summary>
        public ChartDetailAccountLookupControlViewModel AccountLookup
        {
            get { return _accountLookup; }
            set { this.Set<ChartDetailAccountLookupControlViewModel>(() => this.AccountLookup, ref _accountLookup, value); }
        }

        /// <summary>
        /// Account Balance Parameters
        /// </summary>
        public AccountBalanceConsDetailResponseViewModel AccountBalanceParameter
        {
            get { return _accountBalanceParameter; }
            set { this.Set<AccountBalanceConsDetailResponseViewModel>(() => this.AccountBalanceParameter, ref _accountBalanceParameter, value); }
        }

        /// <summary>
        /// Represents whether the navigation is from account balance screen as dialog view
        /// </summary>
        public bool IsNavigatedFromAccountBalance
        {
            get { return _isNavigatedFromAccountBalance; }
            set
            {
                this.Set<bool>(() => this.IsNavigatedFromAccountBalance, ref _isNavigatedFromAccountBalance, value);
            }
        }

        /// <summary>
        /// Represents whether the navigation from account balance screen or not
        /// </summary>
        public bool IsResultReset
        {
            get { return _isResultReset; }
            set
            {
                this.Set<bool>(() => this.IsResultReset, ref _isResultReset, value);
            }
        }

        /// <summary>
        /// Represents page data to navigate to LedgerMainDialogView 
        /// </summary>
        public LedgerConsolidatedViewModel LedgerParameterForAuxTransaction
        {
            get { return _ledgerParameterForAuxTransaction; }
            set { this.Set<LedgerConsolidatedViewModel>(() => this.LedgerParameterForAuxTransaction, ref _ledgerParameterForAuxTransaction, value); }
        }

        public string FunctionalCurrency
        {
            get { return _functionalCurrency; }
            set { this.Set<string>(() => this.FunctionalCurrency, ref _functionalCurrency, value); }
        }


        /// <summary>
        /// Represents the company HTML control lookup
        /// </summary>
        public SpecialisedObservableCollection<AccCompanyHierarchyResponse> ParentChildCoyList
        {
            get { return _parentChildCoyList; }
            set { this.Set<SpecialisedObservableCollection<AccCompanyHierarchyResponse>>(() => this.ParentChildCoyList, ref _parentChildCoyList, value); }
        }

        /// <summary>
        /// Represents the Selected Company
        /// </summary>
        public AccCompanyHierarchyResponse SelectedAccountingCompanyId
        {
            get { return _selectedAccountingCompanyId; }
            set
            {
                this.Set<AccCompanyHierarchyResponse>(() => this.SelectedAccountingCompanyId, ref _selectedAccountingCompanyId, value);
                // RaiseCommandChanges follows so the search button is re-evaluated, even though
                // CanSearch does not look at the company.
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Represents whether the close transactions buttons is visible or not
        /// </summary>
        public bool IsCloseTransactionsVisible
        {
            get
            {
                // True when the user holds either of the two Ledger security keys and the current
                // list was searched with the Open state. The state is compared through its key
                // value parsed as an int, the same way Search encodes it. Search raises this
                // property after every search.
                return (VMService.ModuleService.GetSecurityKey("Ledger", "4A1AA95F-FE08-4DE7-9760-53B331360EDD").Permission ||
                    VMService.ModuleService.GetSecurityKey("Ledger", "4C0CEAEE-555E-40F3-8AB7-E44B14D543DB").Permission) &&
                    TransactionList != null && TransactionList.Filters != null && TransactionList.Filters.TransactionState == int.Parse(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(TransactionState.Open));
            }
        }

        /// <summary>
        /// Represents whether the open transactions buttons is visible or not
        /// </summary>
        public bool IsOpenTransactionsVisible
        {
            get
            {
                // Works like IsCloseTransactionsVisible, but matches the list filter against the
                // Closed state's key value instead of Open.
                return (VMService.ModuleService.GetSecurityKey("Ledger", "4A1AA95F-FE08-4DE7-9760-53B331360EDD").Permission ||
                    VMService.ModuleService.GetSecurityKey("Ledger", "4C0CEAEE-555E-40F3-8AB7-E44B14D543DB").Permission) &&
                    TransactionList != null && TransactionList.Filters != null && TransactionList.Filters.TransactionState == int.Parse(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(TransactionState.Closed));
            }
        }

        #region Commands

        #region Search Command

        /// <summary>
        /// Represents the search command
        /// </summary>
        private RelayCommand _searchCommand;

        /// <summary>
        /// Represents the search command
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                if (_searchCommand == null)
                {
                    // The command is created on first access. CanSearch keeps it disabled until a
                    // state filter and an account are chosen. RaiseCommandChanges refreshes it
                    // only once it exists.
                    _searchCommand = new RelayCommand(Search, CanSearch);
                }
                return _searchCommand;
            }
        }


        #endregion

        #region ClearSearch Command

        /// <summary>
        /// Represents the clear search command
        /// </summary>
        private RelayCommand _clearSearchCommand;

        /// <summary>
        /// Represents the clear search command
        /// </summary>
        public RelayCommand ClearSearchCommand
        {
            get
            {
                if (_clearSearchCommand == null)
                {
                    // ClearSearch has no can-execute check, so this command stays enabled at all
                    // times.
                    _clearSearchCommand = new RelayCommand(ClearSearch);
                }
                return _clearSearchCommand;
            }
        }


        #endregion

        #region NavigateTransaction Command

        /// <summary>
        /// Represents the NavigateTransaction command
        /// </summary>
        private RelayCommand<TransactionConsWrapperViewModel> _navigateTransactionCommand;
        /// <summary>
        /// Represents the NavigateTransaction command
        /// </summary>
        public RelayCommand<TransactionConsWrapperViewModel> NavigateTransactionCommand
        {
            get
            {
                if (_navigateTransactionCommand == null)
                {
                    // NavigateToLedgerAsync runs as async void, so the command returns before the
                    // company lookups inside it finish.
                    _navigateTransactionCommand = new RelayCommand<TransactionConsWrapperViewModel>(NavigateToLedgerAsync);
                }
                return _navigateTransactionCommand;
            }
        }


        #endregion

        /// <summary>
        /// Represents the show Invoice details command
        /// </summary>
        private RelayCommand<TransactionConsWrapperViewModel> _showInvoiceDetailsCommand;

        /// <summary>
        /// Represents the show Invoice details command
        /// </summary>
        public RelayCommand<TransactionConsWrapperViewModel> ShowInvoiceDetailsCommand
        {
            get
            {
                if (_showInvoiceDetailsCommand == null)
                {
                    // ShowInvoiceDetails ignores rows that have no company id, no voucher or no
                    // invoice.
                    _showInvoiceDetailsCommand = new RelayCommand<TransactionConsWrapperViewModel>(ShowInvoiceDetails);
                }
                return _showInvoiceDetailsCommand;
            }
        }

        #region Show Parent Invoice Details Command

        /// <summary>
        /// Represents the show parent Invoice details command
        /// </summary>
        private RelayCommand<TransactionConsWrapperViewModel> _showParentInvoiceDetailsCommand;

        /// <summary>
        /// Represents the show parent Invoice details command
        /// </summary>
        public RelayCommand<TransactionConsWrapperViewModel> ShowParentInvoiceDetailsCommand
        {
            get
            {
                if (_showParentInvoiceDetailsCommand == null)
                {
                    // ShowParentInvoiceDetails acts only on rows with a parent invoice whose type
                    // is Sales or Ledger.
                    _showParentInvoiceDetailsCommand = new RelayCommand<TransactionConsWrapperViewModel>(ShowParentInvoiceDetails);
                }
                return _showParentInvoiceDetailsCommand;
            }
        }


        #endregion

        #region Transaction Details Command

        /// <summary>
        /// Represents the transaction details command
        /// </summary>
        private RelayCommand<TransactionConsWrapperViewModel> _transactionDetailCommand;

        /// <summary>
        /// Represents the transaction details command
        /// </summary>
        public RelayCommand<TransactionConsWrapperViewModel> TransactionDetailCommand
        {
            get
            {
                if (_transactionDetailCommand == null)
                {
                    _transactionDetailCommand = new RelayCommand<TransactionConsWrapperViewModel>(TransactionDetails);
                }
                return _transactionDetailCommand;
            }
        }


        #endregion

        #region Export Command

        /// <summary>
        /// Represents the Export Command
        /// </summary>
        private RelayCommand<VGridView> _exportCommand;

        /// <summary>
        /// Represents the Export Command
        /// </summary>
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                if (_exportCommand == null)
                {
                    // ExportTransactionList catches any failure from the export and shows its
                    // message in an error alert.
                    _exportCommand = new RelayCommand<VGridView>(ExportTransactionList);
                }
                return _exportCommand;
            }
        }

        #endregion


        /// <summary>
        /// Represents the clear filter command
        /// </summary>
        private RelayCommand<VGridView> _clearFilterCommand;

        /// <summary>
        /// Represents the clear filter command
        /// </summary>
        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                // Created lazily on first access with the null-coalescing operator; the handler
                // clears every column filter of the grid passed in.
                return _clearFilterCommand ??
                       (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters));
            }
        }

        #region View Sales Invoice

        /// <summary>
        /// Represents the view sales invoice command
        /// </summary>
        private RelayCommand _viewSalesInvoiceCommand;

        /// <summary>
        /// Represents the view sales invoice command
        /// </summary>
        public RelayCommand ViewSalesInvoiceCommand
        {
            get
            {
                if (_viewSalesInvoiceCommand == null)
                {
                    // Whether it can run depends on the grid selection. The list built in Search
                    // receives RaiseCommandChanges as a callback, and that callback refreshes this
                    // command.
                    _viewSalesInvoiceCommand = new RelayCommand(ViewSalesInvoice, CanViewSalesInvoice);
                }
                return _viewSalesInvoiceCommand;
            }
        }

        #endregion

        #region View Purchase Invoice

        /// <summary>
        /// Represents the view purchase invoice command
        /// </summary>
        private RelayCommand _viewPurchaseInvoiceCommand;

        /// <summary>
        /// Represents the view purchase invoice command
        /// </summary>
        public RelayCommand ViewPurchaseInvoiceCommand
        {
            get
            {
                if (_viewPurchaseInvoiceCommand == null)
                {
                    // Refreshed the same way as the sales invoice command. It is enabled only for
                    // a single selected payroll or per-diem accrual row with an AUTO voucher.
                    _viewPurchaseInvoiceCommand = new RelayCommand(ViewPurchaseInvoice, CanViewPurchaseInvoice);
                }
                return _viewPurchaseInvoiceCommand;
            }
        }

        #endregion
        #endregion
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigationContext">NavigationContext</param>
        public TransactionConsolidatedTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "TRANSACTIONS", false)
        {
            // Set Default Values
            TransactionStateFilter = new List<EvraTo.DataServices.Shared.Enumerations.Accounts.TransactionState>
            {
                EvraTo.DataServices.Shared.Enumerations.Accounts.TransactionState.All,
                EvraTo.DataServices.Shared.Enumerations.Accounts.TransactionState.Closed,
                EvraTo.DataServices.Shared.Enumerations.Accounts.TransactionState.Open
            };

            // Transaction main list
            TransactionList = new TransactionConsListCollectionViewModel(NavigationContext);

            // Add Validation rules
            AddValidationRules();
        }

        /// <summary>
        /// Refresh the Tab Data
        /// </summary>
        /// <param name="parameter">LedgerConsolidatedViewModel</param>
        public override void Refresh(LedgerConsolidatedViewModel parameter)
        {
            // Nothing happens unless the parameter carries company details. The steps below read
            // company ids and year dates through Parameter.
            if (parameter != null && parameter.Entity!=null && parameter.Entity.AccoutingCompanyDetails!=null)
            {
                // Set current Ledger parameter 
                LedgerParameterForAuxTransaction = parameter;
                // Resetting the state to All runs ValidateToFromDate only if the filter held some
                // other value before.
                SelectedTransactionStateFilter = TransactionState.All;
                SetParentChildCoyList();

                // Set Financial Year
                SetFinancialYear();
                // Refresh Data
                RefreshList();
                // SetFinancialYear sets the dates first. RefreshList may then overwrite
                // SelectedFinancialYear and ToDate on its reset branch, so this order decides
                // which dates the user finally sees.
                RaiseCommandChanges();
            }
        }

      
        /// <summary>
        /// Method to update the company list from the parameter
        /// </summary>
        public void SetParentChildCoyList()
        {
            // The old collection is emptied before it is replaced, so anything still bound to it
            // shows no outdated companies.
            if (ParentChildCoyList != null)
            {
                ParentChildCoyList.Clear();
                ParentChildCoyList = null;
            }
            // The related companies are copied from Parameter. The parent company, built from the
            // company details and the preview, is then added unless a company with the same CoyId
            // is already in the list. For example, CoyId X with vessel name Y gives the display
            // text "X - Y", and a null vessel name gives "X - ".
            ParentChildCoyList = new SpecialisedObservableCollection<AccCompanyHierarchyResponse>(Parameter.ParentChildCoyList);
            AccCompanyHierarchyResponse parentCoy = new AccCompanyHierarchyResponse()
            {
                CoyId = (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null) ? Parameter.Entity.AccoutingCompanyDetails.CoyId : null,
                VesselName = (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccCompPreview != null) ? Parameter.Entity.AccCompPreview.VesselName : null,
            };
            parentCoy.DisplayText = parentCoy.CoyId + " - " + parentCoy.VesselName;

            if (ParentChildCoyList != null && !ParentChildCoyList.Any(x => x.CoyId == parentCoy.CoyId))
            {
                ParentChildCoyList.Add(parentCoy);
            }
        }



        #region Methods

        /// <summary>
        /// Method to validate To and from date
        /// </summary>
        public void ValidateToFromDate()
        {
            // Validate runs the FromDate and ToDate rules registered in AddValidationRules.
            // RaiseCommandChanges then re-raises both dates so their bindings pick up the new
            // messages.
            this.Validate();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Method to add validation rules for From and To date
        /// </summary>
        private void AddValidationRules()
        {
            // Each rule is tied to its property by a lambda expression. It returns a message when
            // a check fails and an empty string when no message applies.
            AddPropertyValidation(() => FromDate, () => { return ValidateFromDate(); });
            AddPropertyValidation(() => ToDate, () => { return ValidateToDate(); });
        }

        /// <summary>
        /// Method to validate From Date
        /// </summary>
        /// <returns>validation for from date</returns>
        private string ValidateFromDate()
        {
            // The rule reads the backing fields directly. The filter checks below run only while
            // TransactionList exists, so with no list, or with no filter selected, any from date
            // passes. In those cases a missing from date is the only failure.
            if (_fromDate.HasValue)
            {
                if (TransactionList != null && SelectedTransactionStateFilter == EvraTo.DataServices.Shared.Enumerations.Accounts.TransactionState.All)
                {

                    // This block applies when both company year dates are set and the to date lies
                    // after the company year end. Only the period-start check and the order check
                    // run here, and the method returns early, skipping the selectable-range rules
                    // below. For example, if the company year ends 31 March and the to date falls
                    // in May, a from date before the company year start fails and any other
                    // ordered range passes.
                    if ((Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null) && (_toDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart)
                        && (Parameter != null &&  Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd != null) && (_toDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd))
                    {

                        if (_fromDate.Value.Date < Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart)
                        {
                            return "Selected range is not in financial period.";
                        }
                        else if (_toDate.HasValue && (_fromDate.Value.Date > _toDate.Value.Date))
                        {
                            return "From Date should be less than or equal to To Date.";
                        }
                        else
                        {
                            return "";

                        }

                    }
                    // Outside that early case, the from date must not fall before
                    // SelectableStartDate. While no financial year is selected, it also must not
                    // fall before the period start that FromOrToDateChanging computed on the
                    // latest date change.
                    if (_fromDate.Value.Date < SelectableStartDate.Date || (_fromDate.Value.Date < this._financialPeriodStart && _clearFinancialPeriod))
                    {
                        return "Selected range is not in financial period.";
                    }
                    else if (_toDate.HasValue && (_fromDate.Value.Date > _toDate.Value.Date))
                    {
                        return "From Date should be less than or equal to To Date.";
                    }

                    // This block runs only when the company lists no financial years but has
                    // vessel management entries. The selectable range is recomputed as in
                    // SetFromAndToDate's fallback: from the fixed year 1998, on the month and day
                    // of CoyFinYearStart, up to 18 months from now.
                    if (Parameter != null && (this.FinancialYearList == null || (this.FinancialYearList != null && !this.FinancialYearList.Any())) && (Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail != null)
                        && Parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail.Any())
                    {
                        // The local named year takes the month of CoyFinYearStart, and the local
                        // named month takes its day. Both fall back to 1 when there is no
                        // CoyFinYearStart.
                        int year = (Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null) ? Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value.Month : 1;
                        int month = (Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null) ? Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value.Day : 1;
                        SelectableStartDate = new DateTime(1998, year, month);
                        SelectableEndDate = DateTime.Now.AddMonths(18);
                        // A from date inside the range caps the to date at one year after it. The
                        // cap writes _toDate directly, so ToDate's setter and FromOrToDateChanging
                        // do not run. For example, a from date of 1 January of year N with a to
                        // date of 15 March of year N+1 moves the to date to 1 January of N+1.
                        if (_fromDate.Value >= SelectableStartDate)
                        {
                            if (_toDate.HasValue && _fromDate.Value.AddYears(1) < _toDate.Value)
                            {
                                _toDate = (_fromDate.Value.AddYears(1));
                                RaisePropertyChanged(() => ToDate);
                            }
                            return "";
                        }
                        return "Date Out of Range.";
                    }

                }
                else if (TransactionList != null && SelectedTransactionStateFilter == EvraTo.DataServices.Shared.Enumerations.Accounts.TransactionState.Closed)
                {
                    // Closed searches must keep the dates in order and cover less than two years.
                    // The comparison uses full values, time of day included. For example, with a
                    // to date of 10 May of year N, a from date of 10 May of N-2 fails because the
                    // test is less-than-or-equal, while 11 May of N-2 passes.
                    if (_toDate.HasValue && (_fromDate.Value.Date > _toDate.Value.Date))
                    {
                        return "From Date should be less than or equal to To Date.";
                    }
                    else if (_toDate.HasValue && _fromDate.Value <= _toDate.Value.AddYears(-2))
                    {
                        return "Closed transactions can be searched within range of 2 years.";
                    }
                }
                else if (TransactionList != null && SelectedTransactionStateFilter == EvraTo.DataServices.Shared.Enumerations.Accounts.TransactionState.Open)
                {
                    // For Open, the order of the two dates is the only rule.
                    if (_toDate.HasValue && (_fromDate.Value.Date > _toDate.Value.Date))
                    {
                        return "From Date should be less than or equal to To Date.";
                    }
                }
                // Reached when every check in the matching branch passed, and also when no filter
                // branch applied at all.
                return "";
            }
            else
            {
                return "From date is missing.";
            }
        }

        /// <summary>
        /// Method to validate To Date
        /// </summary>
        /// <returns>validation for to date</returns>
        private string ValidateToDate()
        {
            // Mirrors ValidateFromDate from the to date's side. It uses the same early block for a
            // to date after the company year end, and it skips all filter checks while
            // TransactionList is null.
            if (_toDate.HasValue)
            {
                if (TransactionList != null && SelectedTransactionStateFilter == EvraTo.DataServices.Shared.Enumerations.Accounts.TransactionState.All)
                {
                    if ((Parameter!=null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null) && (_toDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart)
                        && (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd != null) && (_toDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd))
                    {

                        if (_fromDate.HasValue && _fromDate.Value.Date < Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart)
                        {
                            return "Selected range is not in financial period.";
                        }
                        else if (_fromDate.HasValue && (_toDate.Value.Date < _fromDate.Value.Date))
                        {
                            return "To Date should be greater than or equal to From Date.";
                        }
                        else
                        {
                            return "";

                        }

                    }
                    // The to date must not pass SelectableEndDate. While no financial year is
                    // selected, it also must not pass the period end that FromOrToDateChanging
                    // last stored.
                    if (_toDate.Value.Date > SelectableEndDate.Date || (_toDate.Value.Date > this._financialPeriodEnd && _clearFinancialPeriod))
                    {
                        return "Selected range is not in financial period.";
                    }
                    else if (_fromDate.HasValue && (_toDate.Value.Date < _fromDate.Value.Date))
                    {
                        return "To Date should be greater than or equal to From Date.";
                    }
                    // Uses the same fallback as ValidateFromDate, but a valid to date pulls the
                    // from date forward to one year before it. For example, a to date of 30 June
                    // of year N with a from date of 1 January of N-1 sets the from date to 30 June
                    // of N-1. The write goes to _fromDate directly, followed by a change notice.
                    if (Parameter != null && (this.FinancialYearList == null || (this.FinancialYearList != null && !this.FinancialYearList.Any())) && (Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail != null)
                        && Parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail.Any())
                    {
                        int year =1998;
                        int month = (Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null) ? Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value.Month : 1;
                        int day= (Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null) ? Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value.Day : 1;
                        // Here the locals match their names: the fixed year 1998 with the month
                        // and day of CoyFinYearStart.
                        SelectableStartDate = new DateTime(year,month,day);
                        SelectableEndDate = DateTime.Now.AddMonths(18);
                        if (_toDate.Value >= SelectableStartDate)
                        {
                            if (_fromDate.HasValue && _toDate.Value.AddYears(-1) > _fromDate.Value)
                            {
                                _fromDate = (_toDate.Value.AddYears(-1));
                                RaisePropertyChanged(() => FromDate);
                            }
                            return "";
                        }
                        return "Date Out of Range.";
                    }
                }
                else if (TransactionList != null && SelectedTransactionStateFilter == EvraTo.DataServices.Shared.Enumerations.Accounts.TransactionState.Closed)
                {
                    // Closed applies the same order check and the same two-year check as the
                    // from-date rule, so both dates show the same message for one bad range.
                    if (_fromDate.HasValue && (_toDate.Value.Date < _fromDate.Value.Date))
                    {
                        return "To Date should be greater than or equal to From Date.";
                    }
                    if (_fromDate.HasValue && _fromDate.Value <= _toDate.Value.AddYears(-2))
                    {
                        return "Closed transactions can be searched within range of 2 years.";
                    }
                }
                else if (TransactionList != null && SelectedTransactionStateFilter == EvraTo.DataServices.Shared.Enumerations.Accounts.TransactionState.Open)
                {
                    // For Open, only the order against the from date is checked.
                    if (_fromDate.HasValue && (_toDate.Value.Date < _fromDate.Value.Date))
                    {
                        return "To Date should be greater than or equal to From Date.";
                    }
                }
                return "";
            }

            else
            {
                return "To date is missing.";
            }
        }

        /// <summary>
        /// Method to set the financial year
        /// </summary>
        private void SetFinancialYear()
        {
            // Runs only when the company has at least one financial year. Otherwise, an existing
            // list is replaced by an empty one and the selected year is left unchanged.
            if (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.AccountingFinancialYears != null && Parameter.Entity.AccoutingCompanyDetails.AccountingFinancialYears.Any())
            {
                // Set Financial year list and selected month
                FinancialYearList = this.Parameter.Entity.AccoutingCompanyDetails.AccountingFinancialYears.GroupBy(x => x.AfyStartDate)
                                       .Select(group => group.FirstOrDefault()).ToList();

                // Grouping by AfyStartDate keeps the first entry for each start date, so years
                // with the same start collapse into one list item.
                if (FinancialYearList != null && FinancialYearList.Any())
                {
                    // Selects the year that starts exactly on CoyFinYearStart, or null when none
                    // matches. Either assignment runs SetFromAndToDate through the setter, which
                    // fixes or widens the date range.
                    SelectedFinancialYear = FinancialYearList.Where(x => x.AfyStartDate == Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart)
                        .ToList().FirstOrDefault();
                }
                else
                {
                    SelectedFinancialYear = null;
                }
                // After account balance navigation, this restores the navigation flag so a later
                // RefreshList takes the account balance path again.
                if (_refreshSelectedFinancialPeriod)
                {
                    IsNavigatedFromAccountBalance = true;
                }
                // Raised again because Set sends no notice when the same year, or null again, is
                // assigned.
                RaisePropertyChanged(() => SelectedFinancialYear);
            }
            else
            {
                if (FinancialYearList != null)
                {
                    // A new empty list replaces the old one, so a company without years shows an
                    // empty year selector.
                    FinancialYearList = new List<AccountingFinancialYearDetail>();
                    RaisePropertyChanged(() => FinancialYearList);
                }
            }
        }

        /// <summary>
        /// Method to set From and To date when selected financial year is changed
        /// </summary>
        private void SetFromAndToDate()
        {

            // A selected year fixes both dates and the selectable range to that year and turns off
            // the computed financial period. Otherwise, the range widens from 1998 on the company
            // year's month and day to 18 months from now, and _clearFinancialPeriod makes the date
            // setters compute a period.
            if (_selectedFinancialYear != null)
            {
                // These setters run before the flag and fields below are set. Any period they
                // compute under the previous flag is overwritten at the end of this branch.
                FromDate = _selectedFinancialYear.AfyStartDate;
                ToDate = _selectedFinancialYear.AfyEndDate;
                SelectableStartDate = _selectedFinancialYear.AfyStartDate;
                SelectableEndDate = _selectedFinancialYear.AfyEndDate;
                _clearFinancialPeriod = false;
                _financialPeriodStart = this.SelectableStartDate;
                _financialPeriodEnd = this.SelectableEndDate;
            }
            else
            {
                if (Parameter != null)
                {
                    // The same 1998-based start the validators use. The company year's month and
                    // day are used, with 1 for each when CoyFinYearStart is missing.
                    SelectableStartDate = new DateTime(1998, (Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null) ? Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value.Month : 1, (Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null) ? Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value.Day : 1);
                    SelectableEndDate = DateTime.Now.AddMonths(18);
                    _financialPeriodStart = this.SelectableStartDate;
                    _financialPeriodEnd = this.SelectableEndDate;
                    // The flag is set before FromDate and ToDate are assigned, so their setters
                    // compute the period containing each date. That replaces the wide range just
                    // copied into the period fields.
                    _clearFinancialPeriod = true;
                    // Falls back to one year ago and to now only when company details are missing.
                    // CoyFinYearStart or CoyFinYearEnd may still be null, which leaves that date
                    // empty and skips FromOrToDateChanging for it.
                    FromDate = (Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null) ? Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart : DateTime.Now.AddYears(-1);
                    ToDate = (Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null ) ? Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd : DateTime.Now;
                }
                RaisePropertyChanged(() => SelectedFinancialYear);
            }
            // Refreshes the commands and the date bindings once, after both dates and the range
            // are settled.
            RaiseCommandChanges();
        }

        private void FromOrToDateChanging(DateTime selectedDate)
        {
            // Runs only while no financial year is selected and company details exist, and only
            // for dates whose year has four digits. It steps from the company's current financial
            // year to the window of the same length that contains the date, and stores that window
            // in _financialPeriodStart and _financialPeriodEnd for the validators.
            if (selectedDate.Year.ToString().Length == 4 && _clearFinancialPeriod && this.Parameter != null && this.Parameter.Entity != null && this.Parameter.Entity.AccoutingCompanyDetails != null)
            {
                selectedDate = selectedDate.Date;
                DateTime startDate = this.Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value;
                DateTime endDate = this.Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd.Value;
                TimeSpan diff = startDate.Subtract(endDate);
                // The window length in months is the day span divided by 30.436806, rounded up.
                // For example, 1 April of year N to 31 March of N+1 spans 365 days, and 365 /
                // 30.436806 is about 11.99, which gives 12.
                int monthDifference = (int)Math.Ceiling(Math.Abs(diff.TotalDays / 30.436806));
                // A selected 29 February moves to 28 February when the company year ends on day
                // 28, so the date can match an end date that the month steps keep on the 28th.
                if (DateTime.IsLeapYear(selectedDate.Year) && selectedDate.Month == 2 && selectedDate.Day == 29)
                {
                    if (endDate.Day == 28)
                    {
                        selectedDate = selectedDate.AddDays(-1);
                    }
                }
                // Each pass shifts both ends of the window by the window length toward the date
                // until the date falls inside. With the 12-month example, a date of 15 June of N-2
                // steps back twice, to 1 April of N-2 through 31 March of N-1, and that window is
                // stored.
                while ((startDate.Year >= 1998 || endDate.Year <= DateTime.Now.AddYears(1).Year))
                {
                    // A date after the end but before the start plus the window length still
                    // belongs to this window. Its period end is then set to the start plus the
                    // length, minus one day.
                    if (selectedDate >= startDate && (selectedDate <= endDate || selectedDate < startDate.AddMonths(monthDifference)))
                    {
                        this._financialPeriodStart = startDate;
                        this._financialPeriodEnd = selectedDate > endDate ? startDate.AddMonths(monthDifference).AddDays(-1) : endDate;
                        break;
                    }

                    else if (selectedDate < startDate)
                    {
                        startDate = startDate.AddMonths(-monthDifference);
                        endDate = endDate.AddMonths(-monthDifference);
                        // When a backward step lands the end in February of a leap year and the
                        // selected date's day is 29, the end moves one day later. For example, a
                        // 28 February end becomes 29 February.
                        if (DateTime.IsLeapYear(endDate.Year))
                        {
                            if (endDate.Month == 2 && selectedDate.Day == 29)
                            {
                                endDate = endDate.AddDays(1);
                            }
                        }
                        
                    }

                    else if (selectedDate > endDate)
                    {
                        // A forward step moves both ends by the same month count, with no leap-day
                        // adjustment.
                        startDate = startDate.AddMonths(monthDifference);
                        endDate = endDate.AddMonths(monthDifference);
                    }
                }
            }
        }

        

        /// <summary>
        /// Method to refresh Main transaction list
        /// </summary>
        public void RefreshList()
        {
            // The reset runs once, until ClearSearch sets _isResultReset back to false. It
            // disposes the list and the lookup, builds a new lookup, drops the selected year
            // (which runs SetFromAndToDate's fallback) and sets the to date to today with no time.
            // TransactionList stays null until the next Search, so until then the validators skip
            // their filter checks.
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
                SelectedFinancialYear = null;
                // The fallback has just set _clearFinancialPeriod to true, so this setter
                // recomputes the period around today.
                ToDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                RaisePropertyChanged(() => SelectedFinancialYear);

            }

            // On navigation from account balance, the lookup is rebuilt, that screen's year, dates
            // and account are copied in, the matching company is picked and the search runs. Both
            // flags are then cleared, so a later refresh takes the normal path.
            if (IsNavigatedFromAccountBalance)
            {
                BindLookUpControls();
                if (AccountBalanceParameter != null && AccountBalanceParameter.Entity != null && AccountBalanceParameter.Entity.Description != null && (AccountBalanceParameter.Entity.AccountID!=null) && AccountLookup != null)
                {
                    // The year is assigned first because its setter rewrites the dates through
                    // SetFromAndToDate. The account balance dates are then written to the fields
                    // directly, so no setter recomputes them.
                    SelectedFinancialYear = AccountBalanceParameter.SelectedFinancialYear;
                    _fromDate = AccountBalanceParameter.FromDate;
                    _toDate = AccountBalanceParameter.ToDate;
                    SelectedTransactionStateFilter = TransactionState.All;
                    _refreshSelectedFinancialPeriod = true;
                    // The lookup's selection is built from the account balance entity instead of
                    // being fetched. It carries the description, account id, currency and account
                    // type.
                    AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { ChartDescription = AccountBalanceParameter.Entity.Description, AccountId = AccountBalanceParameter.Entity.AccountID, ChartCurrencyId = AccountBalanceParameter.Entity.CurrencyId, ChartType = _accountBalanceParameter.Entity.AccountType }, NavigationContext);
                    if(TransactionList != null)
                    {
                        TransactionList.SelectedAccount = AccountLookup.SelectedItem.ChartAccountDisplay;
                    }
                   
                    // The company is matched by CoyId. No match leaves it null, so Search targets
                    // Parameter's company.
                    SelectedAccountingCompanyId = (this.ParentChildCoyList != null) ? this.ParentChildCoyList.Where(x => x.CoyId == AccountBalanceParameter.selectedCoyId).FirstOrDefault() : null;
                    RaiseCommandChanges();
                    // Search still requires Validate to pass on the copied dates before it builds
                    // a request.
                    SearchCommand.Execute(null);
                }
                IsNavigatedFromAccountBalance = false;
                IsResultReset = true;
            }

        }

        /// <summary>
        /// Method to bind the lookup controls
        /// </summary>
        private void BindLookUpControls()
        {
            // A lookup is built only when the company has a chart header id. Otherwise
            // AccountLookup keeps its current value, which after the reset above is null, so
            // CanSearch stays false.
            if(Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.ChhId!=null)
            {
                // The lookup is limited to the company's chart header and to the DetailAccount
                // posting key value, with IsPayingAccount and FetchOnlyActiveAccounts both false.
                // The selection callback only refreshes the commands.
                AccountLookup = new ChartDetailAccountLookupControlViewModel(
                   NavigationContext, AccountListControl_SelectedChangedAsync, "LEDGER")
                {
                    Filter = new ChartAccountDetailRequest { ChartHeaderId = Parameter.Entity.AccoutingCompanyDetails.ChhId, ChdPosting = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.AccountType.DetailAccount), IsPayingAccount = false, FetchOnlyActiveAccounts = false }
                };
            }
        }

        /// <summary>
        /// Method that fires once the account is changed
        /// </summary>
        /// <param name="selectedItem">ChartAccountDetailResponseViewModel</param>
        private void AccountListControl_SelectedChangedAsync(ChartAccountDetailResponseViewModel selectedItem)
        {
            // Only re-evaluates the commands. Search reads the chosen account later, from
            // AccountLookup.SelectedItem.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Method to check whether the search can be executed or not
        /// </summary>
        /// <returns>true if search command is enabled</returns>
        private bool CanSearch()
        {
            // The company is not required, because Search falls back to the parent company from
            // Parameter.
            return SelectedTransactionStateFilter != null && AccountLookup != null && AccountLookup.SelectedItem != null;
        }

        /// <summary>
        /// Method to search involved in the search process
        /// </summary>
        public void Search()
        {
            // Validate must pass for both date rules. The request below reads
            // AccountLookup.SelectedItem and both date values, which CanSearch and the
            // missing-date rules require to be set.
            if (Parameter!=null && this.Validate())
            {
                TransactionConsDetailRequest searchRequest = new TransactionConsDetailRequest();
                searchRequest.AccountCode = AccountLookup.SelectedItem.AccountId;
                // With a selected company whose CoyId is X, the request targets X and
                // IsFetchSingleCoy is true. With no company, or one with a blank id,
                // IsFetchSingleCoy is false, and the request targets the selected company's id or
                // Parameter's company.
                searchRequest.CoyId = SelectedAccountingCompanyId != null ? SelectedAccountingCompanyId.CoyId : (Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null) ? Parameter.Entity.AccoutingCompanyDetails.CoyId : null;
                searchRequest.IsFetchSingleCoy = (SelectedAccountingCompanyId != null && !string.IsNullOrWhiteSpace(SelectedAccountingCompanyId.CoyId)) ? true : false;
                // The time of day is dropped and the kind set to Unspecified, so the dates go out
                // as plain calendar days.
                searchRequest.FromDate = DateTime.SpecifyKind(_fromDate.Value.Date, DateTimeKind.Unspecified);
                searchRequest.ToDate = DateTime.SpecifyKind(_toDate.Value.Date, DateTimeKind.Unspecified);
                if (SelectedTransactionStateFilter.HasValue)
                {
                    TransactionState selectedTransactionFilter = SelectedTransactionStateFilter.HasValue ? SelectedTransactionStateFilter.Value : EvraTo.DataServices.Shared.Enumerations.Accounts.TransactionState.All;
                    // The state goes out as its key value parsed to an int. The two visibility
                    // properties compare the list's filter using the same conversion.
                    searchRequest.TransactionState = int.Parse(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(selectedTransactionFilter));
                }
                // Each search builds a new list, with the request as its filter and
                // RaiseCommandChanges as its callback. OnRefreshComplete is hooked before Refresh,
                // so finishing the load clears the busy state.
                TransactionList = new TransactionConsListCollectionViewModel(NavigationContext, searchRequest, raiseCommandChanges: RaiseCommandChanges);
                TransactionList.AutoPage = true;
                TransactionList.OnRefreshComplete += OnCompleteTransactionList;
                TransactionList.Refresh();
                // SetParameters refreshes FunctionalCurrency. The visibility properties are raised
                // last because they read the new list's filter.
                SetParameters();
                TransactionList.SelectedAccount = AccountLookup.SelectedItem.ChartAccountDisplay;
                RaiseCommandChanges();
                RaisePropertyChanged(() => IsCloseTransactionsVisible);
                RaisePropertyChanged(() => IsOpenTransactionsVisible);
            }
        }

        /// <summary>
        /// Method to clear search
        /// </summary>
        private void ClearSearch()
        {
            // Clears the navigation and reset flags and the company, then reruns Refresh. Because
            // _isResultReset is false, RefreshList disposes the list and the lookup and restores
            // the default dates.
            if (Parameter != null)
            {
                _isNavigatedFromAccountBalance = false;
                _refreshSelectedFinancialPeriod = false;
                _isResultReset = false;
                if(TransactionList != null)
                {
                    TransactionList.SelectedAccount = string.Empty;
                }
                SelectedAccountingCompanyId = null;
                Refresh(Parameter);
            }
        }

        /// <summary>
        /// Method called once the transaction list refresh is complete
        /// </summary>
        private void OnCompleteTransactionList()
        {
            // Clears the busy indicator once the list signals that its load has finished.
            ClearIsBusy();
        }

        /// <summary>
        /// Method to navigate to the ledger of the selected voucher
        /// </summary>
        /// <param name="selectedVoucher">TransactionConsWrapperViewModel</param>
        private async void NavigateToLedgerAsync(TransactionConsWrapperViewModel selectedVoucher)
        {

            if (selectedVoucher != null && selectedVoucher.Entity != null)
            {
                // An AUTO voucher (after trimming and upper-casing) from a payroll, per-diem
                // accrual or overtime accrual journal needs a pay run number. Without one, a
                // warning is shown and nothing opens. The journal check compares the upper-cased
                // JournalTypeId with each key value.
                if (selectedVoucher.Entity.GltVoucher.Trim().ToUpper().Equals("AUTO") && (selectedVoucher.Entity.JournalTypeId.ToUpper().Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.Payroll)) || selectedVoucher.Entity.JournalTypeId.ToUpper().Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.PayrollPerDiemAccrual))
                        || selectedVoucher.Entity.JournalTypeId.ToUpper().Equals(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.OvertimeAccrual)))
                        )
                {
                    if (string.IsNullOrWhiteSpace(selectedVoucher.Entity.GltPayrunno))
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, Model.Messages.PayRunNumberNullMessage);
                        return;
                    }
                }


                LedgerCustomEntity editView = new LedgerCustomEntity();
                editView.VoucherNo = selectedVoucher.Entity.GltVoucher;
                // The pay run number is passed only for AUTO vouchers; other vouchers send null.
                editView.PayRunNumber = selectedVoucher.Entity.GltVoucher.Trim().ToUpper().Equals("AUTO") ? selectedVoucher.Entity.GltPayrunno : null;
                editView.CallingView = MainGridMenu.SearchForVoucher;
                editView.TransactionDate = selectedVoucher.Entity.GltDateTran;
                AccountingCompanySearchRequest request = new AccountingCompanySearchRequest { AccountingCompanyId = selectedVoucher.CoyId };             
                AccountingCompanyPreview accCompPreview = new AccountingCompanyPreview();
                // The company details and the preview are fetched one after the other. Each fetch
                // takes a fresh cancellation token and holds the busy indicator while it waits.
                AccCompanyDetail accCompEntity = await GetAccountingCompanyDetailsAsync(selectedVoucher.CoyId);                
                var result = await GetAccountCompanyAdditionalInfo(request);
                if (result != null && result.Any())
                {
                    // The first preview is used when any came back; otherwise the empty preview
                    // created above stays.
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
                // The upper-cased journal type string is mapped back to its enum member name
                // through EnumsHelper, then parsed into JournalType.
                editView.EntryType =  (EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType)Enum.Parse(typeof(EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType), EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType), selectedVoucher.Entity.JournalTypeId.ToUpper()));
                editView.HasInvoice = selectedVoucher.HasInvoice;

                // The ledger opens only when company details were loaded. The second argument
                // joins the voucher, the company id and the calling view into one key; for
                // example, voucher V1 in company C1 gives "V1C1SearchForVoucher".
                if (editView != null && editView.AccoutingCompanyDetails != null)
                {
                    VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(editView, editView.VoucherNo + editView.AccoutingCompanyDetails.CoyId + editView.CallingView.ToString());
                }
            }

        }
        /// <summary>
        /// Method to Get Ledger Company Deatils 
        /// </summary>
        private async Task<AccCompanyDetail> GetAccountingCompanyDetailsAsync(string accountingCompanyId)
        {
            ReleaseCurrentCancelationToken();
            // A fresh token is taken after the current one is released, so each request runs under
            // its own token.
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // A cancelled request ends in the empty catch and returns null. Other exceptions
                // pass through the finally block to the caller.
                return await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(accountingCompanyId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs in every case, so each AddIsBusy is paired with one RemoveIsBusy.
                RemoveIsBusy();
            }

            return null;
        }
    
        /// <summary>
        /// Method to perform the search to get the Account company per row level
        /// </summary>
        /// <param name="request">AccountingCompanySearchRequest</param>
        /// <returns>List of AccountingCompanyPreview</returns>
        private async Task<List<AccountingCompanyPreview>> GetAccountCompanyAdditionalInfo(AccountingCompanySearchRequest request)
        {
            // Starts with an empty list, so callers get an empty result when the request is
            // cancelled or the service returns nothing.
            List<AccountingCompanyPreview> response = new List<AccountingCompanyPreview>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // The search is wrapped in a vessel menu item carrying the company id, together
                // with a default paged request.
                var userMenuItem = new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem { UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel, DisplayText = null, Identifier = request.AccountingCompanyId };
               var req = new CorePagedRequest<GetActiveAccCompanyByRolePagedRequest>(new EvraTo.DataServices.Shared.Contracts.PagedRequest(), new GetActiveAccCompanyByRolePagedRequest { MenuItem = userMenuItem, SearchRequest = request });
                EvraTo.DataServices.Shared.PagedResponse<List<AccountingCompanyPreview>> details = await VMService.DataService.AccountsServiceCoreAPI.GetActiveAccCompanyByRolePaged(req, token);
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
        /// Method to show the invoice details
        /// </summary>
        /// <param name="selectedInvoice">TransactionConsWrapperViewModel</param>
        private void ShowInvoiceDetails(TransactionConsWrapperViewModel selectedInvoice)
        {
            if (selectedInvoice != null && selectedInvoice.Entity != null && !string.IsNullOrEmpty(selectedInvoice.Entity.CoyId) && !string.IsNullOrEmpty(selectedInvoice.Entity.GltVoucher) && selectedInvoice.HasInvoice)
            {
                // Intercompany transfer journals, consol or finance, open the consolidated AR
                // invoice dialog with a parameter dictionary. All other journals open the invoice
                // main dialog for the row's company and voucher.
                if (selectedInvoice.JournalTypeId == EnumsHelper.GetKeyValue(JournalType.IntercompanyTransferConsol) || selectedInvoice.JournalTypeId == EnumsHelper.GetKeyValue(JournalType.IntercompanyTransferFinance))
                {
                    Dictionary<string, object> param = new Dictionary<string, object> {
                        {"AccountingCompanyId",selectedInvoice.Entity.CoyId},
                        {"VoucherNo",selectedInvoice.Entity.GltVoucher},
                        {"InvoiceHeaderId",null},
                        {"AllowToCreateOrReplyToMemo",VMService.ModuleService.GetSecurityKey("Ledger", "CA6A45C9-B5D0-4FB9-93B1-C69B81A2F940").Permission },
                        {"ShowVchat",false }
                    };
                    VMService.ModuleNavigationService.Common.VesselConsolidatedARInvoiceDialog(NavigationContext, param);
                }
                else
                {

                    VMService.ModuleNavigationService.Common.InvoiceMainDialogView(NavigationContext, selectedInvoice.Entity.CoyId, selectedInvoice.Entity.GltVoucher, null, true);
                }
            }

        }

        /// <summary>
        /// Method to show the parent invoice details
        /// </summary>
        /// <param name="selectedInvoice">TransactionConsWrapperViewModel</param>
        private void ShowParentInvoiceDetails(TransactionConsWrapperViewModel selectedInvoice)
        {
            if (selectedInvoice != null && selectedInvoice.HasParentInvoice && selectedInvoice.Entity != null)
            {
                // The parent voucher type picks the dialog. Sales opens the invoice main dialog
                // for the parent company and voucher, passing an AccountsPayable permission flag.
                // Ledger opens the AR dialog. Any other type does nothing.
                if (selectedInvoice.Entity.ParentVoucherType == EnumsHelper.GetKeyValue(AccountsSourceType.Sales))
                {
                    VMService.ModuleNavigationService.Common.InvoiceMainDialogView(NavigationContext, selectedInvoice.Entity.ParentVoucherCoy, selectedInvoice.Entity.ParentVoucherNo, null, VMService.ModuleService.GetSecurityKey("AccountsPayable", "30359BA7-EB99-49E3-B0CD-8578BF955B13").Permission);
                }
                else if (selectedInvoice.Entity.ParentVoucherType == EnumsHelper.GetKeyValue(AccountsSourceType.Ledger))
                {
                    Dictionary<string, object> param = new Dictionary<string, object> {
                        {"AccountingCompanyId",selectedInvoice.Entity.ParentVoucherCoy},
                        {"VoucherNo",selectedInvoice.Entity.ParentVoucherNo},
                        {"InvoiceHeaderId",null},
                        {"AllowToCreateOrReplyToMemo",VMService.ModuleService.GetSecurityKey("Ledger", "CA6A45C9-B5D0-4FB9-93B1-C69B81A2F940").Permission },
                        {"ShowVchat",false }
                    };
                    VMService.ModuleNavigationService.Common.VesselConsolidatedARInvoiceDialog(NavigationContext, param);
                }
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
                // The company details come from Parameter and are null when it has no entity.
                var companyDetails = Parameter != null && Parameter.Entity != null ? Parameter.Entity.AccoutingCompanyDetails : null;
                VMService.ModuleNavigationService.Ledger.TransactionEditDialogueView(NavigationContext, MappingGLTransaction(selectedTransaction.Entity), null, false, AccountingCompanyType.Vessel, false, companyDetails);
            }
        }

        /// <summary>
        /// Method to mapping the Vessel Transaction Details to View Model
        /// </summary>
        /// <param name="entity">TransactionConsDetailResponse</param>
        /// <returns>GeneralLedgerTransactionDetail</returns>
        public GeneralLedgerTransactionDetail MappingGLTransaction(TransactionConsDetailResponse entity)
        {
            // Copies the fields one to one, except that Text and Reference go to GltText and
            // GltRef. The four journal fields form a nested JournalTypeDetail. A null entity
            // returns null.
            if (entity != null)
            {
                return new GeneralLedgerTransactionDetail
                {
                    CoyId = entity.CoyId,
                    GltId = entity.GltId,
                    GltVoucher = entity.GltVoucher,
                    GltAmountOrig = entity.GltAmountOrig,
                    GltAmountBase = entity.GltAmountBase,
                    CurId = entity.CurId,
                    JournalType = new JournalTypeDetail { JrnType = entity.JournalTypeId, JrnShortDesc = entity.JournalShortDesc, JrnDesc = entity.JournalTypeDescription, JrnCategory = entity.JournalCategory },
                    GltDateTran = entity.GltDateTran,
                    DocumentCount = entity.DocumentCount,
                    InvoiceDocumentId = entity.InvoiceDocumentId,
                    InvoiceEttId = entity.InvoiceEttId,
                    GltText = entity.Text,
                    GltRef = entity.Reference,
                    GltPayrunno= entity.GltPayrunno,
                };
            }

            return null;

        }

        /// <summary>
        /// Method to Set parameters from parent dto to Auxliarry Transation Child Page
        /// </summary>
        public void SetParameters()
        {
            // Reads the company from LedgerParameterForAuxTransaction, which Refresh sets; it does
            // not read Parameter.
            if (LedgerParameterForAuxTransaction != null && LedgerParameterForAuxTransaction.Entity != null && LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails != null)
            {
                FunctionalCurrency = LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails.CoyCurr;
                // Set has already raised a notice if the value changed; this raise notifies even
                // when the currency stays the same.
                RaisePropertyChanged(() => FunctionalCurrency);
            }
        }

        /// <summary>
        /// Represents the action to raise the command changes
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Only commands created so far are refreshed, which keeps this safe to call before the
            // view first reads them.
            if (_searchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            if (_viewSalesInvoiceCommand != null)
            {
                _viewSalesInvoiceCommand.RaiseCanExecuteChanged();
            }

            if (_viewPurchaseInvoiceCommand != null)
            {
                _viewPurchaseInvoiceCommand.RaiseCanExecuteChanged();
            }
            // These raises make the bindings re-read the state filter, both dates and the list's
            // selected account, along with their validation messages.
            RaisePropertyChanged(() => SelectedTransactionStateFilter);
            RaisePropertyChanged(() => FromDate);
            RaisePropertyChanged(() => ToDate);
            RaisePropertyChanged(() => TransactionList.SelectedAccount);
        }


        /// <summary>
        /// Method to export transaction list
        /// </summary>
        /// <param name="dataGrid">VGridView</param>
        private async void ExportTransactionList(VGridView dataGrid)
        {
            // A null grid is ignored. Any exception from the export is caught here and shown as an
            // error alert.
            if (dataGrid != null)
            {
                try
                {
                    await ExportTransactionListAsync(dataGrid);
                }
                catch (Exception ex)
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, ex.Message);
                }
            }
        }

        /// <summary>
        /// Method to export transaction list
        /// </summary>
        /// <param name="dataGrid">VGridView</param>
        private async Task ExportTransactionListAsync(VGridView dataGrid)
        {
            // The culture is switched first, so dates and numbers in the workbook follow the
            // grid's language. The finally block below restores it after the download.
            SetCulture(dataGrid);
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            // The name uses the short date with slashes and backslashes replaced by dashes, plus
            // the hour, minute and second without padding. For example, at 14:03:07 the time part
            // is "14-3-7".
            string fileName = string.Format("Transaction_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            Stream outputStream = new MemoryStream();

            // The same grid is passed twice: as a RadGridView for columns and items, and as a
            // VGridView for its ItemsSource check.
            Workbook workbook = CreateWorkbook(dataGrid, dataGrid) ;

            formatProvider.Export(workbook, outputStream);

            // The stream is rewound so the download reads the workbook from its first byte.
            outputStream.Seek(0, SeekOrigin.Begin);
            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = outputStream;
            // The file name gets the first extension the xlsx provider supports.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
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
            // Only a non-empty path from the document service shows the success message and opens
            // the file with its associated application.
            if (!string.IsNullOrEmpty(path))
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Data exported successfully");
                Process.Start(path);
            }
        }

        /// <summary>
        /// Represents the culture
        /// </summary>
        /// <param name="dataGrid">VGridView</param>
        private void SetCulture(VGridView dataGrid)
        {
            // The culture is switched only when the grid respects its localization language and
            // that culture's name differs, ignoring case, from the current one. Otherwise
            // _cultureToRestore is left as it is.
            if (dataGrid != null && dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo newCulture = null;

                newCulture = dataGrid.Language.GetSpecificCulture();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, newCulture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = newCulture;
                }
            }
        }

        /// <summary>
        /// Represents the restore culture
        /// </summary>
        private void RestoreCulture()
        {
            if (_cultureToRestore != null)
            {
                // Puts back the saved culture and forgets it, so a second call does nothing.
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Method to create workbook for excel export
        /// </summary>
        /// <param name="grid">RadGridView</param>
        /// <param name="dataGrid">VGridView</param>
        /// <returns>Workbook</returns>
        private Workbook CreateWorkbook(RadGridView grid, VGridView dataGrid)
        {
            var workbook = new Workbook();
            var sheet = workbook.Worksheets.Add();
            // History is turned off so building the sheet records no undo steps.
            workbook.History.IsEnabled = false;
            // Only bound columns are exported, in display order. Sheet column i therefore matches
            // columns[i] for width, format, header and data.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
           
            
            sheet = SpreadsheetHelper.SetWidthOfColumns(sheet, grid.GroupDescriptors.Count, columns);
            SetFormatForColumn(sheet, columns);
            var startRowIndex = 0;
            // When headers are shown, startRowIndex becomes 1. AddDataRows then adds 2, so data
            // starts at row index 3, below the title in rows 0 and 1 and the headers in row 2.
            if (grid.ShowColumnHeaders)
            {
                this.AddHeaderRow(workbook, sheet, grid.GroupDescriptors.Count, columns);
                startRowIndex = 1;
            }
            AddDataRows(workbook, sheet, startRowIndex, 0, grid.Items, columns, dataGrid);
            return workbook;
        }

        /// <summary>
        /// Method to set format for columns
        /// </summary>
        /// <param name="worksheet">Worksheet</param>
        /// <param name="columns">IList</param>
        private void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            ThemableFontFamily font = new ThemableFontFamily(new FontFamily("Arial"));
            // Column formats are set by position, so hidden grid columns stay in the sheet and the
            // indexes still line up.
            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(font);
                worksheet.Columns[i].SetIsWrapped(true);
                // 8 points becomes about 10.67 pixels through PointToPixelConverter.
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                // A column hidden in the grid is kept in the sheet but hidden.
                worksheet.Columns[i].SetHidden(!columns[i].IsVisible);
                System.Windows.TextAlignment columnTextAlignment =  columns[i].TextAlignment;
                // Left and Right map directly; Center, Justify and any other value map to center.
                if (columnTextAlignment == System.Windows.TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (columnTextAlignment == System.Windows.TextAlignment.Right)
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
        /// Method to add the Header Row of the excel sheet in exporting
        /// </summary>
        /// <param name="workbook">RadWorkbook</param>
        /// <param name="worksheet">RadWorksheet</param>
        /// <param name="numberOfGroupDescriptors">int</param>
        /// <param name="columns">List of GridViewColumn</param>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // The passed group count is replaced by zero, so startColumnIndex is zero and the
            // headers start in the first column.
            numberOfGroupDescriptors = 0;
            int startColumnIndex = numberOfGroupDescriptors > 0 ? numberOfGroupDescriptors - 1 : numberOfGroupDescriptors;
            // Sets row index 3 to 60 points, which is 80 pixels.
            worksheet.Rows[3].SetHeight(new Telerik.Windows.Documents.Spreadsheet.Model.RowHeight(PointToPixelConverter(60.0), true));
            // The style is registered by name and then applied to each header cell by that name.
            CellStyle headerRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            headerRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerRowStyle);

            for (int i = 0; i < columns.Count; i++)
            {               
                // A TextBlock header exports its Text, and any other non-null header exports its
                // ToString. A null header cell gets only the style.
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[2, startColumnIndex + i].SetValue((columns[i].Header as TextBlock).Text);
                }
                else
                {
                    if (columns[i].Header != null)
                    {
                        worksheet.Cells[2, startColumnIndex + i].SetValue(columns[i].Header.ToString());
                    }
                }

                worksheet.Cells[2, startColumnIndex + i].SetStyleName("GridHeaderRowStyle");
            }          
        }

        /// <summary>
        /// Method to add the Data Row of the grid in export
        /// </summary>
        /// <param name="workbook">RadWorkbook</param>
        /// <param name="worksheet">RadWorksheet</param>
        /// <param name="startRowIndex">int</param>
        /// <param name="startColumnIndex">int</param>
        /// <param name="items">IList</param>
        /// <param name="columns">List of GridViewColumn</param>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns, VGridView dataGrid)
        {

            // The data style is registered once per workbook and applied by name to every data
            // cell below.
            CellStyle headerRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            headerRowStyle = SpreadsheetHelper.SetGridDataRowStyle(headerRowStyle);
            // The title cell is merged across rows 0 and 1 and across every exported column, then
            // set bold at size 16.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, columns.Count- 1)].Merge();
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
            CellSelection titleRow = worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)];
            // The title holds both dates as "dd MMM yyyy", the state name (All when none is
            // selected) and the account display text.
            titleRow.SetValue(string.Format("TRANSACTIONS   \n From Date  -  {0}     To Date  -  {1}     State  -  {2}     Account Code  -  {3}", _fromDate.HasValue ? _fromDate.Value.Date.ToString("dd MMM yyyy") : "", _toDate.HasValue ? _toDate.Value.Date.ToString("dd MMM yyyy") : "", SelectedTransactionStateFilter.HasValue ? SelectedTransactionStateFilter.Value : EvraTo.DataServices.Shared.Enumerations.Accounts.TransactionState.All, (AccountLookup!= null && AccountLookup.SelectedItem!=null) ? AccountLookup.SelectedItem.ChartAccountDisplay : "")); 
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            PatternFill fill = new PatternFill(PatternType.Solid, System.Windows.Media.Colors.White, System.Windows.Media.Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(fill);
            // Row 2, the header row, gets 30 points and every other row gets 20 points, before the
            // cells of that row are filled.
            for (int x = 0; x < items.Count+3; x++)
            {
                if (x == 2)
                {
                    worksheet.Rows[x].SetHeight(new Telerik.Windows.Documents.Spreadsheet.Model.RowHeight(PointToPixelConverter(30.0), true));
                }
                else
                {
                    worksheet.Rows[x].SetHeight(new Telerik.Windows.Documents.Spreadsheet.Model.RowHeight(PointToPixelConverter(20.0), true));
                }
                // Data is written only when the grid has an ItemsSource; otherwise only the title,
                // headers and row heights are set.
                if (dataGrid.ItemsSource != null)
                {
                    for (int i = 0; i < columns.Count; i++)
                    {
                        // The value is read through the column's own binding for this item.
                        object cellValue = columns[i].GetValueForItem(items[x]);

                        if (cellValue != null && cellValue is DateTime)
                        {
                            // Dates become short-date text in the current thread culture, which
                            // SetCulture may have switched.
                            cellValue = ((DateTime)cellValue).Date.ToShortDateString();
                        }

                        if (cellValue != null && cellValue is decimal)
                        {
                            // Decimal.Round with no mode uses banker's rounding, so 2.345 becomes
                            // 2.34 and 2.355 becomes 2.36.
                            cellValue = Decimal.Round((decimal)cellValue,2);
                        }

                        // The row offset skips the title and header rows. With headers, the first
                        // item lands at row index 3; without headers, it lands at row index 2.
                        int rowIndex = startRowIndex + x + 2;
                        int columnIndex = startColumnIndex + i;
                        if (cellValue != null && cellValue is decimal) 
                        {
                            double doubleValue = 0;
                            doubleValue = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                            // Numbers are stored as doubles with thousands separators and two
                            // decimals; for example, 1234.5 shows as 1,234.50.
                            worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat("#,##0.00"));
                            worksheet.Cells[rowIndex, columnIndex].SetValue(doubleValue);
                        }
                        else
                        {
                            // Other values use the text format "@", so the spreadsheet keeps them
                            // as typed; for example, a code with leading zeros stays text.
                            worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat("@"));
                            string replaceStr = "";
                            worksheet.Cells[rowIndex, columnIndex].SetValue(cellValue != null ? Regex.Replace(cellValue.ToString(), replaceStr, "", RegexOptions.Compiled) : null);
                        }
                        worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                    }
                }
            }            
        }

        /// <summary>
        /// Method to convert double point to Pixel
        /// </summary>
        /// <param name="point">double</param>
        /// <returns>Converted double</returns>
        private static double PointToPixelConverter(double point)
        {
            // One point is four thirds of a pixel at 96 DPI, so 20 points gives about 26.67
            // pixels.
            return point / 0.75;
        }

        /// <summary>
        /// Method to clear filters on grid
        /// </summary>
        /// <param name="dataGrid">VGridView</param>
        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Notifications are suspended so clearing each column's filter does not refilter
                // the grid once per column. The grid updates once when notifications resume.
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (var item in dataGrid.Columns)
                {
                    item.ClearFilters();
                }

                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Method to check if Sales invoice can be viewed or not
        /// </summary>
        /// <returns>boolean value stating whether Sales invoice can be viewed or not</returns>
        private bool CanViewSalesInvoice()
        {
            // Needs exactly one selected row with the UnInvoicedRevenue journal and the voucher
            // exactly "AUTO". Unlike NavigateToLedgerAsync, this check does not trim or upper-case
            // the voucher.
            return TransactionList != null
                && TransactionList.Any()
                && TransactionList.SelectedItems != null
                && TransactionList.SelectedItems.Count == 1
                && TransactionList.SelectedItems.FirstOrDefault() != null
                && TransactionList.SelectedItems.FirstOrDefault().JournalTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.UnInvoicedRevenue)
                && TransactionList.SelectedItems.FirstOrDefault().GltVoucher == "AUTO";
        }

        /// <summary>
        /// Method to view Sales invoice
        /// </summary>
        private void ViewSalesInvoice()
        {
            // The rule is checked again, so nothing opens if the selection no longer qualifies.
            if (CanViewSalesInvoice())
            {
                if (LedgerParameterForAuxTransaction != null && LedgerParameterForAuxTransaction.Entity != null && LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails != null)
                {
                    // The currency and company come from LedgerParameterForAuxTransaction, while
                    // the pay run number comes from the selected row. IsViewPurchaseInvoice false
                    // picks the sales view.
                    Dictionary<string, object> parameters = new Dictionary<string, object>()
                    {
                        {"BaseCurrency", LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails.CoyCurr},
                        {"CoyId", LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails.CoyId},
                        {"PayRunNum", TransactionList.SelectedItems.FirstOrDefault().GltPayrunno},
                        {"IsViewPurchaseInvoice", false }
                    };

                    VMService.ModuleNavigationService.Ledger.ViewInvoiceConsolidatedDialogView(NavigationContext, parameters);
                }
            }
        }

        /// <summary>
        /// Method to check whether can view purchase invoice or not
        /// </summary>
        /// <returns>boolean value stating whether this method can perform the viewing of purchase invoice</returns>
        private bool CanViewPurchaseInvoice()
        {
            // Like CanViewSalesInvoice, but the journal must be Payroll or PayrollPerDiemAccrual.
            return TransactionList != null
                && TransactionList.Any()
                && TransactionList.SelectedItems != null
                && TransactionList.SelectedItems.Count == 1
                && TransactionList.SelectedItems.FirstOrDefault() != null
                && (TransactionList.SelectedItems.FirstOrDefault().JournalTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.Payroll)
                || TransactionList.SelectedItems.FirstOrDefault().JournalTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.JournalType.PayrollPerDiemAccrual))
                && TransactionList.SelectedItems.FirstOrDefault().GltVoucher == "AUTO";
        }

        /// <summary>
        /// Method to view purchase invoice
        /// </summary>
        private void ViewPurchaseInvoice()
        {
            if (CanViewPurchaseInvoice())
            {
                if (LedgerParameterForAuxTransaction != null && LedgerParameterForAuxTransaction.Entity != null && LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails != null)
                {
                    // Sends the same parameters as the sales view, but IsViewPurchaseInvoice true
                    // picks the purchase view.
                    Dictionary<string, object> parameters = new Dictionary<string, object>()
                    {
                        {"BaseCurrency", LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails.CoyCurr},
                        {"CoyId", LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails.CoyId},
                        {"PayRunNum", TransactionList.SelectedItems.FirstOrDefault().GltPayrunno},
                        {"IsViewPurchaseInvoice", true }
                    };

                    VMService.ModuleNavigationService.Ledger.ViewInvoiceConsolidatedDialogView(NavigationContext, parameters);
                }
            }
        }
        #endregion

        #region Base Methods

        /// <summary>
        /// Represents the base clean up action
        /// </summary>
        public override void Cleanup()
        {
            AccountBalanceParameter = null;
            if (this.TransactionStateFilter != null && this.TransactionStateFilter.Any())
            {
                this.TransactionStateFilter.Clear();
                this.TransactionStateFilter = null;
            }

            if (_accountLookup != null)
            {
                _accountLookup.Cleanup();
                _accountLookup = null;
            }

            if (_transactionList != null)
            {
                // The handler is detached before cleanup, so a late load completion does not call
                // back into this tab.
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
            if (_parentChildCoyList != null)
            {
                _parentChildCoyList.Clear();
                _parentChildCoyList = null;

            }

            _selectedAccountingCompanyId = null;

            // The command fields are set to null, so any later read of these properties builds new
            // commands.
            _searchCommand = null;
            _clearSearchCommand = null;
            _navigateTransactionCommand = null;
            _showParentInvoiceDetailsCommand = null;
            _viewPurchaseInvoiceCommand = null;
            _viewSalesInvoiceCommand = null;
            // The base cleanup runs last, after this tab has released its lists, lookup and
            // commands.
            base.Cleanup();
        }
        #endregion
    }
}
