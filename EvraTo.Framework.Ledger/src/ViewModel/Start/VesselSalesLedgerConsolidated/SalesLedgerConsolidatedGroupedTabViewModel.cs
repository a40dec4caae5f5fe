/*
 * Drives the grouped tab of the consolidated sales ledger, which searches grouped sales invoices,
 * shows them in a paged grid and exports them. Refresh builds a fresh filter form and customer
 * lookup from the parent view model, then calls Search. Search copies the visible filters into the
 * grid collection's own request and reloads it. Export writes the grid to an XLSX file and opens
 * it locally. InvExport and ExportCustomerStatement instead send the selected customer and
 * currency pairs onward, either to a server-side report queue or to a statement dialog.
 * RaiseCommandChanges re-evaluates the selection-dependent commands whenever the selection or the
 * data changes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselSalesLedgerConsolidated
{
    /// <summary>
    /// Refresh receives a SalesLedgerConsolidatedViewModel, and the code reads it back through
    /// Parameter for the accounting company, its detail and the functional currency.
    /// </summary>
    public class SalesLedgerConsolidatedGroupedTabViewModel : TabItemViewModel<SalesLedgerConsolidatedViewModel>
    {
        /// <summary>
        /// Holds the editable filter form. Search copies values from it into the grid's separate
        /// request, so filter edits do not reach the grid until Search runs again.
        /// </summary>
        private SalesGroupedInvoiceConsolidatedSearchRequestViewModel _salesGroupedInvoiceConsolidatedSearch;
        /// <summary>
        /// Holds the grid's invoice collection. Search creates it on first use and only resets it
        /// after that. Cleanup releases it.
        /// </summary>
        private SalesGroupedInvoiceConsolidatedCollectionViewModel _salesLedgerGroupedInvoiceList;
        private CompanyLookupControlViewModel _customerLookup;
        /// <summary>
        /// Holds the customer picked through CustomerLookup, which the lookup's callback pushes in.
        /// Search turns it into a CustomerId filter only when its CompanyId is not blank.
        /// </summary>
        private BaseScrollItem<CompanySearchResponse> _customerLookupSelectedItem;
        private bool _isOutstandingAmountVisible;

        public SalesGroupedInvoiceConsolidatedSearchRequestViewModel SalesGroupedInvoiceConsolidatedSearch
        {
            get { return _salesGroupedInvoiceConsolidatedSearch; }
            set
            {
                Set<SalesGroupedInvoiceConsolidatedSearchRequestViewModel>(() => SalesGroupedInvoiceConsolidatedSearch, ref _salesGroupedInvoiceConsolidatedSearch, value);
            }
        }

        public SalesGroupedInvoiceConsolidatedCollectionViewModel SalesLedgerGroupedInvoiceList
        {
            get { return _salesLedgerGroupedInvoiceList; }
            set
            {
                Set<SalesGroupedInvoiceConsolidatedCollectionViewModel>(() => SalesLedgerGroupedInvoiceList, ref _salesLedgerGroupedInvoiceList, value);
            }
        }

        public CompanyLookupControlViewModel CustomerLookup
        {
            get { return _customerLookup; }
            set
            {
                Set<CompanyLookupControlViewModel>(() => CustomerLookup, ref _customerLookup, value);
            }
        }

        public BaseScrollItem<CompanySearchResponse> CustomerLookupSelectedItem
        {
            get { return _customerLookupSelectedItem; }
            set
            {
                Set<BaseScrollItem<CompanySearchResponse>>(() => CustomerLookupSelectedItem, ref _customerLookupSelectedItem, value);
            }
        }

        public bool IsOutstandingAmountVisible
        {
            get { return _isOutstandingAmountVisible; }
            set
            {
                // Set returns true only on a real change, and the follow-up call then forces the
                // value back to the one derived from the status. Example: setting true while the
                // status is PaidPosted stores true, then the call recomputes false and stores it.
                // The next call finds no change, which ends the recursion.
                if (Set<bool>(() => IsOutstandingAmountVisible, ref _isOutstandingAmountVisible, value))
                {
                    SetIsOutstandingAmountVisibility();
                }
            }
        }

        /// <summary>
        /// Passes the fixed key "GROUPED" to the tab base. All filter, lookup and grid state is
        /// built later, in Refresh and Search.
        /// </summary>
        public SalesLedgerConsolidatedGroupedTabViewModel(INavigationContext context) : base(context, "GROUPED")
        {
        }

        public override void Refresh(SalesLedgerConsolidatedViewModel parameter)
        {
            // A null parameter skips every rebuild and only reaches the base Refresh.
            if (parameter != null)
            {
                // Each refresh replaces the filter form with one scoped to the parent's accounting
                // company and chart header, so earlier filter edits are discarded.
                SalesGroupedInvoiceConsolidatedSearch = new SalesGroupedInvoiceConsolidatedSearchRequestViewModel(NavigationContext, parameter.AccountingCompanyId, parameter.ChartHeaderId);
                SalesGroupedInvoiceConsolidatedSearch.SetDefaultParameters();

                // The account lookup on the new form is emptied so it starts without a selection.
                if (SalesGroupedInvoiceConsolidatedSearch.HavingAccountLookup != null)
                {
                    SalesGroupedInvoiceConsolidatedSearch.HavingAccountLookup.Clear();
                }

                // Starts from an empty company response, so its CompanyId is blank and Search
                // sends no customer filter until the user picks one.
                CustomerLookupSelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse(), NavigationContext);
                // The lookup offers customers, suppliers and managers, and only companies flagged
                // as activated for accounting.
                var customerLookupParam = new CompanyLookupParameters
                {
                    CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.ApplicationCustomer, CompanyTypeEnum.Supplier, CompanyTypeEnum.Manager},
                    FetchOnlyActivatedAccountingCompanies = true
                };
                // SupplierLookup_SelectedItemChanged copies each pick into
                // CustomerLookupSelectedItem, which is the value Search reads.
                CustomerLookup = new CompanyLookupControlViewModel(NavigationContext, customerLookupParam, SupplierLookup_SelectedItemChanged);

                // Collapses the advanced filter before the first search of the refreshed tab.
                SalesGroupedInvoiceConsolidatedSearch.IsAdvancedFilter = false;
                Search();
                base.Refresh(parameter);
            }
            base.Refresh(parameter);
        }


        #region ExportCustomerStatementCommand
        private RelayCommand _exportCustomerStatementCommand;
        public RelayCommand ExportCustomerStatementCommand
        {
            get
            {
                return _exportCustomerStatementCommand ??
                    (_exportCustomerStatementCommand = new RelayCommand(ExportCustomerStatement, CanExportCustomerStatement));
            }
        }
        /// <summary>
        /// Enabled only in the Outstanding status and when every selected row shares one
        /// CustomerId. Example: rows for C1 and C1 enable the command, while rows for C1 and C2
        /// disable it.
        /// </summary>
        private bool CanExportCustomerStatement()
        {
            if (SalesLedgerGroupedInvoiceList != null && SalesLedgerGroupedInvoiceList.SelectedItems != null
                && SalesLedgerGroupedInvoiceList.SelectedItems.Any() && (SalesGroupedInvoiceConsolidatedSearch.StatusCategory == SalesInvoiceStatusViewCategory.Outstanding) == true)
            {
                // Compares every other selected row against the first row's customer.
                string firstCustomerId = SalesLedgerGroupedInvoiceList.SelectedItems.First().CustomerId;
                return !SalesLedgerGroupedInvoiceList.SelectedItems.Any(x => x.CustomerId != firstCustomerId);
            }
            return false;
        }
        private void ExportCustomerStatement()
        {
            SalesGroupedInvoiceConsolidatedSearchRequest invRequest = new SalesGroupedInvoiceConsolidatedSearchRequest();
            // This is the search form's own entity rather than a copy, so the CustomerCurrList set
            // below stays on the form's request.
            invRequest = SalesGroupedInvoiceConsolidatedSearch.Entity;

            List<Lookup> customerCurList = null;
            if (SalesLedgerGroupedInvoiceList.SelectedItems != null && SalesLedgerGroupedInvoiceList.SelectedItems.Any())
            {
                customerCurList = new List<Lookup>();
                // Each selected row contributes one customer and currency pair, and repeated pairs
                // are kept as they are.
                SalesLedgerGroupedInvoiceList.SelectedItems.ToList().ForEach(x => customerCurList.Add(
                    new Lookup()
                    {
                        Identifier = x.CustomerId, // Customer ID
                        LookupCode = x.CurrencyID, // Currency code
                    }));
                invRequest.CustomerCurrList = customerCurList;
            }
            // Hands the request to the statement dialog through the navigation service under the
            // key "GroupInvoiceRequest".
            Dictionary<string, object> nvc = new Dictionary<string, object>();
            nvc.Add("GroupInvoiceRequest", invRequest);
            VMService.ModuleNavigationService.Ledger.CustomerStatementReportConsolidatedDialogView(NavigationContext, nvc);

        }
        #endregion

        #region SearchCommand
        private RelayCommand _searchCommand;

        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ??
                    (_searchCommand = new RelayCommand(Search));
            }
        }

        /// <summary>
        /// Copies the form's filters into the grid collection's request, re-hooks the events and
        /// reloads the grid.
        /// </summary>
        private void Search()
        {
            if (SalesLedgerGroupedInvoiceList != null)
            {
                // Reset reuses the existing collection, so its bindings stay intact.
                SalesLedgerGroupedInvoiceList.Reset();
            }
            else
            {
                // On first use the collection gets its own empty request, which the assignments
                // below fill field by field.
                SalesLedgerGroupedInvoiceList = new SalesGroupedInvoiceConsolidatedCollectionViewModel(NavigationContext);
                SalesLedgerGroupedInvoiceList.SearchRequest = new SalesGroupedInvoiceConsolidatedSearchRequestViewModel(new SalesGroupedInvoiceConsolidatedSearchRequest(), NavigationContext);
            }
            SalesLedgerGroupedInvoiceList.SearchRequest.Entity.StatusCategory = SalesGroupedInvoiceConsolidatedSearch.Entity.StatusCategory;
            // A blank or missing accounting company id becomes null rather than an empty string.
            SalesLedgerGroupedInvoiceList.SearchRequest.Entity.AccountingCompanyId = Parameter != null && !string.IsNullOrWhiteSpace(Parameter.AccountingCompanyId) ? Parameter.AccountingCompanyId : null;
            SalesLedgerGroupedInvoiceList.SearchRequest.Entity.AccountCode = SalesGroupedInvoiceConsolidatedSearch.Entity.AccountCode;
            // Date and receipt filters are sent only while their inputs are visible on the form. A
            // hidden input sends null, even when the form still holds a value for it.
            SalesLedgerGroupedInvoiceList.SearchRequest.Entity.AsAtDate = SalesGroupedInvoiceConsolidatedSearch.IsAtDateVisible == false ? null : SalesGroupedInvoiceConsolidatedSearch.Entity.AsAtDate;
            SalesLedgerGroupedInvoiceList.SearchRequest.Entity.FromDate = SalesGroupedInvoiceConsolidatedSearch.IsFromToDatesVisible == false ? null : SalesGroupedInvoiceConsolidatedSearch.Entity.FromDate;
            SalesLedgerGroupedInvoiceList.SearchRequest.Entity.ToDate = SalesGroupedInvoiceConsolidatedSearch.IsFromToDatesVisible == false ? null : SalesGroupedInvoiceConsolidatedSearch.Entity.ToDate;
            SalesLedgerGroupedInvoiceList.SearchRequest.Entity.ReceiptCurrencyId = SalesGroupedInvoiceConsolidatedSearch.IsReceiptCurrencyVisible ? SalesGroupedInvoiceConsolidatedSearch.Entity.ReceiptCurrencyId : null;
            SalesLedgerGroupedInvoiceList.SearchRequest.Entity.ReceiptBankAccount = SalesGroupedInvoiceConsolidatedSearch.IsReceiptBankLookupVisible ? SalesGroupedInvoiceConsolidatedSearch.Entity.ReceiptBankAccount : null;
            // A blank CompanyId becomes null, so an empty lookup selection does not filter by
            // customer.
            SalesLedgerGroupedInvoiceList.SearchRequest.Entity.CustomerId = CustomerLookupSelectedItem != null && CustomerLookupSelectedItem.Entity != null && !string.IsNullOrWhiteSpace(CustomerLookupSelectedItem.Entity.CompanyId) ? CustomerLookupSelectedItem.Entity.CompanyId : null;
            SalesLedgerGroupedInvoiceList.SearchRequest.Entity.CurrencyId = SalesGroupedInvoiceConsolidatedSearch.Entity.CurrencyId;
            SalesLedgerGroupedInvoiceList.SearchRequest.Entity.FunctionalCurrency = Parameter.FunctionalCurrency;
            SalesLedgerGroupedInvoiceList.SearchRequest.Entity.InvoiceNumber = SalesGroupedInvoiceConsolidatedSearch.Entity.InvoiceNumber;
            SalesLedgerGroupedInvoiceList.SearchRequest.Entity.InvAmountFrom = SalesGroupedInvoiceConsolidatedSearch.Entity.InvAmountFrom;
            SalesLedgerGroupedInvoiceList.SearchRequest.Entity.InvAmountTo = SalesGroupedInvoiceConsolidatedSearch.Entity.InvAmountTo;

            // Recomputes the outstanding-amount column visibility from the status chosen for this
            // search.
            SetIsOutstandingAmountVisibility();

            // Selection changes re-evaluate the export and clear-filter commands.
            SalesLedgerGroupedInvoiceList.OnSelectedItemsChanged += RaiseCommandChanges;

            // Once loading finishes, IsBusy and IsAllPagesLoaded may have changed, so the commands
            // that depend on them are re-evaluated.
            SalesLedgerGroupedInvoiceList.OnRefreshComplete += () =>
            {
                if (ClearFilterCommand != null)
                {
                    ClearFilterCommand.RaiseCanExecuteChanged();
                    RaiseCommandChanges();
                }
            };
            // Runs the reload after every filter value and handler is in place.
            SalesLedgerGroupedInvoiceList.Refresh();
        }

        protected bool CanSearch()
        {
            return SalesGroupedInvoiceConsolidatedSearch != null & SalesGroupedInvoiceConsolidatedSearch.SelectedClientInvoiceStatus != null;
        }
        #endregion


        #region ClearFilterCommand
        private RelayCommand<VGridView> _clearFilterCommand;
        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                return _clearFilterCommand ??
                    (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters));
            }
        }

        /// <summary>
        /// Grid filters can be cleared only after every page is loaded and the collection is idle.
        /// </summary>
        private bool CanClearFilters(VGridView dataGrid)
        {
            return dataGrid != null && SalesLedgerGroupedInvoiceList != null && !SalesLedgerGroupedInvoiceList.IsBusy && SalesLedgerGroupedInvoiceList.IsAllPagesLoaded;
        }

        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null)
            {
                // Suspending notifications keeps each column's clear from triggering its own
                // re-filter, so the grid re-filters once on resume.
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (var column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }
        #endregion

        #region ClearCommand
        private RelayCommand _clearCommand;

        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ??
                    (_clearCommand = new RelayCommand(Clear));
            }
        }

        private void Clear()
        {
            // Dropping the stored pick and the lookup's selection makes the next Search send no
            // customer filter.
            CustomerLookupSelectedItem = null;
            if (CustomerLookup != null && CustomerLookup.SelectedItem != null)
            {
                CustomerLookup.SelectedItem = null;
            }

            if (SalesGroupedInvoiceConsolidatedSearch != null)
            {
                SalesGroupedInvoiceConsolidatedSearch.SetDefaultParameters();
                SalesGroupedInvoiceConsolidatedSearch.ResetAdvFilters();
                // Resets the form to its default and advanced-filter values, then searches with
                // them. The argument is ignored because SearchCommand takes no parameter.
                SearchCommand.Execute(true);
            }
        }
        #endregion

        #region ExportCommand
        private RelayCommand<VGridView> _exportCommand;

        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand ??
                    (_exportCommand = new RelayCommand<VGridView>(Export));
            }
        }

        /// <summary>
        /// Ignores the request while the grid is still loading, so a partly loaded grid is not
        /// written out.
        /// </summary>
        private async void Export(VGridView dataGrid)
        {
            if (SalesLedgerGroupedInvoiceList != null && !SalesLedgerGroupedInvoiceList.IsBusy)
            {
                await ExportAsync(dataGrid);
            }
        }

        private async Task ExportAsync(VGridView gridView)
        {
            // Name is company id, short date with slashes and backslashes changed to dashes, then
            // hour, minute and second unpadded. Example: company ABC at 9:05:07 gives "ABC <date>
            // 957".
            string fileName = string.Format("{0} {1} {2}{3}{4}", Parameter.AccountingCompanyDetail.AccountingCompanyId, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            string header = string.Format("SALES LEDGER - {0}", Parameter.AccountingCompanyDetail.AccountingCompanyId);

            var formatProvider = new XlsxFormatProvider();
            var stream = new MemoryStream();
            // The workbook is built from the grid's columns and rows under a "SALES LEDGER" title.
            var workbook = ExportGridHelper.CreateWorkbook(gridView, header);
            formatProvider.Export(workbook, stream);
            // Rewinds the stream so the download step reads the file from its first byte.
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The file name gets the provider's first supported extension.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // The busy counter wraps only the download. A cancellation is swallowed and leaves
            // path null.
            AddIsBusy();
            string path = null;
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // A successful download returns a path, which is announced and then opened with the
            // system's default handler. With no path, nothing is shown.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported successfully.");
                System.Diagnostics.Process.Start(path);
            }
        }
        #endregion

        #region InvExportCommand
        private RelayCommand _invExportCommand;

        public RelayCommand InvExportCommand
        {
            get
            {
                return _invExportCommand ??
                    (_invExportCommand = new RelayCommand(InvExport, CanInvExport));
            }
        }

        /// <summary>
        /// Rechecks the selection because the method can run while the command's enabled state is
        /// stale.
        /// </summary>
        private void InvExport()
        {
            if (CanInvExport())
            {
                // XCData rejects a null value, so any selected row without a customer stops the
                // export with an alert before the XML is built.
                bool nullCustomers = SalesLedgerGroupedInvoiceList.SelectedItems.Any(x => x.CustomerId == null);

                if (!nullCustomers)
                {
                    StringBuilder sbConnect = new StringBuilder();
                    XElement CustomerElements = null;

                    // Builds one CustomerStatement element per selected row. Ids are wrapped in
                    // CDATA so characters such as & or < pass through unescaped.
                    CustomerElements = new XElement("CustomerStatementGroup", from cust in SalesLedgerGroupedInvoiceList.SelectedItems
                                                                              select new XElement("CustomerStatement",
                                                 new XElement("CustomerId", new XCData(cust.CustomerId)),
                                                 new XElement("CurId", new XCData(cust.CurrencyID))));

                    if (CustomerElements != null)
                    {
                        sbConnect.Append(CustomerElements.ToString());
                    }

                    // Passes the grid's own request, so the report gets the filters of the last
                    // Search, including the nulls for hidden inputs, rather than any unsearched
                    // edits on the form.
                    InvExportAsync(sbConnect.ToString(), SalesLedgerGroupedInvoiceList.SearchRequest);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Critical, "Some selected invoices have customer missing.");
                }
            }
        }

        private bool CanInvExport()
        {
            // Enabled for any non-empty selection, and unlike the statement export it allows mixed
            // customers.
            return SalesLedgerGroupedInvoiceList != null && SalesLedgerGroupedInvoiceList.SelectedItemCount > 0;
        }
        #endregion

        /// <summary>
        /// Receives the lookup's selected item and stores it for the next Search.
        /// </summary>
        private void SupplierLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            CustomerLookupSelectedItem = selectedItem;
        }

        /// <summary>
        /// The column is hidden only for the PaidPosted status and whenever the form is null.
        /// Example: Outstanding gives true and PaidPosted gives false.
        /// </summary>
        private void SetIsOutstandingAmountVisibility()
        {
            IsOutstandingAmountVisible = SalesGroupedInvoiceConsolidatedSearch == null ? false
                : !(SalesGroupedInvoiceConsolidatedSearch.SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.PaidPosted);
        }


        #region GroupedStatementExportToExcel

        /// <summary>
        /// Fetches the grouped-invoice report definition, fills its parameters from the filters and
        /// XML, then queues it on the server for an Excel download.
        /// </summary>
        public async void InvExportAsync(string xml, SalesGroupedInvoiceConsolidatedSearchRequestViewModel searchParam)
        {
            ReportLight reportRequest = null;
            string _reportRequestId = null;

            AddIsBusy();
            // Releases the previous token and creates a new one that both awaited service calls
            // share.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // The report is looked up by the file name key mapped to SalesGroupedInvReport. A
                // cancellation leaves reportRequest null and leads to the "No details found"
                // alert.
                reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.SalesGroupedInvReport), token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (reportRequest != null && searchParam != null)
            {
                // Asks the server for Excel output instead of the definition's own format.
                reportRequest.ReportFormat = ReportExportTypes.EXCEL;

                AddIsBusy();
                // Each report parameter is matched by substring, not by exact name. A name that
                // contains several keys ends with the value from the last matching block, and a
                // parameter that matches no key keeps its stored value.
                foreach (var item in reportRequest.ReportParameters)
                {
                    if (item.ParameterName.Contains("@sCoyId"))
                    {
                        item.ValueToSet = new List<object> {
                            searchParam.AccountingCompanyId
                        };
                    }


                    if (item.ParameterName.Contains("@XML_CustomerCurrList"))
                    {
                        item.ValueToSet = new List<object> {
                            xml
                        };
                    }
                    if (item.ParameterName.Contains("@sAccountId"))
                    {
                        item.ValueToSet = new List<object> {
                            searchParam.AccountCode
                        };
                    }
                    // Dates are cut to midnight of the same day, so a value at 14:30 is sent as
                    // 00:00. A null stays null.
                    if (item.ParameterName.Contains("@dAsAtDate"))
                    {
                        item.ValueToSet = new List<object> {
                            searchParam.AsAtDate == null ? (DateTime?)null : new DateTime (searchParam.AsAtDate.Value.Year, searchParam.AsAtDate.Value.Month, searchParam.AsAtDate.Value.Day, 0, 0, 0)
                        };
                    }
                    if (item.ParameterName.Contains("@dToDate"))
                    {
                        item.ValueToSet = new List<object> {
                            searchParam.ToDate == null ? (DateTime?)null : new DateTime (searchParam.ToDate.Value.Year, searchParam.ToDate.Value.Month, searchParam.ToDate.Value.Day, 0, 0, 0)
                        };
                    }
                    if (item.ParameterName.Contains("@dFromDate"))
                    {
                        item.ValueToSet = new List<object> {
                            searchParam.FromDate == null ? (DateTime?)null : new DateTime (searchParam.FromDate.Value.Year, searchParam.FromDate.Value.Month, searchParam.FromDate.Value.Day, 0, 0, 0)
                        };
                    }
                    // The status goes out as its enum key value, while InvTypeDesc below carries
                    // its description.
                    if (item.ParameterName.Contains("@sStatus"))
                    {
                        item.ValueToSet = new List<object> {
                            EnumsHelper.GetKeyValue<SalesInvoiceStatusViewCategory>(searchParam.StatusCategory)
                        };
                    }
                    // Empty strings become null so the report sees "no filter" rather than an
                    // empty match.
                    if (item.ParameterName.Contains("@sReceiptCur"))
                    {
                        item.ValueToSet = new List<object> {
                            string.IsNullOrEmpty(searchParam.ReceiptCurrencyId) ? null : searchParam.ReceiptCurrencyId
                        };
                    }
                    if (item.ParameterName.Contains("@sRecepitBankAcc"))
                    {
                        item.ValueToSet = new List<object> {
                            string.IsNullOrEmpty(searchParam.ReceiptBankAccount) ? null : searchParam.ReceiptBankAccount
                        };
                    }
                    // Amount bounds are passed through unchanged, null included.
                    if (item.ParameterName.Contains("@mFromAmt"))
                    {
                        item.ValueToSet = new List<object> {
                            searchParam.InvAmountFrom== null?null:searchParam.InvAmountFrom
                        };
                    }
                    if (item.ParameterName.Contains("@mToAmt"))
                    {
                        item.ValueToSet = new List<object> {
                            searchParam.InvAmountTo== null?null:searchParam.InvAmountTo
                        };
                    }
                    if (item.ParameterName.Contains("@sInvoicNumber"))
                    {
                        item.ValueToSet = new List<object> {
                            string.IsNullOrEmpty(searchParam.InvoiceNumber)?null:searchParam.InvoiceNumber
                        };
                    }
                    //For Report Headers
                    if (item.ParameterName.Contains("InvTypeDesc"))
                    {
                        // Fills the report header with the status enum's description text.
                        item.ValueToSet = new List<object> {
                            EnumsHelper.GetDescription(searchParam.StatusCategory)
                        };
                    }

                }

                try
                {
                    // Queues the report and returns its request id. A cancellation is swallowed
                    // and leaves the id null, which then produces the failure alert.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(
                        reportRequest: reportRequest,
                        cancellationToken: token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // A non-blank id means the request was queued, and only then is the download
                // handed over through the messenger.
                if (!string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                    SendRequestMessenger(_reportRequestId);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Critical, "The request could not be completed. Please try again.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Critical, "No details found");
            }
        }

        /// <summary>
        /// Publishes a Perform message tagged with this tab's NavigationContext.ID. It carries the
        /// request id and flags to open the downloaded file and show a message when the report is
        /// ready.
        /// </summary>
        private void SendRequestMessenger(string reportRequestId)
        {
            var queueRequest = new CustomQueueRequest();
            queueRequest.RequestId = reportRequestId;
            queueRequest.OpenDownloadedFile = true;
            queueRequest.ShowFileDownloadedMessage = true;
            queueRequest.SuccessMessage = "Report generated successfully.";
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(queueRequest, ChangeTypes.Perform, NavigationContext.ID));
        }

        /// <summary>
        /// The first two commands are raised only once their lazy fields exist.
        /// ExportCustomerStatementCommand is read through its property, which creates it on first
        /// use, so that branch always runs.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_clearFilterCommand != null)
            {
                _clearFilterCommand.RaiseCanExecuteChanged();
            }
            if (_invExportCommand != null)
            {
                _invExportCommand.RaiseCanExecuteChanged();
            }
            if (ExportCustomerStatementCommand != null)
            {
                ExportCustomerStatementCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        /// <summary>
        /// Child view models are cleaned up and released first. Command fields are nulled so the
        /// getters would build fresh commands, then the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_salesGroupedInvoiceConsolidatedSearch != null)
            {
                _salesGroupedInvoiceConsolidatedSearch.Cleanup();
                _salesGroupedInvoiceConsolidatedSearch = null;
            }

            if (_salesLedgerGroupedInvoiceList != null)
            {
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

            _searchCommand = null;
            _clearCommand = null;
            _clearFilterCommand = null;
            _exportCommand = null;
            _invExportCommand = null;
            _exportCustomerStatementCommand = null;
            base.Cleanup();
        }
    }
}
