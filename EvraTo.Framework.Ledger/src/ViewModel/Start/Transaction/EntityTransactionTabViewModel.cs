#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using Telerik.Windows.Documents.Spreadsheet.Utilities;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using static EvraTo.Framework.Common.Module.Constant;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;

using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Ledger.ViewModel.Start.AccountBalance;
using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;
#endregion

namespace EvraTo.Framework.Ledger.ViewModel.Start.Transaction
{
    public class EntityTransactionTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        #region Private and Protected Members

        /// <summary>
        /// The years come from the company details, grouped by AfyStartDate so that only the first
        /// entry for each start date is kept; the validators treat a null list and an empty list
        /// the same way.
        /// </summary>
        private List<AccountingFinancialYearDetail> _financialYearList;
        private AccountingFinancialYearDetail _selectedFinancialYear;

        /// <summary>
        /// Carries the account, dates, financial year, auxiliaries and currency type handed over
        /// from the account-balance tab; RefreshList replays it, and Search uses its CurrencyType,
        /// when present, to decide the local-currency flag.
        /// </summary>
        private AccountBalanceViewModelWrapper _accountBalanceParameter;

        /// <summary>
        /// While true, the next RefreshList replays AccountBalanceParameter, and
        /// AccountListControl_SelectedChanged returns early so the replayed account does not
        /// trigger a fresh auxiliary fetch.
        /// </summary>
        private bool _isNavigatedFromAccountBalance = false;

        /// <summary>
        /// False means the next RefreshList performs the full reset, clearing the list, lookup and
        /// auxiliaries and resetting the dates; RefreshList then sets it true, and ClearSearch sets
        /// it back to false.
        /// </summary>
        private bool _isResultReset = false;

        private ObservableCollection<Auxiliary> _applicableAccountAuxiliaries;
        private Auxiliary? _selectedApplicableAccountAxiliary;
        /// <summary>
        /// Values for the selected auxiliary, filled asynchronously by FillAuxiliaryValues; the
        /// list is null until fetched and again after the auxiliary is cleared.
        /// </summary>
        private List<AuxiliaryResponse> _auxiliaryValues;
        private AuxiliaryResponse _selectedAuxiliaryValue;
        private EntityTransactionListControlViewModel _transactionListControl;
        private List<TransactionState> _transactionStateFilter;
        private DateTime? _fromDate;
        /// <summary>
        /// Starts at the current moment; RefreshList later replaces it with today's date at
        /// midnight.
        /// </summary>
        private DateTime? _toDate = DateTime.Now;
        /// <summary>
        /// Lower limit offered to the date pickers and checked by the open-state validators; it
        /// comes from the selected financial year or, with none selected, from the company's
        /// financial-year month and day in the fixed year written in the code.
        /// </summary>
        private DateTime _selectableStartDate;
        /// <summary>
        /// Upper limit for the pickers: the selected year's end, or 18 months after now when no
        /// year is selected.
        /// </summary>
        private DateTime _selectableEndDate;
        private ChartDetailAccountLookupControlViewModel _accountLookup;
        private LedgerDocumentCollectionViewModel _voucherDocumentList;
        /// <summary>
        /// True only when no financial year is selected, set in the SelectedFinancialYear setter
        /// while Parameter is present; it enables the rolling period window held in
        /// _financialPeriodStart and _financialPeriodEnd, which FromOrToDateChanging moves and the
        /// open-state validators enforce.
        /// </summary>
        private bool _clearFinancialPeriod;
        private DateTime _financialPeriodStart;
        private DateTime _financialPeriodEnd;
        /// <summary>
        /// Set by RefreshList after an account-balance replay; SetFinancialYear then turns
        /// IsNavigatedFromAccountBalance back on, so each later Refresh replays the same handover
        /// until ClearSearch resets this flag.
        /// </summary>
        private bool _refreshSelectedFinancialPeriod;
        /// <summary>
        /// GetDocuments refuses a bulk download when more document records than this come back.
        /// </summary>
        private const int MaximumDocumentDownloadRecords = 2000;

        /// <summary>
        /// Company id from the last Refresh, used in document id requests, the auxiliary edit
        /// dialog and the export file name.
        /// </summary>
        private string _coy_Id;
        /// <summary>
        /// Title text for the export: the company-and-name display for AsCity companies, and the
        /// short name for all others.
        /// </summary>
        private string _coyIdShortName;

        /// <summary>
        /// Culture replaced by SetCulture for an export; RestoreCulture puts it back and nulls this
        /// field, so a null value means there is nothing to restore.
        /// </summary>
        private CultureInfo _cultureToRestore;
        private DateTime _allowedDate;
        /// <summary>
        /// True only while RefreshList runs the replayed search; it is set back to false straight
        /// afterwards.
        /// </summary>
        private bool _isServiceCall = false;
        /// <summary>
        /// Account id and description captured at Search time, so the auxiliary edit dialog names
        /// the account of the listed rows even if the lookup selection changes later.
        /// </summary>
        private string _editAuxiliaryHeaderDesc;
        #endregion

        public List<AccountingFinancialYearDetail> FinancialYearList
        {
            get
            {
                return _financialYearList;
            }
            set
            {
                Set(() => FinancialYearList, ref _financialYearList, value);
            }
        }

        public AccountingFinancialYearDetail SelectedFinancialYear
        {
            get
            {
                return _selectedFinancialYear;
            }
            // Choosing a year writes its start and end straight into _fromDate and _toDate. This
            // bypasses the FromDate and ToDate setters, so FromOrToDateChanging does not run. The
            // year also becomes both the selectable range and the period window, and the rolling
            // window is turned off. The change notifications at the end make the pickers show the
            // new dates and re-query the commands.
            set
            {
                Set(() => SelectedFinancialYear, ref _selectedFinancialYear, value);

                if (value != null)
                {
                    _fromDate = value.AfyStartDate;
                    _toDate = value.AfyEndDate;
                    SelectableStartDate = value.AfyStartDate;
                    SelectableEndDate = value.AfyEndDate;
                    _clearFinancialPeriod = false;
                    _financialPeriodStart = SelectableStartDate;
                    _financialPeriodEnd = SelectableEndDate;
                }
                else
                {
                    // With no year selected, the pickers open up from the company's financial-year
                    // month and day in the fixed year in code to 18 months after now. The rolling
                    // window is enabled and the dates fall back to the company's current financial
                    // year. For a start on 1 April, the lower bound is 1 April of that fixed year;
                    // a missing start falls back to 1 January.
                    if (Parameter != null)
                    {
                        SelectableStartDate = new DateTime(1998, Parameter.Entity?.AccoutingCompanyDetails?.CoyFinYearStart?.Month ?? 1, Parameter.Entity?.AccoutingCompanyDetails?.CoyFinYearStart?.Day ?? 1);
                        SelectableEndDate = System.DateTime.Now.AddMonths(18);
                        _financialPeriodStart = SelectableStartDate;
                        _financialPeriodEnd = SelectableEndDate;
                        _clearFinancialPeriod = true;
                        // These two lines require Parameter.Entity.AccoutingCompanyDetails to be
                        // present.
                        _fromDate = Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart;
                        _toDate = Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd;
                    }
                    // Set raises a notification only when the value changes, so this extra
                    // notification refreshes the bindings even when the value was already null.
                    RaisePropertyChanged(() => SelectedFinancialYear);
                }
                RaisePropertyChanged(() => FromDate);
                RaisePropertyChanged(() => ToDate);
                // Re-querying SearchCommand reruns CanSearch, which validates the dates against
                // the bounds just set.
                RaiseCommandChanges();
            }
        }

        public AccountBalanceViewModelWrapper AccountBalanceParameter
        {
            get
            {
                return _accountBalanceParameter;
            }

            set
            {
                Set(() => AccountBalanceParameter, ref _accountBalanceParameter, value);
            }
        }

        public bool IsNavigatedFromAccountBalance
        {
            get
            {
                return _isNavigatedFromAccountBalance;
            }

            set
            {
                Set(() => IsNavigatedFromAccountBalance, ref _isNavigatedFromAccountBalance, value);
            }
        }

        public bool IsResultReset
        {
            get
            {
                return _isResultReset;
            }

            set
            {
                Set(() => IsResultReset, ref _isResultReset, value);
            }
        }

        public ObservableCollection<Auxiliary> ApplicableAccountAuxiliaries
        {
            get
            {
                return _applicableAccountAuxiliaries;
            }
            set
            {
                Set(() => ApplicableAccountAuxiliaries, ref _applicableAccountAuxiliaries, value);
            }
        }
        public Auxiliary? SelectedApplicableAccountAxiliary
        {
            get
            {
                return _selectedApplicableAccountAxiliary;
            }
            // Picking an auxiliary starts FillAuxiliaryValues without awaiting it, so the setter
            // returns at once and AuxiliaryValues is replaced when the call completes. Clearing
            // the auxiliary empties and drops the value list. FillApplicableAuxiliaries sets this
            // property to null after each fill.
            set
            {
                Set(() => SelectedApplicableAccountAxiliary, ref _selectedApplicableAccountAxiliary, value);
                if (value.HasValue)
                {
                    Task.WhenAll(FillAuxiliaryValues());
                }
                else
                {
                    if (AuxiliaryValues != null)
                    {
                        AuxiliaryValues.Clear();
                        AuxiliaryValues = null;
                    }
                }
            }
        }
        public List<AuxiliaryResponse> AuxiliaryValues
        {
            // Reading the list while it is null and an auxiliary is selected starts a background
            // fetch and returns null for now; the later assignment raises PropertyChanged, so
            // bindings then read the filled list.
            get
            {
                if (_auxiliaryValues == null && _selectedApplicableAccountAxiliary.HasValue)
                {
                    Task.WhenAll(FillAuxiliaryValues());
                }
                return _auxiliaryValues;
            }
            set
            {
                Set(() => AuxiliaryValues, ref _auxiliaryValues, value);
            }
        }
        /// <summary>
        /// Computed from AuxiliaryValues and never raised by its setter, so code that replaces the
        /// list raises this explicitly, as FillAuxiliaryValues and
        /// AccountListControl_SelectedChanged do.
        /// </summary>
        public bool IsAuxiliaryValuesHasItems
        {
            get { return AuxiliaryValues != null && AuxiliaryValues.Count() > 0; }
        }
        public AuxiliaryResponse SelectedAuxiliaryValue
        {
            get
            {
                return _selectedAuxiliaryValue;
            }
            set
            {
                Set(() => SelectedAuxiliaryValue, ref _selectedAuxiliaryValue, value);
            }
        }

        public EntityTransactionListControlViewModel TransactionListControl
        {
            get { return _transactionListControl; }

            set
            {
                Set(() => TransactionListControl, ref _transactionListControl, value);
            }
        }

        /// <summary>
        /// Options for the state picker; the selected state itself lives on TransactionListControl
        /// and decides which date rules apply.
        /// </summary>
        public List<TransactionState> TransactionStateFilter
        {
            get
            {
                return _transactionStateFilter;
            }
            set
            {
                Set(() => TransactionStateFilter, ref _transactionStateFilter, value);
            }
        }
        public DateTime? FromDate
        {
            get { return _fromDate; }
            // Each non-null pick first moves the rolling period window to the period that contains
            // it, which happens only while no financial year is selected, and then refreshes the
            // command states. When validation runs, the validator registered for FromDate checks
            // the value against that window.
            set
            {
                Set(() => FromDate, ref _fromDate, value);

                if (value.HasValue && value.HasValue)
                {
                    FromOrToDateChanging(value.Value);
                }

                RaiseCommandChanges();
            }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            // Same flow as FromDate: the window follows whichever of the two dates was picked
            // last, so picking ToDate in another period moves the window and can make the current
            // FromDate fail validation.
            set
            {
                Set(() => ToDate, ref _toDate, value);

                if (value.HasValue && value.HasValue)
                {
                    FromOrToDateChanging(value.Value);
                }

                RaiseCommandChanges();
            }
        }

        public DateTime SelectableStartDate
        {
            get { return _selectableStartDate; }
            set
            {
                Set(() => SelectableStartDate, ref _selectableStartDate, value);

            }
        }

        public DateTime SelectableEndDate
        {
            get { return _selectableEndDate; }
            set
            {
                Set(() => SelectableEndDate, ref _selectableEndDate, value);
            }
        }

        public ChartDetailAccountLookupControlViewModel AccountLookup
        {
            get { return _accountLookup; }
            set
            {
                Set(() => AccountLookup, ref _accountLookup, value);
            }
        }

        public LedgerDocumentCollectionViewModel VoucherDocumentList
        {
            get
            {
                return _voucherDocumentList;
            }

            set
            {
                Set(() => VoucherDocumentList, ref _voucherDocumentList, value);
            }
        }

        /// <summary>
        /// True when the user holds either of two ledger security keys and the last search ran with
        /// state All. It reads SearchFilters, which Search rebuilds, so it follows the executed
        /// search rather than the current picker, and it is raised again at the end of Search.
        /// </summary>
        public bool IsCloseTransactionsVisible
        {
            get
            {
                return (VMService.ModuleService.GetSecurityKey(Modules.Ledger.ToString(),
                                     "8E1A3E63-1482-4810-8338-BE36C226C656").Permission ||
                        VMService.ModuleService.GetSecurityKey(Modules.Ledger.ToString(),
                                     "C42F8997-4382-4C29-815E-397CD89652E5").Permission) &&
                       TransactionListControl != null && TransactionListControl.SearchFilters != null &&
                       TransactionListControl.SearchFilters.TransactionState == TransactionState.All;
            }
        }

        /// <summary>
        /// Same permission check as IsCloseTransactionsVisible, but true when the last search ran
        /// with state TransactionsClosed.
        /// </summary>
        public bool IsOpenTransactionsVisible
        {
            get
            {
                return (VMService.ModuleService.GetSecurityKey(Modules.Ledger.ToString(),
                                    "8E1A3E63-1482-4810-8338-BE36C226C656").Permission ||
                        VMService.ModuleService.GetSecurityKey(Modules.Ledger.ToString(),
                                    "C42F8997-4382-4C29-815E-397CD89652E5").Permission) &&
                       TransactionListControl != null && TransactionListControl.SearchFilters != null &&
                       TransactionListControl.SearchFilters.TransactionState == TransactionState.TransactionsClosed;
            }
        }

        /// <summary>
        /// Commands are created on first access and then cached. Search passes this command into
        /// each new preview list, and RaiseCommandChanges re-queries only commands that already
        /// exist.
        /// </summary>
        public RelayCommand GetSelectedVoucherDocumentsCommand
        {
            get
            {
                return _getSelectedVoucherDocumentsCommand ??
                    (_getSelectedVoucherDocumentsCommand = new RelayCommand(DownlaodSelectedDocs, CanDownlaodSelectedDocs));
            }
        }

        /// <summary>
        /// CanSearch runs the full validation each time the command's state is queried, so the
        /// validators' side effects, moved bounds and clamped dates, can occur during a can-execute
        /// check.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        public RelayCommand ClearSearchCommand
        {
            get
            {
                return _clearSearchCommand ?? (_clearSearchCommand = new RelayCommand(ClearSearch));
            }
        }

        public RelayCommand<TransactionViewModelWrapper> NavigateTransactionCommand
        {
            get
            {
                return _navigateTransactionCommand ??
                       (_navigateTransactionCommand = new RelayCommand<TransactionViewModelWrapper>(NavigateToLedger));
            }
        }

        public RelayCommand<TransactionViewModelWrapper> ShowInvoiceDetailsCommand
        {
            get
            {
                return _showInvoiceDetailsCommand ??
                       (_showInvoiceDetailsCommand = new RelayCommand<TransactionViewModelWrapper>(ShowInvoiceDetails));
            }
        }

        public RelayCommand<TransactionViewModelWrapper> TransactionDetailCommand
        {
            get
            {
                return _transactionDetailCommand ??
                       (_transactionDetailCommand = new RelayCommand<TransactionViewModelWrapper>(TransactionDetailCommandAction));
            }
        }
        /// <summary>
        /// Loads the documents of the row passed as the command parameter into VoucherDocumentList.
        /// </summary>
        public RelayCommand<TransactionViewModelWrapper> GetVoucherDocumentsCommand
        {
            get
            {
                return _getVoucherDocumentsCommand ?? (_getVoucherDocumentsCommand = new RelayCommand<TransactionViewModelWrapper>(GetLineDetailsList));
            }
        }
        public RelayCommand ViewSalesInvoiceCommand
        {
            get
            {
                return _viewSalesInvoiceCommand ?? (_viewSalesInvoiceCommand = new RelayCommand
                    (ViewSalesInvoice, CanViewSalesInvoice));
            }
        }

        public RelayCommand ViewPurchaseInvoiceCommand
        {
            get
            {
                return _viewPurchaseInvoiceCommand ?? (_viewPurchaseInvoiceCommand = new RelayCommand
                    (ViewPurchaseInvoice, CanViewPurchaseInvoice));
            }
        }

        public RelayCommand EditAuxiliaryCommand
        {
            get
            {
                return _editAuxiliaryCommand ?? (_editAuxiliaryCommand = new RelayCommand
                    (EditTransactionAuxiliary, CanEditAuxiliary));
            }
        }
        public RelayCommand ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand(ExportTransactionList));
            }
        }
        #region Dependency Properties

        // Using a DependencyProperty as the backing store for DataGrid.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty VGridViewProperty =
            DependencyProperty.RegisterAttached("DataGrid", typeof(VGridView), typeof(EntityTransactionTabViewModel), new FrameworkPropertyMetadata(OnDataGridChanged));
        private RelayCommand _getSelectedVoucherDocumentsCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearSearchCommand;
        private RelayCommand<TransactionViewModelWrapper> _navigateTransactionCommand;
        private RelayCommand<TransactionViewModelWrapper> _showInvoiceDetailsCommand;
        private RelayCommand<TransactionViewModelWrapper> _transactionDetailCommand;
        private RelayCommand<TransactionViewModelWrapper> _getVoucherDocumentsCommand;
        private RelayCommand _viewSalesInvoiceCommand;
        private RelayCommand _viewPurchaseInvoiceCommand;
        private RelayCommand _editAuxiliaryCommand;
        private RelayCommand _exportCommand;
        /// <summary>
        /// The attached property is registered under the name DataGrid; when a view sets it on a
        /// VGridView, OnDataGridChanged stores that grid in _dataGrid, which the export and culture
        /// code read.
        /// </summary>
        public static void SetDataGrid(DependencyObject element, VGridView value)
        {
            element.SetValue(VGridViewProperty, value);
        }
        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewProperty);
        }
        /// <summary>
        /// Static, so every instance of this view model shares the grid from the most recent
        /// property change.
        /// </summary>
        private static VGridView _dataGrid = null;
        /// <summary>
        /// The as cast stores null when the property is attached to any element that is not a
        /// VGridView.
        /// </summary>
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            _dataGrid = obj as VGridView;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the list control with ValidateToFromDate as its revalidation callback, offers the
        /// three transaction states and registers the date validators; the lookup, dates and
        /// financial years stay unset until Refresh runs.
        /// </summary>
        public EntityTransactionTabViewModel(INavigationContext context)
            : base(context, "TRANSACTIONS")
        {
            TransactionListControl = new EntityTransactionListControlViewModel(NavigationContext, () => ValidateToFromDate(), false, true);
            TransactionListControl.IsLocalCurrencyChecked = false;//For disabling default as CompanyCurrencyCheckBox and DocumentCurrencyCheckBox in localcurrency visibility..

            // The picker offers exactly these three states; each Refresh selects TransactionsOpen.
            TransactionStateFilter = new List<TransactionState>() {
                TransactionState.TransactionsOpen,
                TransactionState.TransactionsClosed,
                TransactionState.All
            };
            AddValidationRules();
        }
        /// <summary>
        /// Outside design mode this constructor sets up nothing beyond the base class.
        /// </summary>
        public EntityTransactionTabViewModel()
            : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), "")
        {
            //Note: this code is only for rendering the Grid in Design Surface of Visual Studio.
            if (IsInDesignMode)
            {
                TransactionStateFilter = new List<TransactionState>() {
                TransactionState.TransactionsOpen,
                TransactionState.TransactionsClosed,
                TransactionState.All
            };
                TransactionListControl.SelectedTransactionStateFilter = TransactionState.TransactionsOpen;
                AccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, null, "LEDGER");
                AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                {
                    ChartDescription = "SUPPLIERS",
                    AccountId = "11002005",
                    ChartCurrencyType =ChartDetailCurrencyType.Currency,
                    ChartCurrencyId="USD"
                }, NavigationContext);
                _fromDate = DateTime.Parse("2016/02/25");
                _toDate = DateTime.Now;
                TransactionListControl.SelectedTransactionStateFilter = TransactionState.TransactionsOpen;
                RaisePropertyChanged(() => FromDate);
                RaisePropertyChanged(() => ToDate);
            }
        }

        #endregion
        /// <summary>
        /// Checks the assigned modules without being awaited by its caller: the list control's
        /// IsProcurementAssigned becomes true when any module is named Purchasing. A cancelled call
        /// leaves ModuleList null, so the flag keeps its earlier value, and the busy counter is
        /// released in finally in every case.
        /// </summary>
        private async void CheckIfprocurementIsAssigned()
        {
            CancellationToken token = GetCurrentCancellationToken();

            List<EvraTo.DataServices.Shared.Contracts.Common.Module> ModuleList = null;
            AddIsBusy();
            try
            {
                ModuleList = await (VMService.ModuleService.GetModules());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (ModuleList != null && TransactionListControl != null)
            {
                TransactionListControl.IsProcurementAssigned = ModuleList.Any(x => x.ModuleName == "Purchasing");
            }
        }
        /// <summary>
        /// To get total list of selected Vouchers and its count
        /// </summary>
        /// <returns></returns>
        private async Task<List<VoucherDocumentCount>> GetDocumentDetails()
        {
            // Pages through the document ids for the distinct voucher numbers of the selected
            // rows, 500 per request. The first usable response fixes TotalPages and TotalRecords,
            // and the loop runs until the page number passes TotalPages or the token is cancelled.
            // For 1,200 ids over 3 pages it requests pages 1, 2 and 3 and stops at 4. A null
            // response sets totalPages to 0, which ends the loop.
            CancellationToken token = CreateCurrentCancelationToken();
            var result = new EvraTo.DataServices.Shared.PagedResponse<List<VoucherDocumentCount>>();
            List<VoucherDocumentCount> totalVouchers = new List<VoucherDocumentCount>();
            int? totalPages = null;
            const int size = 500;
            var pageRequest = new PagedRequest
            {
                PageNumber = 1,
                PageSize = size,
            };
            AddIsBusy();
            try
            {
                while (token.IsCancellationRequested == false && (!totalPages.HasValue || pageRequest.PageNumber <= totalPages.Value))
                {
                    // The voucher list is rebuilt from the current selection for every page
                    // request.
                    result = await VMService.DataService.AccountsServiceCoreAPI.GetVesselGeneralLedgerTransactionsDocIds(new Framework.Common.Model.Common.CorePagedRequest<GetVesselGeneralLedgerTransactionsDocIdsRequest>(pageRequest, new GetVesselGeneralLedgerTransactionsDocIdsRequest
                    {
                        CoyId = _coy_Id,
                        VoucherNumber = TransactionListControl.TransactionList.SelectedItems.Select(x => x.GltVoucher).Distinct().ToList()
                    }), token);
                    if (result != null && result.Result != null)
                    {
                        totalVouchers.AddRange(result.Result);
                        if (!totalPages.HasValue)
                        {
                            totalPages = result.TotalPages;
                            pageRequest.TotalRecords = result.TotalRecords;
                        }
                    }
                    else
                    {
                        totalPages = 0;
                    }
                    pageRequest.PageNumber++;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Any exception is caught above, so callers get whatever ids were gathered before the
            // failure, which can be an empty list.
            return totalVouchers;
        }

        /// <summary>
        /// To convert VoucherDetails List to PageDocumentDetails List
        /// </summary>
        /// <returns></returns>
        private async Task GetDocuments()
        {
            // An empty result fails the Any check and reaches the same limit alert as an oversized
            // one. Otherwise the user picks a folder and the ids are queued for background
            // download. Each file is named companyId_voucherNo, for example C01_V123, and cloud
            // documents reuse InvoiceDocumentId as their InvoiceDocumentEttId.
            List<VoucherDocumentCount> docList = await GetDocumentDetails();
            if ((docList.Any()) && (docList.Count <= MaximumDocumentDownloadRecords))
            {
                System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                DownloadMultipleDocumentInBackgroundHelper downloadInBackgroundHelper = new DownloadMultipleDocumentInBackgroundHelper();
                //To open File Explorer
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    downloadInBackgroundHelper.DownloadDocumentsFromCloud(new DocumentDownloadParameters
                    {
                        Parameters = docList.Select(y => new VoucherDocumentCount
                        {
                            AccountingCompanyId = y.AccountingCompanyId,
                            VoucherNo = y.VoucherNo,
                            InvoiceDocumentId = y.InvoiceDocumentId,
                            UserDefinedFileName = y.AccountingCompanyId + "_" + y.VoucherNo,
                            IsCloud = y.IsCloud,
                            InvoiceDocumentEttId = y.IsCloud ? y.InvoiceDocumentId : y.InvoiceDocumentEttId,
                            DocumentEtxId = y.DocumentEtxId
                        }).ToList(),
                        QueueRequest = new CustomQueueRequest
                        {
                            HideDownloadedDocumentOnUI = true,
                            OpenDownloadedFile = false
                        },
                        SelectedPath = dialog.SelectedPath,
                        DownloadStartMessage = "Documents download have been queued for processing.",
                        ServiceMethod = DocumentDownloadServiceMethod.GetDocument,
                        DownloadFinishSuccessMessage = "Documents downloaded successfully at selected location.",
                        CountMessageHeader = "General Ledger"
                    });
                }
            }
            else
            {
                VMService.DialogService.Alert($"cannot download more than {MaximumDocumentDownloadRecords.ToString()} documents at a time.");
            }
        }

        /// <summary>
        /// To download the selected files
        /// </summary>
        private bool CanDownlaodSelectedDocs()
        {
            // True when at least one selected row has a document count above zero or a non-empty
            // document id.
            return TransactionListControl != null && TransactionListControl.TransactionList != null &&
                TransactionListControl.TransactionList.SelectedItems != null && TransactionListControl.TransactionList.SelectedItems.Count > 0 &&
                TransactionListControl.TransactionList.SelectedItems.Where(x => x.DocumentCount > 0 ||
                !string.IsNullOrEmpty(x.DocumentId)).Any();
        }
        private void DownlaodSelectedDocs()
        {
            // Starts GetDocuments without awaiting it; the command returns while the folder dialog
            // and the download run.
            var t = GetDocuments();
        }
        private void AddValidationRules()
        {
            // The base class runs these validators when Validate is called; an empty string from
            // either one means the date is valid.
            AddPropertyValidation(() => FromDate, () => { return ValidateFromDate(); });

            AddPropertyValidation(() => ToDate, () => { return ValidateToDate(); });
        }

        /// <summary>
        /// The rules depend on the state chosen on TransactionListControl. For open transactions
        /// there is a special case: when the company's financial-year start is known and ToDate
        /// lies after the current year's end, only two checks apply. FromDate must not be before
        /// that year's start, and it must not be after ToDate.
        /// </summary>
        private string ValidateFromDate()
        {
            if (_fromDate.HasValue)
            {
                if (TransactionListControl?.SelectedTransactionStateFilter == TransactionState.TransactionsOpen)
                {
                    if (Parameter?.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null
                        && _toDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart && _toDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd)
                    {
                        // Example with a current year of 1 April to 31 March and ToDate in the May
                        // after it: a FromDate of 1 April passes, while 31 March just before it
                        // fails.
                        if (_fromDate.Value.Date < Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart)
                        {
                            return "Selected range is not in financial period.";
                        }

                        if (_toDate.HasValue && _fromDate.Value.Date > _toDate.Value.Date)
                        {
                            return "From Date should be less than or equal to To Date.";
                        }
                        return "";
                    }
                    // Outside that case, FromDate is checked against the picker's lower bound and,
                    // while the rolling window is on, against the window start set by the last
                    // date pick.
                    if (_fromDate.Value.Date < SelectableStartDate.Date || (_fromDate.Value.Date < _financialPeriodStart && _clearFinancialPeriod))
                    {
                        return "Selected range is not in financial period.";
                    }

                    if (_toDate.HasValue && _fromDate.Value.Date > _toDate.Value.Date)
                    {
                        return "From Date should be less than or equal to To Date.";
                    }

                    // For companies with vessel management details and no financial years, this
                    // validator widens the selectable range and caps the span at one year by
                    // moving ToDate. With FromDate 15 March and ToDate 20 June of the next year,
                    // ToDate becomes 15 March of the next year. The field is written directly, so
                    // the ToDate setter and its window update do not run.
                    if (Parameter != null)
                    {
                        if ((FinancialYearList == null ||
                            (FinancialYearList != null && !FinancialYearList.Any()))
                            && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null
                            && Parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail != null &&
                            Parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail.Any())
                        {
                            SelectableStartDate =
                                new System.DateTime(
                                    1998,
                                    Parameter.Entity?.AccoutingCompanyDetails?.CoyFinYearStart?.Month ?? 1,
                                    Parameter.Entity?.AccoutingCompanyDetails?.CoyFinYearStart?.Day ?? 1);
                            SelectableEndDate = System.DateTime.Now.AddMonths(18);
                            if (_fromDate.Value >= SelectableStartDate)
                            {
                                if (_toDate.HasValue && _fromDate.Value.AddYears(1) < _toDate.Value)
                                {
                                    _toDate = _fromDate.Value.AddYears(1);
                                    RaisePropertyChanged(() => ToDate);
                                }
                                return "";
                            }
                            else
                            {
                                return "Date Out of Range.";
                            }
                        }
                    }
                }
                else if (TransactionListControl?.SelectedTransactionStateFilter == TransactionState.TransactionsClosed)
                {
                    // Closed searches also reject spans of five years or more. With ToDate 30
                    // June, a FromDate on or before 30 June five years earlier fails, while 1 July
                    // of that year passes.
                    if (_toDate.HasValue && _fromDate.Value.Date > _toDate.Value.Date)
                    {
                        return "From Date should be less than or equal to To Date.";
                    }
                    else if (_toDate.HasValue && _fromDate.Value <= _toDate.Value.AddYears(-5))
                    {
                        return "Closed transactions can be searched within range of 5 years.";
                    }
                }
                else if (TransactionListControl?.SelectedTransactionStateFilter == TransactionState.All)
                {
                    // State All checks only the order of the two dates; with no state selected,
                    // every non-null FromDate passes.
                    if (_toDate.HasValue && _fromDate.Value.Date > _toDate.Value.Date)
                    {
                        return "From Date should be less than or equal to To Date.";
                    }
                }
                return "";
            }
            else
            {
                return "From date is missing.";
            }
        }
        /// <summary>
        /// Replaces the document list for the row. The previous list is cleaned up first, then the
        /// new one is built for the row's company and voucher and filled before the change is
        /// raised again.
        /// </summary>
        private async void GetLineDetailsList(TransactionViewModelWrapper parameter)
        {
            if (VoucherDocumentList != null)
            {
                VoucherDocumentList.Cleanup();
                VoucherDocumentList = null;
            }
            VoucherDocumentList = new LedgerDocumentCollectionViewModel(NavigationContext, parameter.CoyId, parameter.GltVoucher, fromModule: false, isAppLineData: false);
            await VoucherDocumentList.GetData();
            RaisePropertyChanged(() => VoucherDocumentList);
        }

        /// <summary>
        /// Mirrors ValidateFromDate from the ToDate side. The open-state rules check ToDate against
        /// SelectableEndDate and, while the rolling window is active, against _financialPeriodEnd.
        /// The same special case applies when ToDate is after the current financial year's end.
        /// </summary>
        private string ValidateToDate()
        {
            if (_toDate.HasValue)
            {
                if (TransactionListControl?.SelectedTransactionStateFilter == TransactionState.TransactionsOpen)
                {
                    if (Parameter?.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null
                        && _toDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart && _toDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd)
                    {
                        if (_fromDate.HasValue && _fromDate.Value.Date < Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart)
                        {
                            return "Selected range is not in financial period.";
                        }

                        if (_fromDate.HasValue && _toDate.Value.Date < _fromDate.Value.Date)
                        {
                            return "To Date should be greater than or equal to From Date.";
                        }
                        return "";
                    }
                    if (_toDate.HasValue && (_toDate.Value.Date > SelectableEndDate.Date || (_toDate.Value.Date > _financialPeriodEnd && _clearFinancialPeriod)))
                    {
                        return "Selected range is not in financial period.";
                    }

                    if (_fromDate.HasValue && _toDate.Value.Date < _fromDate.Value.Date)
                    {
                        return "To Date should be greater than or equal to From Date.";
                    }

                    // Same one-year cap as in ValidateFromDate, applied by moving FromDate. ToDate
                    // 20 June with FromDate 15 March of the previous year gives FromDate 20 June
                    // of the previous year.
                    if (Parameter != null)
                    {
                        if ((FinancialYearList == null || (FinancialYearList != null && !FinancialYearList.Any())) &&
                            Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null &&
                            Parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail != null &&
                            Parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail.Any())
                        {
                            SelectableStartDate = new DateTime(1998, Parameter.Entity?.AccoutingCompanyDetails?.CoyFinYearStart?.Month ?? 1, Parameter.Entity?.AccoutingCompanyDetails?.CoyFinYearStart?.Day ?? 1);
                            SelectableEndDate = System.DateTime.Now.AddMonths(18);
                            if (_toDate.Value >= SelectableStartDate)
                            {
                                if (_fromDate.HasValue && _toDate.Value.AddYears(-1) > _fromDate.Value)
                                {
                                    _fromDate = _toDate.Value.AddYears(-1);
                                    RaisePropertyChanged(() => FromDate);
                                }
                                return "";
                            }
                            else
                            {
                                return "Date Out of Range.";
                            }
                        }
                    }
                }
                else if (TransactionListControl?.SelectedTransactionStateFilter == TransactionState.TransactionsClosed)
                {
                    if (_fromDate.HasValue && _toDate.Value.Date < _fromDate.Value.Date)
                    {
                        return "To Date should be greater than or equal to From Date.";
                    }
                    else if (_fromDate.HasValue && _fromDate.Value <= _toDate.Value.AddYears(-5))
                    {
                        return "Closed transactions can be searched within range of 5 years.";
                    }
                }
                else if (TransactionListControl?.SelectedTransactionStateFilter == TransactionState.All)
                {
                    if (_fromDate.HasValue && _toDate.Value.Date < _fromDate.Value.Date)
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
        /// Called from RefreshList before a full reset. It disposes the current result list and
        /// account lookup and clears the auxiliary selection and options, so BindLookControls must
        /// build a new lookup before any search.
        /// </summary>
        private void Reset()
        {
            if (TransactionListControl != null)
            {
                TransactionListControl.IsRunningBalanceOrigChecked = false;

                if (TransactionListControl.TransactionList != null)
                {
                    TransactionListControl.TransactionList.Cleanup();
                    TransactionListControl.TransactionList = null;
                }
            }

            // Setting the auxiliary to null goes through its setter, which also empties and drops
            // AuxiliaryValues.
            if (SelectedApplicableAccountAxiliary != null)
            {
                SelectedApplicableAccountAxiliary = null;
            }

            if (ApplicableAccountAuxiliaries != null)
            {
                ApplicableAccountAuxiliaries.Clear();
                ApplicableAccountAuxiliaries = null;
            }

            if (AccountLookup != null)
            {
                AccountLookup.Cleanup();
                AccountLookup = null;
            }
        }
        /// <summary>
        /// Runs whenever the hosting ledger tab supplies its parameter. The list control receives
        /// the parameter first, because the invoice commands read the company currency and id from
        /// it. Each Refresh then starts from open transactions.
        /// </summary>
        public override void Refresh(LedgerViewModel parameter)
        {
            TransactionListControl.LedgerParameterForAuxTransaction = parameter;
            CheckIfprocurementIsAssigned();
            TransactionListControl.SelectedTransactionStateFilter = TransactionState.TransactionsOpen;

            // SetFinancialYear runs before RefreshList, so a replay that it re-arms through
            // IsNavigatedFromAccountBalance is picked up by the RefreshList call below.
            SetFinancialYear();
            RaisePropertyChanged(() => TransactionListControl.SelectedTransactionStateFilter);

            if (parameter != null && parameter.Entity != null && parameter.Entity.AccoutingCompanyDetails != null)
            {
                // The export name is the company id followed by _Transaction_ and the short date,
                // with slashes and backslashes turned into dashes.
                TransactionListControl.ExportFileName = string.Format($"{parameter.Entity.AccoutingCompanyDetails.CoyId}_Transaction_" + DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));

                _allowedDate = parameter.ActionAllowanceDate;
                _coy_Id = string.Empty;
                _coy_Id = parameter.Entity.AccoutingCompanyDetails.CoyId;
                _coyIdShortName = parameter.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.AsCity ? parameter.CoyAndCoyNameDisplay : parameter.CoyIdShortName;
                TransactionListControl.SelectedAccount = string.Empty;
                TransactionListControl.FunctionalCurrency = parameter.Entity.AccoutingCompanyDetails.CoyCurr;
                _isServiceCall = false;
                // Passes false, so no search starts from here; a replay runs its search only when
                // RefreshList is called directly with true.
                RefreshList(_isServiceCall);
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Clears the navigation flags and marks the result as not reset, so the Refresh call below
        /// performs RefreshList's full reset and does not replay the account-balance selection.
        /// </summary>
        private void ClearSearch()
        {
            if (Parameter != null)
            {
                IsNavigatedFromAccountBalance = false;
                _refreshSelectedFinancialPeriod = false;
                if (SelectedApplicableAccountAxiliary != null)
                {
                    SelectedApplicableAccountAxiliary = null;
                }
                IsResultReset = false;
                TransactionListControl.SelectedAccount = string.Empty;

                Refresh(Parameter);
            }
        }

        /// <summary>
        /// Has two independent phases. The first runs once per reset cycle: it clears everything,
        /// rebuilds the lookup and drops the financial year. Dropping the year reopens the date
        /// bounds, enables the rolling window and resets the dates to the company's current year.
        /// </summary>
        public void RefreshList(bool flagValue)
        {
            if (!IsResultReset)
            {
                Reset();
                IsResultReset = true;
                BindLookControls();
                TransactionListControl.SelectedAccount = string.Empty;
                SelectedFinancialYear = null;
                // Goes through the setter, so the rolling window moves to the period that contains
                // today.
                ToDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                RaisePropertyChanged(() => SelectedFinancialYear);
            }
            // The second phase replays the account-balance handover. Auxiliaries are filled from
            // the handed-over data before the lookup selection is set.
            // IsNavigatedFromAccountBalance stays true until the end of this block, so
            // AccountListControl_SelectedChanged ignores the new selection if the lookup reports
            // it, and the handed-over auxiliaries are kept.
            if (IsNavigatedFromAccountBalance)
            {
                BindLookControls();
                // The replay needs a description, an account id and a lookup; without them only
                // the flags below are reset.
                if (AccountBalanceParameter != null && AccountBalanceParameter.Entity != null && AccountBalanceParameter.Entity.Description != null && AccountBalanceParameter.Entity.AccountID != null && AccountLookup != null)
                {
                    FillApplicableAuxiliaries(AccountBalanceParameter.Entity.ApplicableAccountAuxiliaries);

                    // The year goes through its setter first, and then the handed-over dates
                    // overwrite the fields, so the replay keeps the exact dates from the
                    // account-balance tab rather than the year's full range.
                    SelectedFinancialYear = AccountBalanceParameter.SelectedFinancialYear;
                    _fromDate = AccountBalanceParameter.FromDate;
                    _toDate = AccountBalanceParameter.ToDate;
                    TransactionListControl.SelectedTransactionStateFilter = TransactionState.TransactionsOpen;
                    RaisePropertyChanged(() => FromDate);
                    RaisePropertyChanged(() => ToDate);
                    _refreshSelectedFinancialPeriod = true;
                    RaisePropertyChanged(() => TransactionListControl.SelectedTransactionStateFilter);
                    // The lookup selection is rebuilt from the handed-over account description,
                    // id, currency and account type.
                    AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                    {
                        ChartDescription = AccountBalanceParameter.Entity.Description,
                        AccountId = AccountBalanceParameter.Entity.AccountID,
                        ChartCurrencyId = AccountBalanceParameter.Entity.CurrencyID,
                        ChartType = _accountBalanceParameter.Entity.AccountType,
                    }, NavigationContext);
                    TransactionListControl.SelectedAccount = AccountLookup.SelectedItem.ChartAccountDisplay;
                    RaisePropertyChanged(() => TransactionListControl.SelectedAccount);
                    _isServiceCall = flagValue;
                    if (_isServiceCall)
                    {
                        SearchCommand.Execute(null);
                    }
                    _isServiceCall = false;
                }
                IsNavigatedFromAccountBalance = false;
                IsResultReset = true;
            }
        }
        /// <summary>
        /// Checks the backing fields first, so commands the view never requested are not created
        /// here just to be refreshed.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_searchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }
            if (_getSelectedVoucherDocumentsCommand != null)
            {
                GetSelectedVoucherDocumentsCommand.RaiseCanExecuteChanged();
            }
            if (_viewSalesInvoiceCommand != null)
            {
                _viewSalesInvoiceCommand.RaiseCanExecuteChanged();
            }
            if (_viewPurchaseInvoiceCommand != null)
            {
                _viewPurchaseInvoiceCommand.RaiseCanExecuteChanged();
            }
            if (_editAuxiliaryCommand != null)
            {
                _editAuxiliaryCommand.RaiseCanExecuteChanged();
            }
            RaisePropertyChanged(() => TransactionListControl.IsSelectedTransactionStateAll);
        }

        /// <summary>
        /// Selects the financial year whose start equals the company's current financial-year
        /// start, or null when none matches; a null selection goes through the setter's null
        /// branch. With no years in the company details, an existing list is swapped for an empty
        /// one, and a null list stays null.
        /// </summary>
        private void SetFinancialYear()
        {
            if (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.AccountingFinancialYears != null && Parameter.Entity.AccoutingCompanyDetails.AccountingFinancialYears.Any())
            {
                // GroupBy on AfyStartDate keeps the first entry for each start date, so duplicates
                // in the company details appear only once.
                FinancialYearList = Parameter.Entity.AccoutingCompanyDetails.AccountingFinancialYears
                    .GroupBy(x => x.AfyStartDate)
                    .Select(group => group.FirstOrDefault()).ToList();
                if (FinancialYearList != null && FinancialYearList.Any())
                {
                    SelectedFinancialYear = FinancialYearList.Where(x => x.AfyStartDate == Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart).ToList().FirstOrDefault();
                }
                else
                {
                    SelectedFinancialYear = null;
                }

                // Re-arms the account-balance replay after an earlier replay, so the RefreshList
                // that follows in Refresh replays it again.
                if (_refreshSelectedFinancialPeriod)
                {
                    IsNavigatedFromAccountBalance = true;
                }
                RaisePropertyChanged(() => SelectedFinancialYear);
            }
            else
            {
                if (FinancialYearList != null)
                {
                    FinancialYearList = new List<AccountingFinancialYearDetail>();
                    RaisePropertyChanged(() => FinancialYearList);
                }
            }
        }

        /// <summary>
        /// Enabled only when exactly one row is selected, its journal type is the sales invoice key
        /// and its voucher is AUTO.
        /// </summary>
        private bool CanViewSalesInvoice()
        {
            return TransactionListControl != null && TransactionListControl.TransactionList != null &&
                TransactionListControl.TransactionList.Any() && TransactionListControl.TransactionList.SelectedItems != null &&
                TransactionListControl.TransactionList.SelectedItems.Count == 1 && TransactionListControl.TransactionList.SelectedItems.FirstOrDefault() != null &&
                TransactionListControl.TransactionList.SelectedItems.FirstOrDefault().JrnType == EnumsHelper.GetKeyValue(JournalType.SalesInvoice) &&
                TransactionListControl.TransactionList.SelectedItems.FirstOrDefault().GltVoucher == "AUTO";
        }

        private void ViewSalesInvoice()
        {
            // Rechecks the rule, so nothing opens unless exactly one qualifying row is selected.
            if (CanViewSalesInvoice())
            {
                var baseCurrency = "";
                if (TransactionListControl.LedgerParameterForAuxTransaction != null && TransactionListControl.LedgerParameterForAuxTransaction.Entity != null
                    && TransactionListControl.LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails != null)
                {
                    baseCurrency = TransactionListControl.LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails.CoyCurr;
                }
                // BaseCurrency is the company currency, or an empty string when the company
                // details are missing. IsViewPurchaseInvoice is false here and true in
                // ViewPurchaseInvoice, which opens the same dialog.
                Dictionary<string, object> parameters = new Dictionary<string, object> {
                    { "BaseCurrency", baseCurrency },
                    { "CoyId", TransactionListControl.LedgerParameterForAuxTransaction.AccountingCompanyID },
                    { "PayRunNum", TransactionListControl.TransactionList.SelectedItems.FirstOrDefault().GltPayrunno },
                    { "IsViewPurchaseInvoice", false }
                };
                VMService.ModuleNavigationService.Ledger.ViewSalesInvoiceDialogView(NavigationContext, parameters);
            }
        }

        /// <summary>
        /// Same rule as CanViewSalesInvoice, but for the purchase invoice and new purchase invoice
        /// journal keys.
        /// </summary>
        private bool CanViewPurchaseInvoice()
        {
            return TransactionListControl != null && TransactionListControl.TransactionList != null &&
                TransactionListControl.TransactionList.Any() && TransactionListControl.TransactionList.SelectedItems != null &&
                TransactionListControl.TransactionList.SelectedItems.Count == 1 && TransactionListControl.TransactionList.SelectedItems.FirstOrDefault() != null &&
                (TransactionListControl.TransactionList.SelectedItems.FirstOrDefault().JrnType == EnumsHelper.GetKeyValue(JournalType.PurchaseInvoice)
                || TransactionListControl.TransactionList.SelectedItems.FirstOrDefault().JrnType == EnumsHelper.GetKeyValue(JournalType.NewPurchaseInvoice))
                && TransactionListControl.TransactionList.SelectedItems.FirstOrDefault().GltVoucher == "AUTO";
        }

        private void ViewPurchaseInvoice()
        {
            if (CanViewPurchaseInvoice())
            {
                var baseCurrency = "";
                if (TransactionListControl.LedgerParameterForAuxTransaction != null && TransactionListControl.LedgerParameterForAuxTransaction.Entity != null
                    && TransactionListControl.LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails != null)
                {
                    baseCurrency = TransactionListControl.LedgerParameterForAuxTransaction.Entity.AccoutingCompanyDetails.CoyCurr;
                }
                Dictionary<string, object> parameters = new Dictionary<string, object> {
                    { "BaseCurrency", baseCurrency },
                    { "CoyId", TransactionListControl.LedgerParameterForAuxTransaction.AccountingCompanyID },
                    { "PayRunNum", TransactionListControl.TransactionList.SelectedItems.FirstOrDefault().GltPayrunno },
                    { "IsViewPurchaseInvoice", true }
                };
                VMService.ModuleNavigationService.Ledger.ViewSalesInvoiceDialogView(NavigationContext, parameters);
            }
        }

        /// <summary>
        /// Returns the member name from a lambda; for example, () =&gt; FromDate gives FromDate. A
        /// body that is not a member access, such as a method call, makes the cast throw
        /// InvalidCastException.
        /// </summary>
        private string GetMemberName<T>(Expression<Func<T>> memberExpression)
        {
            MemberExpression expressionBody = (MemberExpression)memberExpression.Body;
            return expressionBody.Member.Name;
        }

        /// <summary>
        /// Shows a save dialog with the given name and filter; Cancel yields an empty string, and
        /// any other result yields the chosen path.
        /// </summary>
        private string GetCustomFilePath(string fileName, string fileFilters)
        {
            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            dialog.FileName = fileName;
            dialog.Filter = fileFilters;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return string.Empty;
            }
            else
            {
                return dialog.FileName;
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
        /// Correction is allowed only for cash payment, cash receipt, bank receipt, bank payment,
        /// contra receipt and credit card payment journals; other types, and rows without a journal
        /// type, open the dialog without it. Search is handed to the dialog as its callback.
        /// </summary>
        private void OpenTransactionDetailDialogue(TransactionViewModelWrapper transactionVM)
        {
            var isCorrectionAllowed = false;

            if (transactionVM != null && transactionVM.JournalType != null && !string.IsNullOrEmpty(transactionVM.JournalType.JrnType) && (transactionVM.JournalType.JrnType == EnumsHelper.GetKeyValue(JournalType.CashPayment) || transactionVM.JournalType.JrnType == EnumsHelper.GetKeyValue(JournalType.CashReceipt)
                || transactionVM.JournalType.JrnType == EnumsHelper.GetKeyValue(JournalType.BankReceipt) || transactionVM.JournalType.JrnType == EnumsHelper.GetKeyValue(JournalType.BankPayment)
                || transactionVM.JournalType.JrnType == EnumsHelper.GetKeyValue(JournalType.ContraReceipt)
                || transactionVM.JournalType.JrnType == EnumsHelper.GetKeyValue(JournalType.CreditCardPayment)))
            {
                isCorrectionAllowed = true;
            }

            // Needs a non-null row and company details; TransactionDetailCommandAction filters out
            // a null row before calling here.
            VMService.ModuleNavigationService.Ledger.EntityTransactionEditDialogView(NavigationContext, transactionVM.Entity.GltId, () => Search(), true, isCorrectionAllowed, Parameter.Entity.AccoutingCompanyDetails);
        }

        /// <summary>
        /// Creates a new lookup only when the company has a chart header id. The lookup lists
        /// posting accounts of that chart, inactive ones included, leaves out paying accounts and
        /// reports selections to AccountListControl_SelectedChanged. Without a chart header id,
        /// AccountLookup keeps its previous value, which is null after Reset.
        /// </summary>
        private void BindLookControls()
        {
            if (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.ChhId != null)
            {
                AccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountListControl_SelectedChanged, "LEDGER");

                AccountLookup.Filter = new ChartAccountDetailRequest
                {
                    ChartHeaderId = Parameter.Entity.AccoutingCompanyDetails.ChhId,
                    ChdPosting = EnumsHelper.GetKeyValue(AccountType.Posting),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = false
                };
            }
        }

        /// <summary>
        /// During an account-balance replay only the command states are refreshed. A newly chosen
        /// account loads its auxiliaries from the service; clearing the account drops the selected
        /// value, the value list and the applicable auxiliaries.
        /// </summary>
        private async void AccountListControl_SelectedChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            if (IsNavigatedFromAccountBalance)
            {
                RaiseCommandChanges();
                return;
            }

            if (selectedItem != null)
            {
                var token = CreateCurrentCancelationToken();
                await GetApplicableAuxiliaries(selectedItem);
            }
            else
            {
                if (SelectedAuxiliaryValue != null)
                {
                    SelectedAuxiliaryValue = null;
                }
                if (AuxiliaryValues != null)
                {
                    AuxiliaryValues.Clear();
                    AuxiliaryValues = null;
                    RaisePropertyChanged(() => IsAuxiliaryValuesHasItems);
                }
                if (ApplicableAccountAuxiliaries != null)
                {
                    ApplicableAccountAuxiliaries.Clear();
                    ApplicableAccountAuxiliaries = null;
                }
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Asks the service which auxiliaries apply to the account within the current company; a
        /// cancelled request leaves the current options in place.
        /// </summary>
        private async Task GetApplicableAuxiliaries(ChartAccountDetailResponseViewModel selectedItem)
        {
            var token = CreateCurrentCancelationToken();
            try
            {
                AuxiliarySearchRequest auxRequest = new AuxiliarySearchRequest();
                auxRequest.AccountId = selectedItem.AccountId;
                auxRequest.AccountingCompanyId = Parameter.Entity.AccoutingCompanyDetails.CoyId;
                var aux = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(auxRequest, token);
                FillApplicableAuxiliaries(aux);
            }
            catch (OperationCanceledException)
            {
            }
        }
        /// <summary>
        /// Converts the service's flags into Auxiliary options in the order written; a flag that is
        /// null or false adds nothing. The mapping is taken as written, so Aux8 adds Department
        /// while the Department flag adds InterCompany. No true flag leaves the options null, a
        /// null input leaves them untouched, and each fill clears the selected auxiliary.
        /// </summary>
        private void FillApplicableAuxiliaries(ApplicableAccountAuxiliaries aux)
        {
            if (aux != null)
            {
                ObservableCollection<Auxiliary> defaultApplicableAccountAuxiliaries = new ObservableCollection<Auxiliary>();
                if (aux.Aux7 == true)
                    defaultApplicableAccountAuxiliaries.Add(Auxiliary.Area);
                if (aux.Aux8 == true)
                    defaultApplicableAccountAuxiliaries.Add(Auxiliary.Department);
                if (aux.Aux9 == true)
                    defaultApplicableAccountAuxiliaries.Add(Auxiliary.Branch);
                if (aux.Expense == true)
                    defaultApplicableAccountAuxiliaries.Add(Auxiliary.Expenses);
                if (aux.Group == true)
                    defaultApplicableAccountAuxiliaries.Add(Auxiliary.Group);
                if (aux.Project == true)
                    defaultApplicableAccountAuxiliaries.Add(Auxiliary.Project);
                if (aux.Employee == true)
                    defaultApplicableAccountAuxiliaries.Add(Auxiliary.Employee);
                if (aux.Department == true)
                    defaultApplicableAccountAuxiliaries.Add(Auxiliary.InterCompany);
                if (aux.Hfmc1 == true)
                    defaultApplicableAccountAuxiliaries.Add(Auxiliary.HFMC1);
                if (aux.Hfmc3 == true)
                    defaultApplicableAccountAuxiliaries.Add(Auxiliary.HFMC3);
                if (aux.Vessel == true)
                    defaultApplicableAccountAuxiliaries.Add(Auxiliary.Vessel);
                ApplicableAccountAuxiliaries = defaultApplicableAccountAuxiliaries != null && defaultApplicableAccountAuxiliaries.Any() ? defaultApplicableAccountAuxiliaries : null;
                SelectedApplicableAccountAxiliary = null;
            }
        }

        /// <summary>
        /// Warns without blocking when both dates fall before the company's current financial-year
        /// start, or both fall after its end; a range that overlaps the year at all raises no
        /// warning.
        /// </summary>
        private void CompareDateWithFinancialYear()
        {
                if (FromDate != null && ToDate != null && Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null
                    && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd != null
                    && ((FromDate < Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart && ToDate < Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart)
                        || (FromDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd && ToDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd)))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Selected range is not in financial period.");
                }
        }
        /// <summary>
        /// Does nothing unless Parameter is set and validation passes. It uses
        /// AccountLookup.SelectedItem, which CanSearch demands before the command is enabled;
        /// direct calls skip CanSearch, so they need an account to be chosen.
        /// </summary>
        public void Search()
        {
            if (Parameter != null)
            {
                if (Validate())
                {
                    // The busy state is released by OnCompleteTransactionList when the new list
                    // finishes refreshing, not at the end of this method.
                    AddIsBusy();
                    _editAuxiliaryHeaderDesc = AccountLookup != null && AccountLookup.SelectedItem != null && !string.IsNullOrWhiteSpace(AccountLookup.SelectedItem.ChartAccIdAndDescription) ? AccountLookup.SelectedItem.ChartAccIdAndDescription : null;
                    if (TransactionListControl != null)
                    {
                        // A new filter object is made for each search, with both dates cut to
                        // their date part; IsCloseTransactionsVisible and
                        // IsOpenTransactionsVisible read its state.
                        TransactionListControl.SearchFilters = new GLTransactionFilter();
                        TransactionListControl.SearchFilters.AccountCode = AccountLookup.SelectedItem.AccountId;
                        TransactionListControl.SearchFilters.AccountingCompanyId = Parameter.Entity.AccoutingCompanyDetails.CoyId;
                        TransactionListControl.SearchFilters.FromDate = _fromDate.Value.Date;
                        TransactionListControl.SearchFilters.ToDate = _toDate.Value.Date;
                        TransactionListControl.SearchFilters.TransactionState = TransactionListControl.SelectedTransactionStateFilter ??
                                                                                TransactionState.TransactionsOpen;
                        TransactionListControl.SearchFilters.AuxName = SelectedApplicableAccountAxiliary;
                        TransactionListControl.SearchFilters.AuxValue = SelectedAuxiliaryValue != null ? SelectedAuxiliaryValue.ShortCode : null;
                        // The handlers are removed before the old list is cleaned up, so the old
                        // list no longer reaches OnCompleteTransactionList or
                        // OnSelectedItemChanged.
                        if (TransactionListControl.TransactionList != null)
                        {
                            TransactionListControl.TransactionList.OnRefreshComplete -= OnCompleteTransactionList;
                            TransactionListControl.TransactionList.OnSelectedItemsChanged -= OnSelectedItemChanged;
                            TransactionListControl.TransactionList.Cleanup();
                            TransactionListControl.TransactionList = null;
                        }

                        // Local-currency flag: a currency type handed over from the
                        // account-balance tab takes precedence, and otherwise the chosen account's
                        // currency type decides. A handed-over type equal to the Local key makes
                        // the flag true whatever the account says.
                        var isLocalCall = AccountBalanceParameter != null && !string.IsNullOrEmpty(AccountBalanceParameter.CurrencyType)
                            ? AccountBalanceParameter.CurrencyType == EnumsHelper.
                                      GetKeyValue(ChartDetailCurrencyType.Local)
                            : AccountLookup != null && AccountLookup.SelectedItem != null && AccountLookup.SelectedItem.ChartCurrencyType == ChartDetailCurrencyType.Local;

                        // The account type is parsed from the account's ChartType string, which
                        // must be a ChartDetailAccountType member name or Enum.Parse throws. The
                        // anchor date is the selected year's start or, with no year selected, the
                        // company's current financial-year start.
                        TransactionListControl.TransactionList = new EntityTransactionPreviewViewModel(
                             NavigationContext, TransactionListControl.SearchFilters, AccountLookup.SelectedItem?.ChartType != null ? (ChartDetailAccountType)Enum.Parse(typeof(ChartDetailAccountType), AccountLookup.SelectedItem.ChartType) : null, SelectedFinancialYear != null ? SelectedFinancialYear.AfyStartDate : Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value,
                           Parameter.Entity.AccoutingCompanyDetails.ChhId, TransactionListControl.IsRunningBalanceOrigChecked, isLocalCall, RaiseCommandChanges, GetSelectedVoucherDocumentsCommand);
                            TransactionListControl.TransactionList.AutoPage = true;
                        // The subscriptions are added before Refresh, so the completion of this
                        // list reaches OnCompleteTransactionList.
                        TransactionListControl.TransactionList.OnRefreshComplete += OnCompleteTransactionList;
                        TransactionListControl.TransactionList.OnSelectedItemsChanged += OnSelectedItemChanged;
                        TransactionListControl.TransactionList.Refresh();
                        TransactionListControl.SetParameters();
                        TransactionListControl.SelectedAccount = AccountLookup.SelectedItem.ChartAccountDisplay;
                    }
                    RaiseCommandChanges();
                    RaisePropertyChanged(() => TransactionListControl.IsSelectedTransactionStateAll);
                    RaisePropertyChanged(() => FromDate);
                    RaisePropertyChanged(() => ToDate);
                    RaisePropertyChanged(() => IsCloseTransactionsVisible);
                    RaisePropertyChanged(() => IsOpenTransactionsVisible);
                }
            }
        }
        private void OnSelectedItemChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Besides the date rules run by Validate, a state and an account must both be chosen.
        /// </summary>
        private bool CanSearch()
        {
            return Validate() && TransactionListControl != null &&
                   TransactionListControl.SelectedTransactionStateFilter != null &&
                   AccountLookup?.SelectedItem != null;
        }
        /// <summary>
        /// Handed to the list control in the constructor, so the list control can revalidate the
        /// dates, whose rules depend on the state picked there, and refresh the command states.
        /// </summary>
        public void ValidateToFromDate()
        {
            Validate();
            RaiseCommandChanges();
        }
        private void OnCompleteTransactionList()
        {
            ClearIsBusy();
        }

        /// <summary>
        /// Loads the values used by the chosen auxiliary within the current account, company, dates
        /// and state. The selected value is cleared first, so AuxValue is always null in the
        /// request, and the dates are sent with their time part, unlike in Search.
        /// </summary>
        private async Task FillAuxiliaryValues()
        {
            if (SelectedAuxiliaryValue != null)
            {
                SelectedAuxiliaryValue = null;
            }
            var token = CreateCurrentCancelationToken();
            GLTransactionFilter filters = new GLTransactionFilter();
            filters.AccountCode = AccountLookup.SelectedItem.AccountId;
            filters.AccountingCompanyId = Parameter.Entity.AccoutingCompanyDetails.CoyId;
            filters.FromDate = _fromDate.Value;
            filters.ToDate = _toDate.Value;
            filters.TransactionState = TransactionListControl.SelectedTransactionStateFilter ?? TransactionState.TransactionsOpen;
            filters.AuxName = SelectedApplicableAccountAxiliary;
            filters.AuxValue = SelectedAuxiliaryValue != null ? SelectedAuxiliaryValue.ShortCode : null;
            AddIsBusy();
            try
            {
                AuxiliaryValues = await VMService.DataService.AccountsServiceCoreAPI.GetAuxValuesByGLTransFilters(filters, token);
                RaisePropertyChanged(() => IsAuxiliaryValuesHasItems);
            }
            catch (OperationCanceledException)
            {
            }
            // The busy counter is released after the call completes or is cancelled.
            RemoveIsBusy();
        }
        /// <summary>
        /// AUTO vouchers of the purchase invoice, new purchase invoice and purchase credit note
        /// journals need a pay run number; a blank one shows a warning and stops before anything
        /// opens.
        /// </summary>
        private void NavigateToLedger(TransactionViewModelWrapper selectedVoucher)
        {
            if (selectedVoucher.Entity.GltVoucher.Trim().ToUpper().Equals("AUTO")
                && ((selectedVoucher.Entity.JrnType.ToUpper().Equals(EnumsHelper.GetKeyValue(JournalType.PurchaseInvoice))
                    || selectedVoucher.Entity.JrnType.ToUpper().Equals(EnumsHelper.GetKeyValue(JournalType.NewPurchaseInvoice)))
                || selectedVoucher.Entity.JrnType.ToUpper().Equals(EnumsHelper.GetKeyValue(JournalType.PurchaseCreditNote))))
            {
                if (string.IsNullOrWhiteSpace(selectedVoucher.Entity.GltPayrunno))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, Messages.PayRunNumberNullMessage);
                    return;
                }
            }
            var lc = new LedgerCustomEntity();
            lc.VoucherNo = selectedVoucher.Entity.GltVoucher;
            // The pay run number is passed only for AUTO vouchers.
            lc.PayRunNumber = selectedVoucher.Entity.GltVoucher.Trim().ToUpper().Equals("AUTO") ? selectedVoucher.Entity.GltPayrunno : null;
            lc.CallingView = EvraTo.Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.SearchForVoucher;
            lc.TransactionDate = selectedVoucher.Entity.GltDateTran;
            lc.AccoutingCompanyDetails = Parameter.Entity.AccoutingCompanyDetails; //COY BASIC DETAILS
            lc.AccCompPreview = Parameter.Entity.AccCompPreview;  //COY HEADER DETAILS
            // The journal key is mapped back to its JournalType name, and that name is then parsed
            // into the enum.
            lc.EntryType = (JournalType)Enum.Parse(typeof(JournalType), EnumsHelper.GetEnumItemFromKeyValue(typeof(JournalType), selectedVoucher.Entity.JrnType.ToUpper()));
            lc.HasInvoice = selectedVoucher.HasInvoice;
            // The ledger window key joins voucher, company id and calling view; for example,
            // voucher V100 with company C01 gives V100C01SearchForVoucher.
            VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(lc, String.Concat(lc.VoucherNo + lc.AccoutingCompanyDetails.CoyId + lc.CallingView.ToString()));
        }

        /// <summary>
        /// Needs a company, a voucher and HasInvoice. AsCity companies get the entity invoice
        /// dialog, and all others get the standard invoice dialog.
        /// </summary>
        private void ShowInvoiceDetails(TransactionViewModelWrapper selectedInvoice)
        {
            if (selectedInvoice != null && !string.IsNullOrEmpty(selectedInvoice.CoyId) &&
                !string.IsNullOrEmpty(selectedInvoice.GltVoucher) && selectedInvoice.HasInvoice)
            {
                if (Parameter.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.AsCity)
                {
                    VMService.ModuleNavigationService.Common.EntityInvoiceMainDialogView(NavigationContext,
                        selectedInvoice.CoyId, selectedInvoice.GltVoucher, null);
                    return;
                }

                VMService.ModuleNavigationService.Common.InvoiceMainDialogView(NavigationContext,
                    selectedInvoice.CoyId, selectedInvoice.GltVoucher, null, true, false, null);
            }
        }

        #region Private methods
        /// <summary>
        /// Moves the rolling window to the financial period that contains the picked date, stepping
        /// from the company's current financial year. Years below 1000 are ignored, and so are
        /// picks made while a financial year is selected. It needs Parameter and both company
        /// financial-year dates; _clearFinancialPeriod is set true only in the
        /// SelectedFinancialYear setter while Parameter is present.
        /// </summary>
        private void FromOrToDateChanging(DateTime selectedDate)
        {
            if (selectedDate.Year.ToString().Length == 4 && _clearFinancialPeriod)
            {
                DateTime financialStartDate = Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value;
                DateTime financialEndDate = Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd.Value;
                TimeSpan ts = financialStartDate.Subtract(financialEndDate);
                // Period length in months from the current year's span: 1 April to 31 March is 364
                // days, and 364 / 30.436806 ≈ 11.96, which rounds up to 12.
                int monthDays = (int)Math.Ceiling(Math.Abs(ts.TotalDays / 30.436806));

                while (financialStartDate.Year >= 1998 || financialEndDate.Year <= DateTime.Now.AddYears(1).Year)
                {
                    // A period matches when the date is on or after its start and is either within
                    // its end or before the start plus the period length. With a 1 April year, a
                    // date of 15 August two years on moves the start forward twice, to 1 April of
                    // that year; the date is before that start plus 12 months, so the loop stops
                    // there.
                    if (selectedDate >= financialStartDate && (selectedDate <= financialEndDate || selectedDate < financialStartDate.AddMonths(monthDays)))
                    {
                        _financialPeriodStart = financialStartDate;
                        // If the date lies past the shifted end but still inside the start plus
                        // the length, the end becomes the day before the start plus the length,
                        // for example 31 March after a 1 April start.
                        _financialPeriodEnd = selectedDate > financialEndDate ? financialStartDate.AddMonths(monthDays).AddDays(-1) : financialEndDate;
                        break;
                    }
                    if (selectedDate < financialStartDate)
                    {
                        // Starts move by whole months, while ends are moved through
                        // AccountBalanceTabViewModel.ShiftPeriodEnd.
                        financialStartDate = financialStartDate.AddMonths(-monthDays);
                        financialEndDate = AccountBalance.AccountBalanceTabViewModel.ShiftPeriodEnd(financialEndDate, -monthDays);
                    }
                    else if (selectedDate > financialEndDate)
                    {
                        financialStartDate = financialStartDate.AddMonths(monthDays);
                        financialEndDate = AccountBalance.AccountBalanceTabViewModel.ShiftPeriodEnd(financialEndDate, monthDays);
                    }
                }
            }
        }

        #endregion
        /// <summary>
        /// Opens the bulk auxiliary edit for the single selected row, with the header text captured
        /// at the last Search and the company id from Refresh.
        /// </summary>
        private void EditTransactionAuxiliary()
        {
            VMService.ModuleNavigationService.Ledger.NavigateEntityGLTransactionModifyAllAuxDialog(NavigationContext, TransactionListControl.TransactionList.SelectedItems.FirstOrDefault().GltId
                , AccountLookup.SelectedItem.AccountId, _editAuxiliaryHeaderDesc, _coy_Id);
        }
        /// <summary>
        /// Allowed only for exactly one selected row, a chosen account with an id, and a row dated
        /// strictly after the company's general-ledger cutoff date; a missing cutoff date or row
        /// date disables it.
        /// </summary>
        private bool CanEditAuxiliary()
        {
            if (TransactionListControl != null && TransactionListControl.TransactionList != null && TransactionListControl.TransactionList.SelectedItemCount == 1 &&
                TransactionListControl.TransactionList.SelectedItems != null && TransactionListControl.TransactionList.SelectedItems.FirstOrDefault() != null && Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null
                && AccountLookup != null && AccountLookup.SelectedItem != null)
            {
                var selectedTransaction = TransactionListControl.TransactionList.SelectedItems.FirstOrDefault();
                var coyDetail = Parameter.Entity.AccoutingCompanyDetails;

                return (!string.IsNullOrWhiteSpace(AccountLookup.SelectedItem.AccountId) && coyDetail.CoyGeneralLedgerCutoffDate != null
                    && selectedTransaction.GltDateTran != null && coyDetail.CoyGeneralLedgerCutoffDate < selectedTransaction.GltDateTran);
            }
            return false;
        }
        /// <summary>
        /// Export starts only when the list exists and is not busy, and either every page is loaded
        /// or the list is empty; otherwise an info message asks the user to wait. Errors from the
        /// export are shown as an error alert.
        /// </summary>
        private async void ExportTransactionList()
        {
            if (TransactionListControl.TransactionList != null && !TransactionListControl.TransactionList.IsBusy
                    && (TransactionListControl.TransactionList.IsAllPagesLoaded || !TransactionListControl.TransactionList.Any()))
            {
                try
                {
                    await ExportTransactionListAsync();
                }
                catch (Exception ex)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Please wait for all data to be loaded for Export.");
                return;
            }
        }
        /// <summary>
        /// Switches to the grid's culture and builds the workbook from the shared grid. It writes
        /// the workbook to a memory stream rewound to the start and hands the stream to the
        /// document service as a download. Culture and busy state are restored in finally once the
        /// download call ends. A returned path is opened with the file's default program.
        /// </summary>
        private async System.Threading.Tasks.Task ExportTransactionListAsync()
        {
            SetCulture();
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            // The name looks like Transaction_C01_ plus the short date with dashes and then 9-5-7
            // for 09:05:07, because hour, minute and second are not zero-padded; the extension is
            // the provider's first supported one.
            string fileName = String.Format("Transaction_{0}_{1} {2}-{3}-{4}", _coy_Id, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second);
            var stream = new MemoryStream();
            Workbook workbook = CreateWorkbook(_dataGrid);

            formatProvider.Export(workbook, stream);

            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            AddIsBusy();
            string path;
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest
                {
                    HideDownloadedDocumentOnUI = false
                });
            }
            finally
            {
                RemoveIsBusy();
                RestoreCulture();
            }
            if (!string.IsNullOrEmpty(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported successfully");
                System.Diagnostics.Process.Start(path);
            }
        }
        /// <summary>
        /// Acts only when the grid respects its localization language. The thread culture is
        /// switched to the grid language's specific culture only if the names differ, and the old
        /// culture is saved for RestoreCulture. Dates written with ToShortDateString then follow
        /// the grid's language.
        /// </summary>
        private void SetCulture()
        {
            if (_dataGrid != null && _dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo cultureToUse = null;
                cultureToUse = _dataGrid.Language.GetSpecificCulture();

                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, cultureToUse.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = cultureToUse;
                }
            }
        }
        private void RestoreCulture()
        {
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }
        /// <summary>
        /// Builds one worksheet from the grid's bound columns in display order, with undo history
        /// turned off while the cells are written. The header row is added only when the grid shows
        /// column headers, and that moves the data one row down.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();

            Worksheet worksheet = workbook.Worksheets.Add();
            workbook.History.IsEnabled = false;
            // Unbound columns are skipped, and columns[i] maps to worksheet column i in the
            // formatting, header and data steps.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();

            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            SetFormatForColumn(worksheet , columns);
            int startRowIndex = 0;

            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                startRowIndex = 1;
            }

            AddDataRows(workbook, worksheet, startRowIndex, 0, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Each column gets Arial, wrapping and an 8-point size converted to pixels, about 10.67,
        /// and it takes the grid column's visibility. A column whose header is the string REC NO is
        /// never hidden. Left and right text alignment carry over, and every other alignment is
        /// centred.
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet , IList<GridViewBoundColumnBase> columns)
        {
            ThemableFontFamily themableFont = new ThemableFontFamily(new FontFamily("Arial"));

            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(themableFont);
                worksheet.Columns[i].SetIsWrapped(true);
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));

                if (columns[i] != null && columns[i].Header != null && !columns[i].Header.Equals("REC NO"))
                {
                    worksheet.Columns[i].SetHidden(!columns[i].IsVisible);
                }
                var alignment = columns[i].TextAlignment;
                switch (alignment)
                {
                    case TextAlignment.Left: worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                        break;
                    case TextAlignment.Right: worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                        break;
                    default: worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                        break;
                }
            }
        }

        /// <summary>
        /// Headers always start in column 0, whatever group count is passed, and go into row index
        /// 2, below the two-row title. TextBlock headers contribute their Text and other headers
        /// their ToString; a null header leaves the cell empty but styled.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            numberOfGroupDescriptors = 0;
            int startColumnIndex = numberOfGroupDescriptors;
            // Sets row index 3 to 60 points; AddDataRows later sets every row height again, so row
            // 3 ends at 20 points.
            worksheet.Rows[3].SetHeight(new RowHeight(PointToPixelConverter(60), true));
            CellStyle style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom);
            style = SpreadsheetHelper.SetGridHeaderRowStyle(style);

            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[2, startColumnIndex + i].SetValue((columns[i].Header as System.Windows.Controls.TextBlock).Text);
                }
                else if (columns[i].Header != null)
                {
                    worksheet.Cells[2, startColumnIndex + i].SetValue(columns[i].Header.ToString());
                }

                worksheet.Cells[2, startColumnIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Lays out the sheet: rows 0 and 1 are merged across all columns for the title, row 2
        /// holds the headers, and item i goes to row startRowIndex + i + 2. With headers shown and
        /// 10 items, the data fills rows 3 to 12. The height loop over items.Count + 3 indices, 0
        /// to 12, covers every used row.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellStyle style = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom);
            style = SpreadsheetHelper.SetGridDataRowStyle(style);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, columns.Count - 1)].Merge();
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
            // The title lists the company, both dates as dd MMM yyyy, the state (open when none is
            // chosen) and the account display, with a line break after the company.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue($"TRANSACTIONS  -  {_coyIdShortName} \n From Date  -  {(_fromDate.HasValue ? _fromDate.Value.Date.ToString("dd MMM yyyy") : "")}     To Date  -  {(_toDate.HasValue ? _toDate.Value.Date.ToString("dd MMM yyyy") : "")}     State  -  {TransactionListControl.SelectedTransactionStateFilter ?? TransactionState.TransactionsOpen}     Account Code  -  {(AccountLookup != null && AccountLookup.SelectedItem != null ? AccountLookup.SelectedItem.ChartAccountDisplay : "")}");
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            var fill = new PatternFill(PatternType.Solid, System.Windows.Media.Colors.White, System.Windows.Media.Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(fill);
            for (int i = 0; i < items.Count + 3; i++)
            {
                if (i == 2)
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(30), true));
                }
                else
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }

                // Cells are written only while the grid has an ItemsSource and only for indices
                // below items.Count; the last three indices get a height only.
                if (_dataGrid.ItemsSource != null && i < items.Count)
                {
                    for (int j = 0; j < columns.Count; j++)
                    {
                        object cellValue = columns[j].GetValueForItem(items[i]);
                        // Dates become short date strings in the current culture, which SetCulture
                        // may have switched.
                        if (cellValue != null && cellValue is DateTime)
                        {
                            cellValue = ((DateTime)cellValue).Date.ToShortDateString();
                        }
                        if (cellValue != null && cellValue is decimal)
                        {
                            cellValue = decimal.Round((decimal)cellValue, 2);
                        }
                        int row = startRowIndex + i + 2;
                        int columnn = startColumnIndex + j;

                        // Decimals, already rounded to two places, are written as numbers with a
                        // #,##0.00 format, so 1234.5 shows as 1,234.50.
                        if (cellValue != null && cellValue is decimal)
                        {
                            double dval = 0;
                            dval = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                            worksheet.Cells[row, columnn].SetFormat(new CellValueFormat("#,##0.00"));
                            worksheet.Cells[row, columnn].SetValue(dval);
                        }
                        else
                        {
                            // Other values lose every character that is not a letter, digit,
                            // underscore, dot, @ or hyphen, so spaces are removed too: Bank
                            // Charges becomes BankCharges, and A/B 12 becomes AB12. Columns 4 and
                            // 5 of each such row are formatted as text.
                            String pattern = @"[^\w\.@-]";
                            worksheet.Cells[row, 4].SetFormat(new CellValueFormat("@"));
                            worksheet.Cells[row, 5].SetFormat(new CellValueFormat("@"));
                            worksheet.Cells[row, columnn].SetValue(cellValue != null ? System.Text.RegularExpressions.Regex.Replace(cellValue.ToString(), pattern, "", System.Text.RegularExpressions.RegexOptions.Compiled) : null);
                        }
                        worksheet.Cells[row, columnn].SetStyleName("GridDataRowStyle");

                    }

                }

            }
        }

        /// <summary>
        /// Divides by 0.75, so 8 points gives about 10.67 and 20 gives about 26.67.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            return (double)((point) / 0.75);
        }
        /// <summary>
        /// Detaches from the result list, empties and drops the lists, lookups and child view
        /// models, and nulls the cached commands so a later access builds new ones, before
        /// base.Cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            AccountBalanceParameter = null;
            if (TransactionListControl != null && TransactionListControl.TransactionList != null)
            {
                TransactionListControl.TransactionList.OnRefreshComplete -= OnCompleteTransactionList;
                TransactionListControl.TransactionList.OnSelectedItemsChanged -= OnSelectedItemChanged;
            }
            if (TransactionStateFilter != null && TransactionStateFilter.Any())
            {
                TransactionStateFilter.Clear();
                TransactionStateFilter = null;
            }
            if (AccountLookup != null)
            {
                AccountLookup.Cleanup();
                AccountLookup = null;
            }
            if (AuxiliaryValues != null)
            {
                AuxiliaryValues.Clear();
                AuxiliaryValues = null;
            }
            if (ApplicableAccountAuxiliaries != null)
            {
                ApplicableAccountAuxiliaries.Clear();
                ApplicableAccountAuxiliaries = null;
            }
            if (_transactionListControl != null)
            {
                _transactionListControl.Cleanup();
                _transactionListControl = null;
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
            if (FinancialYearList != null)
            {
                FinancialYearList = null;
            }

            // Setting the year to null runs the setter's null branch, which recomputes the date
            // bounds while Parameter is still set.
            if (SelectedFinancialYear != null)
            {
                SelectedFinancialYear = null;
            }

            if (VoucherDocumentList != null)
            {
                VoucherDocumentList.Cleanup();
                VoucherDocumentList = null;
            }
            if (_selectedAuxiliaryValue != null)
            {
                _selectedAuxiliaryValue = null;
            }
            _getVoucherDocumentsCommand = null;
            _selectedApplicableAccountAxiliary = null;
            _searchCommand = null;
            _clearSearchCommand = null;
            _navigateTransactionCommand = null;
            _transactionDetailCommand = null;
            _exportCommand = null;
            _getSelectedVoucherDocumentsCommand = null;
            _viewSalesInvoiceCommand = null;
            _viewPurchaseInvoiceCommand = null;
            _editAuxiliaryCommand = null;
            base.Cleanup();
        }
    }
}
