/*
 * Drives a purchase-ledger tab that loads one accounting company, turns the user's filters into a
 * grouped-invoice search, and offers two exports. Refresh loads the company, then builds the
 * filter view model and runs SearchCommand, which builds a
 * VesPurchaseLedgerGroupedInvConsSearchResquest and hands it to a new GroupedInvoicesList.
 * FunctionalCurrency and _accountingCompanyName come from the company load; Search and the report
 * export read them later. ExportCommand saves the visible grid as a spreadsheet, while
 * InvExportCommand queues a server-side report for the selected rows. The list's selection changes
 * re-evaluate InvExportCommand, and Cleanup tears down the filters, the commands and the list.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselPurchaseLedgerConsolidated.Grouped
{
    /// <summary>
    /// Tab view model whose refresh parameter is a user menu item that carries the accounting
    /// company identifier.
    /// </summary>
    public class VesPurchaseLedgerConsGroupedTabViewModel : TabItemViewModel<Common.Module.ViewModelBase.UserMenuItemViewModel>
    {
        #region Private Fields

        /// <summary>
        /// Header text that SetSubHeaderText rebuilds from the current filters and ExportAsync
        /// writes under the spreadsheet title.
        /// </summary>
        private string _exportSubHeaderText;
        /// <summary>
        /// Request identifier returned when a report is queued; it is reset to null before each
        /// request so an earlier result is never reused.
        /// </summary>
        private string _reportRequestId;

        /// <summary>
        /// Vessel name taken from the company's first vessel management detail, or null when there
        /// is none; it fills the report's coyName parameter.
        /// </summary>
        private string _accountingCompanyName;

        #endregion

        #region Bindable Properties

        /// <summary>
        /// Replaced on every search: the old list is cleaned up and a new one is built with the
        /// current FunctionalCurrency.
        /// </summary>
        private VesPurchaseLedgerGroupedInvConsCollectionViewModel _groupedInvoicesList;
        public VesPurchaseLedgerGroupedInvConsCollectionViewModel GroupedInvoicesList
        {
            get { return _groupedInvoicesList; }
            set { Set(() => GroupedInvoicesList, ref _groupedInvoicesList, value); }
        }

        /// <summary>
        /// Holds the filter values and their visibility flags; it is created in Refresh with a
        /// callback that re-evaluates SearchCommand.
        /// </summary>
        private VesPurLedgerGroupedInvConsSearchRequestViewModel _searchRequest;
        public VesPurLedgerGroupedInvConsSearchRequestViewModel SearchRequest
        {
            get { return _searchRequest; }
            set { Set(() => SearchRequest, ref _searchRequest, value); }
        }

        /// <summary>
        /// Company identifier from the menu item, used as the search company when no company is
        /// picked in the filters.
        /// </summary>
        private string _accountingCompanyId;
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }

        private AccCompanyDetail _accountingCompany;
        public AccCompanyDetail AccountingCompany
        {
            get { return _accountingCompany; }
            set { Set(() => AccountingCompany, ref _accountingCompany, value); }
        }

        private string _functionalCurrency;
        public string FunctionalCurrency
        {
            get { return _functionalCurrency; }
            set { Set(() => FunctionalCurrency, ref _functionalCurrency, value); }
        }

        /// <summary>
        /// Each command is created lazily on first access, so Cleanup can null the fields and a
        /// later access would build new ones.
        /// </summary>
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); }
        }

        private RelayCommand<VGridView> _clearFilterCommand;
        public RelayCommand<VGridView> ClearFilterCommand
        {
            get { return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters)); }
        }

        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand
        {
            get { return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export)); }
        }

        private RelayCommand _invExportCommand;
        public RelayCommand InvExportCommand
        {
            get { return _invExportCommand ?? (_invExportCommand = new RelayCommand(InvExport, CanInvExport)); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The final false argument goes to the base tab constructor unchanged.
        /// </summary>
        public VesPurchaseLedgerConsGroupedTabViewModel(INavigationContext context)
            : base(context, ConstantValues.VesPurLedgerConsGroupedTabViewTitle, false)
        { }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Because this is async void, the caller regains control at the first await; base.Refresh
        /// runs only after the company load and the search start. The inner null check repeats the
        /// outer one. A menu item whose DisplayText is "Parent Company", or whose Identifier is
        /// blank, skips the load and the search, and only the base refresh runs.
        /// </summary>
        public override async void Refresh(Common.Module.ViewModelBase.UserMenuItemViewModel parameter)
        {
            if (parameter != null && parameter.DisplayText != "Parent Company")
            {
                if (parameter != null && !string.IsNullOrWhiteSpace(parameter.Identifier))
                {
                    AccountingCompanyId = parameter.Identifier;

                    // Must finish before the search request is built, since the chart header id
                    // and FunctionalCurrency both come from the loaded company.
                    await GetAccountingCompanyAsync(AccountingCompanyId);

                    // A failed or cancelled load leaves AccountingCompany unchanged, so this may
                    // be null and the filters are then built without a chart header.
                    string chartHeaderId = AccountingCompany?.ChhId;

                    // RaiseCanSearchCommandExecute is passed in so the filter view model can
                    // refresh the Search button's enabled state whenever its values change.
                    SearchRequest = new VesPurLedgerGroupedInvConsSearchRequestViewModel(NavigationContext, AccountingCompanyId, chartHeaderId, RaiseCanSearchCommandExecute);

                    if (SearchRequest != null)
                    {
                        // Validation rules are added before the defaults are set, so the default
                        // values are validated as soon as they are assigned.
                        SearchRequest.AddValidationRules();
                        SearchRequest.SetDefaultParameters();
                    }

                    // MvvmLight's RelayCommand checks CanExecute inside Execute, so the initial
                    // search runs only if the defaults already satisfy CanSearch; the argument is
                    // ignored by a parameterless command.
                    SearchCommand.Execute(true);
                }

            }

            base.Refresh(parameter);
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Releases the tab's current cancellation token and creates a new one before the call. A
        /// cancellation is swallowed, and the busy counter is decremented in finally so that any
        /// other exception still clears the busy state.
        /// </summary>
        private async Task GetAccountingCompanyAsync(string coyId)
        {
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            AddIsBusy();

            try
            {

                AccountingCompany = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(coyId, token);

            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            // Runs after the busy state is removed and only when a company is present, so a failed
            // load leaves the currency and name from any earlier load.
            if (AccountingCompany != null)
            {
                FunctionalCurrency = AccountingCompany.CoyCurr;

                // Takes the name from the first detail entry only; a null or empty detail list
                // gives a null name.
                _accountingCompanyName = (AccountingCompany.VesselManagementDetail != null && AccountingCompany.VesselManagementDetail.Any() ? AccountingCompany.VesselManagementDetail.FirstOrDefault().WelnerenVesselName : null);

                // Set already notifies on a change; this extra notification also fires when the
                // currency is the same as before.
                RaisePropertyChanged(() => FunctionalCurrency);
            }
        }


        /// <summary>
        /// Needs a status, plus whichever date input is shown. With the from/to range visible, both
        /// ends are required: a from date alone gives false. With the as-at date visible, it must
        /// be set. When neither date input is visible, the status alone is enough.
        /// </summary>
        protected bool CanSearch()
        {
            return SearchRequest != null && 
                SearchRequest.SelectedClientInvoiceStatus.HasValue
                &&
                ((SearchRequest.AreFromToDatesVisible && SearchRequest.FromDate.HasValue && SearchRequest.ToDate.HasValue)
                || (SearchRequest.IsAtDateVisible && SearchRequest.AsAtDate.HasValue)
                || (!SearchRequest.AreFromToDatesVisible && !SearchRequest.IsAtDateVisible))
               ;
        }

        /// <summary>
        /// The previous list is cleaned up first, so a search with no filter entity leaves
        /// GroupedInvoicesList null and the grid empty.
        /// </summary>
        public void Search()
        {

            CleanupGroupedInvoiceList();

            if (SearchRequest != null && SearchRequest.Entity != null)
            {
                GroupedInvoicesList = new VesPurchaseLedgerGroupedInvConsCollectionViewModel(NavigationContext, FunctionalCurrency);

                VesPurchaseLedgerGroupedInvConsSearchResquest searchRequest = new VesPurchaseLedgerGroupedInvConsSearchResquest();

                // A company picked in the filters wins; otherwise the tab's own
                // AccountingCompanyId is used.
                searchRequest.AccountingCompanyId = SearchRequest.SelectedAccountingCompanyId != null ? SearchRequest.SelectedAccountingCompanyId.CoyId : AccountingCompanyId;
                // True only when a picked company has a non-blank CoyId, which is the same case
                // that makes the line above use the picked company.
                searchRequest.IsFetchSingleCoy = (SearchRequest.SelectedAccountingCompanyId != null && !string.IsNullOrWhiteSpace(SearchRequest.SelectedAccountingCompanyId.CoyId) ? true : false);
                searchRequest.StatusCategory = SearchRequest.Entity.StatusCategory;


                // Missing dates fall back to now, but the fallback only matters when the matching
                // date input is visible, since hidden inputs are sent as null below.
                var dAsAtDate = SearchRequest.Entity.AsAtDate ?? DateTime.Now;
                var fromDate = SearchRequest.Entity.FromEffectiveDate ?? DateTime.Now;
                var toDate = SearchRequest.Entity.ToEffectiveDate ?? DateTime.Now;

                // Rebuilding from year, month and day drops the time. A value of 14:30 on some day
                // becomes midnight of that day, so a time of day never narrows the server-side
                // date comparison.
                DateTime? dAsAt = new DateTime(dAsAtDate.Year, dAsAtDate.Month, dAsAtDate.Day);
                DateTime? dFrom = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day);
                DateTime? dTo = new DateTime(toDate.Year, toDate.Month, toDate.Day);

                // Only the visible date mode is sent: the as-at date when it is shown, and the
                // from/to effective dates when the range is shown.
                searchRequest.AsAtDate = (SearchRequest.IsAtDateVisible ? dAsAt : null);
                searchRequest.FromEffectiveDate = (SearchRequest.AreFromToDatesVisible ? dFrom : null);
                searchRequest.ToEffectiveDate = (SearchRequest.AreFromToDatesVisible ? dTo : null);
                
                // A blank account code or supplier name is sent as null, so whitespace never acts
                // as a filter.
                searchRequest.AccountCode = !string.IsNullOrWhiteSpace(SearchRequest.Entity.AccountCode) ? SearchRequest.Entity.AccountCode : null;
                searchRequest.SupplierName = !string.IsNullOrWhiteSpace(SearchRequest.Entity.SupplierName) ? SearchRequest.Entity.SupplierName : null;
                searchRequest.InvoiceNumber = SearchRequest.Entity.InvoiceNumber;
                searchRequest.InvoiceCurrency = SearchRequest.Entity.InvoiceCurrency;
                searchRequest.InvTotalFrom = SearchRequest.Entity.InvTotalFrom;
                searchRequest.InvTotalTo = SearchRequest.Entity.InvTotalTo;
                
                // Invoice date bounds are sent only while the effective-date range is hidden, so
                // the two kinds of date range never go together in one request.
                searchRequest.InvoiceFromDate = ((!SearchRequest.AreFromToDatesVisible && SearchRequest.Entity.InvoiceFromDate != null) ? SearchRequest.Entity.InvoiceFromDate.Value.Date : null);
                searchRequest.InvoiceToDate = ((!SearchRequest.AreFromToDatesVisible && SearchRequest.Entity.InvoiceToDate != null) ? SearchRequest.Entity.InvoiceToDate.Value.Date : null);
                searchRequest.InvPayDueDate = (SearchRequest.Entity.InvPayDueDate != null ? SearchRequest.Entity.InvPayDueDate.Value.Date : null);

                // The request is stored on the list, and InvExportAsync later reads its values
                // from there rather than from the filter view model.
                GroupedInvoicesList.SearchRequest = searchRequest;

                // Selection changes re-evaluate InvExportCommand, which is enabled only while at
                // least one row is selected.
                GroupedInvoicesList.OnSelectedItemsChanged += RaiseCommandChanges;

                GroupedInvoicesList.Refresh();
            }
        }

        /// <summary>
        /// Resets the filters to their defaults, clears the advanced filters, and then searches
        /// again at once. When no filter view model exists it does nothing.
        /// </summary>
        private void Clear()
        {
            if (SearchRequest == null)
            {
                return;
            }

            SearchRequest.SetDefaultParameters();

            SearchRequest.ResetAdvFilters();

            Search();
        }

        /// <summary>
        /// Removes the column filters from the given grid. Notifications are suspended so the grid
        /// reacts once after all columns are cleared, not once per column.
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
        /// Passed to the filter view model as a callback; it is a no-op until SearchCommand has
        /// been created.
        /// </summary>
        public void RaiseCanSearchCommandExecute()
        {
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
        }

        private void RaiseCommandChanges()
        {
            if (_invExportCommand != null)
            {
                _invExportCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Skips the export while the list is null or still loading, so an incomplete result set is
        /// never written out.
        /// </summary>
        private async void Export(VGridView grid)
        {
            if (GroupedInvoicesList != null && !GroupedInvoicesList.IsBusy)
            {
                await ExportAsync(grid);
            }
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            // The date comes from the current culture's short date with slashes turned into
            // hyphens; hour, minute and second are not zero-padded. At 9:05:07 the name ends "_9
            // 5-7", and the extension is added later.
            var fileName = String.Format("GroupedPurchaseLedger_{0}_{1} {2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

            // Rebuilt on every export so the header reflects the filters as they are now.
            SetSubHeaderText();

            string header = string.Empty;
            // When a company is picked, its CoyId is added to the title line; the filter summary
            // follows on the next line.
            if (SearchRequest.SelectedAccountingCompanyId != null && !string.IsNullOrWhiteSpace(SearchRequest.SelectedAccountingCompanyId.CoyId))
            {
                header = string.Format("PURCHASE LEDGER  -  {0} \n {1}", SearchRequest.SelectedAccountingCompanyId.CoyId, _exportSubHeaderText);
            }
            else
            {
                header = string.Format("PURCHASE LEDGER \n {0}", _exportSubHeaderText);
            }

            var formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            var stream = new System.IO.MemoryStream();
            // The workbook is built from the grid as it is displayed, with the composed header.
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false, false);

            formatProvider.Export(workbook, stream);

            // Rewinds the stream after writing, so the download step reads the file from its
            // start.
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            // The identifier becomes the file name, with the format provider's first supported
            // extension added.
            var response = new ShipSureDocumentDownloadResponse()
            {
                ByteStream = stream,
                Identifier = fileName + formatProvider.SupportedExtensions.First(),
            };
            AddIsBusy();

            string path = null;

            try
            {
                // Returns the saved file path; a cancellation leaves it null, and then no message
                // is shown and nothing is opened.
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported successfully.");

                // Opens the saved file with the shell's default application for its type.
                System.Diagnostics.Process.Start(path);
            }
        }

        /// <summary>
        /// The first assignment replaces the previous text, so nothing is left over from an earlier
        /// export. Each section is padded with spaces to separate it from the next one.
        /// </summary>
        private void SetSubHeaderText()
        {
            if (SearchRequest != null && SearchRequest.Entity != null)
            {
                _exportSubHeaderText = "Status - " + SearchRequest.Entity.StatusCategory.ToString() + "      ";

                var dAsAt = SearchRequest.IsAtDateVisible ? SearchRequest.Entity.AsAtDate : null;
                // Effective dates are printed as "dd MMM yyyy". A visible but empty date still
                // adds its label with no value.
                var dAsAtStr = SearchRequest.IsAtDateVisible ? "As At Date - " + (dAsAt?.Date.ToString("dd MMM yyyy") ?? "") + "      " : "";
                _exportSubHeaderText += dAsAtStr;

                var dFrom = SearchRequest.AreFromToDatesVisible ? SearchRequest.Entity.FromEffectiveDate : null;
                var dFromStr = SearchRequest.AreFromToDatesVisible ? "From Date - " + (dFrom?.Date.ToString("dd MMM yyyy") ?? "") + "      " : "";
                _exportSubHeaderText += dFromStr;

                var dTo = SearchRequest.AreFromToDatesVisible ? SearchRequest.Entity.ToEffectiveDate : null;
                var dToStr = SearchRequest.AreFromToDatesVisible ? "To Date - " + (dTo?.Date.ToString("dd MMM yyyy") ?? "") + "      " : "";
                _exportSubHeaderText += dToStr;

                // Uses the display text of the account picked in the lookup rather than the raw
                // code.
                var chartAccCode = (SearchRequest.AccountLookup != null && SearchRequest.AccountLookup.SelectedItem != null) ? SearchRequest.AccountLookup.SelectedItem.ChartAccountDisplay : "";

                if (!string.IsNullOrWhiteSpace(chartAccCode))
                {
                    _exportSubHeaderText += "Account Code - " + chartAccCode + "    ";
                }

                if (!string.IsNullOrWhiteSpace(SearchRequest.SupplierName))
                {
                    string customerExp = "Supplier Name - " + SearchRequest.Entity.SupplierName + "      ";
                    _exportSubHeaderText += customerExp;
                }

                // Starts a second header line only when at least one invoice-level filter is set,
                // so the header has no empty trailing line.
                if (!string.IsNullOrWhiteSpace(SearchRequest.InvoiceNumber)
                    || !string.IsNullOrWhiteSpace(SearchRequest.InvoiceCurrency)
                    || SearchRequest.InvTotalFrom != null
                    || SearchRequest.InvTotalTo != null
                    || SearchRequest.InvoiceFromDate != null
                    || SearchRequest.InvoiceToDate != null
                    || SearchRequest.InvPayDueDate != null)
                {
                    _exportSubHeaderText += "\n";
                }

                if (!string.IsNullOrWhiteSpace(SearchRequest.InvoiceNumber))
                {
                    _exportSubHeaderText += "Invoice Number - " + SearchRequest.InvoiceNumber + "    ";
                }

                if (!string.IsNullOrWhiteSpace(SearchRequest.InvoiceCurrency))
                {
                    _exportSubHeaderText += "Invoice Currency - " + SearchRequest.InvoiceCurrency + "    ";
                }

                if (SearchRequest.InvTotalFrom != null)
                {
                    _exportSubHeaderText += "Invoice Total From - " + SearchRequest.InvTotalFrom.ToString() + "    ";
                }

                if (SearchRequest.InvTotalTo != null)
                {
                    _exportSubHeaderText += "Invoice Total To - " + SearchRequest.InvTotalTo.ToString() + "    ";
                }

                // Invoice dates use the default ToString, unlike the "dd MMM yyyy" format of the
                // effective dates above.
                if (SearchRequest.InvoiceFromDate != null)
                {
                    _exportSubHeaderText += "Invoice From Date - " + SearchRequest.InvoiceFromDate.ToString() + "    ";
                }

                if (SearchRequest.InvoiceToDate != null)
                {
                    _exportSubHeaderText += "Invoice To Date - " + SearchRequest.InvoiceToDate.ToString() + "    ";
                }

                if (SearchRequest.InvPayDueDate != null)
                {
                    _exportSubHeaderText += "Invoice Pay Due Date - " + SearchRequest.InvPayDueDate.ToString() + "    ";
                }
            }
        }

        /// <summary>
        /// Enabled only while at least one grid row is selected; RaiseCommandChanges re-evaluates
        /// it when the selection changes.
        /// </summary>
        private bool CanInvExport()
        {
            return GroupedInvoicesList != null && GroupedInvoicesList.SelectedItemCount > 0;
        }

        private void InvExport()
        {
            if (GroupedInvoicesList != null && GroupedInvoicesList.Any())
            {
                // Every selected row needs a supplier id: XCData rejects a null value, so one row
                // without a supplier would make the XML build throw.
                var check = GroupedInvoicesList.SelectedItems.Any(x => x.SupplierId == null);

                if (!check)
                {
                    StringBuilder sb = new StringBuilder();

                    XElement xml = null;

                    // Builds one CustomerStatement element per selected row, holding its supplier
                    // id and currency id as CDATA so that special characters pass through
                    // unescaped.
                    xml = new XElement("CustomerStatementGroup",
                    from cust in GroupedInvoicesList.SelectedItems

                    select new XElement("CustomerStatement",
                                           new XElement("CustomerId", new XCData(cust.SupplierId)),
                                           new XElement("CurId", new XCData(cust.CurrencyID))

                                           ));
                    if (xml != null)
                    {
                        sb.Append(xml.ToString());
                    }

                    // InvExportAsync is async void and is not awaited, so this method returns
                    // before the report is queued.
                    InvExportAsync(sb.ToString());
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Some selected invoices have supplier missing.");
                }
            }
        }

        /// <summary>
        /// Fetches the report definition, fills in its parameters from the list's last search
        /// request, and queues the report. The request id is then broadcast so a download listener
        /// can collect the file. Each of the two service calls is wrapped in its own busy increment
        /// and decrement.
        /// </summary>
        public async void InvExportAsync(string xml)
        {
            ReportLight reportRequest = null;

            AddIsBusy();

            // Reuses the tab's current cancellation token instead of creating a new one.
            var _token = GetCurrentCancellationToken();

            try
            {
                reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.FinanceLedgerSummaryAPDetail.GetKeyValue(), _token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // The parameters come from the request stored on the list, so they match the last
            // search that ran, even if the filters were edited since.
            if (reportRequest != null && GroupedInvoicesList != null && GroupedInvoicesList.SearchRequest != null)
            {
                reportRequest.ReportFormat = ReportExportTypes.ExcelOpenXML;

                AddIsBusy();

                // Parameters are matched by substring and each check is separate, not chained with
                // else. When a name contains several of these keys, the last matching check sets
                // its value.
                reportRequest.ReportParameters.ForEach(reportParameter =>
                {
                    if (reportParameter.ParameterName.Contains("@sCoyId"))
                    {
                        reportParameter.ValueToSet = new List<object>() { GroupedInvoicesList.SearchRequest.AccountingCompanyId };
                    }

                    // The XML built from the selected rows limits the report to those supplier and
                    // currency pairs.
                    if (reportParameter.ParameterName.Contains("@XML_SupplierCurrList"))
                    {
                        reportParameter.ValueToSet = new List<object>() { xml };
                    }

                    if (reportParameter.ParameterName.Contains("@sStatus"))
                    {
                        reportParameter.ValueToSet = new List<object>() { GroupedInvoicesList.SearchRequest.StatusCategory.GetKeyValue() };
                    }

                    if (reportParameter.ParameterName.Contains("@dAsAtDate"))
                    {
                        // Date parameters drop the time part the same way Search does, and a
                        // missing date stays null.
                        reportParameter.ValueToSet = new List<object>() { (GroupedInvoicesList.SearchRequest.AsAtDate != null ? new DateTime(GroupedInvoicesList.SearchRequest.AsAtDate.Value.Year, GroupedInvoicesList.SearchRequest.AsAtDate.Value.Month, GroupedInvoicesList.SearchRequest.AsAtDate.Value.Day) : (DateTime?)null) };
                    }

                    if (reportParameter.ParameterName.Contains("@sAccountCode"))
                    {
                        reportParameter.ValueToSet = new List<object>() { GroupedInvoicesList.SearchRequest.AccountCode };
                    }

                    if (reportParameter.ParameterName.Contains("@sCurId"))
                    {
                        reportParameter.ValueToSet = new List<object>() { GroupedInvoicesList.SearchRequest.InvoiceCurrency };
                    }

                    if (reportParameter.ParameterName.Contains("@dFromAmount"))
                    {
                        reportParameter.ValueToSet = new List<object>() { GroupedInvoicesList.SearchRequest.InvTotalFrom };
                    }

                    if (reportParameter.ParameterName.Contains("@dToAmount"))
                    {
                        reportParameter.ValueToSet = new List<object>() { GroupedInvoicesList.SearchRequest.InvTotalTo };
                    }

                    if (reportParameter.ParameterName.Contains("@sInvoiceNo"))
                    {
                        reportParameter.ValueToSet = new List<object>() { GroupedInvoicesList.SearchRequest.InvoiceNumber };
                    }

                    if (reportParameter.ParameterName.Contains("@dDueDate"))
                    {
                        reportParameter.ValueToSet = new List<object>() { (GroupedInvoicesList.SearchRequest.InvPayDueDate != null ? new DateTime(GroupedInvoicesList.SearchRequest.InvPayDueDate.Value.Year, GroupedInvoicesList.SearchRequest.InvPayDueDate.Value.Month, GroupedInvoicesList.SearchRequest.InvPayDueDate.Value.Day) : (DateTime?)null) };
                    }

                    if (reportParameter.ParameterName.Contains("@dInvFromDate"))
                    {
                        reportParameter.ValueToSet = new List<object>() { (GroupedInvoicesList.SearchRequest.InvoiceFromDate != null ? new DateTime(GroupedInvoicesList.SearchRequest.InvoiceFromDate.Value.Year, GroupedInvoicesList.SearchRequest.InvoiceFromDate.Value.Month, GroupedInvoicesList.SearchRequest.InvoiceFromDate.Value.Day) : (DateTime?)null) };
                    }

                    if (reportParameter.ParameterName.Contains("@dInvToDate"))
                    {
                        reportParameter.ValueToSet = new List<object>() { (GroupedInvoicesList.SearchRequest.InvoiceToDate != null ? new DateTime(GroupedInvoicesList.SearchRequest.InvoiceToDate.Value.Year, GroupedInvoicesList.SearchRequest.InvoiceToDate.Value.Month, GroupedInvoicesList.SearchRequest.InvoiceToDate.Value.Day) : (DateTime?)null) };
                    }

                    if (reportParameter.ParameterName.Contains("@dFromDate"))
                    {
                        reportParameter.ValueToSet = new List<object>() { (GroupedInvoicesList.SearchRequest.FromEffectiveDate != null ? new DateTime(GroupedInvoicesList.SearchRequest.FromEffectiveDate.Value.Year, GroupedInvoicesList.SearchRequest.FromEffectiveDate.Value.Month, GroupedInvoicesList.SearchRequest.FromEffectiveDate.Value.Day) : (DateTime?)null) };
                    }

                    if (reportParameter.ParameterName.Contains("@dToDate"))
                    {
                        reportParameter.ValueToSet = new List<object>() { (GroupedInvoicesList.SearchRequest.ToEffectiveDate != null ? new DateTime(GroupedInvoicesList.SearchRequest.ToEffectiveDate.Value.Year, GroupedInvoicesList.SearchRequest.ToEffectiveDate.Value.Month, GroupedInvoicesList.SearchRequest.ToEffectiveDate.Value.Day) : (DateTime?)null) };
                    }

                    if (reportParameter.ParameterName.Contains("@bFetchSingleCoy"))
                    {
                        reportParameter.ValueToSet = new List<object>() { GroupedInvoicesList.SearchRequest.IsFetchSingleCoy };
                    }

                    if (reportParameter.ParameterName.Contains("CategDesc"))
                    {
                        // When all selected rows share one supplier, that supplier's name is used;
                        // otherwise the text is "All Suppliers". Three rows from two suppliers,
                        // for example, give "All Suppliers".
                        reportParameter.ValueToSet = new List<object>() { GroupedInvoicesList.SelectedItems.Select(item => item.Supplier).Distinct().Count() == 1 ? GroupedInvoicesList.SelectedItem.Supplier : "All Suppliers"};
                    }

                    if (reportParameter.ParameterName.Contains("InvTypeDesc"))
                    {
                        // The report gets the status category's description here and its key value
                        // in @sStatus.
                        reportParameter.ValueToSet = new List<object>() { GroupedInvoicesList.SearchRequest.StatusCategory.GetDescription() };
                    }

                    if (reportParameter.ParameterName.Contains("coyName"))
                    {
                        // Comes from the company loaded in Refresh; it is null when that company
                        // had no vessel management details.
                        reportParameter.ValueToSet = new List<object>() { _accountingCompanyName };
                    }
                });

                _reportRequestId = null;
                try
                {
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, _token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                // A blank id means the request failed or was cancelled, so the user is told to try
                // again.
                if (!String.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Report print request has been queued for processing.");

                    SendRequestMessenger(_reportRequestId);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "The request could not be completed. Please try again.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "No details found.");
            }
        }

        /// <summary>
        /// Sends the queued request id through the default messenger as an Added change scoped to
        /// this tab's navigation ID. The flags ask the receiver to show a message and open the file
        /// once it has downloaded.
        /// </summary>
        private void SendRequestMessenger(string reportRequestId)
        {
            CustomQueueRequest requestData = new CustomQueueRequest();

            requestData.RequestId = reportRequestId;
            requestData.OpenDownloadedFile = true;
            requestData.ShowFileDownloadedMessage = true;
            requestData.SuccessMessage = "Report generated successfully.";
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(requestData, ChangeTypes.Added, NavigationContext.ID));
        }

        /// <summary>
        /// Cleans up the list before dropping it; setting the property to null raises a change, so
        /// bound views stop showing the old results.
        /// </summary>
        private void CleanupGroupedInvoiceList()
        {
            if (GroupedInvoicesList != null)
            {
                GroupedInvoicesList.Cleanup();

                GroupedInvoicesList = null;
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Cleans up and drops the filter view model, clears the company and the command fields,
        /// and then tears down the list.
        /// </summary>
        public override void Cleanup()
        {
            if (_searchRequest != null)
            {
                _searchRequest.Cleanup();
                _searchRequest = null;
            }

            if (_accountingCompany != null)
            {
                _accountingCompany = null;
            }

            _searchCommand = null;
            _clearCommand = null;
            _clearFilterCommand = null;
            _exportCommand = null;

            if (GroupedInvoicesList != null)
            {
                // Must run before CleanupGroupedInvoiceList, which sets GroupedInvoicesList to
                // null and would leave no list to unsubscribe from.
                GroupedInvoicesList.OnSelectedItemsChanged -= RaiseCommandChanges;
            }

            CleanupGroupedInvoiceList();

            base.Cleanup();
        }

        #endregion
    }
}
