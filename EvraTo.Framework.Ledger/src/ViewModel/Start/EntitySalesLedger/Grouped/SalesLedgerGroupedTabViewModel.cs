/*
 * Drives a tab that searches a sales ledger grouped by statement group or by management office,
 * exports the visible grid to a spreadsheet, and queues a customer statement report for selected
 * rows. Refresh takes the accounting company parameter, builds a fresh search request and customer
 * lookup, and starts loading statement groups. It then reaches Search through
 * SetSelectedColumnsNumber, and Search copies the visible filters into a new grouped collection
 * and refreshes it. Messenger tokens let other views ask for a regroup refresh or supply a report
 * request id, and the notification service reports queued reports back; the constructor subscribes
 * to all three and Cleanup undoes them. Report export and the queue response meet through
 * _reportRequestId, which InvExportAsync sets and the response handler matches before opening the
 * produced file.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger.Grouped
{
    public class SalesLedgerGroupedTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Company id taken from the refresh parameter; it scopes the statement group lookup and
        /// prefixes both the export file name and the sheet header.
        /// </summary>
        private string _accountingCompanyId;
        /// <summary>
        /// _statementGroupId and _customerId hold a row to reselect after a regroup refresh;
        /// OnRefreshComplete clears both only once a matching row is found.
        /// </summary>
        private string _statementGroupId;
        private string _customerId;
        /// <summary>
        /// _fuctionalCurrency and _isTravelType are copied from the refresh parameter and passed on
        /// to each new search request.
        /// </summary>
        private string _fuctionalCurrency;
        /// <summary>
        /// Last parameter given to Refresh; Search does nothing while it is null, so no search runs
        /// before a valid Refresh.
        /// </summary>
        private AccountingCompanyPreviewWrapperViewModel _parameter;
        private SalesLedgerSearchRequestViewModel _salesLedgerSearchRequest;
        private SalesLedgerGroupedCollectionViewModel _salesLedgerGroupedInvoiceList;
        private SpecialisedObservableCollection<Lookup> _statementGroupList;
        private Lookup _selectedStatementGroup;
        private bool _groupByManagementType;
        private bool _isManagementOffieColumnVisible;
        private CompanyLookupControlViewModel _customerLookup;
        private BaseScrollItem<CompanySearchResponse> _customerLookupSelectedItem;
        /// <summary>
        /// Id of the most recently queued report; the queue notification handler opens a file only
        /// for a response carrying this id.
        /// </summary>
        private string _reportRequestId;
        private SpecialisedObservableCollection<EntitySalesLedgerGroupedAdditionalColumnsWrapper> _additionalColumnsWrapper;
        private bool _isStatementGrpColumnVisible;
        private bool _isTravelType;

        /// <summary>
        /// Backing field for IsAsAtDateAmount; Clear and Cleanup both reset it to false.
        /// </summary>
        private bool _isAsAtDateAmount;

        public SalesLedgerSearchRequestViewModel SalesLedgerSearchRequest
        {
            get { return _salesLedgerSearchRequest; }
            set { Set(() => SalesLedgerSearchRequest, ref _salesLedgerSearchRequest, value); }
        }

        public SalesLedgerGroupedCollectionViewModel SalesLedgerGroupedInvoiceList
        {
            get { return _salesLedgerGroupedInvoiceList; }
            set { Set(() => SalesLedgerGroupedInvoiceList, ref _salesLedgerGroupedInvoiceList, value); }
        }

        public SpecialisedObservableCollection<Lookup> StatementGroupList
        {
            get { return _statementGroupList; }
            set
            {
                Set(() => StatementGroupList, ref _statementGroupList, value);
            }
        }

        public Lookup SelectedStatementGroup
        {
            get { return _selectedStatementGroup; }
            set
            {
                Set(() => SelectedStatementGroup, ref _selectedStatementGroup, value);
            }
        }

        public bool GroupByManagementType
        {
            get { return _groupByManagementType; }
            set
            {
                Set(() => GroupByManagementType, ref _groupByManagementType, value);
            }
        }

        /// <summary>
        /// Computed from the selected status, so it has no setter to raise change notifications,
        /// and Search raises them itself after every new search. It is false when no search request
        /// exists yet or when the status is Paid.
        /// </summary>
        public bool IsOutstandingAmountVisible
        {
            get
            {
                return (SalesLedgerSearchRequest != null && SalesLedgerSearchRequest.SelectedClientInvoiceStatus != SalesInvoiceStatusViewCategory.Paid);
            }
        }

        public bool IsManagementOffieColumnVisible
        {
            get
            {
                return _isManagementOffieColumnVisible;
            }
            set
            {
                Set(() => IsManagementOffieColumnVisible, ref _isManagementOffieColumnVisible, value);
            }
        }

        public CompanyLookupControlViewModel CustomerLookup
        {
            get { return _customerLookup; }
            set
            {
                Set(() => CustomerLookup, ref _customerLookup, value);
            }
        }

        public BaseScrollItem<CompanySearchResponse> CustomerLookupSelectedItem
        {
            get { return _customerLookupSelectedItem; }
            set { Set(() => CustomerLookupSelectedItem, ref _customerLookupSelectedItem, value); }
        }

        public SpecialisedObservableCollection<EntitySalesLedgerGroupedAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get { return _additionalColumnsWrapper; }
            set { Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value); }
        }

        public bool IsStatementGrpColumnVisible
        {
            get
            {
                return _isStatementGrpColumnVisible;
            }
            set
            {
                Set(() => IsStatementGrpColumnVisible, ref _isStatementGrpColumnVisible, value);
            }
        }

        public bool IsAsAtDateAmount
        {
            get { return _isAsAtDateAmount; }
            set
            {
                Set(() => IsAsAtDateAmount, ref _isAsAtDateAmount, value);
            }
        }

        #region Command
        /// <summary>
        /// Commands are created on first access; RaiseCommandChanges relies on this by skipping
        /// backing fields that are still null.
        /// </summary>
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search));
            }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(Clear));
            }
        }

        /// <summary>
        /// Bound with a string parameter that GroupByTypeToggled converts to a number.
        /// </summary>
        private RelayCommand<string> _groupBytypeToggleCommand;
        public RelayCommand<string> GroupByTypeToggleCommand
        {
            get
            {
                return _groupBytypeToggleCommand ?? (_groupBytypeToggleCommand = new RelayCommand<string>(GroupByTypeToggled));
            }
        }

        /// <summary>
        /// Grid export and clear-filter take the grid control itself as their parameter, so their
        /// enable checks look at the grid and not at view model state.
        /// </summary>
        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export, CanExport));
            }
        }

        private RelayCommand<VGridView> _clearFilterCommand;
        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters));
            }
        }

        /// <summary>
        /// Fired when an additional column option is ticked or unticked; it recounts the
        /// selections, updates the fetch flags and searches again.
        /// </summary>
        private RelayCommand _additionalColumnCheckUnchecked;
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get
            {
                return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber));
            }
        }

        private RelayCommand _invExportCommand;
        public RelayCommand InvExportCommand
        {
            get
            {
                return _invExportCommand ?? (_invExportCommand = new RelayCommand(InvExport, CanInvExport));
            }
        }

        /// <summary>
        /// Subscribes to the two message tokens and to the queue notifications; Cleanup removes
        /// each of these, so any new subscription here needs a matching removal there.
        /// </summary>
        public SalesLedgerGroupedTabViewModel(INavigationContext context) : base(context, "GROUPED", true)
        {
            // One wrapper per value of the additional columns enum, all unticked, so no additional
            // columns are fetched until the user ticks one.
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<EntitySalesLedgerGroupedAdditionalColumnsWrapper>(EnumsHelper.GetValues<EntitySalesLedgerGroupedAdditionalColumnsEnum>().Select(x => new EntitySalesLedgerGroupedAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = x }).ToList());

            // No search request exists yet, so this call finds SalesLedgerSearchRequest null and
            // changes nothing.
            SetSelectedColumnsNumber();

            Messenger.Default.Register<string>(this, "UpdateStatementGroupToken", RefreshGroups);

            // Messenger
            Messenger.Default.Register<string>(this, "SetReportRequestIdToken", SetReportRequestId);

            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += RefreshAfterQueuingProcessCompleted;
        }

        /// <summary>
        /// Design-time constructor: the base gets a design context and false, and the sample search
        /// request and grouped list are filled only when IsInDesignMode is true, leaving an empty
        /// view model at run time.
        /// </summary>
        public SalesLedgerGroupedTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "GROUPED", false)
        {
            if (IsInDesignMode)
            {
                SalesLedgerSearchRequest = new SalesLedgerSearchRequestViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "tqah", "ch00000001", null);
                var lookup = new Lookup();
                lookup.Identifier = "S1";
                lookup.Description = "Example Trading Co.";
                SalesLedgerSearchRequest.SelectedClientInvoiceStatus = SalesLedgerSearchRequest.ClientInvoiceStatusList.FirstOrDefault();
                SalesLedgerSearchRequest.Entity.FromEffectiveDate = DateTime.Now;
                SalesLedgerSearchRequest.Entity.ToEffectiveDate = DateTime.Now.AddDays(100);
                SalesLedgerSearchRequest.HavingAccountLookup = new ChartDetailAccountLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, "LEDGER");
                SalesLedgerGroupedInvoiceList = new SalesLedgerGroupedCollectionViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), true);
                SalesLedgerGroupedInvoiceList.SearchRequest = new SalesLedgerInvoiceSearchRequestViewModel(new SalesLedgerInvoiceSearchRequest(), EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), false);
                SalesLedgerGroupedInvoiceList.Refresh();
            }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Rebuilds the search state for a new accounting company. GroupByManagementType is reset
        /// on every call, but the rest runs only when the parameter is an
        /// AccountingCompanyPreviewWrapperViewModel whose Entity and AccountingCompanyId are set;
        /// otherwise the earlier state stays. The base Refresh is always called.
        /// </summary>
        public override void Refresh(object parameter)
        {
            _parameter = parameter as AccountingCompanyPreviewWrapperViewModel;
            GroupByManagementType = false;

            if (_parameter != null)
            {
                if (_parameter.Entity != null)
                {
                    _fuctionalCurrency = _parameter.FunctionalCurrency;
                    _isTravelType = _parameter.IsTravelType;
                    if (_parameter.Entity.AccountingCompanyId != null)
                    {
                        _accountingCompanyId = string.Empty;
                        _accountingCompanyId = _parameter.Entity.AccountingCompanyId;

                        // The task is not awaited, so setup continues while statement groups load,
                        // and StatementGroupList is replaced when the call returns.
                        GetStatementGroup();
                        // The callback passed in lets the search request ask for SearchCommand's
                        // enable state to be re-evaluated.
                        SalesLedgerSearchRequest = new SalesLedgerSearchRequestViewModel(NavigationContext, _parameter.Entity.AccountingCompanyId, _parameter.ChartHeaderId, RaiseCanSearchCommandExecute);
                        // Default parameters are applied first; the account lookup is cleared and
                        // advanced filtering is turned off afterwards.
                        SalesLedgerSearchRequest.SetDefaultParameters();

                        if (SalesLedgerSearchRequest.HavingAccountLookup != null)
                        {
                            SalesLedgerSearchRequest.HavingAccountLookup.Clear();
                        }

                        // An empty selection placeholder: until the lookup reports a choice,
                        // Search finds no CompanyId and sends CustomerId as null.
                        CustomerLookupSelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse(), NavigationContext);
                        // The lookup offers customers, principals and SCM companies, limited to
                        // activated accounting companies; each selection is copied into
                        // CustomerLookupSelectedItem by SupplierLookup_SelectedItemChanged.
                        var lookupParameters = new CompanyLookupParameters { 
                            CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Customer, CompanyTypeEnum.Principal, CompanyTypeEnum.SCM}, FetchOnlyActivatedAccountingCompanies = true};
                        CustomerLookup = new EvraTo.Framework.Common.Module.ViewModel.Lookups.CompanyLookupControlViewModel(NavigationContext, lookupParameters, SupplierLookup_SelectedItemChanged, false);
                        SalesLedgerSearchRequest.IsAdvancedFilter = false;
                        // Must come after the search request is built, since
                        // SetSelectedColumnsNumber does nothing without one; here it syncs the
                        // fetch flags and starts the first search.
                        SetSelectedColumnsNumber();
                    }
                }
            }
            base.Refresh(parameter);
        }
        #endregion

        /// <summary>
        /// Clearing filters needs only a grid, even one with no active filters.
        /// </summary>
        private bool CanClearFilters(VGridView dataGrid)
        {
            return (dataGrid != null);
        }

        /// <summary>
        /// Notifications on the filter descriptors are suspended while every column is cleared, so
        /// the grid sees one change instead of one per column.
        /// </summary>
        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (var column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Null or empty ids are ignored, so the previous id is kept for matching queue responses.
        /// </summary>
        private void SetReportRequestId(string reportRequestId)
        {
            if (!string.IsNullOrEmpty(reportRequestId))
            {
                _reportRequestId = reportRequestId;
            }
        }

        /// <summary>
        /// Handles every queue response from the notification service. The file opens only when the
        /// response id equals _reportRequestId, the response succeeded, and the path names an
        /// existing file; any other response is ignored silently.
        /// </summary>
        private void RefreshAfterQueuingProcessCompleted(object sender, CustomQueueResponse response)
        {
            if (response != null)
            {
                if (string.Equals(response.ResponseId, _reportRequestId))
                {
                    if (response.IsSuccess)
                    {
                        if (!string.IsNullOrWhiteSpace(response.FilePath))
                        {
                            if (File.Exists(response.FilePath))
                            {
                                Process.Start(response.FilePath);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handler for the statement group update token. It stores the new statement group id and,
        /// when the grid has a selected row with a customer, that customer too, then refreshes the
        /// list. OnRefreshComplete uses the pair to select the same customer again under its new
        /// group. If the selected row has no customer, a customer id from an earlier call stays in
        /// place.
        /// </summary>
        private void RefreshGroups(string statementId)
        {
            _statementGroupId = statementId;
            if (SalesLedgerGroupedInvoiceList != null && SalesLedgerGroupedInvoiceList.SelectedItem != null
                && !string.IsNullOrWhiteSpace(SalesLedgerGroupedInvoiceList.SelectedItem.CustomerId))
            {
                _customerId = SalesLedgerGroupedInvoiceList.SelectedItem.CustomerId;
            }
            if (SalesLedgerGroupedInvoiceList != null)
            {
                SalesLedgerGroupedInvoiceList.Refresh();
            }
        }

        /// <summary>
        /// Runs after the grouped list finishes refreshing. When a pending statement group and
        /// customer pair is set, the first row with both values becomes the selection and the pair
        /// is cleared; if no row matches, the pair stays for the next refresh. Command enable
        /// states are re-evaluated in every case, since the rows and selection may have changed.
        /// </summary>
        private void OnRefreshComplete()
        {
            if (!string.IsNullOrWhiteSpace(_statementGroupId) && !string.IsNullOrWhiteSpace(_customerId))
            {
                if (SalesLedgerGroupedInvoiceList != null && SalesLedgerGroupedInvoiceList.Any() && SalesLedgerGroupedInvoiceList.Any(x => x.StatementGroupId == _statementGroupId && x.CustomerId == _customerId))
                {
                    var selectedRecord = SalesLedgerGroupedInvoiceList.Where(x => x.StatementGroupId == _statementGroupId && x.CustomerId == _customerId).FirstOrDefault();

                    if (selectedRecord != null)
                    {
                        SalesLedgerGroupedInvoiceList.SelectedItem = selectedRecord;
                    }

                    _statementGroupId = null;
                    _customerId = null;
                }
            }
            RaiseCommandChanges();
        }

        #region Private Method

        /// <summary>
        /// Grid export is enabled only when the grid shows at least one row.
        /// </summary>
        private bool CanExport(VGridView dataGrid)
        {
            return (dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0);
        }

        /// <summary>
        /// The command cannot await an async void handler, so any failure in ExportAsync is caught
        /// here and shown as an error alert.
        /// </summary>
        private async void Export(VGridView dataGrid)
        {
            try
            {
                await ExportAsync(dataGrid);
            }
            catch (Exception ex)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
            }
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            // The file name is the company id, then the short date with slashes and backslashes
            // turned into dashes, then hour, minute and second joined without separators or
            // padding; at 14:03:09 the time part is 1439.
            string fileName = string.Format("{0} {1} {2}{3}{4}", _accountingCompanyId, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            string header = string.Format("SALES LEDGER({0})", _accountingCompanyId);
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();
            // Only bound columns are taken, so unbound columns are never exported.
            var _columns = dataGrid.Columns
                .OfType<GridViewBoundColumnBase>()
                .Select(c => c)
                .ToList();

            if (_columns != null && _columns.Any())
            {
                // The first bound column is always dropped from the export, whether it is visible
                // or not.
                _columns.Remove(_columns.First());

                // Iterates over a copy so that removing hidden columns from _columns does not
                // disturb the enumeration.
                _columns.ToList().ForEach(x =>
                {
                    if (!x.IsVisible)
                    {
                        _columns.Remove(x);
                    }
                });
            }

            // Builds the workbook from the grid, the header text and the remaining columns; the
            // provider then writes it as xlsx into the memory stream.
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, _columns);
            formatProvider.Export(workbook, stream);

            //Starting back the stream position
            stream.Seek(0, SeekOrigin.Begin);
            // The stream is rewound before this so the download reads the workbook from its first
            // byte; the identifier appends the provider's first supported extension to the file
            // name.
            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            // The busy count is raised around the download and dropped in finally, so a failed
            // download does not leave the tab busy.
            AddIsBusy();
            string resultedPath;
            try
            {
                resultedPath = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest
                {
                    HideDownloadedDocumentOnUI = false
                });
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty path means no file was produced, and then neither the message nor the file
            // opening follows.
            if (!string.IsNullOrWhiteSpace(resultedPath))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Exported successfully.");
                Process.Start(resultedPath);
            }

        }

        /// <summary>
        /// Loads statement groups for _accountingCompanyId and does nothing while that id is blank.
        /// It replaces the shared current cancellation token, the same slot InvExportAsync uses.
        /// </summary>
        private async Task GetStatementGroup()
        {
            if (!string.IsNullOrWhiteSpace(_accountingCompanyId))
            {
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                AddIsBusy();

                try
                {
                    // If this call is cancelled through the token, the exception is swallowed
                    // below and the list keeps its old contents.
                    var result = await VMService.DataService.AccountsServiceCoreAPI.GetStatementGroupListByCoyId(_accountingCompanyId, cancelToken);

                    if (result != null)
                    {
                        // The whole collection is replaced rather than updated, and a null result
                        // leaves the previous list in place.
                        StatementGroupList = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<Lookup>(result.ToList());
                    }
                }
                catch (OperationCanceledException)
                {
                    // Do nothing
                }

                RemoveIsBusy();

            }
        }

        /// <summary>
        /// Runs only when a search request with a selected status exists, passes Validate, and a
        /// refresh parameter is set. Each search throws away the old grouped list and builds a new
        /// one, copies the filters into its search request, updates column visibility, and
        /// subscribes to its refresh and selection events before refreshing it.
        /// </summary>
        private void Search()
        {

            if (CanSearch() && SalesLedgerSearchRequest.Validate() && _parameter != null)
            {

                if (SalesLedgerGroupedInvoiceList != null)
                {
                    // The old list is cleaned up before it is replaced; its handlers belong to
                    // that instance only, so the new list gets fresh subscriptions below.
                    SalesLedgerGroupedInvoiceList.Cleanup();
                    SalesLedgerGroupedInvoiceList = null;
                }
                // The inactive flag from the refresh parameter is handed to the new list.
                SalesLedgerGroupedInvoiceList = new SalesLedgerGroupedCollectionViewModel(NavigationContext, _parameter.IsInactive);
                SalesLedgerGroupedInvoiceList.SearchRequest = new SalesLedgerInvoiceSearchRequestViewModel(new SalesLedgerInvoiceSearchRequest(), NavigationContext, false);

                if (Parameter != null)
                {
                    SalesLedgerGroupedInvoiceList.FunctionalCurrency = _parameter.FunctionalCurrency;
                    // IsAsAtDateAmount is read through Value, so it must hold a value whenever
                    // this branch runs.
                    SalesLedgerGroupedInvoiceList.IsAsAtDateAmount = SalesLedgerSearchRequest.Entity.IsAsAtDateAmount.Value;
                }

                SalesLedgerGroupedInvoiceList.SearchRequest.StatusCategory = SalesLedgerSearchRequest.Entity.StatusCategory;
                SalesLedgerGroupedInvoiceList.SearchRequest.AccountingCompanyId = SalesLedgerSearchRequest.Entity.AccountingCompanyId;
                SalesLedgerGroupedInvoiceList.SearchRequest.AccountCode = SalesLedgerSearchRequest.Entity.AccountCode;
                // Filters whose fields are hidden are sent as null, so values left in hidden
                // inputs do not narrow the search. Dates are cut to the day, so a date at 15:30 is
                // sent as midnight of that same day.
                SalesLedgerGroupedInvoiceList.SearchRequest.AsAtDate = SalesLedgerSearchRequest.IsAtDateVisible ? (SalesLedgerSearchRequest.Entity.AsAtDate != null ? new DateTime(SalesLedgerSearchRequest.Entity.AsAtDate.Value.Year, SalesLedgerSearchRequest.Entity.AsAtDate.Value.Month, SalesLedgerSearchRequest.Entity.AsAtDate.Value.Day) : new Nullable<DateTime>()) : new Nullable<DateTime>();
                SalesLedgerGroupedInvoiceList.SearchRequest.FromEffectiveDate = SalesLedgerSearchRequest.AreFromToDatesVisible ? (SalesLedgerSearchRequest.Entity.FromEffectiveDate != null ? new DateTime(SalesLedgerSearchRequest.Entity.FromEffectiveDate.Value.Year, SalesLedgerSearchRequest.Entity.FromEffectiveDate.Value.Month, SalesLedgerSearchRequest.Entity.FromEffectiveDate.Value.Day) : new Nullable<DateTime>()) : new Nullable<DateTime>();
                SalesLedgerGroupedInvoiceList.SearchRequest.ToEffectiveDate = SalesLedgerSearchRequest.AreFromToDatesVisible ? (SalesLedgerSearchRequest.Entity.ToEffectiveDate != null ? new DateTime(SalesLedgerSearchRequest.Entity.ToEffectiveDate.Value.Year, SalesLedgerSearchRequest.Entity.ToEffectiveDate.Value.Month, SalesLedgerSearchRequest.Entity.ToEffectiveDate.Value.Day) : new Nullable<DateTime>()) : new Nullable<DateTime>();
                SalesLedgerGroupedInvoiceList.SearchRequest.ReceiptCurrencyId = SalesLedgerSearchRequest.IsReceiptCurrencyVisible ? SalesLedgerSearchRequest.Entity.ReceiptCurrencyId : null;
                SalesLedgerGroupedInvoiceList.SearchRequest.ReceiptBankAccount = SalesLedgerSearchRequest.IsReceiptBankLookupVisible ? SalesLedgerSearchRequest.Entity.ReceiptBankAccount : null;
                // The grouping mode comes from the toggle; statement group and customer are sent
                // only when an identifier is present, and as null otherwise.
                SalesLedgerGroupedInvoiceList.SearchRequest.GroupByManagementOffice = GroupByManagementType;
                SalesLedgerGroupedInvoiceList.SearchRequest.StatementGroupId = SelectedStatementGroup != null && !string.IsNullOrWhiteSpace(SelectedStatementGroup.Identifier) ? SelectedStatementGroup.Identifier : null;
                SalesLedgerGroupedInvoiceList.SearchRequest.CustomerId = CustomerLookupSelectedItem != null && CustomerLookupSelectedItem.Entity != null && !string.IsNullOrWhiteSpace(CustomerLookupSelectedItem.Entity.CompanyId) ? CustomerLookupSelectedItem.Entity.CompanyId : null;
                SalesLedgerGroupedInvoiceList.SearchRequest.FunctionalCurrency = _fuctionalCurrency;
                SalesLedgerGroupedInvoiceList.SearchRequest.InvoiceNumber = SalesLedgerSearchRequest.Entity.InvoiceNumber;
                SalesLedgerGroupedInvoiceList.SearchRequest.InvoiceCurrency = SalesLedgerSearchRequest.Entity.InvoiceCurrency;
                SalesLedgerGroupedInvoiceList.SearchRequest.InvTotalFrom = SalesLedgerSearchRequest.Entity.InvTotalFrom;
                SalesLedgerGroupedInvoiceList.SearchRequest.InvTotalTo = SalesLedgerSearchRequest.Entity.InvTotalTo;
                SalesLedgerGroupedInvoiceList.SearchRequest.FetchManagementOffice = SalesLedgerSearchRequest.Entity.FetchManagementOffice;
                SalesLedgerGroupedInvoiceList.SearchRequest.FetchOwner = SalesLedgerSearchRequest.Entity.FetchOwner;
                SalesLedgerGroupedInvoiceList.SearchRequest.FetchEffectiveClient = SalesLedgerSearchRequest.Entity.FetchEffectiveClient;
                SalesLedgerGroupedInvoiceList.SearchRequest.CoyIsTravelType = _isTravelType;
                // The as-at amount flag is honoured only while the as-at date is shown, matching
                // the date handling above.
                if (SalesLedgerSearchRequest.IsAtDateVisible)
                {
                    SalesLedgerGroupedInvoiceList.SearchRequest.IsAsAtDateAmount = SalesLedgerSearchRequest.Entity.IsAsAtDateAmount;
                }
                else
                {
                    SalesLedgerGroupedInvoiceList.SearchRequest.IsAsAtDateAmount = false;
                }

                // The status may have changed since the last search, and
                // IsOutstandingAmountVisible has no setter to announce it.
                base.RaisePropertyChanged(() => IsOutstandingAmountVisible);

                // Clears the freshly built list before it loads.
                Reset();

                // The management office column shows when grouping by management office or when
                // that additional column is fetched; the statement group column shows only when
                // not grouping by management office.
                IsManagementOffieColumnVisible = GroupByManagementType || SalesLedgerSearchRequest.Entity.FetchManagementOffice;
                IsStatementGrpColumnVisible = !GroupByManagementType;

                // These subscriptions tie the list's refresh and selection changes back to the
                // tab's reselection logic and command enable states.
                SalesLedgerGroupedInvoiceList.OnRefreshComplete += OnRefreshComplete;

                SalesLedgerGroupedInvoiceList.OnSelectedItemsChanged += RaiseCommandChanges;


                SalesLedgerGroupedInvoiceList.Refresh();
            }
        }

        /// <summary>
        /// Shared check that a search request exists and has a selected status; Search also
        /// requires Validate to pass.
        /// </summary>
        protected bool CanSearch()
        {
            bool canSearch = SalesLedgerSearchRequest != null
                && SalesLedgerSearchRequest.SelectedClientInvoiceStatus != null;
            return canSearch;
        }

        /// <summary>
        /// Type "1" switches to management office grouping and clears the statement group choice,
        /// which does not apply in that mode. Any other number, including 0 from a null string,
        /// returns to statement group grouping; a non-numeric string makes Convert throw.
        /// </summary>
        private void GroupByTypeToggled(string type)
        {
            if (Convert.ToInt32(type) == 1)
            {
                GroupByManagementType = true;
                SelectedStatementGroup = null;
            }
            else
            {
                GroupByManagementType = false;
            }
        }

        /// <summary>
        /// Resets the as-at flag, the grouping, column visibility and the customer choice, restores
        /// default and advanced filters on the search request, and then runs a search with them.
        /// Without a search request only the as-at flag is reset.
        /// </summary>
        private void Clear()
        {
            IsAsAtDateAmount = false;
            if (SalesLedgerSearchRequest != null)
            {
                GroupByManagementType = false;
                IsManagementOffieColumnVisible = true;
                SelectedStatementGroup = null;
                CustomerLookupSelectedItem = null;
                if (CustomerLookup != null && CustomerLookup.SelectedItem != null)
                {
                    // Clearing the lookup's own selection keeps the lookup control in step with
                    // CustomerLookupSelectedItem, which was cleared above.
                    CustomerLookup.SelectedItem = null;
                }
                if (SalesLedgerSearchRequest != null)
                {
                    SalesLedgerSearchRequest.ResetAdvFilters();
                    SalesLedgerSearchRequest.SetDefaultParameters();
                }
                // This parameterless command ignores the argument; Search still applies its own
                // guards.
                SearchCommand.Execute(true);
            }
        }

        /// <summary>
        /// Passed to each new search request as its callback.
        /// </summary>
        public void RaiseCanSearchCommandExecute()
        {
            SearchCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Re-evaluates the enable state of the grid export, clear filter and report export
        /// commands. A command not yet created has no bound control to notify, so it is skipped.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_exportCommand != null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }
            if (_clearFilterCommand != null)
            {
                _clearFilterCommand.RaiseCanExecuteChanged();
            }

            if (_invExportCommand != null)
            {
                _invExportCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Empties the current grouped list without replacing it.
        /// </summary>
        private void Reset()
        {
            if (SalesLedgerGroupedInvoiceList != null)
            {
                SalesLedgerGroupedInvoiceList.Clear();
            }
        }

        /// <summary>
        /// Selection callback handed to the customer lookup in Refresh.
        /// </summary>
        private void SupplierLookup_SelectedItemChanged(EvraTo.Framework.Common.ViewModel.BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Common.CompanySearchResponse> selectedItem)
        {
            CustomerLookupSelectedItem = selectedItem;
        }

        /// <summary>
        /// Writes the count of ticked additional columns onto the wrapper collection, maps the
        /// options to fetch flags and searches again. It does nothing until a search request
        /// exists, which is why the constructor call has no effect and Refresh calls it again.
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if (SalesLedgerSearchRequest != null && AdditionalColumnsWrapper != null)
            {
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();
                SetColumnVisibility();
                Search();
            }
        }

        /// <summary>
        /// Maps each additional column option to its fetch flag on the search request, skipping
        /// other enum values. When there is no grouped list yet, as on the first Refresh, all three
        /// flags are set to false instead. The else branch reads SalesLedgerSearchRequest.Entity,
        /// so callers must make sure a search request exists.
        /// </summary>
        private void SetColumnVisibility()
        {
            if (AdditionalColumnsWrapper != null && AdditionalColumnsWrapper.Any()
                && SalesLedgerGroupedInvoiceList != null && SalesLedgerSearchRequest != null && SalesLedgerSearchRequest.Entity != null)
            {
                foreach (var item in AdditionalColumnsWrapper)
                {
                    if (item.AdditionalColumn == EntitySalesLedgerGroupedAdditionalColumnsEnum.ManagementOffice)
                    {
                        SalesLedgerSearchRequest.Entity.FetchManagementOffice = item.IsSelected;
                    }
                    else if (item.AdditionalColumn == EntitySalesLedgerGroupedAdditionalColumnsEnum.Owner)
                    {
                        SalesLedgerSearchRequest.Entity.FetchOwner = item.IsSelected;
                    }
                    else if (item.AdditionalColumn == EntitySalesLedgerGroupedAdditionalColumnsEnum.EffectiveGroupClient)
                    {
                        SalesLedgerSearchRequest.Entity.FetchEffectiveClient = item.IsSelected;
                    }
                }
            }
            else
            {
                SalesLedgerSearchRequest.Entity.FetchManagementOffice = false;
                SalesLedgerSearchRequest.Entity.FetchOwner = false;
                SalesLedgerSearchRequest.Entity.FetchEffectiveClient = false;
            }
        }

        /// <summary>
        /// Report export needs at least one selected grouped row.
        /// </summary>
        private bool CanInvExport()
        {
            return (SalesLedgerGroupedInvoiceList != null && SalesLedgerGroupedInvoiceList.SelectedItemCount > 0);
        }

        /// <summary>
        /// Builds the customer and currency list for the statement report from the selected rows.
        /// The XML has one CustomerStatement element per row, holding CustomerId and CurId as
        /// CDATA, under a CustomerStatementGroup root, and it goes with the list's search request
        /// to InvExportAsync.
        /// </summary>
        private void InvExport()
        {
            if (CanInvExport())
            {
                // True when any selected row lacks a customer id; in that case only a warning is
                // shown and nothing is sent.
                var result = SalesLedgerGroupedInvoiceList.SelectedItems.Any(x => x.CustomerId == null);

                if (!result)
                {
                    var sb = new StringBuilder();

                    XElement newXelement = null;
                    newXelement = new XElement("CustomerStatementGroup",
                                    from item in SalesLedgerGroupedInvoiceList.SelectedItems
                                    select (new XElement("CustomerStatement",
                                                   new XElement("CustomerId", new XCData(item.CustomerId)), new XElement("CurId", new XCData(item.CurrencyID))
                                                   )));

                    if (newXelement != null)
                    {
                        sb.Append(newXelement.ToString());
                    }
                    // Not awaited: the report request carries on in the background and reports its
                    // own outcome through alerts.
                    InvExportAsync(sb.ToString(), SalesLedgerGroupedInvoiceList.SearchRequest);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Some selected invoices have customer missing.");

                }
            }
        }

        /// <summary>
        /// Fetches the report definition, fills its parameters from the search request and the XML,
        /// and queues it. A cancelled fetch leaves report null and ends in the "No details found"
        /// warning. The returned request id is stored in _reportRequestId and broadcast, so the
        /// queue handler can match the finished report.
        /// </summary>
        public async void InvExportAsync(string xml, SalesLedgerInvoiceSearchRequestViewModel searchParam)
        {
            ReportLight report = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // The report definition is looked up by the file name key of the
                // ReportMaster.fnclPaymentAllocation_AccStatement value.
                report = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.fnclPaymentAllocation_AccStatement), cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (report != null && searchParam != null)
            {
                // The report is always requested in XLS format.
                report.ReportFormat = ReportExportTypes.XLS;

                AddIsBusy();
                // Parameters are matched by substring, so a name containing several keys gets the
                // value of the last matching check in this loop, and a parameter that matches none
                // keeps its existing value.
                foreach (var item in report.ReportParameters)
                {
                    if (item.ParameterName.Contains("@sCoyId"))
                    {
                        item.ValueToSet = new List<object>() { searchParam.AccountingCompanyId };
                    }
                    if (item.ParameterName.Contains("@XML_CustomerCurrList"))
                    {
                        item.ValueToSet = new List<object>() { xml };
                    }
                    if (item.ParameterName.Contains("@sAccountId"))
                    {
                        item.ValueToSet = new List<object>() { searchParam.AccountCode };
                    }
                    if (item.ParameterName.Contains("@sAsAtDate"))
                    {
                        // Dates are cut to the day, as in Search, and a missing date is sent as a
                        // null DateTime.
                        item.ValueToSet = new List<object>() { searchParam.AsAtDate != null ? new DateTime(searchParam.AsAtDate.Value.Year, searchParam.AsAtDate.Value.Month, searchParam.AsAtDate.Value.Day) : new Nullable<DateTime>() };
                    }
                    if (item.ParameterName.Contains("@sToDate"))
                    {
                        item.ValueToSet = new List<object>() { searchParam.ToEffectiveDate != null ? new DateTime(searchParam.ToEffectiveDate.Value.Year, searchParam.ToEffectiveDate.Value.Month, searchParam.ToEffectiveDate.Value.Day) : new Nullable<DateTime>() };
                    }
                    if (item.ParameterName.Contains("@sFromDate"))
                    {
                        item.ValueToSet = new List<object>() { searchParam.FromEffectiveDate != null ? new DateTime(searchParam.FromEffectiveDate.Value.Year, searchParam.FromEffectiveDate.Value.Month, searchParam.FromEffectiveDate.Value.Day) : new Nullable<DateTime>() };
                    }
                    if (item.ParameterName.Contains("@sStatus"))
                    {
                        // The status goes to the report as the number from
                        // StatusInvoiceViewCategoryToInt, while StatusDesc receives its
                        // description text.
                        item.ValueToSet = new List<object>() { StatusInvoiceViewCategoryToInt(searchParam.StatusCategory) };
                    }
                    if (item.ParameterName.Contains("@sGroupByManagement"))
                    {
                        item.ValueToSet = new List<object>() { searchParam.GroupByManagementOffice };
                    }
                    if (item.ParameterName.Contains("@sReceiptCur"))
                    {
                        // Empty strings are sent as null for the optional text filters.
                        item.ValueToSet = new List<object>() { (string.IsNullOrEmpty(searchParam.ReceiptCurrencyId)) ? null : searchParam.ReceiptCurrencyId };
                    }
                    if (item.ParameterName.Contains("@sRecepitBankAcc"))
                    {
                        item.ValueToSet = new List<object>() { (string.IsNullOrEmpty(searchParam.ReceiptBankAccount)) ? null : searchParam.ReceiptBankAccount };
                    }
                    if (item.ParameterName.Contains("@sDisplayBeneficiary"))
                    {
                        item.ValueToSet = new List<object>() { searchParam.CoyIsTravelType ? true : false };
                    }
                    if (item.ParameterName.Contains("@sStatementGroupId"))
                    {
                        item.ValueToSet = new List<object>() { (string.IsNullOrEmpty(searchParam.StatementGroupId)) ? null : searchParam.StatementGroupId };
                    }
                    if (item.ParameterName.Contains("@sCurrency"))
                    {
                        item.ValueToSet = new List<object>() { (string.IsNullOrEmpty(searchParam.InvoiceCurrency)) ? null : searchParam.InvoiceCurrency };
                    }
                    if (item.ParameterName.Contains("@dFromAmount"))
                    {
                        item.ValueToSet = new List<object>() { searchParam.InvTotalFrom };
                    }
                    if (item.ParameterName.Contains("@dToAmount"))
                    {
                        item.ValueToSet = new List<object>() { searchParam.InvTotalTo };
                    }
                    if (item.ParameterName.Contains("@sInvoice"))
                    {
                        item.ValueToSet = new List<object>() { (string.IsNullOrEmpty(searchParam.InvoiceNumber)) ? null : searchParam.InvoiceNumber };
                    }
                    if (item.ParameterName.Contains("AccDesc"))
                    {
                        // Description parameters come from the tab's live lookups rather than from
                        // searchParam, so they reflect the current selections and fall back to an
                        // empty string.
                        item.ValueToSet = new List<object>() { SalesLedgerSearchRequest != null && SalesLedgerSearchRequest.HavingAccountLookup != null && SalesLedgerSearchRequest.HavingAccountLookup.SelectedItem != null ? SalesLedgerSearchRequest.HavingAccountLookup.SelectedItem.ChartDescription : string.Empty };
                    }
                    if (item.ParameterName.Contains("StatusDesc"))
                    {
                        item.ValueToSet = new List<object>() { EnumsHelper.GetDescription(searchParam.StatusCategory) };
                    }
                    if (item.ParameterName.Contains("InvTypeDesc"))
                    {
                        item.ValueToSet = new List<object>() { EnumsHelper.GetDescription(searchParam.StatusCategory) };
                    }
                    if (item.ParameterName.Contains("CategDesc"))
                    {
                        item.ValueToSet = new List<object>() { "Statement Group" };
                    }
                    if (item.ParameterName.Contains("BankDesc"))
                    {
                        item.ValueToSet = new List<object>() { SalesLedgerSearchRequest != null && SalesLedgerSearchRequest.BankCodeLookup != null && SalesLedgerSearchRequest.BankCodeLookup.SelectedItem != null ? SalesLedgerSearchRequest.BankCodeLookup.SelectedItem.DisplayAccountingBankDetail : string.Empty };
                    }
                    if (item.ParameterName.Contains("StmtGrpDesc"))
                    {
                        // The label follows the current grouping toggle.
                        item.ValueToSet = new List<object>() { GroupByManagementType ? "Mgmt. Office" : "Statement Group" };
                    }
                    if (item.ParameterName.Contains("@isAsAtDateAmount"))
                    {
                        item.ValueToSet = new List<object>() { searchParam.IsAsAtDateAmount };
                    }
                }

                try
                {
                    // Storing the id here is what lets the queue handler recognise the response
                    // that belongs to this request.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(report, cancelToken);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // A blank id means nothing was queued; otherwise the id is broadcast so the queued
                // download is tracked.
                if (!string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Report print request has been queued for processing.");
                    SendRequestMessenger(_reportRequestId);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "The request could not be completed. Please try again.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
            }
        }

        /// <summary>
        /// Announces the queued report as an updated CustomQueueRequest for this navigation
        /// context, asking for the file to be opened and a success message to be shown once it
        /// downloads.
        /// </summary>
        private void SendRequestMessenger(string reportRequestId)
        {
            CustomQueueRequest request = new CustomQueueRequest();
            request.RequestId = reportRequestId;
            request.OpenDownloadedFile = true;
            request.ShowFileDownloadedMessage = true;
            request.SuccessMessage = "Report generated successfully.";
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(request, ChangeTypes.Updated, NavigationContext.ID));
        }

        /// <summary>
        /// Maps the status category to the report's numeric code: ShowAll 1, Approved 2, Confirmed
        /// 3, Paid 4, Draft 5. Any other value falls to the default of 1, the same as ShowAll.
        /// </summary>
        private int StatusInvoiceViewCategoryToInt(SalesInvoiceStatusViewCategory statusCategory)
        {
            int s = 0;
            switch (statusCategory)
            {
                case SalesInvoiceStatusViewCategory.ShowAll:
                    s = 1;
                    break;
                case SalesInvoiceStatusViewCategory.Approved:
                    s = 2;
                    break;
                case SalesInvoiceStatusViewCategory.Confirmed:
                    s = 3;
                    break;
                case SalesInvoiceStatusViewCategory.Paid:
                    s = 4;
                    break;
                case SalesInvoiceStatusViewCategory.Draft:
                    s = 5;
                    break;
                default:
                    s = 1;
                    break;
            }
            return s;
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Undoes the constructor's message and event subscriptions first, so no callback reaches
        /// the tab while its members are torn down. Each owned child is then cleaned up and
        /// dropped, the lazily built commands are released so their getters would build new ones,
        /// and the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, "UpdateStatementGroupToken", RefreshGroups);
            Messenger.Default.Unregister<string>(this, "SetReportRequestIdToken", SetReportRequestId);

            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= RefreshAfterQueuingProcessCompleted;

            if (SalesLedgerGroupedInvoiceList != null)
            {
                // Detaches the refresh handler before the list is cleared and cleaned up below.
                SalesLedgerGroupedInvoiceList.OnRefreshComplete -= OnRefreshComplete;
            }
            if (SalesLedgerSearchRequest != null)
            {
                SalesLedgerSearchRequest.Cleanup();
                SalesLedgerSearchRequest = null;
            }
            if (_salesLedgerGroupedInvoiceList != null)
            {
                // Items are cleared and cleaned before the collection itself is cleaned up and
                // dropped.
                _salesLedgerGroupedInvoiceList.Clear();
                _salesLedgerGroupedInvoiceList.CleanupItems();
                _salesLedgerGroupedInvoiceList.Cleanup();
                _salesLedgerGroupedInvoiceList = null;
            }
            if (_customerLookup != null)
            {
                _customerLookup.Cleanup();
                _customerLookup = null;
            }
            if (_customerLookupSelectedItem != null)
            {
                _customerLookupSelectedItem.Cleanup();
                _customerLookupSelectedItem = null;
            }
            if (_statementGroupList != null)
            {
                _statementGroupList.Cleanup();
                _statementGroupList = null;
            }
            if (_selectedStatementGroup != null)
            {
                _selectedStatementGroup = null;
            }
            if (_additionalColumnsWrapper != null)
            {
                _additionalColumnsWrapper.Cleanup();
                _additionalColumnsWrapper = null;
            }

            _groupBytypeToggleCommand = null;
            _searchCommand = null;
            _clearCommand = null;
            _exportCommand = null;
            _invExportCommand = null;
            _clearFilterCommand = null;
            _isAsAtDateAmount = false;

            base.Cleanup();

        }
        #endregion

    }
}
