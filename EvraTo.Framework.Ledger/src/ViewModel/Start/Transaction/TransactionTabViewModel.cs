/*
 * Drives the ledger Transactions tab. It holds the search criteria (account, date range, financial
 * year, transaction state and an optional auxiliary name and value), validates them, and runs a
 * search by building a filter and a fresh TransactionPreviewViewModel inside
 * TransactionListControl. Refresh prepares the tab for a company, SetFinancialYear and the
 * SelectedFinancialYear setter set the selectable date window, and RefreshList either resets the
 * form or replays a search handed over from the account balance tab. When a search finishes,
 * vessel-account invoice rows get their cash account document ids, which the download commands
 * combine with paged voucher document lookups. The export command writes the rows of a statically
 * attached grid to an xlsx workbook with a title, a header row and formatted data rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.AccountBalance;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels;
using EvraTo.Framework.Resource.Helpers;
using DataGrid = EvraTo.Framework.Resource.Controls.VGridView;
using Messages = EvraTo.Framework.Ledger.Model.Messages;

namespace EvraTo.Framework.Ledger.ViewModel.Start.Transaction
{
    /// <summary>
    /// Holds the search state of the Transactions tab for the LedgerViewModel passed to Refresh,
    /// and owns TransactionListControl, the account lookup and the voucher document list, all of
    /// which Cleanup releases.
    /// </summary>
    public class TransactionTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        /// <summary>
        /// Attached property by which the view marks its grid. The change callback stores the
        /// element that carries the property, not the property value, in the static _dataGrid,
        /// which export and culture switching read.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty = DependencyProperty.RegisterAttached("DataGrid", typeof(DataGrid), typeof(TransactionTabViewModel), new FrameworkPropertyMetadata(OnDataGridChanged));
        /// <summary>
        /// Shared by every instance of this view model, so the grid attached last is the one
        /// exported. It stays null until the attached property is set, and CreateWorkbook needs it.
        /// </summary>
        private static DataGrid _dataGrid = null;
        #region Properties
        private List<AccountingFinancialYearDetail> _financialYearList;
        public List<AccountingFinancialYearDetail> FinancialYearList
        {
            get { return _financialYearList; }
            set { Set(() => FinancialYearList, ref _financialYearList, value); }
        }

        private AccountingFinancialYearDetail _selectedFinancialYear;
        public AccountingFinancialYearDetail SelectedFinancialYear
        {
            get { return _selectedFinancialYear; }
            set
            {
                Set(() => SelectedFinancialYear, ref _selectedFinancialYear, value);
                // Choosing a year limits both the date pickers and the search range to that year's
                // start and end, and turns off the rolling-period check by setting
                // _clearFinancialPeriod to false. The backing fields are written directly, so the
                // FromDate and ToDate setters and their period recalculation do not run; the
                // notifications below update the view instead.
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
                    // With no year selected, the window opens in 1998 on the month and day of the
                    // company's financial year start (month 1, day 1 when that is missing) and
                    // runs to 18 months from now. _clearFinancialPeriod is set so the validators
                    // and FromOrToDateChanging enforce the period that contains the typed date.
                    // The dates fall back to the company financial year. Nothing but notifications
                    // happens when Parameter is null.
                    if (Parameter != null)
                    {
                        SelectableStartDate = new DateTime(1998, Parameter.Entity?.AccoutingCompanyDetails?.CoyFinYearStart?.Month ?? 1, Parameter.Entity?.AccoutingCompanyDetails?.CoyFinYearStart?.Day ?? 1);
                        SelectableEndDate = DateTime.Now.AddMonths(18);
                        _financialPeriodStart = SelectableStartDate;
                        _financialPeriodEnd = SelectableEndDate;
                        _clearFinancialPeriod = true;
                        _fromDate = Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart;
                        _toDate = Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd;
                    }

                    // Raised again in the null case, so the view refreshes even when the value was
                    // already null.
                    RaisePropertyChanged(() => SelectedFinancialYear);
                }
                RaisePropertyChanged(() => FromDate);
                RaisePropertyChanged(() => ToDate);
                // RaiseCommandChanges also discards any loaded auxiliary values, because they were
                // fetched for the previous range.
                RaiseCommandChanges();
            }
        }

        private AccountBalanceViewModelWrapper _accountBalanceParameter;
        public AccountBalanceViewModelWrapper AccountBalanceParameter
        {
            get => _accountBalanceParameter;
            set => Set(() => AccountBalanceParameter, ref _accountBalanceParameter, value);
        }

        private bool _isNavigatedFromAccountBalance;
        public bool IsNavigatedFromAccountBalance
        {
            get => _isNavigatedFromAccountBalance;
            set => Set(() => IsNavigatedFromAccountBalance, ref _isNavigatedFromAccountBalance, value);
        }

        private bool _isResultReset;
        public bool IsResultReset
        {
            get => _isResultReset;
            set => Set(() => IsResultReset, ref _isResultReset, value);
        }

        private ObservableCollection<Auxiliary> _applicableAccountAuxiliaries;
        public ObservableCollection<Auxiliary> ApplicableAccountAuxiliaries
        {
            get { return _applicableAccountAuxiliaries; }
            set { Set(() => ApplicableAccountAuxiliaries, ref _applicableAccountAuxiliaries, value); }
        }

        private Auxiliary? _selectedApplicableAccountAxiliary;
        public Auxiliary? SelectedApplicableAccountAxiliary
        {
            get { return _selectedApplicableAccountAxiliary; }
            set
            {
                Set(() => SelectedApplicableAccountAxiliary, ref _selectedApplicableAccountAxiliary, value);

                // Get auxiliary related values.
                if (value != null)
                {
                    // Starts the fetch without awaiting it; AuxiliaryValues is filled, and its
                    // change raised, when the call returns. Clearing the selection drops the
                    // loaded values instead.
                    Task.WhenAll(FillAuxiliaryValues());
                }
                else
                {
                    // Clear old value if values are empty.
                    if (AuxiliaryValues != null)
                    {
                        AuxiliaryValues.Clear();
                        AuxiliaryValues = null;
                    }
                }
            }
        }

        private List<AuxiliaryResponse> _auxiliaryValues;
        public List<AuxiliaryResponse> AuxiliaryValues
        {
            get
            {
                // Lazy load: a read while nothing is loaded but an auxiliary is selected starts
                // FillAuxiliaryValues and returns null for now. The loaded list arrives later
                // through the setter's change notification. RaiseCommandChanges nulls the backing
                // field, so the first read after a date or year change triggers a fresh fetch.
                if (_auxiliaryValues == null && _selectedApplicableAccountAxiliary != null)
                {
                    Task.WhenAll(FillAuxiliaryValues());
                }

                return _auxiliaryValues;
            }
            set { Set(() => AuxiliaryValues, ref _auxiliaryValues, value); }
        }

        public bool IsAuxiliaryValuesHasItems
        {
            // Reads through the AuxiliaryValues getter, so asking this can itself start the lazy
            // fetch. Its change is raised explicitly after each fetch or clear.
            get { return AuxiliaryValues != null && AuxiliaryValues.Count() > 0; }
        }

        private string _selectedAuxiliaryValue;
        public string SelectedAuxiliaryValue
        {
            get { return _selectedAuxiliaryValue; }
            set { Set(() => SelectedAuxiliaryValue, ref _selectedAuxiliaryValue, value); }
        }

        private TransactionListControlViewModel _transactionListControl;
        public TransactionListControlViewModel TransactionListControl
        {
            get { return _transactionListControl; }
            set { Set(() => TransactionListControl, ref _transactionListControl, value); }
        }

        private List<TransactionState> _transactionStateFilter;
        public List<TransactionState> TransactionStateFilter
        {
            get { return _transactionStateFilter; }
            set { Set(() => TransactionStateFilter, ref _transactionStateFilter, value); }
        }

        private DateTime? _fromDate;
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                Set(() => FromDate, ref _fromDate, value);
                if (value.HasValue)
                {
                    // Setting a date through the property, unlike the direct field writes
                    // elsewhere, recomputes the rolling financial period around that date before
                    // commands and auxiliary values are refreshed.
                    FromOrToDateChanging(value.Value);
                }

                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Starts as the current moment, including the time of day; RefreshList later replaces it
        /// with today at midnight.
        /// </summary>
        private DateTime? _toDate = DateTime.Now;
        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                Set(() => ToDate, ref _toDate, value);
                if (value.HasValue)
                {
                    FromOrToDateChanging(value.Value);
                }

                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Bounds offered to the date pickers and checked by the validators. They come from the
        /// selected financial year or, without one, from the window that starts in 1998 and ends 18
        /// months from now.
        /// </summary>
        private DateTime _selectableStartDate;
        public DateTime SelectableStartDate
        {
            get => _selectableStartDate;
            set => Set(() => SelectableStartDate, ref _selectableStartDate, value);
        }

        private DateTime _selectableEndDate;
        public DateTime SelectableEndDate
        {
            get => _selectableEndDate;
            set => Set(() => SelectableEndDate, ref _selectableEndDate, value);
        }

        private ChartDetailAccountLookupControlViewModel _accountLookup;
        public ChartDetailAccountLookupControlViewModel AccountLookup
        {
            get => _accountLookup;
            set => Set(() => AccountLookup, ref _accountLookup, value);
        }

        private LedgerDocumentCollectionViewModel _voucherDocumentList;
        public LedgerDocumentCollectionViewModel VoucherDocumentList
        {
            get { return _voucherDocumentList; }
            set { Set(() => VoucherDocumentList, ref _voucherDocumentList, value); }
        }

        /// <summary>
        /// True while no financial year is selected. Only then are _financialPeriodStart and
        /// _financialPeriodEnd recomputed for each typed date and enforced by the validators.
        /// </summary>
        private bool _clearFinancialPeriod;
        /// <summary>
        /// Start and end of the financial period that contains the last typed date, as found by
        /// FromOrToDateChanging. They are reset to the selectable window whenever the financial
        /// year selection changes.
        /// </summary>
        private DateTime _financialPeriodStart;
        private DateTime _financialPeriodEnd;
        /// <summary>
        /// Set after a search replayed from the account balance tab, so that the next
        /// SetFinancialYear re-arms IsNavigatedFromAccountBalance. ClearSearch turns it off.
        /// </summary>
        private bool _refreshSelectedFinancialPeriod;

        /// <summary>
        /// Shown only when the user holds either of two Ledger security keys and the last search
        /// filter, not the current drop-down choice, was for closed transactions. Search raises its
        /// change after each run.
        /// </summary>
        public bool IsCloseTransactionsVisible => (VMService.ModuleService.GetSecurityKey("Ledger", "17676564-A7FB-4DD1-A295-0935EEF66B34").Permission ||
                                                   VMService.ModuleService.GetSecurityKey("Ledger", "C8B1E637-6AFA-40B1-8273-9F00270F96D6").Permission) &&
                                                  this.TransactionListControl != null &&
                                                  this.TransactionListControl.SearchFilters != null &&
                                                  this.TransactionListControl.SearchFilters.TransactionState == TransactionState.Closed;

        /// <summary>
        /// Same permission check as the closed case, but for a last search on open transactions.
        /// </summary>
        public bool IsOpenTransactionsVisible => (VMService.ModuleService.GetSecurityKey("Ledger", "17676564-A7FB-4DD1-A295-0935EEF66B34").Permission ||
                                                  VMService.ModuleService.GetSecurityKey("Ledger", "C8B1E637-6AFA-40B1-8273-9F00270F96D6").Permission) &&
                                                 this.TransactionListControl != null &&
                                                 this.TransactionListControl.SearchFilters != null &&
                                                 this.TransactionListControl.SearchFilters.TransactionState == TransactionState.Open;

        private RelayCommand _getSelectedVoucherDocumentsCommand;
        public RelayCommand GetSelectedVoucherDocumentsCommand
        {
            // Created on first read. Its CanExecute requires a selection with documents, an
            // invoice id or a vessel-accounts source.
            get { return _getSelectedVoucherDocumentsCommand ?? (_getSelectedVoucherDocumentsCommand = new RelayCommand(DownlaodSelectedDocs, CanDownlaodSelectedDocs)); }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        private RelayCommand _clearSearchCommand;
        public RelayCommand ClearSearchCommand
        {
            get
            {
                return _clearSearchCommand ?? (_clearSearchCommand = new RelayCommand(ClearSearch));
            }
        }

        private RelayCommand<TransactionViewModelWrapper> _navigateTransactionCommand;
        public RelayCommand<TransactionViewModelWrapper> NavigateTransactionCommand
        {
            get
            {
                return _navigateTransactionCommand ?? (_navigateTransactionCommand = new RelayCommand<TransactionViewModelWrapper>(NavigateToLedger));
            }
        }

        private RelayCommand<TransactionViewModelWrapper> _showInvoiceDetailsCommand;
        public RelayCommand<TransactionViewModelWrapper> ShowInvoiceDetailsCommand
        {
            get
            {
                return _showInvoiceDetailsCommand ?? (_showInvoiceDetailsCommand = new RelayCommand<TransactionViewModelWrapper>(ShowInvoiceDetails));
            }
        }

        private RelayCommand<TransactionViewModelWrapper> _transactionDetailCommand;
        public RelayCommand<TransactionViewModelWrapper> TransactionDetailCommand
        {
            get
            {
                return _transactionDetailCommand ?? (_transactionDetailCommand = new RelayCommand<TransactionViewModelWrapper>(TransactionDetailCommandAction));
            }
        }

        private RelayCommand<TransactionViewModelWrapper> _getVoucherDocumentsCommand;
        public RelayCommand<TransactionViewModelWrapper> GetVoucherDocumentsCommand
        {
            get
            {
                return _getVoucherDocumentsCommand ?? (_getVoucherDocumentsCommand = new RelayCommand<TransactionViewModelWrapper>(GetLineDetailsList));
            }
        }

        /// <summary>
        /// Company type given at construction. It decides which auxiliary flags are offered and is
        /// passed to the preview list and to the transaction edit dialogue; it does not change for
        /// the life of the tab.
        /// </summary>
        private readonly AccountingCompanyType _coyType;

        private RelayCommand _exportCommand;
        public RelayCommand ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand(ExportTransactionList));
            }
        }

        /// <summary>
        /// _coy_Id feeds the export file name and _coyIdShortName the sheet title; Refresh sets
        /// both.
        /// </summary>
        private string _coy_Id;
        private string _coyIdShortName;
        /// <summary>
        /// Culture that was in force before SetCulture switched to the grid's language; null when
        /// nothing needs restoring.
        /// </summary>
        private CultureInfo _cultureToRestore = null;
        private DateTime _allowedDate;
        #endregion

        #region Constructors

        /// <summary>
        /// The list control gets ValidateToFromDate as its callback, so changes it reports
        /// revalidate the dates and refresh command states. Local currency starts unchecked, and
        /// the state drop-down offers Both, Open and Closed. Validation rules are registered before
        /// the tab is used, and the company type is stored last.
        /// </summary>
        public TransactionTabViewModel(INavigationContext context, AccountingCompanyType coyType)
            : base(context, "TRANSACTIONS")
        {
            TransactionListControl = new TransactionListControlViewModel(NavigationContext, ValidateToFromDate, isBeforeSearch: true, isAfterSearch: true)
            {
                IsLocalCurrencyChecked = false
            };
            this.TransactionStateFilter = new List<TransactionState>() { TransactionState.Both, TransactionState.Open, TransactionState.Closed };

            // Validation Rules.
            this.AddValidationRules();
            _coyType = coyType;
        }

        /// <summary>
        /// Design-time constructor. It fills a sample account, dates and state only when
        /// IsInDesignMode is true, and writes the date fields directly so no setter logic runs.
        /// </summary>
        public TransactionTabViewModel() :
            base(Common.Services.Default.NavigationContext.DesignContext(), string.Empty)
        {
            if (IsInDesignMode)
            {
                this.TransactionStateFilter = new List<TransactionState>() { TransactionState.Both, TransactionState.Open, TransactionState.Closed };
                this.TransactionListControl.SelectedTransactionStateFilter = EvraTo.DataServices.Shared.Enumerations.Accounts.TransactionState.Both;

                this.AccountLookup = new ChartDetailAccountLookupControlViewModel(this.NavigationContext, null, "LEDGER");
                this.AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse { ChartDescription = "SUPPLIERS", AccountId = "11002005", ChartCurrencyType = ChartDetailCurrencyType.Local, ChartCurrencyId = "" }, this.NavigationContext);

                this._fromDate = DateTime.Parse("2016/02/25");
                this._toDate = DateTime.Now;

                this.TransactionListControl.SelectedTransactionStateFilter = TransactionState.Both;
                RaisePropertyChanged(() => FromDate);
                RaisePropertyChanged(() => ToDate);
            }
        }
        #endregion

        #region View Model Method
        /// <summary>
        /// Collects document ids and counts for the distinct vouchers of the selected rows,
        /// requesting page after page of 500 entries. The total page count comes from the first
        /// response: with three pages, pages 1, 2 and 3 are fetched, and the loop stops when the
        /// page number reaches 4. A null response sets the total to zero and ends the loop, and so
        /// does cancellation. Any exception is caught and also ends the loop, so the caller gets
        /// whatever pages arrived, possibly none.
        /// </summary>
        private async Task<List<VoucherDocumentCount>> GetDocumentDetails()
        {
            CancellationToken token = CreateCurrentCancelationToken();
            PagedResponse<List<VoucherDocumentCount>> result = new PagedResponse<List<VoucherDocumentCount>>();

            var totalVouchers = new List<VoucherDocumentCount>();
            int? totalPages = null;
            PagedRequest pageRequest = new PagedRequest
            {
                PageNumber = 1,    // REALLY IMP USED TO GET PAGED DOCUMNETS COUNT AND IDS.
                PageSize = 500    // REALLY IMP USED TO GET PAGED DOCUMNETS COUNT AND IDS.
            };

            AddIsBusy();

            try
            {
                do
                {
                    // Each page request sends the company of the first selected row and the
                    // distinct voucher numbers of all selected rows.
                    result = await this.VMService.DataService.AccountsServiceCoreAPI.GetVesselGeneralLedgerTransactionsDocIds(
                        new Common.Model.Common.CorePagedRequest<GetVesselGeneralLedgerTransactionsDocIdsRequest>(pageRequest,
                                                                                                            new GetVesselGeneralLedgerTransactionsDocIdsRequest
                                                                                                            {
                                                                                                                CoyId = TransactionListControl.TransactionList.SelectedItems.First().CoyId,
                                                                                                                VoucherNumber = TransactionListControl.TransactionList.SelectedItems.Select(x => x.GltVoucher).Distinct().ToList()
                                                                                                            }), token);

                    if (result != null && result.Result != null)
                    {
                        totalVouchers.AddRange(result.Result);

                        if (!totalPages.HasValue)
                        {
                            totalPages = result.TotalPages;

                            // The total record count from the first page is carried in every later
                            // page request.
                            pageRequest.TotalRecords = result.TotalRecords;
                        }
                    }
                    else
                    {
                        totalPages = 0;
                    }

                    pageRequest.PageNumber++;

                } while (totalPages.HasValue && pageRequest.PageNumber <= totalPages && !token.IsCancellationRequested);
            }
            catch (Exception)
            {
            }
            finally
            {
                // Paired with AddIsBusy above; the finally block keeps the busy counter balanced
                // on every exit, including after an exception.
                RemoveIsBusy();
            }

            return totalVouchers;
        }

        /// <summary>
        /// Plain download path for selections without vessel-accounts rows. After fetching the
        /// paged document list, it asks for a target folder and queues one download per document in
        /// the background helper.
        /// </summary>
        private async Task GetDocuments()
        {
            var docList = await GetDocumentDetails();
            int maxLimit = 2000;

            // A list of more than 2000 entries is refused with an alert before any folder dialog
            // is shown.
            if (docList != null && docList.Any() && docList.Count <= maxLimit)
            {
                var dialog = new System.Windows.Forms.FolderBrowserDialog();

                var downloadInBackgroundHelper = new EvraTo.Framework.Common.Module.Helper.DownloadMultipleDocumentInBackgroundHelper();

                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Each entry is copied with a file name made of the company id and the voucher
                    // joined by an underscore, e.g. ABC_V100. For cloud documents the invoice
                    // document id also serves as the ETT id.
                    downloadInBackgroundHelper.DownloadDocumentsFromCloud(new DocumentDownloadParameters
                    {
                        Parameters = docList.Select(y => new VoucherDocumentCount
                        {
                            AccountingCompanyId = y.AccountingCompanyId,
                            VoucherNo = y.VoucherNo,
                            InvoiceDocumentId = y.InvoiceDocumentId,
                            UserDefinedFileName = $"{y.AccountingCompanyId}_{y.VoucherNo}",
                            IsCloud = y.IsCloud,
                            DocumentEtxId = y.DocumentEtxId,
                            InvoiceDocumentEttId = y.IsCloud ? y.InvoiceDocumentId : y.InvoiceDocumentEttId
                        }).ToList(),
                        QueueRequest = new CustomQueueRequest
                        {
                            HideDownloadedDocumentOnUI = true,
                            OpenDownloadedFile = false
                        },
                        SelectedPath = dialog.SelectedPath,
                        DownloadStartMessage = "Documents download have been queued for processing.",
                        ServiceMethod = DocumentDownloadServiceMethod.DownloadDocumentAsync,
                        DownloadFinishSuccessMessage = "Documents downloaded successfully at selected location.",
                        CountMessageHeader = "General Ledger"
                    });
                }
            }
            else
            {
                VMService.DialogService.Alert($"cannot download more than {maxLimit.ToString()} documents at a time.");
            }
        }

        /// <summary>
        /// Download path used when any selected row has a vessel-accounts source. It merges two
        /// sources: paged voucher documents that carry an invoice document id or ETT id, and the
        /// cash account document ids that UpdateInvoiceWithVcaDocument stored on each selected row.
        /// The merged list is capped at 2000 entries. A folder is then asked for, and the whole
        /// list is queued with the invoice-and-cash-account service method.
        /// </summary>
        private async Task DownloadInvoiceAndCashAccountDocuments()
        {
            var docList = await GetDocumentDetails();
            var filteredDocList = new List<VoucherDocumentCount>();

            // Entries with neither id are dropped. A null or empty result leaves filteredDocList
            // empty instead of failing.
            if (docList != null && docList.Any(x => !string.IsNullOrWhiteSpace(x.InvoiceDocumentId) || !string.IsNullOrWhiteSpace(x.InvoiceDocumentEttId)))
            {
                filteredDocList.AddRange(docList.Where(x => !string.IsNullOrWhiteSpace(x.InvoiceDocumentId) || !string.IsNullOrWhiteSpace(x.InvoiceDocumentEttId)));
            }

            var selectedItems = TransactionListControl.TransactionList.SelectedItems.ToList();

            // One entry per stored cash account document of each selected row; rows whose
            // VcaDocEtt is null add nothing. Rows from vessel accounts are marked to be merged by
            // voucher, and documents with the fixed EtxId constant are marked as cover pages.
            // Distinct on anonymous objects compares all their properties, so exact repeats are
            // removed.
            var vcaDocs = selectedItems.Where(item => item.VcaDocEtt != null).SelectMany(item => item.VcaDocEtt.Select(ettId => new
            {
                item.CoyId,
                item.GltVoucher,
                ettId.EttId,
                ettId.EtxId,
                IsMergeByVoucher = item.Entity != null && item.Entity.InvAstId == AccountsSourceType.SourceTypeVesselAccounts.GetKeyValue(),
                IsCoverPage = ettId.EtxId == "GLAS00000214"
            })).Distinct();

            // Voucher documents are mapped the same way. HasMergeByVoucher looks up the selected
            // row with the same company and voucher, and is false when no row matches or when that
            // row's source differs.
            var voucherDocPage = filteredDocList.Select(y => new
            {
                CoyId = y.AccountingCompanyId,
                Voucher = y.VoucherNo,
                UserDefinedFileName = $"{y.AccountingCompanyId}_{y.VoucherNo}",
                y.DocumentEtxId,
                EttId = y.IsCloud ? y.InvoiceDocumentId : y.InvoiceDocumentEttId,
                y.InvoiceDocumentId,
                HasMergeByVoucher = selectedItems?.FirstOrDefault(x => x.CoyId == y.AccountingCompanyId && x.GltVoucher == y.VoucherNo)?.Entity?.InvAstId == AccountsSourceType.SourceTypeVesselAccounts.GetKeyValue()
            }).Distinct();

            var combinedDocuments = new List<DownloadInvoiceDocument>();

            if (vcaDocs != null && vcaDocs.Any())
            {
                combinedDocuments.AddRange(vcaDocs.Select(x => new DownloadInvoiceDocument
                {
                    CoyId = x.CoyId,
                    Voucher = x.GltVoucher,
                    EttId = x.EttId,
                    EtxId = x.EtxId,
                    IsMergeByVoucher=x.IsMergeByVoucher,
                    IsCoverPage = x.IsCoverPage
                }));
            }

            if (voucherDocPage != null && voucherDocPage.Any())
            {
                combinedDocuments.AddRange(voucherDocPage.Select(x => new DownloadInvoiceDocument
                {
                    CoyId = x.CoyId,
                    Voucher = x.Voucher,
                    UserDefinedFileName = x.UserDefinedFileName,
                    EtxId = x.DocumentEtxId,
                    EttId = x.EttId,
                    InvoiceDocumentId = x.InvoiceDocumentId,
                    IsMergeByVoucher=x.HasMergeByVoucher
                }));
            }

            var maxLimit = 2000;

            // The 2000 limit applies to the combined count: for example, 1,500 voucher documents
            // plus 600 cash account documents are refused with an alert.
            if (combinedDocuments.Count > maxLimit)
            {
                VMService.DialogService.Alert($"cannot download more than {maxLimit} documents at a time.");

                return;
            }

            // The folder dialog is disposed after use; cancelling it queues nothing.
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    var downloadInBackgroundHelper = new EvraTo.Framework.Common.Module.Helper.DownloadMultipleDocumentInBackgroundHelper();

                    downloadInBackgroundHelper.DownloadDocumentsFromCloud(new DocumentDownloadParameters
                    {
                        Parameters = combinedDocuments,
                        QueueRequest = new CustomQueueRequest
                        {
                            HideDownloadedDocumentOnUI = true,
                            OpenDownloadedFile = false
                        },
                        SelectedPath = dialog.SelectedPath,
                        DownloadStartMessage = "Documents download have been queued for processing.",
                        ServiceMethod = DocumentDownloadServiceMethod.GetInvoiceIdsAndGetAccountAsync,
                        DownloadFinishSuccessMessage = "Documents downloaded successfully at selected location.",
                        CountMessageHeader = "General Ledger"
                    });
                }
            }
        }

        /// <summary>
        /// Enables the download command when at least one row is selected and some selected row has
        /// a document count above zero, an invoice document id, or a vessel-accounts source, whose
        /// documents come through the cash account lookup instead.
        /// </summary>
        private bool CanDownlaodSelectedDocs()
        {
            return TransactionListControl != null
                   && TransactionListControl.TransactionList != null
                   && TransactionListControl.TransactionList.SelectedItems != null
                   && TransactionListControl.TransactionList.SelectedItems.Count > 0
                   && (TransactionListControl.TransactionList.SelectedItems.Where(x => x.DocumentCount > 0 || !string.IsNullOrEmpty(x.InvoiceDocumentId)).Any()
                   || TransactionListControl.TransactionList.SelectedItems.Any(x => x.Entity != null && x.Entity.InvAstId == AccountsSourceType.SourceTypeVesselAccounts.GetKeyValue()));
        }

        /// <summary>
        /// Picks the download path. Any vessel-accounts row in the selection sends the whole
        /// selection down the combined invoice and cash account path; otherwise only voucher
        /// documents are fetched. Both tasks are started without being awaited, so the command
        /// returns at once.
        /// </summary>
        private void DownlaodSelectedDocs()
        {
            if (TransactionListControl.TransactionList.SelectedItems.Any(x => x.Entity != null && x.Entity.InvAstId == AccountsSourceType.SourceTypeVesselAccounts.GetKeyValue()))
            {
                _ = DownloadInvoiceAndCashAccountDocuments();
            }
            else
            {
                _ = GetDocuments();
            }
        }

        /// <summary>
        /// Ties each date property to its validator. The validators return an empty string for a
        /// valid value and an error message otherwise.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => this.FromDate, () =>
            {
                return ValidateFromDate();
            });

            AddPropertyValidation(() => this.ToDate, () =>
            {
                return ValidateToDate();
            });
        }

        /// <summary>
        /// Checks the From date according to the selected transaction state and returns an empty
        /// string when it passes. For Both, a To date past the company's financial year end allows
        /// any range that starts on or after the financial year start. Otherwise the From date must
        /// lie inside the selectable window and, when no year is selected, inside the current
        /// rolling period. For Open the range must be ordered and shorter than two years; for
        /// Closed it only has to be ordered; any other or missing state passes.
        /// </summary>
        private string ValidateFromDate()
        {
            if (_fromDate.HasValue)
            {
                if (TransactionListControl?.SelectedTransactionStateFilter == TransactionState.Both)
                {
                    // This branch applies only when both company financial year bounds exist and
                    // the To date lies after the financial year end.
                    if (this.Parameter?.Entity?.AccoutingCompanyDetails?.CoyFinYearStart != null
                        && _toDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart
                        && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd != null
                        && _toDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd)
                    {
                        if (_fromDate.Value.Date < Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart)
                        {
                            return "Selected range is not in financial period.";
                        }
                        else if (_toDate.HasValue && _fromDate.Value.Date > _toDate.Value.Date)
                        {
                            return "From Date should be less than or equal to To Date.";
                        }

                        return "";
                    }
                    else
                    {
                        // Compared by date only; the rolling period start counts only while no
                        // financial year is selected.
                        if (_fromDate.Value.Date < SelectableStartDate.Date || (_fromDate.Value.Date < _financialPeriodStart && _clearFinancialPeriod))
                        {
                            return "Selected range is not in financial period.";
                        }
                        else if (_toDate.HasValue && _fromDate.Value.Date > _toDate.Value.Date)
                        {
                            return "From Date should be less than or equal to To Date.";
                        }

                        // Reached only after the range checks above have passed.
                        if (Parameter != null)
                        {
                            // Companies with no financial years but with vessel management details
                            // get the wide window reset here, and the range is capped at one year.
                            // If From is X and To is 18 months after X, To is pulled back to
                            // exactly X plus one year, written straight to the field so no period
                            // recalculation runs, and the view is told. A From date before the
                            // window start is reported as out of range.
                            if ((FinancialYearList == null || (FinancialYearList != null && !FinancialYearList.Any())) &&
                                Parameter.Entity?.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail != null &&
                                Parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail.Any())
                            {
                                SelectableStartDate = new DateTime(1998, Parameter.Entity?.AccoutingCompanyDetails?.CoyFinYearStart?.Month ?? 1, Parameter.Entity?.AccoutingCompanyDetails?.CoyFinYearStart?.Day ?? 1);
                                SelectableEndDate = DateTime.Now.AddMonths(18);

                                if (_fromDate.Value >= SelectableStartDate)
                                {
                                    if (_toDate.HasValue && _fromDate.Value.AddYears(1) < _toDate.Value)
                                    {
                                        _toDate = _fromDate.Value.AddYears(1);
                                        RaisePropertyChanged(() => ToDate);
                                    }

                                    return "";
                                }

                                return "Date Out of Range.";
                            }
                        }
                    }
                }
                else if (TransactionListControl?.SelectedTransactionStateFilter == TransactionState.Open)
                {
                    // The order of the dates is checked first. Then a From date on or before the
                    // To date minus two years is rejected, so a span of exactly two years fails
                    // while one a day shorter passes.
                    if (_toDate.HasValue && _fromDate.Value.Date > _toDate.Value.Date)
                    {
                        return "From Date should be less than or equal to To Date.";
                    }
                    else if (_toDate.HasValue && _fromDate <= _toDate.Value.AddYears(-2))
                    {
                        return "Closed transactions can be searched within range of 2 years.";
                    }
                }
                else if (TransactionListControl?.SelectedTransactionStateFilter == TransactionState.Closed)
                {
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
        /// Loads the voucher document list for one transaction row. The previous list is cleaned up
        /// and dropped first, and only then does a new one for the row's company and voucher fetch
        /// its data and get announced to the view.
        /// </summary>
        private async void GetLineDetailsList(TransactionViewModelWrapper parameter)
        {
            if (VoucherDocumentList != null)
            {
                VoucherDocumentList.Cleanup();
                VoucherDocumentList = null;
            }

            VoucherDocumentList = new LedgerDocumentCollectionViewModel(NavigationContext, parameter.CoyId, parameter.GltVoucher, null, false, false, null, false, AccountingCompanyType.Vessel, true);

            await VoucherDocumentList.GetData();

            RaisePropertyChanged(() => VoucherDocumentList);
        }

        /// <summary>
        /// Mirror of ValidateFromDate for the To date. It uses the same branches by transaction
        /// state, the same financial year and window checks against the end bounds, and, in the
        /// vessel case without financial years, caps the range by pulling From forward to one year
        /// before To.
        /// </summary>
        private string ValidateToDate()
        {
            if (_toDate.HasValue)
            {
                if (TransactionListControl?.SelectedTransactionStateFilter == TransactionState.Both)
                {
                    if (this.Parameter?.Entity?.AccoutingCompanyDetails?.CoyFinYearStart != null
                        && _toDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart && Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd != null
                        && _toDate > Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd)
                    {
                        if (_fromDate.HasValue && _fromDate.Value.Date < Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart)
                        {
                            return "Selected range is not in financial period.";
                        }
                        else if (_fromDate.HasValue && _toDate.Value.Date < _fromDate.Value.Date)
                        {
                            return "To Date should be greater than or equal to From Date.";
                        }

                        return "";
                    }
                    else
                    {
                        // The rolling period end is enforced only while no financial year is
                        // selected.
                        if (_toDate.HasValue && _toDate.Value.Date > SelectableEndDate.Date
                            || (_toDate.Value.Date > _financialPeriodEnd && _clearFinancialPeriod))
                        {
                            return "Selected range is not in financial period.";
                        }
                        else if (_fromDate.HasValue && _toDate.Value.Date < _fromDate.Value.Date)
                        {
                            return "To Date should be greater than or equal to From Date.";
                        }

                        if (Parameter != null)
                        {
                            if ((FinancialYearList == null || (FinancialYearList != null && !FinancialYearList.Any())) &&
                                Parameter.Entity?.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail != null &&
                                Parameter.Entity.AccoutingCompanyDetails.VesselManagementDetail.Any())
                            {
                                SelectableStartDate = new DateTime(1998, Parameter.Entity?.AccoutingCompanyDetails?.CoyFinYearStart?.Month ?? 1, Parameter.Entity?.AccoutingCompanyDetails?.CoyFinYearStart?.Day ?? 1);
                                SelectableEndDate = DateTime.Now.AddMonths(18);

                                if (_toDate.Value >= SelectableStartDate)
                                {
                                    // Example: with To at Y and From 15 months before Y, From
                                    // becomes Y minus one year. The field is written directly, so
                                    // FromOrToDateChanging does not run for it.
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
                }
                else if (TransactionListControl?.SelectedTransactionStateFilter == TransactionState.Open)
                {
                    if (_fromDate.HasValue && _toDate.Value.Date < _fromDate.Value.Date)
                    {
                        return "To Date should be greater than or equal to From Date.";
                    }
                    else if (_fromDate.HasValue && _fromDate <= _toDate.Value.AddYears(-2))
                    {
                        return "Closed transactions can be searched within range of 2 years.";
                    }
                }
                else if (TransactionListControl?.SelectedTransactionStateFilter == TransactionState.Closed)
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
        /// Clears the currency and running balance options and releases the current result list and
        /// the account lookup, each cleaned up before being dropped. RefreshList rebuilds the
        /// lookup right after.
        /// </summary>
        private void Reset()
        {
            if (TransactionListControl != null)
            {
                TransactionListControl.IsBaseUSDChecked = false;
                TransactionListControl.IsLocalCurrencyChecked = false;
                TransactionListControl.IsRunningBalanceOrigChecked = false;

                if (TransactionListControl.TransactionList != null)
                {
                    TransactionListControl.TransactionList.Cleanup();
                    TransactionListControl.TransactionList = null;
                }
            }

            if (AccountLookup != null)
            {
                AccountLookup.Cleanup();
                AccountLookup = null;
            }
        }

        /// <summary>
        /// Prepares the tab for the given ledger company. The list control gets the parameter for
        /// auxiliary transactions, the state resets to Both, and the financial years are reloaded
        /// before the company fields are set and the list is refreshed. Without company details
        /// only the state and year handling run. SetFinancialYear must run before RefreshList,
        /// which may then clear the year or replay an account balance search on top of it.
        /// </summary>
        public override void Refresh(LedgerViewModel parameter)
        {
            this.TransactionListControl.LedgerParameterForAuxTransaction = parameter;
            TransactionListControl.SelectedTransactionStateFilter = TransactionState.Both;

            this.SetFinancialYear();
            RaisePropertyChanged(() => TransactionListControl.SelectedTransactionStateFilter);

            if (parameter != null && parameter.Entity != null && parameter.Entity.AccoutingCompanyDetails != null)
            {
                // Export file name made of the company id, _Transaction_ and today's short date,
                // with slashes and backslashes turned into dashes so the name is valid for a file.
                TransactionListControl.ExportFileName = string.Format(parameter.Entity.AccoutingCompanyDetails.CoyId + "_Transaction_" + DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));

                this._allowedDate = parameter.ActionAllowanceDate;

                _coy_Id = string.Empty;
                _coy_Id = parameter.Entity.AccoutingCompanyDetails.CoyId;
                // Vhb companies use the combined code-and-name display for the sheet title; other
                // companies use the short name.
                _coyIdShortName = parameter.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Vhb
                                                                                                    ? parameter.CoyAndCoyNameDisplay
                                                                                                    : parameter.CoyIdShortName;

                TransactionListControl.SelectedAccount = string.Empty;

                this.RefreshList();
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Drops the account balance handover and the auxiliary selection, then clears
        /// _isResultReset so that the Refresh which follows runs the full reset in RefreshList.
        /// Does nothing without a Parameter.
        /// </summary>
        private void ClearSearch()
        {
            if (this.Parameter != null)
            {
                this._isNavigatedFromAccountBalance = false;
                this._refreshSelectedFinancialPeriod = false;

                if (SelectedApplicableAccountAxiliary != null)
                {
                    SelectedApplicableAccountAxiliary = null;
                }

                _isResultReset = false;
                TransactionListControl.SelectedAccount = string.Empty;
                this.Refresh(this.Parameter);
            }
        }

        /// <summary>
        /// Either resets the form (on first use and once after each ClearSearch) or, after
        /// navigation from the account balance tab, fills the form from AccountBalanceParameter and
        /// runs the search. Both can happen in one call when a reset is pending.
        /// </summary>
        public void RefreshList()
        {
            if (!_isResultReset)
            {
                this.Reset();

                _isResultReset = true;
                BindLookControls();
                TransactionListControl.SelectedAccount = string.Empty;
                // Clearing the year opens the wide window and sets From and To to the company
                // financial year. The ToDate assignment then replaces To with today at midnight
                // through the setter, so the rolling period is recomputed for today.
                SelectedFinancialYear = null;
                ToDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

                RaisePropertyChanged(() => SelectedFinancialYear);
            }

            if (IsNavigatedFromAccountBalance)
            {
                this.BindLookControls();
                if (AccountBalanceParameter != null && AccountBalanceParameter.Entity != null && AccountBalanceParameter.Entity.Description != null &&
                    AccountBalanceParameter.Entity.AccountID != null && this.AccountLookup != null)
                {
                    // Uses the auxiliaries already known to the account balance tab instead of
                    // asking the service again.
                    this.FillApplicableAuxiliaries(AccountBalanceParameter.Entity.ApplicableAccountAuxiliaries);
                    // The SelectedFinancialYear setter overwrites both date fields, so the account
                    // balance dates must be written after it. They go straight into the fields,
                    // which skips the period recalculation.
                    SelectedFinancialYear = AccountBalanceParameter.SelectedFinancialYear;
                    _fromDate = AccountBalanceParameter.FromDate;
                    _toDate = AccountBalanceParameter.ToDate;
                    TransactionListControl.SelectedTransactionStateFilter = EvraTo.DataServices.Shared.Enumerations.Accounts.TransactionState.Both;
                    RaisePropertyChanged(() => FromDate);
                    RaisePropertyChanged(() => ToDate);
                    this._refreshSelectedFinancialPeriod = true;
                    RaisePropertyChanged(() => TransactionListControl.SelectedTransactionStateFilter);

                    // The selection is set while IsNavigatedFromAccountBalance is still true, so
                    // AccountListControl_SelectedChanged, if it is invoked, returns early and does
                    // not replace the auxiliary list just filled.
                    this.AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                    {
                        ChartDescription = AccountBalanceParameter.Entity.Description,
                        AccountId = AccountBalanceParameter.Entity.AccountID,
                        ChartCurrencyId = AccountBalanceParameter.Entity.CurrencyID,
                        ChartType = _accountBalanceParameter.Entity.AccountType
                    }, NavigationContext);
                    TransactionListControl.SelectedAccount = this.AccountLookup.SelectedItem.ChartAccountDisplay;
                    RaisePropertyChanged(() => TransactionListControl.SelectedAccount);
                    // Runs only when the handed-over account has an id and a description and a
                    // lookup exists. The search uses the copied dates and the Both state.
                    SearchCommand.Execute(null);
                }

                // clear the flag after transaction search has been invoked
                this.IsNavigatedFromAccountBalance = false;
                // Marks the form as already reset, so a later Refresh does not wipe the replayed
                // result.
                IsResultReset = true;
            }
        }

        /// <summary>
        /// Called after criteria changes. Each call discards the selected auxiliary value and the
        /// loaded values, which the AuxiliaryValues getter fetches again on demand. CanExecute is
        /// re-raised only for commands that already exist, so notifying never creates them.
        /// </summary>
        private void RaiseCommandChanges()
        {
            SelectedAuxiliaryValue = null;
            if (this._auxiliaryValues != null)
            {
                this._auxiliaryValues.Clear();
                this._auxiliaryValues = null;
                RaisePropertyChanged(() => AuxiliaryValues);
            }

            if (_searchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            if (_getSelectedVoucherDocumentsCommand != null)
            {
                GetSelectedVoucherDocumentsCommand.RaiseCanExecuteChanged();
            }

            RaisePropertyChanged(() => TransactionListControl.IsSelectedTransactionStateAll);
        }

        /// <summary>
        /// Loads the company's financial years, keeping one entry per distinct start date (the
        /// first of each group). It then selects the year whose start equals the company's current
        /// financial year start, or none when no start matches; through the SelectedFinancialYear
        /// setter this also sets the date window and range. Without financial years, an existing
        /// list is swapped for an empty one and the selection is left as it is.
        /// </summary>
        private void SetFinancialYear()
        {
            if (Parameter != null && Parameter.Entity != null && Parameter.Entity.AccoutingCompanyDetails != null &&
                Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.AccountingFinancialYears != null &&
                Parameter.Entity.AccoutingCompanyDetails.AccountingFinancialYears.Any())
            {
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

                // Re-arms the account balance handover, so the RefreshList that follows in Refresh
                // replays it after the year selection has been reset here.
                if (_refreshSelectedFinancialPeriod)
                {
                    this.IsNavigatedFromAccountBalance = true;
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

        private string GetMemberName<T>(Expression<Func<T>> memberExpression)
        {
            MemberExpression expressionBody = (MemberExpression)memberExpression.Body;
            return expressionBody.Member.Name;
        }

        private string GetCustomFilePath(string fileName, string fileFilters)
        {
            var fileDialog = new System.Windows.Forms.SaveFileDialog
            {
                FileName = fileName,
                Filter = fileFilters
            };

            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return string.Empty;
            }

            return fileDialog.FileName;
        }

        private void TransactionDetailCommandAction(TransactionViewModelWrapper transaction)
        {
            if (transaction != null)
            {
                OpenTransactionDetailDialogue(transaction);
            }
        }

        /// <summary>
        /// Opens the transaction edit dialogue for the row's entity. On-account payment is flagged
        /// for six journal types: cash receipt, cash receipt reversal, the two non-commercial
        /// receipt types, cash payment and bulk vessel invoice cash payment. Search is handed to
        /// the dialogue as its callback, together with the company type and company details.
        /// </summary>
        private void OpenTransactionDetailDialogue(TransactionViewModelWrapper transactionVM)
        {
            var isOnAccountPayment = false;
            if (transactionVM != null && transactionVM.JournalType != null && !string.IsNullOrEmpty(transactionVM.JournalType.JrnType))
            {
                if (transactionVM.JournalType.JrnType == JournalType.CashReceipt.GetKeyValue()
                                    || transactionVM.JournalType.JrnType == JournalType.CashReceiptReversal.GetKeyValue()
                                    || transactionVM.JournalType.JrnType == JournalType.NonComMgmtRcpt.GetKeyValue()
                                    || transactionVM.JournalType.JrnType == JournalType.NonComMgmtRcptRev.GetKeyValue()
                                    || transactionVM.JournalType.JrnType == JournalType.CashPayment.GetKeyValue()
                                    || transactionVM.JournalType.JrnType == JournalType.BulkVesselInvoiceCashPayment.GetKeyValue())

                {
                    isOnAccountPayment = true;
                }
            }

            VMService.ModuleNavigationService.Ledger.TransactionEditDialogueView(NavigationContext, transactionVM.Entity, Search, true, _coyType, isOnAccountPayment, Parameter.Entity.AccoutingCompanyDetails);
        }

        /// <summary>
        /// Creates a new account lookup only when the company has a chart header id. Without one
        /// the lookup stays as it was (null after Reset), and CanSearch then stays false.
        /// </summary>
        private void BindLookControls()
        {
            if (Parameter != null && Parameter.Entity != null
                               && Parameter.Entity.AccoutingCompanyDetails != null && Parameter.Entity.AccoutingCompanyDetails.ChhId != null)
            {
                this.AccountLookup = new ChartDetailAccountLookupControlViewModel(this.NavigationContext, this.AccountListControl_SelectedChanged, "LEDGER");

                // Lists the postable accounts of the company's chart header, including inactive
                // ones and not limited to paying accounts.
                this.AccountLookup.Filter = new ChartAccountDetailRequest
                {
                    ChartHeaderId = Parameter.Entity.AccoutingCompanyDetails.ChhId,
                    ChdPosting = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.AccountType.Postable),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = false
                };
            }
        }

        /// <summary>
        /// Callback of the account lookup. During an account balance handover it only refreshes
        /// commands. Otherwise a new account loads its applicable auxiliaries, and a cleared
        /// account empties both auxiliary lists. Commands are refreshed in every case, which also
        /// drops any loaded auxiliary values.
        /// </summary>
        private async void AccountListControl_SelectedChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            if (this.IsNavigatedFromAccountBalance)
            {
                this.RaiseCommandChanges();
                return;
            }

            if (selectedItem != null)
            {
                CancellationToken token = CreateCurrentCancelationToken();
                await GetApplicableAuxiliaries(selectedItem);
            }
            else
            {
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
        /// Asks the service which auxiliaries apply to the account within this company. A cancelled
        /// request leaves the current list unchanged; other errors reach the caller.
        /// </summary>
        async Task GetApplicableAuxiliaries(ChartAccountDetailResponseViewModel selectedItem)
        {
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                var auxRequest = new AuxiliarySearchRequest();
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
        /// Turns the service flags into the list of auxiliaries to offer. Vhb companies use eleven
        /// flags and all other company types seven different ones, and a flag counts only when it
        /// is true. A null argument changes nothing.
        /// </summary>
        private void FillApplicableAuxiliaries(ApplicableAccountAuxiliaries aux)
        {
            if (aux != null)
            {
                ObservableCollection<Auxiliary> applicableAuxiliaries = new ObservableCollection<Auxiliary>();
                if (_coyType == AccountingCompanyType.Vhb)
                {
                    if (aux.Aux7 == true)
                    {
                        applicableAuxiliaries.Add(Auxiliary.Aux7);
                    }
                    if (aux.Aux8 == true)
                    {
                        applicableAuxiliaries.Add(Auxiliary.Aux8);
                    }
                    if (aux.Aux9 == true)
                    {
                        applicableAuxiliaries.Add(Auxiliary.Aux9);
                    }
                    if (aux.Expense == true)
                    {
                        applicableAuxiliaries.Add(Auxiliary.Expense);
                    }
                    if (aux.Group == true)
                    {
                        applicableAuxiliaries.Add(Auxiliary.AuxGroup);
                    }
                    if (aux.Project == true)
                    {
                        applicableAuxiliaries.Add(Auxiliary.Project);
                    }
                    if (aux.Employee == true)
                    {
                        applicableAuxiliaries.Add(Auxiliary.Employee);
                    }
                    if (aux.Department == true)
                    {
                        applicableAuxiliaries.Add(Auxiliary.Department);
                    }
                    if (aux.Hfmc1 == true)
                    {
                        applicableAuxiliaries.Add(Auxiliary.Hfmc1);
                    }
                    if (aux.Hfmc3 == true)
                    {
                        applicableAuxiliaries.Add(Auxiliary.Hfmc3);
                    }
                    if (aux.Vessel == true)
                    {
                        applicableAuxiliaries.Add(Auxiliary.Vessel);
                    }
                }
                else
                {
                    if (aux.AuxClaims == true)
                    {
                        applicableAuxiliaries.Add(Auxiliary.ClaimCode);
                    }
                    if (aux.AuxGeneral1 == true)
                    {
                        applicableAuxiliaries.Add(Auxiliary.AuxGeneral1);
                    }
                    if (aux.AuxGeneral3 == true)
                    {
                        applicableAuxiliaries.Add(Auxiliary.AuxGeneral3);
                    }
                    if (aux.AuxNationality == true)
                    {
                        applicableAuxiliaries.Add(Auxiliary.Nationality);
                    }
                    if (aux.AuxRank == true)
                    {
                        applicableAuxiliaries.Add(Auxiliary.Rank);
                    }
                    if (aux.AuxSeasonal == true)
                    {
                        applicableAuxiliaries.Add(Auxiliary.Seasonal);
                    }
                    if (aux.AuxVessel == true)
                    {
                        applicableAuxiliaries.Add(Auxiliary.AuxVessel);
                    }
                }

                // An empty list is stored as null, so the view gets no auxiliary list at all
                // instead of an empty one.
                this.ApplicableAccountAuxiliaries = applicableAuxiliaries != null && applicableAuxiliaries.Any() ? applicableAuxiliaries : null;

                // Resetting the selection through the setter also clears any values loaded for the
                // previous auxiliary.
                this.SelectedApplicableAccountAxiliary = null;
            }
        }

        private void CompareDateWithFinancialYear()
        {
            if (this.FromDate != null && this.ToDate != null && this.Parameter != null && this.Parameter.Entity != null
                                    && this.Parameter.Entity.AccoutingCompanyDetails != null
                                    && this.Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart != null
                                    && this.Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd != null
                                    && ((FromDate < this.Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart
                                        &&
                                        ToDate < this.Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart)
                                        ||
                                        (FromDate > this.Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd
                                        &&
                                        ToDate > this.Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd)))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Selected range is not in financial period.");
            }
        }

        /// <summary>
        /// Runs only with a Parameter and when validation passes. It builds the filter from the
        /// account, company, dates (date part only), state (Both when unset) and auxiliary choice,
        /// replaces any previous result list and starts loading. The busy state raised here is
        /// cleared in OnCompleteTransactionList once loading and the cash account lookup finish. It
        /// needs an account to be selected, which CanSearch requires.
        /// </summary>
        public void Search()
        {
            if (Parameter != null && Validate())
            {
                AddIsBusy();
                if (TransactionListControl != null)
                {
                    TransactionListControl.SearchFilters = new GLTransactionFilter();
                    TransactionListControl.SearchFilters.AccountCode = AccountLookup.SelectedItem.AccountId;
                    TransactionListControl.SearchFilters.AccountingCompanyId = this.Parameter.Entity.AccoutingCompanyDetails.CoyId;
                    TransactionListControl.SearchFilters.FromDate = _fromDate.Value.Date;
                    TransactionListControl.SearchFilters.ToDate = _toDate.Value.Date;
                    TransactionListControl.SearchFilters.TransactionState = TransactionListControl.SelectedTransactionStateFilter.HasValue ? TransactionListControl.SelectedTransactionStateFilter.Value : TransactionState.Both;
                    TransactionListControl.SearchFilters.AuxName = SelectedApplicableAccountAxiliary;
                    TransactionListControl.SearchFilters.AuxValue = SelectedAuxiliaryValue;

                    if (TransactionListControl.TransactionList != null)
                    {
                        // The old list is unhooked before cleanup, so a late completion from it
                        // does not run OnCompleteTransactionList against the new list.
                        TransactionListControl.TransactionList.OnRefreshComplete -= OnCompleteTransactionList;

                        TransactionListControl.TransactionList.Cleanup();
                        TransactionListControl.TransactionList = null;
                    }

                    // The account's chart type string is parsed by enum name and must match a
                    // ChartDetailAccountType member. The running balance starts from the selected
                    // year's start or, without a year, from the company financial year start,
                    // which must then have a value.
                    TransactionListControl.TransactionList = new TransactionPreviewViewModel(this.NavigationContext, this.TransactionListControl.SearchFilters, AccountLookup.SelectedItem?.ChartType != null
                                                                                                                                                            ? (ChartDetailAccountType?)Enum.Parse(typeof(ChartDetailAccountType), AccountLookup.SelectedItem.ChartType)
                                                                                                                                                            : null, SelectedFinancialYear != null ? SelectedFinancialYear.AfyStartDate : Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value, Parameter.Entity.AccoutingCompanyDetails.ChhId,
                                                _coyType, TransactionListControl.IsRunningBalanceOrigChecked, this.RaiseCommandChanges, this.GetSelectedVoucherDocumentsCommand);

                    // The handler is attached before Refresh, so a completion raised during
                    // Refresh is still handled.
                    TransactionListControl.TransactionList.AutoPage = true;
                    TransactionListControl.TransactionList.OnRefreshComplete += OnCompleteTransactionList;

                    TransactionListControl.TransactionList.Refresh();
                    TransactionListControl.SetParameters();

                    TransactionListControl.SelectedAccount = AccountLookup.SelectedItem.ChartAccountDisplay;
                }

                this.RaiseCommandChanges();
                RaisePropertyChanged(() => TransactionListControl.IsSelectedTransactionStateAll);
                RaisePropertyChanged(() => FromDate);
                RaisePropertyChanged(() => ToDate);
                // The visibility properties depend on the new SearchFilters state, so they are
                // raised after the filter is replaced.
                RaisePropertyChanged(() => IsOpenTransactionsVisible);
                RaisePropertyChanged(() => IsCloseTransactionsVisible);
            }
        }

        /// <summary>
        /// Also runs full validation, so each CanExecute check can itself trigger the validators'
        /// changes to the dates.
        /// </summary>
        private bool CanSearch()
        {
            return Validate() && TransactionListControl != null && TransactionListControl.SelectedTransactionStateFilter.HasValue && AccountLookup != null && AccountLookup.SelectedItem != null;
        }

        /// <summary>
        /// Callback given to the list control: it revalidates both dates and refreshes command
        /// states.
        /// </summary>
        public void ValidateToFromDate()
        {
            Validate();
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Handler for the result list's completion. It fills in the cash account documents of
        /// vessel-accounts invoice rows, then clears the busy state raised by Search.
        /// </summary>
        private async void OnCompleteTransactionList()
        {
            await UpdateInvoiceWithVcaDocument(TransactionListControl.TransactionList);

            ClearIsBusy();
        }

        /// <summary>
        /// Loads the values of the selected auxiliary within the current account, company, date
        /// range and state. Unlike Search, it passes the dates with their time of day. It needs a
        /// selected account and both dates. A cancelled request is ignored, and the busy counter is
        /// released afterwards.
        /// </summary>
        private async Task FillAuxiliaryValues()
        {
            CancellationToken token = CreateCurrentCancelationToken();

            var filters = new GLTransactionFilter();
            filters.AccountCode = AccountLookup.SelectedItem.AccountId;
            filters.AccountingCompanyId = this.Parameter.Entity.AccoutingCompanyDetails.CoyId;
            filters.FromDate = _fromDate.Value;
            filters.ToDate = _toDate.Value;
            filters.TransactionState = TransactionListControl.SelectedTransactionStateFilter.HasValue ? TransactionListControl.SelectedTransactionStateFilter.Value : TransactionState.Both;
            filters.AuxName = SelectedApplicableAccountAxiliary;
            filters.AuxValue = SelectedAuxiliaryValue;


            AddIsBusy();

            try
            {
                AuxiliaryValues = await VMService.DataService.AccountsServiceCoreAPI.GetAuxValuesByGLTransFilters(filters, token);
                RaisePropertyChanged(() => IsAuxiliaryValuesHasItems);
            }
            catch (OperationCanceledException) { }

            RemoveIsBusy();
        }

        /// <summary>
        /// Opens the voucher in a ledger view. AUTO vouchers of the three bulk payment and receipt
        /// journal types need a pay run number; without one an error is shown and nothing opens.
        /// The journal type key is upper-cased, mapped to its enum item name and parsed back into
        /// JournalType. The view key joins voucher, company id and calling view, e.g. V100 + ABC +
        /// SearchForVoucher.
        /// </summary>
        private void NavigateToLedger(TransactionViewModelWrapper selectedVoucher)
        {
            if (selectedVoucher.Entity.GltVoucher.Trim().ToUpper().Equals("AUTO"))
            {
                if (selectedVoucher.Entity.JrnType.ToUpper().Equals(JournalType.BulkPayment.GetKeyValue())
                    || selectedVoucher.Entity.JrnType.ToUpper().Equals(JournalType.NonCommercialBulkPayment.GetKeyValue())
                    || selectedVoucher.Entity.JrnType.ToUpper().Equals(JournalType.NonCommercialBulkReceipt.GetKeyValue()))
                {
                    if (string.IsNullOrWhiteSpace(selectedVoucher.Entity.GltPayrunno))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, Messages.PayRunNumberNullMessage);
                        return;
                    }
                }
            }

            // The pay run number is passed only for AUTO vouchers, compared after trimming and
            // upper-casing.
            LedgerCustomEntity ledgerInput = new LedgerCustomEntity
            {
                VoucherNo = selectedVoucher.Entity.GltVoucher,
                PayRunNumber = selectedVoucher.Entity.GltVoucher.Trim().ToUpper().Equals("AUTO") ? selectedVoucher.Entity.GltPayrunno : null,
                CallingView = EvraTo.Framework.Ledger.ViewModel.Data.Enumerations.MainGridMenu.SearchForVoucher,
                TransactionDate = selectedVoucher.Entity.GltDateTran,
                AccoutingCompanyDetails = Parameter.Entity.AccoutingCompanyDetails,
                AccCompPreview = Parameter.Entity.AccCompPreview,
                EntryType = (JournalType)Enum.Parse(typeof(JournalType), EnumsHelper.GetEnumItemFromKeyValue(typeof(JournalType), selectedVoucher.Entity.JrnType.ToUpper())),
                HasInvoice = selectedVoucher.HasInvoice
            };

            VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(ledgerInput, ledgerInput.VoucherNo + ledgerInput.AccoutingCompanyDetails.CoyId + ledgerInput.CallingView.ToString());
        }

        /// <summary>
        /// Standard attached-property accessors used from XAML.
        /// </summary>
        public static void SetDataGrid(DependencyObject element, DataGrid value)
        {
            element.SetValue(VGridViewProperty, value);
        }

        public static DataGrid GetDataGrid(DependencyObject element)
        {
            return (DataGrid)element.GetValue(VGridViewProperty);
        }

        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            _dataGrid = obj as DataGrid;
        }

        /// <summary>
        /// Opens invoice details only for rows with a company, a voucher and an invoice. Vhb
        /// companies get the entity invoice dialog; other companies get the standard one.
        /// </summary>
        private void ShowInvoiceDetails(TransactionViewModelWrapper selectedInvoice)
        {
            if (selectedInvoice != null && !string.IsNullOrEmpty(selectedInvoice.CoyId) && !string.IsNullOrEmpty(selectedInvoice.GltVoucher) && selectedInvoice.HasInvoice)
            {
                if (Parameter.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Vhb)
                {
                    VMService.ModuleNavigationService.Common.EntityInvoiceMainDialogView(NavigationContext, selectedInvoice.CoyId, selectedInvoice.GltVoucher);
                }
                else
                {
                    VMService.ModuleNavigationService.Common.InvoiceMainDialogView(NavigationContext, selectedInvoice.CoyId, selectedInvoice.GltVoucher, null, true, false, null, false);
                }
            }
        }
        #endregion

        #region Private

        /// <summary>
        /// When no financial year is selected, finds the company-length financial period that
        /// contains a typed date and stores it in _financialPeriodStart and _financialPeriodEnd for
        /// the validators. The period length in months comes from the company financial year, and
        /// the window is shifted back or forward by that length until it covers the date.
        /// </summary>
        private void FromOrToDateChanging(DateTime selectedDate)
        {
            // Years that do not have four digits are ignored, such as 201 while a year is still
            // being typed.
            if (selectedDate.Year.ToString().Length == 4 && _clearFinancialPeriod) //4 digit input for year afte the calander.
            {
                DateTime start = Parameter.Entity.AccoutingCompanyDetails.CoyFinYearStart.Value;
                DateTime end = Parameter.Entity.AccoutingCompanyDetails.CoyFinYearEnd.Value;

                TimeSpan ts = start.Subtract(end);
                // Example: a company year of 364 days gives 364 / 30.436806 ≈ 11.96, which rounds
                // up to 12 months.
                int months = (int)Math.Ceiling(Math.Abs(ts.TotalDays / 30.436806));

                // Each pass moves the window one period toward the date until the break below.
                while (start.Year >= 1998 || end.Year <= (DateTime.Now.Year + 1))
                {
                    // A date at or after start counts as inside when it is on or before end, or
                    // when it is before start plus one period length. The second test covers ends
                    // that fall short of a full period.
                    if (selectedDate >= start && (selectedDate <= end || selectedDate < start.AddMonths(months)))
                    {
                        _financialPeriodStart = start;
                        // Example: with a 12-month period whose end lies before the date, but the
                        // date is within 12 months of start, the end becomes start plus 12 months
                        // minus one day.
                        _financialPeriodEnd = selectedDate > end ? start.AddMonths(months).AddDays(-1) : end;

                        break;
                    }
                    else if (selectedDate < start)
                    {
                        // Start moves by whole months, and the end is shifted by the same count
                        // through AccountBalanceTabViewModel.ShiftPeriodEnd.
                        start = start.AddMonths(-months);
                        end = AccountBalance.AccountBalanceTabViewModel.ShiftPeriodEnd(end, -months);
                    }
                    else if (selectedDate > end)
                    {
                        start = start.AddMonths(months);
                        end = AccountBalance.AccountBalanceTabViewModel.ShiftPeriodEnd(end, months);
                    }
                }
            }
        }

        /// <summary>
        /// Stores on each vessel-accounts invoice row the cash account documents found for its
        /// company and voucher. Rows are sent in chunks of 2000: for 4,500 rows, three requests go
        /// out with 2000, 2000 and 500 entries, less any rows that lack a company or a voucher. A
        /// cancelled request counts as an empty response, which clears VcaDocEtt for that chunk.
        /// </summary>
        private async Task UpdateInvoiceWithVcaDocument(IEnumerable<TransactionViewModelWrapper> items)
        {
            // Returns at once when there is no list or no invoice row from vessel accounts.
            if (items == null || !items.Any(x => x.HasInvoice && x.Entity != null && x.Entity.InvAstId == AccountsSourceType.SourceTypeVesselAccounts.GetKeyValue()))
                return;

            var itemList = items.Where(x => x.HasInvoice && x.Entity != null && x.Entity.InvAstId == AccountsSourceType.SourceTypeVesselAccounts.GetKeyValue()).ToList();

            const int chunkSize = 2000;

            for (var i = 0; i < itemList.Count; i += chunkSize)
            {
                // Deferred query, evaluated again by each use below; chunks without usable rows
                // are skipped.
                var currentChunkInvoices = itemList.Skip(i).Take(chunkSize).Where(x => !string.IsNullOrWhiteSpace(x.CoyId) && !string.IsNullOrWhiteSpace(x.GltVoucher));

                if (!currentChunkInvoices.Any())
                    continue;

                var apiRequestPayload = currentChunkInvoices
                                            .Select(invoice => new CashAccountHeaderReq
                                            {
                                                CoyId = invoice.CoyId,
                                                OahGltVoucher = invoice.GltVoucher
                                            }).ToList();

                if (!apiRequestPayload.Any())
                    continue;

                List<CashAccountHeaderDocumentRes> apiBatchResponse = null;
                try
                {
                    apiBatchResponse = await VMService.DataService.AccountsServiceCoreAPI.GetCashAccountDocByVoucherAndCoy(apiRequestPayload, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }

                if (apiBatchResponse == null)
                {
                    apiBatchResponse = new List<CashAccountHeaderDocumentRes>();
                }

                foreach (var invoice in currentChunkInvoices)
                {
                    // Each row's previous documents are cleared first, so a row without a match
                    // ends up with null and not with old data.
                    invoice.VcaDocEtt = null;

                    // Matching ignores case on company and voucher and skips responses with a
                    // blank EttId.
                    if (apiBatchResponse.Any(d =>
                            !string.IsNullOrWhiteSpace(d.EttId) &&
                            string.Equals(d.CoyId, invoice.CoyId, StringComparison.OrdinalIgnoreCase) &&
                            string.Equals(d.OahGltVoucher, invoice.GltVoucher, StringComparison.OrdinalIgnoreCase)))
                    {
                        invoice.VcaDocEtt = apiBatchResponse.Where(d =>
                            !string.IsNullOrWhiteSpace(d.EttId) &&
                            string.Equals(d.CoyId, invoice.CoyId, StringComparison.OrdinalIgnoreCase) &&
                            string.Equals(d.OahGltVoucher, invoice.GltVoucher, StringComparison.OrdinalIgnoreCase)).ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Command handler: any exception from the export is shown to the user as an error message
        /// instead of leaving the async void method.
        /// </summary>
        private async void ExportTransactionList()
        {
            try
            {
                await ExportTransactionListAsync();
            }
            catch (Exception ex)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Exports the attached grid. It switches to the grid's culture, builds the workbook,
        /// writes it as xlsx into a memory stream and hands the stream to the document service,
        /// which returns a path. The culture is restored in the finally block. A non-empty path
        /// gets a success message and is opened with the shell.
        /// </summary>
        private async Task ExportTransactionListAsync()
        {
            SetCulture();

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            // Name pattern Transaction_{company}_{short date} {hour}-{minute}-{second}, with
            // slashes and backslashes in the date turned into dashes. The time parts are not
            // padded, so 14:05:09 gives 14-5-9.
            string fileName = string.Format("Transaction_{0}_{1} {2}-{3}-{4}", _coy_Id, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

            Stream stream = new MemoryStream();

            // Uses the static grid; if no grid has been attached this throws, and
            // ExportTransactionList shows the message.
            Workbook workbook = CreateWorkbook(_dataGrid);
            formatProvider.Export(workbook, stream);
            // Rewinds the stream so the document service reads the workbook from its first byte.
            stream.Seek(0, SeekOrigin.Begin);

            // The identifier takes the first extension supported by the xlsx provider.
            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse { ByteStream = stream, Identifier = fileName + formatProvider.SupportedExtensions.First() };

            AddIsBusy();

            string path;
            try
            {
                path = await this.VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                RemoveIsBusy();
                this.RestoreCulture();
            }

            if (!string.IsNullOrEmpty(path))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully");
                System.Diagnostics.Process.Start(path);
            }
        }

        /// <summary>
        /// Switches the thread culture to the grid's language only when the grid respects its
        /// localization language and that culture differs from the current one, and remembers the
        /// old culture for RestoreCulture. Otherwise nothing changes and nothing is restored later.
        /// </summary>
        private void SetCulture()
        {
            if (_dataGrid != null && _dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;
                culture = _dataGrid.Language.GetSpecificCulture();

                if (!System.Threading.Thread.CurrentThread.CurrentCulture.Name.Equals(culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        /// <summary>
        /// Restores at most once: the remembered culture is cleared, so a second call does nothing.
        /// </summary>
        private void RestoreCulture()
        {
            if (_cultureToRestore != null)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Builds a one-sheet workbook from the grid: bound columns in display order with the first
        /// one left out, column widths and formats, an optional header row, then the title and the
        /// data rows. Undo history is switched off while the sheet is filled.
        /// </summary>
        private Workbook CreateWorkbook(Telerik.Windows.Controls.RadGridView grid)
        {
            Workbook workbook = new Workbook();

            Worksheet worksheet = workbook.Worksheets.Add();

            workbook.History.IsEnabled = false;

            IList<Telerik.Windows.Controls.GridViewBoundColumnBase> columns = grid.Columns.OfType<Telerik.Windows.Controls.GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            columns.Remove(columns.FirstOrDefault());

            // Column widths depend on the number of group descriptors as well as on the columns.
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);

            SetFormatForColumn(worksheet, columns);

            int startRowIndex = 0;

            // Headers
            if (grid.ShowColumnHeaders)
            {
                // startRowIndex becomes 1 when headers are shown, which moves every data row down
                // by one.
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);

                startRowIndex++;
            }

            AddDataRows(workbook, worksheet, startRowIndex, 0, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Every exported column gets Arial at 8 points (converted to pixels), wrapped text, the
        /// grid column's visibility and its text alignment; any alignment other than left or right
        /// is centred. Column i of the sheet matches the i-th exported column.
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, IList<Telerik.Windows.Controls.GridViewBoundColumnBase> columns)
        {
            var font = new System.Windows.Media.FontFamily("Arial");
            ThemableFontFamily themableFont = new ThemableFontFamily(font);

            for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
            {
                worksheet.Columns[columnIndex].SetFontFamily(themableFont);
                worksheet.Columns[columnIndex].SetIsWrapped(true);
                worksheet.Columns[columnIndex].SetFontSize(PointToPixel(8));
                worksheet.Columns[columnIndex].SetHidden(!columns[columnIndex].IsVisible);

                var textAlignment = columns[columnIndex].TextAlignment;
                if (textAlignment == System.Windows.TextAlignment.Left)
                {
                    worksheet.Columns[columnIndex].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (textAlignment == System.Windows.TextAlignment.Right)
                {
                    worksheet.Columns[columnIndex].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                }
                else
                {
                    worksheet.Columns[columnIndex].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }
            }
        }

        /// <summary>
        /// Writes the header texts into sheet row 2, one per exported column starting at column 0.
        /// TextBlock headers give their text and other headers their ToString result; a null header
        /// leaves the cell empty but still styled.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<Telerik.Windows.Controls.GridViewBoundColumnBase> columns)
        {
            numberOfGroupDescriptors = 0;

            int startRowIndex = numberOfGroupDescriptors;

            worksheet.Rows[3].SetHeight(new RowHeight(PointToPixel(60), true));

            // Registers the named header style in the workbook; the cells below refer to it by
            // name.
            CellStyle headerStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            headerStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerStyle);

            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[2, startRowIndex + i].SetValue((columns[i].Header as System.Windows.Controls.TextBlock).Text);
                }
                else
                {
                    if (columns[i].Header != null)
                    {
                        worksheet.Cells[2, startRowIndex + i].SetValue(columns[i].Header.ToString());
                    }
                }

                worksheet.Cells[2, startRowIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Writes the title and the data rows. Rows 0 and 1 are merged across all exported columns
        /// into a bold 16-point title with the company, the dates as dd MMM yyyy, the state and the
        /// account. Item i goes to row startRowIndex + i + 2, so with headers shown the first item
        /// lands in row 3, just under header row 2.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, System.Collections.IList items, IList<Telerik.Windows.Controls.GridViewBoundColumnBase> columns)
        {
            CellStyle dataGridRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            dataGridRowStyle = SpreadsheetHelper.SetGridDataRowStyle(dataGridRowStyle);

            worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, columns.Count - 1)].Merge();

            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
            // Missing dates and a missing account print as empty text; an unset state prints as
            // Both.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue(string.Format("TRANSACTIONS  -  {0} \n From Date  -  {1}     To Date  -  {2}     State  -  {3}     Account Code  -  {4}",
                                                                                                _coyIdShortName, _fromDate.HasValue && _fromDate != null ? _fromDate.Value.Date.ToString("dd MMM yyyy") : "", _toDate.HasValue && _toDate != null ? _toDate.Value.Date.ToString("dd MMM yyyy") : "",
                                                                                                        TransactionListControl.SelectedTransactionStateFilter.HasValue ? TransactionListControl.SelectedTransactionStateFilter.Value : TransactionState.Both, AccountLookup != null && AccountLookup.SelectedItem != null ? AccountLookup.SelectedItem.ChartAccountDisplay : ""));

            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            IFill newFill = new PatternFill(PatternType.Solid, System.Windows.Media.Colors.White, System.Windows.Media.Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(newFill);

            // Row heights are set for items.Count + 3 rows: row 2 gets 30 points and every other
            // row 20, converted to pixels. Cells are written only for indexes below items.Count,
            // and only while the grid has an ItemsSource.
            for (int i = 0; i < items.Count + 3; i++)
            {
                if (i == 2)
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixel(30), true));
                }
                else
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixel(20), true));
                }

                if (_dataGrid.ItemsSource != null && i < items.Count)
                {
                    for (int j = 0; j < columns.Count; j++)
                    {
                        // Dates are exported as short date text, and decimals are rounded to two
                        // places.
                        var cellValue = columns[j].GetValueForItem(items[i]);
                        if (cellValue != null && cellValue is DateTime)
                        {
                            cellValue = ((DateTime)cellValue).Date.ToShortDateString();
                        }

                        if (cellValue != null && cellValue is decimal)
                        {
                            cellValue = Decimal.Round((decimal)cellValue, 2);
                        }

                        var rowIndex = startRowIndex + i + 2;
                        var colIndex = startColumnIndex + j;

                        if (cellValue != null && cellValue is decimal)
                        {
                            double doubleValue = 0;
                            // Decimals become doubles through their string form, so the conversion
                            // follows the current culture set by SetCulture. They get a thousands
                            // format: 1234.567 is stored as 1234.57 and shown as 1,234.57.
                            doubleValue = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                            worksheet.Cells[rowIndex, colIndex].SetFormat(new CellValueFormat("#,##0.00"));
                            worksheet.Cells[rowIndex, colIndex].SetValue(doubleValue);
                        }
                        else
                        {
                            // Everything else is stored as text (format @) with anything between
                            // angle brackets removed, so <b>Paid</b> becomes Paid. Null values
                            // leave the cell empty.
                            worksheet.Cells[rowIndex, colIndex].SetFormat(new CellValueFormat("@"));

                            var regexPattern = @"<(.|\n)*?>";

                            worksheet.Cells[rowIndex, colIndex].SetValue(cellValue != null ? System.Text.RegularExpressions.Regex.Replace(cellValue.ToString(), regexPattern, string.Empty, System.Text.RegularExpressions.RegexOptions.Compiled) : null);
                        }

                        worksheet.Cells[rowIndex, colIndex].SetStyleName("GridDataRowStyle");
                    }
                }
            }
        }

        /// <summary>
        /// Divides by 0.75: 8 points give about 10.67 and 20 points about 26.67.
        /// </summary>
        private static double PointToPixel(double point)
        {
            return point / 0.75;
        }
        #endregion

        #region Clean up
        /// <summary>
        /// Releases the tab. The completion handler is detached before the list control is cleaned
        /// up, child view models are cleaned up and dropped, and commands are nulled so their lazy
        /// getters create them again on next use. base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            this.AccountBalanceParameter = null;

            if (TransactionListControl != null && TransactionListControl.TransactionList != null)
            {
                TransactionListControl.TransactionList.OnRefreshComplete -= OnCompleteTransactionList;
            }

            if (this.TransactionStateFilter != null && this.TransactionStateFilter.Any())
            {
                this.TransactionStateFilter.Clear();
                this.TransactionStateFilter = null;
            }

            if (this.AccountLookup != null)
            {
                this.AccountLookup.Cleanup();
                this.AccountLookup = null;
            }

            if (this.AuxiliaryValues != null)
            {
                this.AuxiliaryValues.Clear();
                this.AuxiliaryValues = null;
            }

            if (this.ApplicableAccountAuxiliaries != null)
            {
                this.ApplicableAccountAuxiliaries.Clear();
                this.ApplicableAccountAuxiliaries = null;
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

            if (SelectedFinancialYear != null)
            {
                SelectedFinancialYear = null;
            }

            if (VoucherDocumentList != null)
            {
                VoucherDocumentList.Cleanup();
                VoucherDocumentList = null;
            }

            _getVoucherDocumentsCommand = null;
            _selectedApplicableAccountAxiliary = null;
            _searchCommand = null;
            _clearSearchCommand = null;
            _navigateTransactionCommand = null;
            _transactionDetailCommand = null;
            this._exportCommand = null;
            _getSelectedVoucherDocumentsCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
