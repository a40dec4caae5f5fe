/*
 * Runs a tab that lists supplier invoices for one accounting company, with search criteria,
 * optional extra columns, Excel export and document downloads. Refresh receives the company
 * wrapper, builds a new search request, adjusts which extra columns are offered, applies defaults
 * and then runs Search. Search builds the export sub-header from the current criteria and calls
 * InitialiseCollection, which copies the criteria into a separate request, hands it to a new list
 * view model and refreshes that list. The column checkboxes feed SetSelectedColumnsNumber, which
 * writes the chosen columns into the request and raises the visibility flags the grid binds to.
 * The Messenger registrations made in the constructor are released in Cleanup, together with the
 * child view models.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Entity.InvoicesSupplierDetails
{
	/// <summary>
	/// Tab view model for the supplier-details invoice list. It owns the search request, the result
	/// list, the extra-column choices and the vessel detail, and it cleans all of them up in
	/// Cleanup.
	/// </summary>
	public class EntityPurchaseLedgerInvoiceSupplierDetailsTabViewModel : TabItemViewModel
    {
        #region constructor

        /// <summary>
        /// Set to true by OnsearchParameterChanged whenever a criterion changes, and set back to
        /// false at the end of each Search that loads data.
        /// </summary>
        private bool _isSearchRequired = false;

        /// <summary>
        /// Runtime constructor. It sets up the column choices and subscribes to the two
        /// memo-refresh messages, so a memo created elsewhere causes this tab to search again.
        /// </summary>
        public EntityPurchaseLedgerInvoiceSupplierDetailsTabViewModel(INavigationContext context)
            : base(context, "INVOICES - SUPPLIER DETAILS")
        {
            // Every extra-column value except the five excluded here is wrapped as an unticked
            // checkbox item. Refresh later adds or removes the Reference1, Reference2, Reference3
            // and CostCenter entries depending on the company type.
            this.AdditionalColumnsWrapper = new SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper>(DataServices.Shared.Enumerations.EnumsHelper.GetValues<DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum>().Where(x => x != DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.DueDate
                                                                                                     && x != DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.Age
                                                                                                     && x != DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.PaymentTerms
                                                                                                     && x != DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.CardNumber
                                                                                                     && x != DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.StatementDate)
                                                                                                     .Select(x => new PurchaseLedgerListAdditionalColumnsWrapper { IsSelected = false, AdditionalColumn = x }).ToList());

            // Both registrations are tied to this instance and removed in Cleanup. Without that
            // removal, the Messenger would keep calling Search on a tab that is gone.
            Messenger.Default.Register<string>(this, "RefreshEntityMemo", this.RefreshMemo);
            Messenger.Default.Register<CreateMemoSource>(this, RefreshAfterCreateMemo);
        }

        /// <summary>
        /// Parameterless constructor that uses a design-time navigation context. It does not
        /// register for messages or build the column list, so AdditionalColumnsWrapper stays null.
        /// </summary>
        public EntityPurchaseLedgerInvoiceSupplierDetailsTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "INVOICES - SUPPLIER DETAILS")
        {

        }
        /// <summary>
        /// Reacts only to memos created from the entity screen. Other CreateMemoSource values are
        /// ignored.
        /// </summary>
        private void RefreshAfterCreateMemo(CreateMemoSource source)
        {
            if (source == CreateMemoSource.Entity)
            {
                this.Search();
            }
        }
        /// <summary>
        /// Searches only when the message body equals the token it was registered under. Any other
        /// string sent on that token is ignored.
        /// </summary>
        private void RefreshMemo(string message)
        {
            if (message == "RefreshEntityMemo")
            {
                this.Search();
            }
        }

        /// <summary>
        /// Command entry point for export. It does nothing while there is no result list or while
        /// the list is still loading, so half-loaded data is not written out.
        /// </summary>
        private async void ExportExcel(VGridView grid)
        {
            if (PurchaseLedgerInvoiceSupplierDetailsList != null
                && !PurchaseLedgerInvoiceSupplierDetailsList.IsBusy)
            {
                await ExportAsync(grid);
            }
        }

        /// <summary>
        /// Turns the grid into an in-memory XLSX workbook with a two-line header, passes it to the
        /// document service for download, and opens the saved file if a path comes back.
        /// </summary>
        private async Task ExportAsync(VGridView grid)
        {
            // The file name combines company id, short date and time, so repeated exports do not
            // overwrite each other. The short date follows the current culture, with '/' and '\'
            // turned into '-'.
            string fileName = string.Format("PurchaseLedgerInvoiceSupplierDetails_{0}_{1} {2}-{3}-{4}", _coy_Id, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"),
                                                                                              DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // Puts the company code-and-name text on the first header line and the criteria
            // summary that Search built on the second. Before the first search the summary field
            // is null, and string.Format writes nothing for it.
            string header = string.Format("PURCHASE LEDGER  -  {0} \n {1}", _coyIdShortName, _exportSubHeaderText);

            // The workbook is exported into memory through Telerik's XLSX provider. It is not
            // written to disk here; the document service handles storage.
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();
            Workbook workbook = EvraTo.Framework.Common.Module.Helper.Data.ExportGridHelper.CreateWorkbook(grid, header);
            formatProvider.Export(workbook, stream);
            // Export leaves the stream positioned at its end. Rewinding lets the download service
            // read the whole workbook instead of an empty remainder.
            stream.Seek(0, SeekOrigin.Begin);

            //manage queue
            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The download identifier is the file name plus the provider's first supported
            // extension. The time parts are not zero-padded, so 9:05:07 becomes "9-5-7".
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // The busy count goes up before the service call and comes down in finally, so it
            // stays balanced even when the call is cancelled or throws.
            AddIsBusy();
            string path = null;
            try
            {
                // A cancelled download is swallowed, which leaves path null. In that case neither
                // the success alert nor the file opening happens.
                path = await this.VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // The success message and the opening of the file happen only when the service
            // returned a usable path.
            if (!string.IsNullOrWhiteSpace(path))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.INFORMATION, "Data exported successfully.");
                Process.Start(path);
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Set in Refresh to the company id and today's culture short date. ExportAsync builds its
        /// own name and does not read this property.
        /// </summary>
        public string ExportPurchaseLedgerFileName
        {
            get { return _exportPurchaseLedgerFileName; }
            set { this.Set(() => this.ExportPurchaseLedgerFileName, ref _exportPurchaseLedgerFileName, value); }
        }
        private string _exportPurchaseLedgerFileName;

        /// <summary>
        /// Not read or written anywhere in this class.
        /// </summary>
        private string _reportRequestId { get; set; }


        /// <summary>
        /// Grid header for the functional-amount column. Refresh sets it and appends the company
        /// base currency in brackets when one is present.
        /// </summary>
        public string FunctionalAmountHeader
        {
            get { return _functionalAmountHeader; }
            set { this.Set(() => this.FunctionalAmountHeader, ref _functionalAmountHeader, value); }
        }
        private string _functionalAmountHeader;

        /// <summary>
        /// The criteria currently on screen. Refresh replaces it for each company, and
        /// InitialiseCollection copies its values into a separate request for the list.
        /// </summary>
        public PurchaseLedgerSearchRequestViewModel SearchRequest
        {
            get { return _searchRequest; }
            set { this.Set(() => this.SearchRequest, ref _searchRequest, value); }
        }
        private PurchaseLedgerSearchRequestViewModel _searchRequest;

        /// <summary>
        /// The checkbox items for optional grid columns. SetSelectedColumnsNumber turns the ticked
        /// items into SearchRequest.Entity.AdditionalColumnList.
        /// </summary>
        public SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get { return _additionalColumnsWrapper; }
            set { this.Set(() => this.AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value); }
        }
        private SpecialisedObservableCollection<PurchaseLedgerListAdditionalColumnsWrapper> _additionalColumnsWrapper;

        /// <summary>
        /// The loaded result list. Search cleans up the previous instance and InitialiseCollection
        /// creates a new one, so only one list is live at a time.
        /// </summary>
        public EntityPurchaseLedgerInvoiceSupplierDetailsCollectionViewModel PurchaseLedgerInvoiceSupplierDetailsList
        {
            get { return _purchaseLedgerInvoiceSupplierDetailsList; }
            set { this.Set(() => this.PurchaseLedgerInvoiceSupplierDetailsList, ref _purchaseLedgerInvoiceSupplierDetailsList, value); }
        }
        private EntityPurchaseLedgerInvoiceSupplierDetailsCollectionViewModel _purchaseLedgerInvoiceSupplierDetailsList;

        /// <summary>
        /// Each Is...Visible flag is true only when the search request, its entity and its column
        /// list all exist and the list contains the matching column. These flags are computed, so
        /// the view learns of a change only when SetSelectedColumnsNumber raises their
        /// notifications.
        /// </summary>
        public bool IsAccountVisible
        {
            get { return this.SearchRequest != null && this.SearchRequest.Entity != null && this.SearchRequest.Entity.AdditionalColumnList != null ? this.SearchRequest.Entity.AdditionalColumnList.Contains(DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.ChartAccount) : false; }
        }

        public bool IsDescriptionVisible
        {
            get { return this.SearchRequest != null && this.SearchRequest.Entity != null && this.SearchRequest.Entity.AdditionalColumnList != null ? this.SearchRequest.Entity.AdditionalColumnList.Contains(DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.InvoiceDescription) : false; }
        }

        public bool IsAddressVisible
        {
            get { return this.SearchRequest != null && this.SearchRequest.Entity != null && this.SearchRequest.Entity.AdditionalColumnList != null ? this.SearchRequest.Entity.AdditionalColumnList.Contains(DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.Address) : false; }
        }

        public bool IsTownVisible
        {
            get { return this.SearchRequest != null && this.SearchRequest.Entity != null && this.SearchRequest.Entity.AdditionalColumnList != null ? this.SearchRequest.Entity.AdditionalColumnList.Contains(DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.Town) : false; }
        }

        public bool IsStateVisible
        {
            get { return this.SearchRequest != null && this.SearchRequest.Entity != null && this.SearchRequest.Entity.AdditionalColumnList != null ? this.SearchRequest.Entity.AdditionalColumnList.Contains(DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.State) : false; }
        }

        public bool IsPostCodeVisible
        {
            get { return this.SearchRequest != null && this.SearchRequest.Entity != null && this.SearchRequest.Entity.AdditionalColumnList != null ? this.SearchRequest.Entity.AdditionalColumnList.Contains(DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.PostCode) : false; }
        }
        public bool IsCountryVisible
        {
            get { return this.SearchRequest != null && this.SearchRequest.Entity != null && this.SearchRequest.Entity.AdditionalColumnList != null ? this.SearchRequest.Entity.AdditionalColumnList.Contains(DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.Country) : false; }
        }
        public bool IsVatTaxNumberVisible
        {
            get { return this.SearchRequest != null && this.SearchRequest.Entity != null && this.SearchRequest.Entity.AdditionalColumnList != null ? this.SearchRequest.Entity.AdditionalColumnList.Contains(DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.VatTaxNumber) : false; }
        }

        public bool IsAuxiliaryCodeVisible
        {
            get { return this.SearchRequest != null && this.SearchRequest.Entity != null && this.SearchRequest.Entity.AdditionalColumnList != null ? this.SearchRequest.Entity.AdditionalColumnList.Contains(DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.AuxiliaryCode) : false; }
        }

        /// <summary>
        /// Mirrors the flag into SearchRequest. Switching it off also clears the advanced filters;
        /// because the sync runs even when the value is unchanged, setting false again clears them
        /// again.
        /// </summary>
        public bool IsAdvancedFilter
        {
            get { return _isAdvancedFilter; }
            set
            {
                this.Set(() => this.IsAdvancedFilter, ref _isAdvancedFilter, value);
                if (this.SearchRequest != null)
                {
                    this.SearchRequest.IsAdvancedFilter = this.IsAdvancedFilter;
                    if (!this.IsAdvancedFilter)
                    {
                        this.SearchRequest.ResetAdvFilters();
                    }
                }
            }
        }
        private bool _isAdvancedFilter;

        public bool IsReference1Visible
        {
            get { return this.SearchRequest != null && this.SearchRequest.Entity != null && this.SearchRequest.Entity.AdditionalColumnList != null ? this.SearchRequest.Entity.AdditionalColumnList.Contains(DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.Reference1) : false; }
        }

        public bool IsReference2Visible
        {
            get { return this.SearchRequest != null && this.SearchRequest.Entity != null && this.SearchRequest.Entity.AdditionalColumnList != null ? this.SearchRequest.Entity.AdditionalColumnList.Contains(DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.Reference2) : false; }
        }

        public bool IsReference3Visible
        {
            get { return this.SearchRequest != null && this.SearchRequest.Entity != null && this.SearchRequest.Entity.AdditionalColumnList != null ? this.SearchRequest.Entity.AdditionalColumnList.Contains(DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.Reference3) : false; }
        }

        public bool IsCostCenterVisible
        {
            get { return this.SearchRequest != null && this.SearchRequest.Entity != null && this.SearchRequest.Entity.AdditionalColumnList != null ? this.SearchRequest.Entity.AdditionalColumnList.Contains(DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.CostCenter) : false; }
        }

        /// <summary>
        /// Detail of the vessel selected by auxiliary id. GetVesselDetail replaces it after each
        /// lookup.
        /// </summary>
        public VesselManagementEntityViewModel VesselDetail
        {
            get { return _vesselDetail; }
            set { this.Set(() => this.VesselDetail, ref _vesselDetail, value); }
        }
        private VesselManagementEntityViewModel _vesselDetail;


        /// <summary>
        /// Reset to false by Refresh, Clear and Cleanup. The request sent to the list takes its
        /// as-at amount flag from SearchRequest.Entity, not from this property.
        /// </summary>
        public bool IsAsAtDateAmount
        {
            get { return _isAsAtDateAmount; }
            set
            {
                this.Set(() => this.IsAsAtDateAmount, ref _isAsAtDateAmount, value);
            }
        }
        private bool _isAsAtDateAmount;

        #endregion

        #region Commands

        /// <summary>
        /// Fires on each checkbox tick or untick and rebuilds the selected-column list and the
        /// visibility flags from the full checkbox set.
        /// </summary>
        public RelayCommand AdditionalColumnCheckUncheckedCommand
        {
            get { return _additionalColumnCheckUncheckedCommand ?? (_additionalColumnCheckUncheckedCommand = new RelayCommand(SetSelectedColumnsNumber)); }
        }
        private RelayCommand _additionalColumnCheckUncheckedCommand;

        /// <summary>
        /// Takes the grid row and downloads the invoice document linked to its voucher.
        /// </summary>
        public RelayCommand<PurchaseLedgerInvoiceSupplierDetailsViewModel> DownloadInvoiceNonPODocumentCommand
        {
            get { return _downloadInvoiceNonPODocumentCommand ?? (_downloadInvoiceNonPODocumentCommand = new RelayCommand<PurchaseLedgerInvoiceSupplierDetailsViewModel>(DownloadInvoiceNonPODocument)); }
        }
        private RelayCommand<PurchaseLedgerInvoiceSupplierDetailsViewModel> _downloadInvoiceNonPODocumentCommand;

        /// <summary>
        /// Takes a document id string; an empty or null id does nothing.
        /// </summary>
        public RelayCommand<string> DownloadRemittanceAdviceDocumentCommand
        {
            get { return _downloadRemittanceAdviceDocumentCommand ?? (_downloadRemittanceAdviceDocumentCommand = new RelayCommand<string>(DownloadRemittanceAdviceDocument)); }
        }
        private RelayCommand<string> _downloadRemittanceAdviceDocumentCommand;

        /// <summary>
        /// Enabled by CanSearch. RaiseCommandChanges re-queries it whenever a criterion changes.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }
        private RelayCommand _searchCommand;

        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); }
        }
        private RelayCommand _clearCommand;

        /// <summary>
        /// Takes the grid view to export as its parameter.
        /// </summary>
        public RelayCommand<VGridView> ExportExcelCommand
        {
            get { return _exportExcelCommand ?? (_exportExcelCommand = new RelayCommand<VGridView>(ExportExcel)); }
        }
        private RelayCommand<VGridView> _exportExcelCommand;

        /// <summary>
        /// Takes the auxiliary id of the vessel whose management details are fetched.
        /// </summary>
        public RelayCommand<string> GetVesselDetailCommand
        {
            get { return _getVesselDetailCommand ?? (_getVesselDetailCommand = new RelayCommand<string>(GetVesselDetail)); }
        }
        private RelayCommand<string> _getVesselDetailCommand;

        #endregion Commands

        #region Command Handlers
        /// <summary>
        /// Company id and display name, saved in Refresh for use in the export file name and
        /// header.
        /// </summary>
        private string _coy_Id;
        private string _coyIdShortName;
        /// <summary>
        /// Criteria summary that Search rebuilds before each load. It reflects the last search, not
        /// any later edits to the criteria.
        /// </summary>
        private string _exportSubHeaderText;
        /// <summary>
        /// Loads data only when CanSearch passes and the tab parameter holds a company wrapper with
        /// an entity. Otherwise it leaves the current list and summary as they are.
        /// </summary>
        public void Search()
        {
            AccountingCompanyPreviewWrapperViewModel parameter = this.Parameter as AccountingCompanyPreviewWrapperViewModel;
            if (CanSearch() && parameter != null && parameter.Entity != null)
            {
                // The old list is cleaned up and dropped before a new one is built, so its
                // resources are released and the view does not keep showing stale rows.
                if (PurchaseLedgerInvoiceSupplierDetailsList != null)
                {
                    this.PurchaseLedgerInvoiceSupplierDetailsList.Cleanup();
                    this.PurchaseLedgerInvoiceSupplierDetailsList = null;
                }
                _exportSubHeaderText = "";
                if (SearchRequest != null)
                {
                    // Status comes first, followed by six spaces. Each later part ends with four
                    // spaces so the parts stay apart on the header line.
                    _exportSubHeaderText = "Status - " + (SearchRequest != null && SearchRequest.Entity != null ? SearchRequest.Entity.StatusCategory.ToString() : "") + "      ";

                    // The as-at date is used only in as-at mode, and the from/to dates only in
                    // range mode. Dates use the day, three-letter month and four-digit year
                    // pattern. A visible but empty date still writes its label with no value.
                    DateTime? asAtDate = this.SearchRequest.IsAtDateVisible && this.SearchRequest.Entity != null ? this.SearchRequest.Entity.AsAtDate : null;

                    _exportSubHeaderText = _exportSubHeaderText + ((!this.SearchRequest.IsAtDateVisible) ? "" : ("As At Date - " + (asAtDate == null ? "" : asAtDate.Value.Date.ToString("dd MMM yyyy")) + "    "));
                    DateTime? fromDate = this.SearchRequest.AreFromToDatesVisible && this.SearchRequest.Entity != null ? this.SearchRequest.Entity.FromEffectiveDate : null;
                    _exportSubHeaderText = _exportSubHeaderText + ((!this.SearchRequest.AreFromToDatesVisible) ? "" : ("From Date - " + (fromDate == null ? "" : fromDate.Value.Date.ToString("dd MMM yyyy")) + "    "));
                    DateTime? toDate = this.SearchRequest.AreFromToDatesVisible && this.SearchRequest.Entity != null ? this.SearchRequest.Entity.ToEffectiveDate : null;
                    _exportSubHeaderText = _exportSubHeaderText + ((!this.SearchRequest.AreFromToDatesVisible) ? "" : ("To Date - " + (toDate == null ? "" : toDate.Value.Date.ToString("dd MMM yyyy")) + "    "));
                    // The account code shown is the display text of the item picked in the account
                    // lookup. It is left out when nothing is picked.
                    string accountCodeParameter = this.SearchRequest.HavingAccountLookup != null && this.SearchRequest.HavingAccountLookup.SelectedItem != null ? this.SearchRequest.HavingAccountLookup.SelectedItem.ChartAccountDisplay : "";

                    if (!string.IsNullOrWhiteSpace(accountCodeParameter))
                    {
                        _exportSubHeaderText = _exportSubHeaderText + "Account Code - " + accountCodeParameter + "    ";
                    }

                    if (!string.IsNullOrWhiteSpace(SearchRequest.SupplierName))
                    {
                        _exportSubHeaderText = _exportSubHeaderText + "Supplier Name - " + SearchRequest.SupplierName + "    ";
                    }

                    // A line break is added only when at least one invoice-level filter is set,
                    // which puts those filters on their own header line.
                    if (!(string.IsNullOrWhiteSpace(this.SearchRequest.InvoiceNumber) && string.IsNullOrWhiteSpace(this.SearchRequest.InvoiceCurrency) &&
                        this.SearchRequest.InvTotalFrom == null && this.SearchRequest.InvTotalTo == null &&
                        this.SearchRequest.InvoiceFromDate == null && this.SearchRequest.InvoiceToDate == null && this.SearchRequest.InvPayDueDate == null))
                    {
                        _exportSubHeaderText = _exportSubHeaderText + "\n";
                    }

                    if (!string.IsNullOrWhiteSpace(SearchRequest.InvoiceNumber))
                    {
                        _exportSubHeaderText = _exportSubHeaderText + "Invoice Number - " + SearchRequest.InvoiceNumber + "    ";
                    }

                    if (!string.IsNullOrWhiteSpace(SearchRequest.InvoiceCurrency))
                    {
                        _exportSubHeaderText = _exportSubHeaderText + "Invoice Currency - " + SearchRequest.InvoiceCurrency + "    ";
                    }

                    // The invoice totals and invoice dates use the default ToString of their
                    // values, so their format follows the current culture rather than the fixed
                    // date pattern used above.
                    if (this.SearchRequest.InvTotalFrom != null)
                    {
                        _exportSubHeaderText = _exportSubHeaderText + "Invoice Total From - " + this.SearchRequest.InvTotalFrom.ToString() + "    ";
                    }

                    if (this.SearchRequest.InvTotalTo != null)
                    {
                        _exportSubHeaderText = _exportSubHeaderText + "Invoice Total To - " + this.SearchRequest.InvTotalTo.ToString() + "    ";
                    }

                    if (this.SearchRequest.InvoiceFromDate != null)
                    {
                        _exportSubHeaderText = _exportSubHeaderText + "Invoice From Date - " + this.SearchRequest.InvoiceFromDate.ToString() + "    ";
                    }

                    if (this.SearchRequest.InvoiceToDate != null)
                    {
                        _exportSubHeaderText = _exportSubHeaderText + "Invoice To Date - " + this.SearchRequest.InvoiceToDate.ToString() + "    ";
                    }

                    if (this.SearchRequest.InvPayDueDate != null)
                    {
                        _exportSubHeaderText = _exportSubHeaderText + "Invoice Pay Due Date - " + this.SearchRequest.InvPayDueDate.ToString() + "    ";
                    }
                }

                // The company id and chart header come from the tab parameter, not from
                // SearchRequest.
                InitialiseCollection(parameter.Entity.AccountingCompanyId, parameter.ChartHeaderId);
                _isSearchRequired = false;
            }
        }

        /// <summary>
        /// Requires a valid request with an invoice status selected and dates that match the date
        /// mode: both from and to dates in range mode, or the as-at date in as-at mode. When
        /// neither mode is visible, no date is needed.
        /// </summary>
        protected bool CanSearch()
        {
            return this.SearchRequest != null && this.SearchRequest.IsValid &&
                    this.SearchRequest.SelectedClientInvoiceStatus != null &&
                    ((this.SearchRequest.AreFromToDatesVisible && this.SearchRequest.FromDate != null && this.SearchRequest.ToDate != null) ||
                    (this.SearchRequest.IsAtDateVisible && this.SearchRequest.AsAtDate != null) ||
                    (!this.SearchRequest.AreFromToDatesVisible && !this.SearchRequest.IsAtDateVisible));
        }

        /// <summary>
        /// Expects Refresh to have created SearchRequest already. It restores the default criteria,
        /// clears the advanced filters and searches again; Search re-checks CanSearch itself.
        /// </summary>
        private void Clear()
        {
            this.IsAsAtDateAmount = false;
            this.SearchRequest.SetDefaultParameters();
            this.SearchRequest.ResetAdvFilters();
            this.SearchCommand.Execute(true);
        }

        /// <summary>
        /// Copies the ticked checkboxes into the request's column list and stores their count. For
        /// example, ticking Address and Town gives a list of those two columns, a count of 2, and
        /// true for IsAddressVisible and IsTownVisible. The visibility notifications are raised
        /// even when there is no request, in which case every flag reports false.
        /// </summary>
        private void SetSelectedColumnsNumber()
        {
            if (this.AdditionalColumnsWrapper != null)
            {
                if (this.AdditionalColumnsWrapper != null && this.AdditionalColumnsWrapper.Any() && this.SearchRequest != null && this.SearchRequest.Entity != null)
                {
                    this.SearchRequest.Entity.AdditionalColumnList = this.AdditionalColumnsWrapper.Where(x => x.IsSelected).Select(x => (DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum)x.AdditionalColumn).ToList();
                    this.AdditionalColumnsWrapper.SelectedItemCount = this.AdditionalColumnsWrapper.Where(x => x.IsSelected).Count();
                }

                this.RaisePropertyChanged(() => IsAccountVisible);
                this.RaisePropertyChanged(() => IsDescriptionVisible);
                this.RaisePropertyChanged(() => IsAddressVisible);
                this.RaisePropertyChanged(() => IsTownVisible);
                this.RaisePropertyChanged(() => IsStateVisible);
                this.RaisePropertyChanged(() => IsPostCodeVisible);
                this.RaisePropertyChanged(() => IsCountryVisible);
                this.RaisePropertyChanged(() => IsVatTaxNumberVisible);
                this.RaisePropertyChanged(() => IsAuxiliaryCodeVisible);
                this.RaisePropertyChanged(() => IsReference1Visible);
                this.RaisePropertyChanged(() => IsReference2Visible);
                this.RaisePropertyChanged(() => IsReference3Visible);
                this.RaisePropertyChanged(() => IsCostCenterVisible);
            }
        }

        /// <summary>
        /// Downloads the invoice document for the given grid row and opens it. A null row does
        /// nothing.
        /// </summary>
        private async void DownloadInvoiceNonPODocument(PurchaseLedgerInvoiceSupplierDetailsViewModel selectedDocument)
        {
            if (selectedDocument != null)
            {
                AddIsBusy();
                try
                {
                    // The current cancellation token is released and a new one created, so this
                    // request runs under its own token. A cancellation ends up in the empty catch.
                    this.ReleaseCurrentCancelationToken();
                    var cancelToken = this.CreateCurrentCancelationToken();

                    string path = string.Empty;

                    // The request is identified by the row's document id, accounting company and
                    // voucher number. The progress argument is passed as null.
                    path = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest()
                    {
                        EttId = selectedDocument.DocumentEttId,
                        CoyId = selectedDocument.AccountingCompanyID,
                        InhVoucher = selectedDocument.VoucherNumber
                    }, null, cancelToken);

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

        /// <summary>
        /// Starts the download without awaiting it. Busy state and cancellation are handled inside
        /// GetRemittanceAdviceDocument.
        /// </summary>
        private void DownloadRemittanceAdviceDocument(string documentId)
        {
            Task t = this.GetRemittanceAdviceDocument(documentId);
        }

        private async Task GetRemittanceAdviceDocument(string documentId)
        {
            if (!string.IsNullOrEmpty(documentId))
            {
                AddIsBusy();
                try
                {
                    this.ReleaseCurrentCancelationToken();
                    var cancelToken = this.CreateCurrentCancelationToken();

                    // Sends the document id together with the fixed EtxId constant. A blank
                    // returned path means nothing is opened.
                    string path = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest() { EttId = documentId, EtxId = "GLAS00000020" }, null, cancelToken);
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
        #endregion

        #region Private Methods
        /// <summary>
        /// Checks the backing field so this call never creates the command just to notify it.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_searchCommand != null)
            { this.SearchCommand.RaiseCanExecuteChanged(); }
        }

        /// <summary>
        /// Builds a new list view model and a separate request filled from SearchRequest, then
        /// refreshes the list with it. Later edits to the on-screen criteria therefore do not
        /// change the request for the rows already loaded. Search has already ensured SearchRequest
        /// is not null.
        /// </summary>
        private void InitialiseCollection(string accountingCompanyId, string chartHeaderId)
        {
            this.PurchaseLedgerInvoiceSupplierDetailsList = new EntityPurchaseLedgerInvoiceSupplierDetailsCollectionViewModel(this.NavigationContext, accountingCompanyId, chartHeaderId);

            // This request reports changes through RaiseCommandChanges only. It does not mark a
            // search as required the way the on-screen request does.
            PurchaseLedgerSearchRequestViewModel request = new PurchaseLedgerSearchRequestViewModel(this.NavigationContext, accountingCompanyId, chartHeaderId,
                                                                                                        this.RaiseCommandChanges, true, isForEntity: true);

            request.Entity.AccountingCompanyId = this.SearchRequest.Entity.AccountingCompanyId;
            request.Entity.StatusCategory = this.SearchRequest.Entity.StatusCategory;
            // Rebuilding each date from its year, month and day drops any time of day, so a date
            // picked with a time attached still matches whole days. Dates belonging to the mode
            // that is not visible are sent as null.
            request.Entity.AsAtDate = this.SearchRequest.IsAtDateVisible ? this.SearchRequest.Entity.AsAtDate == null ? null : new DateTime(this.SearchRequest.Entity.AsAtDate.Value.Year, this.SearchRequest.Entity.AsAtDate.Value.Month, this.SearchRequest.Entity.AsAtDate.Value.Day) : null;
            request.Entity.FromEffectiveDate = this.SearchRequest.AreFromToDatesVisible ? (this.SearchRequest.Entity.FromEffectiveDate == null ? null : new DateTime(this.SearchRequest.Entity.FromEffectiveDate.Value.Year, this.SearchRequest.Entity.FromEffectiveDate.Value.Month, this.SearchRequest.Entity.FromEffectiveDate.Value.Day)) : null;
            request.Entity.ToEffectiveDate = this.SearchRequest.AreFromToDatesVisible ? (this.SearchRequest.Entity.ToEffectiveDate == null ? null : new DateTime(this.SearchRequest.Entity.ToEffectiveDate.Value.Year, this.SearchRequest.Entity.ToEffectiveDate.Value.Month, this.SearchRequest.Entity.ToEffectiveDate.Value.Day)) : null;
            // The from account code is passed only when the request says the account-code
            // criterion applies.
            request.Entity.FromAccountCode = this.SearchRequest.IsAccountCodeSearchParameterApplicable ? this.SearchRequest.Entity.FromAccountCode : null;
            // The ticked columns decide whether the account and the invoice text are fetched at
            // all, so the tick state at search time affects what data comes back.
            request.Entity.IsFetchAccount = this.IsAccountVisible;
            request.Entity.IsForEntityAccountingCompany = true;

            request.Entity.SupplierName = this.SearchRequest.Entity.SupplierName;
            request.Entity.IsFetchInvoiceText = IsDescriptionVisible;
            request.Entity.InvoiceNumber = this.SearchRequest.Entity.InvoiceNumber;
            request.Entity.InvoiceCurrency = this.SearchRequest.Entity.InvoiceCurrency;
            request.Entity.InvTotalFrom = this.SearchRequest.Entity.InvTotalFrom;
            request.Entity.InvTotalTo = this.SearchRequest.Entity.InvTotalTo;
            // Invoice from/to dates are sent only when the range mode is hidden, and they are cut
            // to the date part. The pay due date is always taken, also without its time.
            request.Entity.InvoiceFromDate = !this.SearchRequest.AreFromToDatesVisible ? ( this.SearchRequest.Entity.InvoiceFromDate == null ? null : ((DateTime)this.SearchRequest.Entity.InvoiceFromDate).Date) : null;
            request.Entity.InvoiceToDate = !this.SearchRequest.AreFromToDatesVisible ? ( this.SearchRequest.Entity.InvoiceToDate == null ? null : ((DateTime)this.SearchRequest.Entity.InvoiceToDate).Date) : null;
            request.Entity.InvPayDueDate = this.SearchRequest.Entity.InvPayDueDate == null ? null : ((DateTime)this.SearchRequest.Entity.InvPayDueDate).Date;
            
            request.Entity.TypeIdentifier = this.SearchRequest.Entity.TypeIdentifier;

            // The as-at amount flag applies only in as-at date mode; in any other mode it is
            // forced to false.
            if (this.SearchRequest.IsAtDateVisible)
            {
                request.Entity.IsAsAtDateAmount = this.SearchRequest.Entity.IsAsAtDateAmount;
            }
            else {
                request.Entity.IsAsAtDateAmount = false;
            }
            

            // The request must be set before Refresh, because Refresh loads using the request
            // currently assigned.
            this.PurchaseLedgerInvoiceSupplierDetailsList.SetSearchRequest(request);
            this.PurchaseLedgerInvoiceSupplierDetailsList.Refresh();

        }

        /// <summary>
        /// Change callback handed to the on-screen request in Refresh. It re-evaluates whether
        /// Search is enabled and records that the shown results no longer match the criteria.
        /// </summary>
        private void OnsearchParameterChanged()
        {
            this.RaiseCommandChanges();
            this._isSearchRequired = true;
        }

        /// <summary>
        /// Fetches management details for an auxiliary id and replaces VesselDetail with them. A
        /// null id does nothing. A cancelled or empty result leaves VesselDetail null.
        /// </summary>
        private async void GetVesselDetail(string selectedAuxId)
        {
            if (selectedAuxId != null)
            {
                // The previous detail is cleaned up and marked busy while the new one loads, and
                // its busy mark is removed in finally.
                if (this.VesselDetail != null)
                {
                    this.VesselDetail.Cleanup();
                    this.VesselDetail.AddIsBusy();
                }

                VesselManagementDetailsResponse result = null;
                try
                {
                    // A new token is created here without releasing the current one first, unlike
                    // the download handlers.
                    result = await this.VMService.DataService.SSFinanceAPI.GetVesselManagementDetails(selectedAuxId, this.CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    if (this.VesselDetail != null) { this.VesselDetail.RemoveIsBusy(); }
                }

                // Cleared first, so a failed lookup does not leave the previous vessel's details
                // on show.
                this.VesselDetail = null;
                if (result != null)
                {
                    this.VesselDetail = new VesselManagementEntityViewModel(result, this.NavigationContext);
                }
            }
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Per-company setup. The order is: reset the flag, set headers and ids, create the
        /// request, adjust the columns, add validation rules and defaults, clear the lookup,
        /// search, copy the ticked columns, and turn off advanced filters. base.Refresh runs last.
        /// A parameter that is not a company wrapper skips all of this and goes straight to
        /// base.Refresh.
        /// </summary>
        public override void Refresh(object parameter)
        {
            this.IsAsAtDateAmount = false;
            AccountingCompanyPreviewWrapperViewModel accountingCompanyPreview = parameter as AccountingCompanyPreviewWrapperViewModel;
            if (accountingCompanyPreview != null && accountingCompanyPreview.Entity != null)
            {
                // For example, a base currency of USD gives "FUNCTIONAL AMOUNT (USD)". A blank
                // currency leaves just the label followed by a space.
                this.FunctionalAmountHeader = "FUNCTIONAL AMOUNT " + (string.IsNullOrWhiteSpace(accountingCompanyPreview.Entity.BaseCurrency) ? "" : "(" + accountingCompanyPreview.Entity.BaseCurrency + ")");
                this.ExportPurchaseLedgerFileName = string.Format(accountingCompanyPreview.Entity.AccountingCompanyId + "_" + DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));

                _coy_Id = string.Empty;
                this._coy_Id = accountingCompanyPreview.Entity.AccountingCompanyId;
                this._coyIdShortName = accountingCompanyPreview.CoyAndCoyNameDisplay;

                // A new request is created for each company, with OnsearchParameterChanged as its
                // callback. The first search therefore runs against fresh criteria rather than
                // those from a previous company.
                this.SearchRequest = new PurchaseLedgerSearchRequestViewModel(this.NavigationContext, accountingCompanyPreview.Entity.AccountingCompanyId, accountingCompanyPreview.ChartHeaderId, this.OnsearchParameterChanged, true, isForEntity: true);


                // Travel-type companies get the Reference1, Reference2, Reference3 and CostCenter
                // columns, each added only if it is missing, so repeated refreshes do not create
                // duplicates. Other company types have those four removed.
                if (accountingCompanyPreview.IsTravelType && this.AdditionalColumnsWrapper != null)
                {
                    if (!this.AdditionalColumnsWrapper.Any(x => Equals(x.AdditionalColumn, DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.Reference1)))
                    {
                        // The value is filtered down to the single matching enum entry and wrapped
                        // unticked. FirstOrDefault takes that one wrapper.
                        this.AdditionalColumnsWrapper.Add(DataServices.Shared.Enumerations.EnumsHelper.GetValues<DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum>().Where(x => x == DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.Reference1)
                                                                                               .Select(x => new PurchaseLedgerListAdditionalColumnsWrapper { IsSelected = false, AdditionalColumn = x }).FirstOrDefault());
                    }

                    if (!this.AdditionalColumnsWrapper.Any(x => Equals(x.AdditionalColumn, DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.Reference2)))
                    {
                        this.AdditionalColumnsWrapper.Add(DataServices.Shared.Enumerations.EnumsHelper.GetValues<DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum>().Where(x => x == DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.Reference2)
                                                                                             .Select(x => new PurchaseLedgerListAdditionalColumnsWrapper { IsSelected = false, AdditionalColumn = x }).FirstOrDefault());
                    }

                    if (!this.AdditionalColumnsWrapper.Any(x => Equals(x.AdditionalColumn, DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.Reference3)))
                    {
                        this.AdditionalColumnsWrapper.Add(DataServices.Shared.Enumerations.EnumsHelper.GetValues<DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum>().Where(x => x == DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.Reference3)
                                                                                           .Select(x => new PurchaseLedgerListAdditionalColumnsWrapper { IsSelected = false, AdditionalColumn = x }).FirstOrDefault());
                    }

                    if (!this.AdditionalColumnsWrapper.Any(x => Equals(x.AdditionalColumn, DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.CostCenter)))
                    {
                        this.AdditionalColumnsWrapper.Add(DataServices.Shared.Enumerations.EnumsHelper.GetValues<DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum>().Where(x => x == DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.CostCenter)
                                                                                          .Select(x => new PurchaseLedgerListAdditionalColumnsWrapper { IsSelected = false, AdditionalColumn = x }).FirstOrDefault());
                    }
                }
                else if (!accountingCompanyPreview.IsTravelType && this.AdditionalColumnsWrapper != null)
                {
                    this.AdditionalColumnsWrapper.RemoveRange(this.AdditionalColumnsWrapper.Where(x => Equals(x.AdditionalColumn, DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.Reference1) ||
                                                                                                       Equals(x.AdditionalColumn, DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.Reference2) ||
                                                                                                       Equals(x.AdditionalColumn, DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.Reference3) ||
                                                                                                       Equals(x.AdditionalColumn, DataServices.Shared.Enumerations.Accounts.EntLedgerAdditionalColumnsEnum.CostCenter)).ToList());
                }


                // Validation rules are added before the defaults are applied, so the defaults are
                // checked against them.
                this.SearchRequest.AddValidationRules();
                this.SearchRequest.SetDefaultParameters();

                if (this.SearchRequest.HavingAccountLookup != null)
                {
                    this.SearchRequest.HavingAccountLookup.Clear();
                }

                this.SearchRequest.Entity.IsForEntityAccountingCompany = true;


                // The first search runs before SetSelectedColumnsNumber copies the current
                // checkbox ticks into this new request.
                this.SearchCommand.Execute(true);

                this.SetSelectedColumnsNumber();
                // Turning this off also resets the advanced filters on the new request through the
                // property setter.
                this.IsAdvancedFilter = false;
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Unregisters from the Messenger, cleans up and drops each child view model, and clears
        /// the cached commands. A cleared command is rebuilt by its getter if it is used again.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, "RefreshEntityMemo", this.RefreshMemo);
            Messenger.Default.Unregister<CreateMemoSource>(this, RefreshAfterCreateMemo);

            if (this._additionalColumnsWrapper != null)
            {
                _additionalColumnsWrapper.Cleanup();
                _additionalColumnsWrapper = null;
            }

            if (this._purchaseLedgerInvoiceSupplierDetailsList != null)
            {
                _purchaseLedgerInvoiceSupplierDetailsList.Cleanup();
                _purchaseLedgerInvoiceSupplierDetailsList = null;
            }

            if (this._searchRequest != null)
            {
                _searchRequest.Cleanup();
                _searchRequest = null;
            }

            if (this._vesselDetail != null)
            {
                this._vesselDetail.Cleanup();
                _vesselDetail = null;
            }

            _additionalColumnCheckUncheckedCommand = null;
            _downloadInvoiceNonPODocumentCommand = null;
            _searchCommand = null;
            _clearCommand = null;
            _getVesselDetailCommand = null;
            _isAsAtDateAmount = false;

            base.Cleanup();
        }
        #endregion
    }
}
