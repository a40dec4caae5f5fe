/*
 * Drives an invoices tab for a sales ledger. Refresh takes an accounting company wrapper, stores
 * its chart, currency and company ids, builds a fresh search request with defaults, and runs
 * Search. Search copies the request's criteria into a newly built list view model, sending dates,
 * receipt currency and bank only when their fields are visible, and then refreshes that list. When
 * the list finishes refreshing, the export and clear-filter commands re-check whether they can
 * run. Wrappers for the optional columns set the column visibility flags; other commands export
 * the visible grid columns to xlsx, download one invoice document, or load a voucher's account
 * lines, and Cleanup undoes the messenger registration and drops child view models and cached
 * commands.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Controls;
using DownloadInvoiceDocument = EvraTo.Contracts.Custom.Accounts.DownloadInvoiceDocument;

namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger.Invoices
{
    public class SalesLedgerInvoicesTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Chart header id of the company last passed to Refresh; it is also given to each new
        /// search request built there.
        /// </summary>
        private string _chartHeaderId;
        private SalesLedgerSearchRequestViewModel _salesLedgerSearchRequest;
        private SalesLedgerListViewModel _salesLedgerInvoiceList;
        /// <summary>
        /// Bound name built in Refresh from the company id and today's date; ExportAsync builds its
        /// own file name separately from the tab title.
        /// </summary>
        private string _exportFileName;
        /// <summary>
        /// One wrapper per value of EntitySalesLedgerListAdditionalColumnsEnum, all created
        /// unselected in the constructor; their IsSelected values feed the Is...Visible flags
        /// through SetColumnVisibility.
        /// </summary>
        private SpecialisedObservableCollection<EntitySalesLedgerListAdditionalColumnsWrapper> _additionalColumnsWrapper;
        /// <summary>
        /// Account lookups for the voucher last requested through GetLineDetailsCommand; the same
        /// instance is reused across requests.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _lineDetailsList;
        private bool _isAccountVisible;
        private bool _isDescriptionVisible;
        private bool _isManagementOfficeVisible;
        private bool isOwnerVisible;
        private bool _isEffectiveClientVisible;
        /// <summary>
        /// Company id from the last Refresh; GetLineDetailsList needs it to be non-blank, and
        /// ExportAsync puts it in the sheet header when it is present.
        /// </summary>
        private string _accountingCompanyId;
        private string _coyIdShortName;
        /// <summary>
        /// Functional currency from the last Refresh, copied into the FunctionalCurrency of every
        /// list search request.
        /// </summary>
        private string _fuctionalCurrency;
        /// <summary>
        /// Backs IsAsAtDateAmount and is reset to false in CleanupInvoiceList; Search takes the
        /// as-at flag from the search request entity rather than from this field.
        /// </summary>
        private bool _isAsAtDateAmount;

        public SalesLedgerSearchRequestViewModel SalesLedgerSearchRequest
        {
            get { return _salesLedgerSearchRequest; }
            set
            {
                Set(()=>SalesLedgerSearchRequest, ref _salesLedgerSearchRequest, value);
            }
        }

        public SalesLedgerListViewModel SalesLedgerInvoiceList
        {
            get { return _salesLedgerInvoiceList; }
            set
            {
                Set(()=> SalesLedgerInvoiceList, ref _salesLedgerInvoiceList, value);
            }
        }

        public string ExportFileName
        {
            get { return _exportFileName; }
            set
            {
                Set(()=>ExportFileName, ref _exportFileName,value);
            }
        }

        /// <summary>
        /// Computed with no backing field, so it raises no change on its own; Search raises it
        /// after each new list because the selected status may have changed. It is false when no
        /// request exists or the status is Paid.
        /// </summary>
        public bool IsOutstandingAmountVisible
        {
            get
            {
                return SalesLedgerSearchRequest != null && SalesLedgerSearchRequest.SelectedClientInvoiceStatus != SalesInvoiceStatusViewCategory.Paid;
            }
        }

        public SpecialisedObservableCollection<EntitySalesLedgerListAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get { return _additionalColumnsWrapper; }
            set
            {
                Set(()=>AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value);
            }
        }

        public SpecialisedObservableCollection<Lookup> LineDetailsList
        {
            get { return _lineDetailsList; }
            set
            {
                Set(()=>LineDetailsList, ref _lineDetailsList, value);
            }
        }

        public bool IsAccountVisible
        {
            get { return _isAccountVisible; }
            set
            {
                Set(()=>IsAccountVisible, ref _isAccountVisible, value);
            }
        }

        public bool IsDescriptionVisible
        {
            get { return _isDescriptionVisible; }
            set
            {
                Set(()=>IsDescriptionVisible, ref _isDescriptionVisible, value);
            }
        }

        public bool IsManagementOfficeVisible
        {
            get { return _isManagementOfficeVisible; }
            set
            {
                Set(()=>IsManagementOfficeVisible, ref _isManagementOfficeVisible, value);
            }
        }

        public bool IsOwnerVisible
        {
            get { return isOwnerVisible; }
            set
            {
                Set(()=>IsOwnerVisible, ref isOwnerVisible, value);
            }
        }

        public bool IsEffectiveClientVisible
        {
            get { return _isEffectiveClientVisible; }
            set
            {
                Set(()=>IsEffectiveClientVisible, ref _isEffectiveClientVisible, value);
            }
        }

        public bool IsAsAtDateAmount
        {
            get { return _isAsAtDateAmount; }
            set
            {
                Set(()=>IsAsAtDateAmount, ref _isAsAtDateAmount, value);
            }
        }

        /// <summary>
        /// Each command is built on first access and cached in its field; Cleanup nulls these
        /// fields, so any access after that builds a new command.
        /// </summary>
        private RelayCommand<object> _getLineDetailsCommand;
        public RelayCommand<object> GetLineDetailsCommand
        {
            get
            {
                return _getLineDetailsCommand ??
                       (_getLineDetailsCommand = new RelayCommand<object>(GetLineDetailsList));
            }
        }

        /// <summary>
        /// SearchCommand has no CanExecute predicate, so Search checks CanSearch itself.
        /// </summary>
        private RelayCommand _searchCommand;

        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ??
                       (_searchCommand =
                           new RelayCommand(Search));
            }
        }

        private RelayCommand _clearCommand;

        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ??
                       (_clearCommand =
                           new RelayCommand(Clear));
            }
        }

        private RelayCommand<SalesLedgerDetailsViewModel> _downloadInvoiceDocumentCommand;

        public RelayCommand<SalesLedgerDetailsViewModel> DownloadInvoiceDocumentCommand
        {
            get
            {
                return _downloadInvoiceDocumentCommand ??
                       (_downloadInvoiceDocumentCommand =
                           new RelayCommand<SalesLedgerDetailsViewModel>(DownloadInvoiceDocument));
            }
        }

        private RelayCommand _additionalColumnCheckUnchecked;

        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get
            {
                return _additionalColumnCheckUnchecked ??
                       (_additionalColumnCheckUnchecked =
                           new RelayCommand(SetSelectedColumnsNumber));
            }
        }

        /// <summary>
        /// CanClearFilters only needs a grid to be passed; RaiseCommandChanges re-queries it after
        /// each list refresh.
        /// </summary>
        private RelayCommand<VGridView> _clearFilterCommand;

        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                return _clearFilterCommand ??
                       (_clearFilterCommand =
                           new RelayCommand<VGridView>(ClearFilters, CanClearFilters));
            }
        }

        private RelayCommand<VGridView> _exportCommand;

        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand ??
                       (_exportCommand =
                           new RelayCommand<VGridView>(Export));
            }
        }

        public SalesLedgerInvoicesTabViewModel(INavigationContext context) : base(context, "INVOICES", false)
        {
            // Wrappers are created for every enum value, all unselected, so no optional column is
            // shown at first.
            this.AdditionalColumnsWrapper =
                new SpecialisedObservableCollection<EntitySalesLedgerListAdditionalColumnsWrapper>(
                    EnumsHelper.GetValues<EntitySalesLedgerListAdditionalColumnsEnum>().Select(
                        x => new EntitySalesLedgerListAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = x }).ToList());
            // This only has an effect once SalesLedgerSearchRequest exists; until then
            // SetSelectedColumnsNumber leaves the count and flags as they are.
            this.SetSelectedColumnsNumber();

            // Listens for string messages sent with the token "RefreshEntityMemo"; RefreshMemo
            // also checks that the message text equals the token. Cleanup unregisters with the
            // same token and handler.
            Messenger.Default.Register<string>(this, "RefreshEntityMemo", this.RefreshMemo);
        }

        /// <summary>
        /// Parameterless constructor for the designer. Outside design mode it returns right after
        /// the base call and leaves the search request and list null. In design mode it builds a
        /// sample request with a 100-day effective date range and runs Search.
        /// </summary>
        public SalesLedgerInvoicesTabViewModel()
            : base(NavigationContext.DesignContext(), "INVOICES", false)
        {
            if (!this.IsInDesignMode)
            {
                return;
            }

            SalesLedgerSearchRequest =
                    new SalesLedgerSearchRequestViewModel(NavigationContext.DesignContext(), "tqah", "ch00000001", null);
            this.SalesLedgerSearchRequest.SelectedClientInvoiceStatus =
                this.SalesLedgerSearchRequest.ClientInvoiceStatusList.FirstOrDefault();
            this.SalesLedgerSearchRequest.Entity.FromEffectiveDate = DateTime.Now;
            this.SalesLedgerSearchRequest.Entity.ToEffectiveDate = DateTime.Now.AddDays(100);
            this.SalesLedgerSearchRequest.HavingAccountLookup =
                new ChartDetailAccountLookupControlViewModel(NavigationContext.DesignContext(), null, "LEDGER");
            Search();
        }

        /// <summary>
        /// Only a wrapper with a non-null Entity resets the chart id and currency, and only a
        /// non-null AccountingCompanyId resets the search. Any other parameter just goes on to
        /// base.Refresh.
        /// </summary>
        public override void Refresh(object parameter)
        {
            AccountingCompanyPreviewWrapperViewModel accountingCompanyParameter =
                parameter as AccountingCompanyPreviewWrapperViewModel;

            if (accountingCompanyParameter != null && accountingCompanyParameter.Entity != null)
            {
                _chartHeaderId = accountingCompanyParameter.ChartHeaderId;
                _fuctionalCurrency = accountingCompanyParameter.FunctionalCurrency;
                if (accountingCompanyParameter.Entity.AccountingCompanyId != null)
                {
                    // For company C01 on a day whose short date shows as 01/02/2024, this gives
                    // "C01_Sales Ledger_01-02-2024". Slashes and backslashes become dashes so the
                    // date can sit in a file name.
                    ExportFileName = string.Format(accountingCompanyParameter.Entity.AccountingCompanyId + @"_Sales Ledger_" + DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));
                    _accountingCompanyId = string.Empty;
                    _accountingCompanyId = accountingCompanyParameter.Entity.AccountingCompanyId;
                    _coyIdShortName = accountingCompanyParameter.CoyAndCoyNameDisplay;

                    // Each company gets a new search request. RaiseCanSearchCommandExecute is
                    // passed in so the request can make SearchCommand re-query CanExecute.
                    SalesLedgerSearchRequest =
                        new SalesLedgerSearchRequestViewModel(this.NavigationContext, 
                            accountingCompanyParameter.Entity.AccountingCompanyId, 
                            accountingCompanyParameter.ChartHeaderId, 
                            RaiseCanSearchCommandExecute);

                    SalesLedgerSearchRequest.SetDefaultParameters();

                    // Clears any account the lookup still holds after the defaults have been
                    // applied.
                    if (SalesLedgerSearchRequest.HavingAccountLookup != null)
                    {
                        SalesLedgerSearchRequest.HavingAccountLookup.Clear();
                    }

                    SalesLedgerSearchRequest.IsAdvancedFilter = false;
                    // Replaces the tab's current cancellation token; GetInvoiceDocument and
                    // GetLineDetailsListAsync replace the same token when they start.
                    this.ReleaseCurrentCancelationToken();
                    CancellationToken token = this.CreateCurrentCancelationToken();

                    // Runs before the search. On the first Refresh the list is still null, so
                    // every column flag goes false; on later Refreshes the flags follow the
                    // wrapper selections.
                    this.SetColumnVisibility();
                    // Execute goes through the cached command; a RelayCommand without a type
                    // parameter ignores the true argument.
                    SearchCommand.Execute(true);
                }
            }
            // Runs for every parameter, after any tab reset above.
            base.Refresh(parameter);
        }

        private void RefreshMemo(string message)
        {
            // Re-runs Search with the current criteria, which replaces the list.
            if (message == "RefreshEntityMemo")
            {
                Search();
            }
        }
        private bool CanClearFilters(VGridView dataGrid)
        {
            return dataGrid != null;
        }

        /// <summary>
        /// The filter descriptors' notifications are held back while each column's filters are
        /// cleared and then resumed once, so the grid handles a single change instead of one per
        /// column.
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

        /// <summary>
        /// An async void command handler. It exports only when a list exists, is not busy, and
        /// either has every page loaded or holds no items; otherwise it warns the user to wait.
        /// </summary>
        private async void Export(VGridView dataGrid)
        {
            if (SalesLedgerInvoiceList != null && !SalesLedgerInvoiceList.IsBusy && (SalesLedgerInvoiceList.IsAllPagesLoaded || !SalesLedgerInvoiceList.Any()))
            {
                await ExportAsync(dataGrid);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning,
                    "Please wait for all data to be loaded for Export.");
                return;
            }
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            // File name is the tab title, the short date, then hour, minute and second run
            // together without separators, e.g. "INVOICES 01-02-2024 945" for 9:04:05, so
            // different times can yield the same name.
            string fileName = string.Format("{0} {1} {2}{3}{4}", Title, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"),
                DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

            // Company C01 gives "Sales Ledger (C01) Invoice"; a blank id gives "Sales Ledger
            // Invoice".
            string header = !string.IsNullOrWhiteSpace(_accountingCompanyId)
                ? string.Format("Sales Ledger ({0}) Invoice", _accountingCompanyId)
                : "Sales Ledger Invoice";

            var formatProvider = new XlsxFormatProvider();
            var stream = new MemoryStream();
            // Collects the bound columns, then removes the hidden ones. The removal loop runs over
            // a ToList copy, so it can remove items from columns while it iterates.
            IList<GridViewBoundColumnBase> columns = dataGrid.Columns.OfType<GridViewBoundColumnBase>().Select(c => c).ToList();
            if (columns != null && columns.Any())
            {
                columns.ToList().ForEach(x =>
                {
                    if (!x.IsVisible)
                        columns.Remove(x);
                });
            }

            // The header and the visible columns are passed to the helper; after that the top-left
            // cell of the active sheet is left-aligned.
            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, columns);

            workbook.ActiveWorksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)]
                .SetHorizontalAlignment(RadHorizontalAlignment.Left);

            // Writes the workbook into the memory stream, then rewinds it so the download service
            // reads it from the start.
            formatProvider.Export(workbook, stream);

            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();

            response.ByteStream = stream;
            // The identifier is the file name plus the provider's first supported extension, such
            // as .xlsx.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // The busy state covers only the download call; the workbook is built before it.
            AddIsBusy();

            string path = null;
            try
            {
                // If the call throws, a warning is shown and path stays null, so the success
                // message and the file opening below are skipped.
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest {HideDownloadedDocumentOnUI = false});
            }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Export failed.");
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or blank path, whether returned or left by a failure, shows no message and
            // opens nothing.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Successful, "Exported successfully.");
                // Process.Start with a file path opens the file in the shell's default program for
                // its extension.
                Process.Start(path);
            }
        }

        /// <summary>
        /// Each wrapper sets the flag for its own column, so a selected Owner wrapper turns
        /// IsOwnerVisible on. Enum values not matched here leave the flags unchanged. When there
        /// are no wrappers or no list, all five flags are set to false.
        /// </summary>
        private void SetColumnVisibility()
        {
            if (this.AdditionalColumnsWrapper != null && this.AdditionalColumnsWrapper.Any()
                && SalesLedgerInvoiceList != null)
            {
                foreach (var item in this.AdditionalColumnsWrapper)
                {
                    if (item.AdditionalColumn == EntitySalesLedgerListAdditionalColumnsEnum.ManagementOffice)
                    {
                        this.IsManagementOfficeVisible = item.IsSelected;
                    }
                    else if (item.AdditionalColumn == EntitySalesLedgerListAdditionalColumnsEnum.Owner)
                    {
                        this.IsOwnerVisible = item.IsSelected;
                    }
                    else if (item.AdditionalColumn == EntitySalesLedgerListAdditionalColumnsEnum.Description)
                    {
                        this.IsDescriptionVisible = item.IsSelected;
                    }
                    else if (item.AdditionalColumn == EntitySalesLedgerListAdditionalColumnsEnum.Account)
                    {
                        this.IsAccountVisible = item.IsSelected;
                    }
                    else if (item.AdditionalColumn == EntitySalesLedgerListAdditionalColumnsEnum.EffectiveGroupClient)
                    {
                        this.IsEffectiveClientVisible = item.IsSelected;
                    }
                }
            }
            else
            {
                this.IsManagementOfficeVisible = false;
                this.IsOwnerVisible = false;
                this.IsDescriptionVisible = false;
                this.IsAccountVisible = false;
                this.IsEffectiveClientVisible = false;
            }
        }

        /// <summary>
        /// Counts the selected wrappers into SelectedItemCount; for example, checking Owner and
        /// Account gives 2. It then applies column visibility again. It does nothing until a search
        /// request exists.
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if (this.SalesLedgerSearchRequest != null && this.AdditionalColumnsWrapper != null)
            {
                this.AdditionalColumnsWrapper.SelectedItemCount =
                    this.AdditionalColumnsWrapper.Where(x => x.IsSelected)
                        .Count();
                this.SetColumnVisibility();
            }
        }

        private void Search()
        {
            // Needs a selected invoice status and a search request that passes Validate; otherwise
            // nothing changes and the old list stays.
            if (CanSearch() && SalesLedgerSearchRequest.Validate())
            {
                // Any existing list is cleaned up and dropped, and every search gets a new list
                // with a new request object.
                if (SalesLedgerInvoiceList != null)
                {
                    SalesLedgerInvoiceList.Cleanup();
                    SalesLedgerInvoiceList = null;
                }

                SalesLedgerInvoiceList = new SalesLedgerListViewModel(NavigationContext);
                SalesLedgerInvoiceList.SearchRequest = new SalesLedgerInvoiceSearchRequestViewModel(new SalesLedgerInvoiceSearchRequest(), NavigationContext, false);

                SalesLedgerInvoiceList.SearchRequest.StatusCategory = this.SalesLedgerSearchRequest.Entity.StatusCategory;
                SalesLedgerInvoiceList.SearchRequest.AccountingCompanyId = SalesLedgerSearchRequest.Entity.AccountingCompanyId;
                SalesLedgerInvoiceList.SearchRequest.AccountCode = SalesLedgerSearchRequest.Entity.AccountCode;

                // The date is copied only while its field is visible, and only the date part is
                // kept, so an AsAtDate of 5 March 14:30 is sent as 5 March 00:00. A hidden field
                // or a null date sends null.
                SalesLedgerInvoiceList.SearchRequest.AsAtDate = this.SalesLedgerSearchRequest.IsAtDateVisible
                    ? (this.SalesLedgerSearchRequest.Entity.AsAtDate != null ?
                    new DateTime(this.SalesLedgerSearchRequest.Entity.AsAtDate.Value.Year,
                    this.SalesLedgerSearchRequest.Entity.AsAtDate.Value.Month, this.SalesLedgerSearchRequest.Entity.AsAtDate.Value.Day) : null) : null;

                // The from and to dates depend on the same AreFromToDatesVisible check and are cut
                // to the date part in the same way.
                SalesLedgerInvoiceList.SearchRequest.FromEffectiveDate = this.SalesLedgerSearchRequest.AreFromToDatesVisible
                    ? (this.SalesLedgerSearchRequest.Entity.FromEffectiveDate != null ?
                    new DateTime(this.SalesLedgerSearchRequest.Entity.FromEffectiveDate.Value.Year,
                        this.SalesLedgerSearchRequest.Entity.FromEffectiveDate.Value.Month, this.SalesLedgerSearchRequest.Entity.FromEffectiveDate.Value.Day) : null) : null;

                SalesLedgerInvoiceList.SearchRequest.ToEffectiveDate = this.SalesLedgerSearchRequest.AreFromToDatesVisible
                    ? (this.SalesLedgerSearchRequest.Entity.ToEffectiveDate != null ?
                    new DateTime(this.SalesLedgerSearchRequest.Entity.ToEffectiveDate.Value.Year,
                        this.SalesLedgerSearchRequest.Entity.ToEffectiveDate.Value.Month, this.SalesLedgerSearchRequest.Entity.ToEffectiveDate.Value.Day) : null) : null;
                // Receipt currency and bank account are sent only when their fields are visible,
                // and null otherwise.
                SalesLedgerInvoiceList.SearchRequest.ReceiptCurrencyId = (this.SalesLedgerSearchRequest.IsReceiptCurrencyVisible ? this.SalesLedgerSearchRequest.Entity.ReceiptCurrencyId : null);
                SalesLedgerInvoiceList.SearchRequest.ReceiptBankAccount = (this.SalesLedgerSearchRequest.IsReceiptBankLookupVisible ? this.SalesLedgerSearchRequest.Entity.ReceiptBankAccount : null);
                SalesLedgerInvoiceList.SearchRequest.FunctionalCurrency = this._fuctionalCurrency;
                SalesLedgerInvoiceList.SearchRequest.InvoiceNumber = SalesLedgerSearchRequest.Entity.InvoiceNumber;
                SalesLedgerInvoiceList.SearchRequest.InvoiceCurrency = SalesLedgerSearchRequest.Entity.InvoiceCurrency;
                SalesLedgerInvoiceList.SearchRequest.InvTotalFrom = SalesLedgerSearchRequest.Entity.InvTotalFrom;
                SalesLedgerInvoiceList.SearchRequest.InvTotalTo = SalesLedgerSearchRequest.Entity.InvTotalTo;

                // Fetch flags come from the search request entity and do not depend on the
                // AdditionalColumnsWrapper selections, which set column visibility.
                SalesLedgerInvoiceList.SearchRequest.FetchManagementOffice = SalesLedgerSearchRequest.Entity.FetchManagementOffice;
                SalesLedgerInvoiceList.SearchRequest.FetchOwner = SalesLedgerSearchRequest.Entity.FetchOwner ;
                SalesLedgerInvoiceList.SearchRequest.FetchDescription = SalesLedgerSearchRequest.Entity.FetchDescription;
                SalesLedgerInvoiceList.SearchRequest.IsFetchAccount = SalesLedgerSearchRequest.Entity.IsFetchAccount;
                SalesLedgerInvoiceList.SearchRequest.FetchEffectiveClient = SalesLedgerSearchRequest.Entity.FetchEffectiveClient;

                // The as-at amount flag applies only while the as-at date is visible; otherwise it
                // is forced to false.
                if (SalesLedgerSearchRequest.IsAtDateVisible)
                {
                    SalesLedgerInvoiceList.SearchRequest.IsAsAtDateAmount = SalesLedgerSearchRequest.Entity.IsAsAtDateAmount;
                }
                else
                {
                    SalesLedgerInvoiceList.SearchRequest.IsAsAtDateAmount = false;
                }
               

                // The handler is attached before Refresh so that the list's completion is not
                // missed; it re-queries the export and clear-filter commands.
                SalesLedgerInvoiceList.OnRefreshComplete +=(OnRefreshComplete);
                SalesLedgerInvoiceList.Refresh();
                // Raised here because the outstanding amount column depends on the status used for
                // this search.
                RaisePropertyChanged(() => this.IsOutstandingAmountVisible);
            }
        }

        private void OnRefreshComplete()
        {
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Only commands that have already been built are notified; a null field means the command
        /// has never been accessed or was dropped by Cleanup.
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
        }

        /// <summary>
        /// Also true when the request's fields are empty; field-level checks are left to Validate
        /// in Search.
        /// </summary>
        protected bool CanSearch()
        {
            bool result = SalesLedgerSearchRequest != null
                          && SalesLedgerSearchRequest.SelectedClientInvoiceStatus != null;
            return result;
        }

        private void DownloadInvoiceDocument(SalesLedgerDetailsViewModel selectedDocument)
        {
            // Fire-and-forget: the task is discarded so the command handler returns at once.
            Task _ = GetInvoiceDocument(selectedDocument);
        }

        /// <summary>
        /// Replaces the shared cancellation token before the request. The invoice is identified by
        /// company id and voucher number, and a non-blank returned path is opened. Cancellation is
        /// caught silently, and busy is cleared after the try block.
        /// </summary>
        private async Task GetInvoiceDocument(SalesLedgerDetailsViewModel selectedDocument)
        {
            if (selectedDocument != null && selectedDocument.Entity != null)
            {
                AddIsBusy();
                try
                {
                    this.ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = this.CreateCurrentCancelationToken();
                    var downloadedPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(
                        new DownloadInvoiceDocumentRequest()
                        {
                            CoyId = selectedDocument.Entity.AccountingCompanyId,
                            InhVoucher = selectedDocument.Entity.VoucherNumber
                        }, null, cancelToken);

                    if (!string.IsNullOrWhiteSpace(downloadedPath))
                    {
                        Process.Start(downloadedPath);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Resets the advanced filters first and then applies defaults, so the defaults win, and
        /// then searches again through the command.
        /// </summary>
        private void Clear()
        {
            if (this.SalesLedgerSearchRequest != null)
            {
                SalesLedgerSearchRequest.ResetAdvFilters();
                this.SalesLedgerSearchRequest.SetDefaultParameters();
                this.SearchCommand.Execute(true);
            }
        }

        /// <summary>
        /// Passed to each new search request in Refresh as its callback.
        /// </summary>
        public void RaiseCanSearchCommandExecute()
        {
            SearchCommand.RaiseCanExecuteChanged();
        }

        private void Reset()
        {
            // Empties the current list's items but keeps the same list instance.
            if (this.SalesLedgerInvoiceList != null)
            {
                this.SalesLedgerInvoiceList.Clear();
            }
        }

        /// <summary>
        /// The voucher arrives as an object command parameter. A non-string or blank value, or no
        /// company from Refresh, does nothing.
        /// </summary>
        private async void GetLineDetailsList(object voucher)
        {
            string voucherNumber = voucher as string;
            if (!string.IsNullOrWhiteSpace(voucherNumber) && !string.IsNullOrWhiteSpace(_accountingCompanyId))
            {
                await GetLineDetailsListAsync(this._accountingCompanyId, voucherNumber);
            }
        }

        /// <summary>
        /// The collection is created on the first call and reused after that; on later calls its
        /// Cleanup runs before the new voucher is loaded.
        /// </summary>
        private async Task GetLineDetailsListAsync(string coyId, string voucherNumber)
        {
            if (this.LineDetailsList == null)
            {
                this.LineDetailsList = new SpecialisedObservableCollection<Lookup>();
            }
            else
            {
                this.LineDetailsList.Cleanup();
            }

            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            List<Lookup> result = null;

            // Busy is tracked on the collection rather than the tab; finally clears it after
            // success, an empty result or cancellation.
            this.LineDetailsList.AddIsBusy();
            try
            {
                // Re-checks both ids; a null or empty result adds nothing, so the collection stays
                // empty.
                if (!string.IsNullOrEmpty(coyId) && !string.IsNullOrEmpty(voucherNumber))
                {
                    result =await VMService.DataService.AccountsServiceCoreAPI.GetAccountInfoByVoucher(coyId, voucherNumber, token);
                }

                if (result != null && result.Any())
                {
                    this.LineDetailsList.AddRange(result);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.LineDetailsList.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Unregisters with the same token and handler used at registration. It then cleans up and
        /// nulls the child view models through their backing fields and drops cached commands, so a
        /// later access to a command builds a new one.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, "RefreshEntityMemo", this.RefreshMemo);
            if (SalesLedgerSearchRequest != null)
            {
                SalesLedgerSearchRequest.Cleanup();
                SalesLedgerSearchRequest = null;
            }

            if (this._additionalColumnsWrapper != null)
            {
                this._additionalColumnsWrapper.Cleanup();
                this._additionalColumnsWrapper = null;
            }

            if (this._lineDetailsList != null)
            {
                this._lineDetailsList.Cleanup();
                this._lineDetailsList = null;
            }
            _getLineDetailsCommand = null;
            _additionalColumnCheckUnchecked = null;
            _exportCommand = null;

            if (this._clearFilterCommand != null)
            {
                _clearFilterCommand = null;
            }

            // CleanupInvoiceList also drops the search, clear and download commands and resets the
            // as-at flag; base.Cleanup runs last.
            this.CleanupInvoiceList();
            base.Cleanup();
        }

        /// <summary>
        /// Clears the items, cleans them up, and then cleans the list itself, in that order, before
        /// dropping the reference. The backing field is used directly, so no property-change
        /// notification is raised.
        /// </summary>
        private void CleanupInvoiceList()
        {
            if (this._salesLedgerInvoiceList != null)
            {
                this._salesLedgerInvoiceList.Clear();
                this._salesLedgerInvoiceList.CleanupItems();
                this._salesLedgerInvoiceList.Cleanup();
                this._salesLedgerInvoiceList = null;
            }
            if (this._searchCommand != null)
            {
                this._searchCommand = null;
            }

            if (this._clearCommand != null)
            {
                this._clearCommand = null;
            }

            if (this._downloadInvoiceDocumentCommand != null)
            {
                this._downloadInvoiceDocumentCommand = null;
            }

            this._isAsAtDateAmount = false;
        }
    }
}
