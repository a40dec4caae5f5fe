/*
 * Runs a tab that searches one accounting company's sales-ledger invoices, shows them with
 * optional extra columns, and exports the grid to a spreadsheet. Refresh takes the company
 * wrapper, builds a fresh search request with default values and runs Search. Search writes the
 * export sub-header from the current filters, then InitialiseCollection builds a new result
 * collection with its own copy of those filters and loads it. The column checklist writes
 * SearchRequest.Entity.AdditionalColumnList, and every Is...Visible and Fetch... property is read
 * from that list. Cleanup unregisters the messenger handler and then cleans up and drops the child
 * view models and commands.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;


namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger.InvoicesSupplierDetails
{
    /// <summary>
    /// Tab view model titled "INVOICES - CUSTOMER DETAILS". It receives its company context through
    /// Refresh(object), and no search runs until Refresh supplies a wrapper that has an Entity.
    /// </summary>
    public class SalesLedgerInvoicesSupplierDetailsTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Set by Refresh. Search does nothing while this field or its Entity is null, and
        /// InitialiseCollection takes the company id, chart header and IsInactive flag from it.
        /// </summary>
        private AccountingCompanyPreviewWrapperViewModel _parameter;
        /// <summary>
        /// Copied from the company wrapper in Refresh and written into each new collection's search
        /// entity in place of any value on the form.
        /// </summary>
        private string _fuctionalCurrency;
        private string _reportRequestId;
        /// <summary>
        /// Used only in the export file name. Refresh sets it from the wrapper's entity.
        /// </summary>
        private string _accountingCompanyId;
        /// <summary>
        /// Company display text that PrintAsync puts on the first line of the exported sheet
        /// heading.
        /// </summary>
        private string _coyIdShortName;
        /// <summary>
        /// Built by Search and read by PrintAsync, so an export is headed with the filters of the
        /// last search, not whatever the form shows at export time.
        /// </summary>
        private string _exportSubHeaderText;
        #region Declaration

        private SalesLedgerSearchRequestViewModel _searchRequest;
        private SalesLedgerInvoicesSupplierDetailsCollectionViewModel _salesLedgerSupplierInvoices;
        /// <summary>
        /// The checklist behind the extra-column picker. The constructor fills it with one
        /// unchecked entry per enum value, and Refresh then adds or removes the Reference1-3 and
        /// CostCenter entries according to the company's travel flag.
        /// </summary>
        private SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper> _additionalColumnsWrapper;
        private bool _isTravelCoy;
        private bool _isAsAtDateAmount;
        private RelayCommand<object> _additionalColumnCheckUnchecked;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;
        private RelayCommand<VGridView> _exportCommand;
        #endregion

        #region Binding Properties

        public SalesLedgerSearchRequestViewModel SearchRequest { get { return this._searchRequest; } set { Set(() => SearchRequest, ref this._searchRequest, value); } }
        public SalesLedgerInvoicesSupplierDetailsCollectionViewModel SalesLedgerSupplierInvoices { get { return this._salesLedgerSupplierInvoices; } set { Set(() => SalesLedgerSupplierInvoices, ref this._salesLedgerSupplierInvoices, value); } }
        public SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper> AdditionalColumnsWrapper { get { return this._additionalColumnsWrapper; } set { Set(() => AdditionalColumnsWrapper, ref this._additionalColumnsWrapper, value); } }
        /// <summary>
        /// Each visibility or fetch property below applies the same test. It is true only when
        /// SearchRequest, its Entity and AdditionalColumnList are all non-null and the list holds
        /// the named enum value. These properties store nothing, so bindings learn of changes only
        /// through the notifications raised in SetColumnVisibility.
        /// </summary>
        public bool IsAccountVisible { get { return SearchRequest != null && SearchRequest.Entity != null && SearchRequest.Entity.AdditionalColumnList != null && SearchRequest.Entity.AdditionalColumnList.Contains(EntLedgerAdditionalColumnsEnum.Account); } }
        public bool IsDescriptionVisible { get { return SearchRequest != null && SearchRequest.Entity != null && SearchRequest.Entity.AdditionalColumnList != null && SearchRequest.Entity.AdditionalColumnList.Contains(EntLedgerAdditionalColumnsEnum.Description); } }
        public bool IsAddressVisible { get { return SearchRequest != null && SearchRequest.Entity != null && SearchRequest.Entity.AdditionalColumnList != null && SearchRequest.Entity.AdditionalColumnList.Contains(EntLedgerAdditionalColumnsEnum.INV_CR_CUST_ADD1); } }
        public bool IsTownVisible { get { return SearchRequest != null && SearchRequest.Entity != null && SearchRequest.Entity.AdditionalColumnList != null && SearchRequest.Entity.AdditionalColumnList.Contains(EntLedgerAdditionalColumnsEnum.INV_CR_CUST_ADD2); } }
        public bool IsStateVisible { get { return SearchRequest != null && SearchRequest.Entity != null && SearchRequest.Entity.AdditionalColumnList != null && SearchRequest.Entity.AdditionalColumnList.Contains(EntLedgerAdditionalColumnsEnum.INV_CR_CUST_STATE); } }
        public bool IsPostCodeVisible { get { return SearchRequest != null && SearchRequest.Entity != null && SearchRequest.Entity.AdditionalColumnList != null && SearchRequest.Entity.AdditionalColumnList.Contains(EntLedgerAdditionalColumnsEnum.INV_CR_CUST_POSTAL_CODE); } }
        public bool IsCountryVisible { get { return SearchRequest != null && SearchRequest.Entity != null && SearchRequest.Entity.AdditionalColumnList != null && SearchRequest.Entity.AdditionalColumnList.Contains(EntLedgerAdditionalColumnsEnum.INV_CR_CUST_COUNTRY); } }
        public bool IsVatTaxNumberVisible { get { return SearchRequest != null && SearchRequest.Entity != null && SearchRequest.Entity.AdditionalColumnList != null && SearchRequest.Entity.AdditionalColumnList.Contains(EntLedgerAdditionalColumnsEnum.INV_CR_CUST_TAX_NUMBER); } }
        public bool IsAuxiliaryCodeVisible { get { return SearchRequest != null && SearchRequest.Entity != null && SearchRequest.Entity.AdditionalColumnList != null && SearchRequest.Entity.AdditionalColumnList.Contains(EntLedgerAdditionalColumnsEnum.AuxiliaryCode); } }
        public bool FetchManagementOffice { get { return SearchRequest != null && SearchRequest.Entity != null && SearchRequest.Entity.AdditionalColumnList != null && SearchRequest.Entity.AdditionalColumnList.Contains(EntLedgerAdditionalColumnsEnum.ManagementOffice); } }
        public bool FetchOwner { get { return SearchRequest != null && SearchRequest.Entity != null && SearchRequest.Entity.AdditionalColumnList != null && SearchRequest.Entity.AdditionalColumnList.Contains(EntLedgerAdditionalColumnsEnum.Owner); } }
        public bool FetchEffectiveClient { get { return SearchRequest != null && SearchRequest.Entity != null && SearchRequest.Entity.AdditionalColumnList != null && SearchRequest.Entity.AdditionalColumnList.Contains(EntLedgerAdditionalColumnsEnum.EffectiveClient); } }
        public bool IsBusinessStreamVisible { get { return SearchRequest != null && SearchRequest.Entity != null && SearchRequest.Entity.AdditionalColumnList != null && SearchRequest.Entity.AdditionalColumnList.Contains(EntLedgerAdditionalColumnsEnum.BusinessStream); } }
        public bool IsVesselTypeVisible { get { return SearchRequest != null && SearchRequest.Entity != null && SearchRequest.Entity.AdditionalColumnList != null && SearchRequest.Entity.AdditionalColumnList.Contains(EntLedgerAdditionalColumnsEnum.VesselType); } }
        public bool IsReference1Visible { get { return SearchRequest != null && SearchRequest.Entity != null && SearchRequest.Entity.AdditionalColumnList != null && SearchRequest.Entity.AdditionalColumnList.Contains(EntLedgerAdditionalColumnsEnum.Reference1); } }
        public bool IsReference2Visible { get { return SearchRequest != null && SearchRequest.Entity != null && SearchRequest.Entity.AdditionalColumnList != null && SearchRequest.Entity.AdditionalColumnList.Contains(EntLedgerAdditionalColumnsEnum.Reference2); } }
        public bool IsReference3Visible { get { return SearchRequest != null && SearchRequest.Entity != null && SearchRequest.Entity.AdditionalColumnList != null && SearchRequest.Entity.AdditionalColumnList.Contains(EntLedgerAdditionalColumnsEnum.Reference3); } }
        public bool IsCostCenterVisible { get { return SearchRequest != null && SearchRequest.Entity != null && SearchRequest.Entity.AdditionalColumnList != null && SearchRequest.Entity.AdditionalColumnList.Contains(EntLedgerAdditionalColumnsEnum.CostCenter); } }
        public bool IsTravelCoy { get { return this._isTravelCoy; } set { Set(() => IsTravelCoy, ref this._isTravelCoy, value); } }
        public bool IsAsAtDateAmount { get { return this._isAsAtDateAmount; } set { Set(() => IsAsAtDateAmount, ref this._isAsAtDateAmount, value); } }
        #endregion

        #region Binding Command

        /// <summary>
        /// Commands are created on first read and cached. Cleanup nulls the backing fields, so
        /// reading a command after cleanup builds a new one.
        /// </summary>
        public RelayCommand<object> AdditionalColumnCheckUnchecked { get { return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand<object>(SetSelectedColumnsNumber)); } }
        public RelayCommand SearchCommand { get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search)); } }
        public RelayCommand ClearCommand { get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); } }
        public RelayCommand<VGridView> ExportCommand { get { return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export)); } }
        #endregion

        #region Constructor

        /// <summary>
        /// Fills the checklist, syncs the column state, and subscribes to string messages sent with
        /// the "RefreshEntityMemo" token.
        /// </summary>
        public SalesLedgerInvoicesSupplierDetailsTabViewModel(INavigationContext context)
            : base(context, "INVOICES - CUSTOMER DETAILS")
        {
            
            // EnumsHelper.GetValues supplies the enum values, and each becomes an unchecked
            // wrapper in that order. The UI's checklist order therefore follows the enum.
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper>(EnumsHelper.GetValues<EntLedgerAdditionalColumnsEnum>()
                        .Select(x => new PurchaseLedgerListAdditionalColumnsWrapper { IsSelected = false, AdditionalColumn = x }).ToList());
            // SalesLedgerSupplierInvoices is still null at this point, so the guard in
            // SetSelectedColumnsNumber stops before changing anything. The real sync happens from
            // Refresh or from a checkbox click.
            SetSelectedColumnsNumber(null);
            // Cleanup unregisters with the same token and handler, which is what keeps the
            // messenger from calling Search on a torn-down instance.
            Messenger.Default.Register<string>(this, "RefreshEntityMemo", RefreshMemo);
        }

        /// <summary>
        /// Design-time constructor. It builds no checklist and registers no message handler.
        /// </summary>
        public SalesLedgerInvoicesSupplierDetailsTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "INVOICES - CUSTOMER DETAILS") { }
        #endregion

        #region Commands

        /// <summary>
        /// The handler runs a search only when the message body is the same text as its token.
        /// Other strings sent on that token are ignored.
        /// </summary>
        void RefreshMemo(string message)
        {
            if (message == "RefreshEntityMemo")
            {
                Search();
            }
        }
        /// <summary>
        /// Does nothing while the collection is missing or busy. The returned task is not awaited,
        /// so the command returns at once, and any exception other than cancellation is kept on
        /// that task.
        /// </summary>
        private void Export(VGridView grid)
        {
            if (this.SalesLedgerSupplierInvoices != null && !this.SalesLedgerSupplierInvoices.IsBusy)
            {
                Task exportTask = this.PrintAsync(grid);
            }
        }
        private async Task PrintAsync(VGridView grid)
        {
            // The name holds the company id and the local date and time to the second, for example
            // a company id, then 05-03-2024 14-7-9. The short date follows the current culture,
            // with '/' and '\' turned into '-'.
            string fileName = string.Format("SalesLedgerInvoiceCustomerDetails_{0}_{1} {2}-{3}-{4}", this._accountingCompanyId, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // Example heading: "SALES LEDGER  -  " plus the company display, then a line break and
            // the sub-header that the last Search built.
            string gridHeader = string.Format("SALES LEDGER  -  {0}" + " \n " + "{1}", this._coyIdShortName, this._exportSubHeaderText);

            IWorkbookFormatProvider exportFormat = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            // The memory stream goes to the download response as its byte stream, and this method
            // does not dispose it.
            Stream fs2 = new MemoryStream();

            Workbook workbook = ExportGridHelper.CreateWorkbook(grid, gridHeader);
            exportFormat.Export(workbook, fs2);
            // Exporting leaves the position at the end of the stream. Rewinding lets the download
            // service read the workbook from its first byte.
            fs2.Seek(0, SeekOrigin.Begin);

            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = fs2;
            // The extension is the first one the xlsx provider lists, so the identifier ends with
            // that extension.
            response.Identifier = fileName + exportFormat.SupportedExtensions.First();

            // The busy mark covers only the download. The finally block removes it on success,
            // cancellation or any other exception.
            this.AddIsBusy();
            string path = null;
            try
            {
                // A cancelled download is swallowed and leaves path null, which skips the success
                // alert below.
                path = await this.VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }
            // Only a non-blank path returned by the document service leads to the success alert
            // and to opening the file with the system's default handler.
            if (!string.IsNullOrWhiteSpace(path)) { this.VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully."); System.Diagnostics.Process.Start(path); }

        }
        /// <summary>
        /// Clears the as-at amount flag, resets the advanced and default filters, and searches
        /// again. Without a SearchRequest only the flag changes. The true argument is ignored by
        /// the parameterless command.
        /// </summary>
        private void Clear()
        {
            this.IsAsAtDateAmount = false;
            if (this.SearchRequest != null)
            {
                this.SearchRequest.ResetAdvFilters();
                this.SearchRequest.SetDefaultParameters();
                this.SearchCommand.Execute(true);
            }
        }
        /// <summary>
        /// Requires a chosen client invoice status (CanSearch), a valid request and a company
        /// wrapper with an Entity. If any check fails, the method returns silently and the current
        /// results stay on screen.
        /// </summary>
        public void Search()
        {
            if (this.CanSearch() && this.SearchRequest != null && this.SearchRequest.Validate() && this._parameter != null && this._parameter.Entity != null)
            {
                if (this.SalesLedgerSupplierInvoices != null)
                {
                    // Cleans up and unbinds the old collection before the new one is built, so
                    // rows from the previous query are not shown beside the new filters.
                    this.SalesLedgerSupplierInvoices.Cleanup();
                    this.SalesLedgerSupplierInvoices = null;
                }
                _exportSubHeaderText = "";
                if (this.SearchRequest != null){

                    // Example: status Open with an as-at date of 5 March 2024 gives "Status - Open
                    // As At Date - 05 Mar 2024    ". The month abbreviation follows the current
                    // culture.
                    _exportSubHeaderText = "Status - " + (this.SearchRequest == null || this.SearchRequest.Entity == null ? "" : this.SearchRequest.Entity.StatusCategory.ToString()) + "      ";
                    // Date parts appear only when their picker is visible. A visible but empty
                    // picker still writes its label with a blank value.
                    DateTime? asAtDate = this.SearchRequest.IsAtDateVisible && this.SearchRequest.Entity != null ? this.SearchRequest.Entity.AsAtDate : null;
                    string asAtDateTime = this.SearchRequest.IsAtDateVisible ? "As At Date - " + (asAtDate.HasValue ? asAtDate.Value.Date.ToString("dd MMM yyyy") : "") + "    " : "";
                    _exportSubHeaderText += asAtDateTime;

                    DateTime? fromDate = this.SearchRequest.AreFromToDatesVisible && this.SearchRequest.Entity != null ? this.SearchRequest.Entity.FromEffectiveDate : null;
                    string fromDateTime = this.SearchRequest.AreFromToDatesVisible ? "From Date - " + (fromDate.HasValue ? fromDate.Value.Date.ToString("dd MMM yyyy") : "") + "    " : "";
                    _exportSubHeaderText += fromDateTime;
                    DateTime? toDate = this.SearchRequest.AreFromToDatesVisible && this.SearchRequest.Entity != null ? this.SearchRequest.Entity.ToEffectiveDate : null;
                    string toDateTime = this.SearchRequest.AreFromToDatesVisible ? "To Date - " + (toDate.HasValue ? toDate.Value.Date.ToString("dd MMM yyyy") : "") + "    " : "";
                    _exportSubHeaderText += toDateTime;
                    // The account part is added only when the account lookup has a selected item
                    // with non-blank display text.
                    string accountCode = this.SearchRequest.HavingAccountLookup != null && this.SearchRequest.HavingAccountLookup.SelectedItem != null ? this.SearchRequest.HavingAccountLookup.SelectedItem.ChartAccountDisplay  : "";
                    if (!string.IsNullOrWhiteSpace(accountCode))
                    {
                        _exportSubHeaderText += "Account Code - " + accountCode + "    ";
                    }

                    // A second header line starts only when at least one invoice filter is set.
                    // Otherwise the sub-header stays on a single line.
                    if(!string.IsNullOrWhiteSpace(this.SearchRequest.InvoiceNumber) || !string.IsNullOrWhiteSpace(this.SearchRequest.SelectedInvCurrency) || this.SearchRequest.InvTotalFrom.HasValue || this.SearchRequest.InvTotalTo.HasValue)
                    {
                        _exportSubHeaderText += "\n";
                    }

                    if (!string.IsNullOrWhiteSpace(this.SearchRequest.InvoiceNumber))
                    {
                        _exportSubHeaderText += "Invoice Number - " + this.SearchRequest.InvoiceNumber + "    ";
                    }

                    if (!string.IsNullOrWhiteSpace(this.SearchRequest.SelectedInvCurrency))
                    {
                        _exportSubHeaderText += "Invoice Currency - " + this.SearchRequest.SelectedInvCurrency + "    ";
                    }

                    if (this.SearchRequest.InvTotalFrom.HasValue)
                    {
                        // The nullable amount is formatted with the current culture, for example
                        // 1500.5 gives "Invoice Total From - 1500.5".
                        _exportSubHeaderText += "Invoice Total From - " + this.SearchRequest.InvTotalFrom.ToString() + "    "; 
                    }

                    if (this.SearchRequest.InvTotalTo.HasValue)
                    {
                        _exportSubHeaderText += "Invoice Total To - " + this.SearchRequest.InvTotalTo.ToString() + "    ";
                    }
                }
                // The company and chart header come from the wrapper passed to Refresh, not from
                // the search form.
                this.InitialiseCollection(this._parameter.Entity.AccountingCompanyId, this._parameter.ChartHeaderId);
            }
        }

        /// <summary>
        /// Called with the clicked wrapper from the checkbox command, and with null from the
        /// constructor and Refresh. When both the checklist and the result collection exist, it
        /// recounts the checked entries and raises a change for the checklist property so bindings
        /// reread SelectedItemCount. It then writes the selection into the search request.
        /// </summary>
        private void SetSelectedColumnsNumber(object item)
        {
            var expandPanelState = true;
            PurchaseLedgerListAdditionalColumnsWrapper addColumn = null;
            if (this.AdditionalColumnsWrapper != null && this.SalesLedgerSupplierInvoices != null)
            {

                this.AdditionalColumnsWrapper.SelectedItemCount = this.AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();
                this.RaisePropertyChanged(() => this.AdditionalColumnsWrapper);
                this.SetColumnVisibility();
                if (item != null)
                {
                    addColumn = item as PurchaseLedgerListAdditionalColumnsWrapper;
                    if (addColumn != null && (EntLedgerAdditionalColumnsEnum)addColumn.AdditionalColumn == EntLedgerAdditionalColumnsEnum.Description)
                    {
                        expandPanelState = false;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces AdditionalColumnList with the checked enum values in checklist order, then
        /// raises a change for all eighteen derived properties. Those notifications are raised even
        /// when the list could not be replaced. A new column property must be added both above and
        /// to this list, or its binding will not update.
        /// </summary>
        private void SetColumnVisibility()
        {
            if (this.AdditionalColumnsWrapper != null && this.AdditionalColumnsWrapper.Any()
                &&
                this.SearchRequest != null && this.SearchRequest.Entity != null)
            {
                // Example: with Account and Owner checked, the list becomes [Account, Owner].
                // IsAccountVisible and FetchOwner then read true, and the other sixteen read
                // false.
                this.SearchRequest.Entity.AdditionalColumnList = this.AdditionalColumnsWrapper.Where(x => x.IsSelected)
                                                            .Select(x => (EntLedgerAdditionalColumnsEnum)x.AdditionalColumn).ToList();
               
            }
            this.RaisePropertyChanged(() => this.IsAccountVisible);
            this.RaisePropertyChanged(() => this.IsDescriptionVisible);
            this.RaisePropertyChanged(() => this.IsAddressVisible);
            this.RaisePropertyChanged(() => this.IsTownVisible);
            this.RaisePropertyChanged(() => this.IsStateVisible);
            this.RaisePropertyChanged(() => this.IsPostCodeVisible);
            this.RaisePropertyChanged(() => this.IsCountryVisible);
            this.RaisePropertyChanged(() => this.IsVatTaxNumberVisible);
            this.RaisePropertyChanged(() => this.IsAuxiliaryCodeVisible);
            this.RaisePropertyChanged(() =>this.FetchManagementOffice);
            this.RaisePropertyChanged(() => this.FetchOwner);
            this.RaisePropertyChanged(() => this.FetchEffectiveClient);
            this.RaisePropertyChanged(() =>this.IsBusinessStreamVisible);
            this.RaisePropertyChanged(() => this.IsVesselTypeVisible);
            this.RaisePropertyChanged(() => this.IsReference1Visible);
            this.RaisePropertyChanged(() => this.IsReference2Visible);
            this.RaisePropertyChanged(() => this.IsReference3Visible);
            this.RaisePropertyChanged(() => this.IsCostCenterVisible);
        }
        /// <summary>
        /// Builds the collection with Search as its callback, then fills a separate request object
        /// from the form's request and hands it to the collection. Edits made in the form
        /// afterwards do not reach the loaded query until the next Search.
        /// </summary>
        private void InitialiseCollection(string accountingCompanyId, string chartHeaderId)
        {
            
            this.SalesLedgerSupplierInvoices = new SalesLedgerInvoicesSupplierDetailsCollectionViewModel(this.NavigationContext, this.Search, accountingCompanyId, chartHeaderId, _parameter.IsInactive);

            
            
            SalesLedgerSearchRequestViewModel salesInvoiceSearch = new SalesLedgerSearchRequestViewModel(this.NavigationContext, accountingCompanyId, chartHeaderId, RaiseCanSearchCommandExecute);

            // The form's Entity is dereferenced here and in the lines below, so
            // SearchRequest.Entity must be non-null when this runs.
            salesInvoiceSearch.Entity.StatusCategory = this.SearchRequest.Entity.StatusCategory;
            salesInvoiceSearch.Entity.AccountingCompanyId = this.SearchRequest.Entity.AccountingCompanyId;
            salesInvoiceSearch.Entity.AccountCode = this.SearchRequest.Entity.AccountCode;

            // Each date is rebuilt from its year, month and day, which drops the time of day, so 5
            // March 2024 14:30 becomes 5 March 2024 00:00. A hidden picker yields null.
            salesInvoiceSearch.Entity.AsAtDate = this.SearchRequest.IsAtDateVisible ? (this.SearchRequest.Entity.AsAtDate.HasValue ? new DateTime(this.SearchRequest.Entity.AsAtDate.Value.Year, this.SearchRequest.Entity.AsAtDate.Value.Month, this.SearchRequest.Entity.AsAtDate.Value.Day) : null) : null;
            salesInvoiceSearch.Entity.FromEffectiveDate = this.SearchRequest.AreFromToDatesVisible ? (this.SearchRequest.Entity.FromEffectiveDate.HasValue ? new DateTime(this.SearchRequest.Entity.FromEffectiveDate.Value.Year, this.SearchRequest.Entity.FromEffectiveDate.Value.Month, this.SearchRequest.Entity.FromEffectiveDate.Value.Day) : null) : null;
            salesInvoiceSearch.Entity.ToEffectiveDate = this.SearchRequest.AreFromToDatesVisible ? (this.SearchRequest.Entity.ToEffectiveDate.HasValue ? new DateTime(this.SearchRequest.Entity.ToEffectiveDate.Value.Year, this.SearchRequest.Entity.ToEffectiveDate.Value.Month, this.SearchRequest.Entity.ToEffectiveDate.Value.Day) : null) : null;

            // Receipt currency and bank account are sent only when their controls are visible.
            // Otherwise they are null.
            salesInvoiceSearch.Entity.ReceiptCurrencyId = this.SearchRequest.IsReceiptCurrencyVisible ? this.SearchRequest.Entity.ReceiptCurrencyId : null;
            salesInvoiceSearch.Entity.ReceiptBankAccount = this.SearchRequest.IsReceiptBankLookupVisible ? this.SearchRequest.Entity.ReceiptBankAccount : null;
            salesInvoiceSearch.Entity.FunctionalCurrency = this._fuctionalCurrency;
            salesInvoiceSearch.Entity.InvoiceNumber = this.SearchRequest.Entity.InvoiceNumber;
            salesInvoiceSearch.Entity.InvoiceCurrency = this.SearchRequest.Entity.InvoiceCurrency;
            salesInvoiceSearch.Entity.InvTotalFrom = this.SearchRequest.Entity.InvTotalFrom;
            salesInvoiceSearch.Entity.InvTotalTo = this.SearchRequest.Entity.InvTotalTo;

            salesInvoiceSearch.Entity.FetchManagementOffice = this.SearchRequest.Entity.FetchManagementOffice;
            salesInvoiceSearch.Entity.FetchOwner = this.SearchRequest.Entity.FetchOwner;
            salesInvoiceSearch.Entity.FetchDescription = this.SearchRequest.Entity.FetchDescription;
            salesInvoiceSearch.Entity.IsFetchAccount = this.SearchRequest.Entity.IsFetchAccount;
            salesInvoiceSearch.Entity.FetchEffectiveClient = this.SearchRequest.Entity.FetchEffectiveClient;

            // The as-at amount option is sent only together with a visible as-at date and is
            // forced to false otherwise.
            if (this.SearchRequest.IsAtDateVisible)
            {
                salesInvoiceSearch.Entity.IsAsAtDateAmount = this.SearchRequest.Entity.IsAsAtDateAmount;
            }
            else
            {
                salesInvoiceSearch.Entity.IsAsAtDateAmount = false;
            }
            // The request must be set before Refresh so that the load uses these filters.
            this.SalesLedgerSupplierInvoices.SetSearchRequest(salesInvoiceSearch);
            this.SalesLedgerSupplierInvoices.Refresh();
            
        }
        /// <summary>
        /// Passed as a callback to each search-request view model so it can ask the Search command
        /// to re-evaluate whether it can run.
        /// </summary>
        public void RaiseCanSearchCommandExecute()
        {
            this.SearchCommand.RaiseCanExecuteChanged();
        }
        #endregion
        #region Auxilliary Methods
        /// <summary>
        /// Searching requires a SearchRequest with a client invoice status selected. A null status
        /// makes Search a silent no-op.
        /// </summary>
        protected bool CanSearch()
        {
            bool canSearch = this.SearchRequest != null && this.SearchRequest.SelectedClientInvoiceStatus.HasValue;
            return canSearch;
        }
        #endregion


        #region BaseViewModel overrides
        /// <summary>
        /// Resets the as-at flag and reads the wrapper. If the parameter is not a wrapper, or its
        /// Entity is null, only base.Refresh runs. Otherwise it stores the company details,
        /// replaces the search request with defaults and runs a search, then adjusts the
        /// travel-only checklist entries and resyncs the column state.
        /// </summary>
        public override void Refresh(object parameter)
        {
            this.IsAsAtDateAmount = false;
            _parameter = parameter as AccountingCompanyPreviewWrapperViewModel;
            if (this._parameter != null && this._parameter.Entity != null)
            {
                this._accountingCompanyId = string.Empty;
                this._accountingCompanyId = this._parameter.Entity.AccountingCompanyId;
                this._coyIdShortName = this._parameter.CoyAndCoyNameDisplay;
                _fuctionalCurrency = this._parameter.FunctionalCurrency;

                // Each refresh builds a new request object for the given company and chart header
                // instead of reusing the old one.
                this.SearchRequest = new SalesLedgerSearchRequestViewModel(this.NavigationContext, this._parameter.Entity.AccountingCompanyId, this._parameter.ChartHeaderId, RaiseCanSearchCommandExecute);
                this.SearchRequest.SetDefaultParameters();
                if (this.SearchRequest.HavingAccountLookup != null) // Added for Account Lookup
                {
                    this.SearchRequest.HavingAccountLookup.Clear();
                }
                this.SearchRequest.IsAdvancedFilter = false;
                // The search runs before the checklist is adjusted below. Columns added or removed
                // there take effect through the SetSelectedColumnsNumber call at the end.
                this.SearchCommand.Execute(true);
                // The field is written directly, so no change notification is raised for
                // IsTravelCoy here.
                this._isTravelCoy = this._parameter.IsTravelType;
                // For a travel company, each of the four entries is appended unchecked only if it
                // is missing. The Any checks keep repeated refreshes from adding duplicates.
                // Entries removed by an earlier non-travel refresh come back at the end of the
                // list.
                if (this._isTravelCoy && this.AdditionalColumnsWrapper != null)
                {
                    if (!this.AdditionalColumnsWrapper.Any(x => (EntLedgerAdditionalColumnsEnum)x.AdditionalColumn == EntLedgerAdditionalColumnsEnum.Reference1))
                    {
                        this.AdditionalColumnsWrapper.Add(EnumsHelper.GetValues<EntLedgerAdditionalColumnsEnum>().Where
                            (x => x == EntLedgerAdditionalColumnsEnum.Reference1).Select
                            (x => new PurchaseLedgerListAdditionalColumnsWrapper { IsSelected = false, AdditionalColumn = x }).FirstOrDefault());
                    }
                    if (!this.AdditionalColumnsWrapper.Any(x => (EntLedgerAdditionalColumnsEnum)x.AdditionalColumn == EntLedgerAdditionalColumnsEnum.Reference2))
                    {
                        this.AdditionalColumnsWrapper.Add(EnumsHelper.GetValues<EntLedgerAdditionalColumnsEnum>().Where
                            (x => x == EntLedgerAdditionalColumnsEnum.Reference2).Select
                            (x => new PurchaseLedgerListAdditionalColumnsWrapper { IsSelected = false, AdditionalColumn = x }).FirstOrDefault());
                    }
                    if (!this.AdditionalColumnsWrapper.Any(x => (EntLedgerAdditionalColumnsEnum)x.AdditionalColumn == EntLedgerAdditionalColumnsEnum.Reference3))
                    {
                        this.AdditionalColumnsWrapper.Add(EnumsHelper.GetValues<EntLedgerAdditionalColumnsEnum>().Where
                            (x => x == EntLedgerAdditionalColumnsEnum.Reference3).Select
                            (x => new PurchaseLedgerListAdditionalColumnsWrapper { IsSelected = false, AdditionalColumn = x }).FirstOrDefault());
                    }
                    if (!this.AdditionalColumnsWrapper.Any(x => (EntLedgerAdditionalColumnsEnum)x.AdditionalColumn == EntLedgerAdditionalColumnsEnum.CostCenter))
                    {
                        this.AdditionalColumnsWrapper.Add(EnumsHelper.GetValues<EntLedgerAdditionalColumnsEnum>().Where
                            (x => x == EntLedgerAdditionalColumnsEnum.CostCenter).Select
                            (x => new PurchaseLedgerListAdditionalColumnsWrapper { IsSelected = false, AdditionalColumn = x }).FirstOrDefault());
                    }

                }
                else if (!this._isTravelCoy && this.AdditionalColumnsWrapper != null)
                {
                    // For a non-travel company the four entries are removed, checked or not.
                    // ToList materialises the matches first, so the collection is not changed
                    // while it is being enumerated.
                    this.AdditionalColumnsWrapper.RemoveRange
                        (
                         this.AdditionalColumnsWrapper.Where
                         (x => ((EntLedgerAdditionalColumnsEnum)x.AdditionalColumn == EntLedgerAdditionalColumnsEnum.Reference1 || (EntLedgerAdditionalColumnsEnum)x.AdditionalColumn == EntLedgerAdditionalColumnsEnum.Reference2 || (EntLedgerAdditionalColumnsEnum)x.AdditionalColumn == EntLedgerAdditionalColumnsEnum.Reference3 || (EntLedgerAdditionalColumnsEnum)x.AdditionalColumn == EntLedgerAdditionalColumnsEnum.CostCenter)).ToList()
                         );
                }
                // Resyncs the checked count and AdditionalColumnList after the checklist changes,
                // so removed columns stop reading as visible.
                this.SetSelectedColumnsNumber(null);
            }

            // Runs whether or not the parameter was a usable wrapper.
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            // Unregistering first means a late "RefreshEntityMemo" message cannot start a search
            // while the children below are being torn down.
            Messenger.Default.Unregister<string>(this, "RefreshEntityMemo", RefreshMemo);
            if (this._searchRequest != null)
            {
                this._searchRequest.Cleanup();
                this._searchRequest = null;
            }

            if (this._salesLedgerSupplierInvoices != null)
            {
                this._salesLedgerSupplierInvoices.Cleanup();
                this._salesLedgerSupplierInvoices = null;
            }

            if (this._additionalColumnsWrapper != null)
            {
                // The checklist is cleaned up and dropped, so after Cleanup every visibility
                // property reads false until a new SearchRequest and list exist.
                this._additionalColumnsWrapper.Cleanup();
                this._additionalColumnsWrapper = null;
            }
            _additionalColumnCheckUnchecked = null;
            _clearCommand = null;
            _searchCommand = null;
            _exportCommand = null;
            this._isAsAtDateAmount = false;

            base.Cleanup();
        }
        #endregion
    }
}
