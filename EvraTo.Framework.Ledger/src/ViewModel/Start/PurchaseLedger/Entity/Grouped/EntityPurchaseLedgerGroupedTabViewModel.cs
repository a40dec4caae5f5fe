/*
 * Drives a tab that searches one accounting company's purchase ledger grouped by supplier, shows
 * the contact details of a chosen supplier, and exports either the grid as a spreadsheet or the
 * selected rows as a queued PDF report. Refresh takes the company wrapper and stores its id,
 * display name and functional currency. It then builds a fresh search request and calls Clear,
 * which runs the search command. Search rebuilds the grouped collection, copies the visible
 * criteria into that collection's request object and into a text sub-header, and refreshes it;
 * events from the collection then re-evaluate the export and filter commands. The spreadsheet
 * export reads the stored sub-header and the report export reads the collection's request, so both
 * reflect the last search rather than the form as it is now.
 */
#region #USINGS

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;
using CompanyEntityDetails = EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails;

#endregion

namespace EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Entity.Grouped
{
    public class EntityPurchaseLedgerGroupedTabViewModel : TabItemViewModel
    {
        #region #CTOR

        /// <summary>
        /// Passes the header text GROUPED and true to the base; the parameterless constructor below
        /// passes a design context and false instead.
        /// </summary>
        public EntityPurchaseLedgerGroupedTabViewModel(INavigationContext context)
            : base(context, "GROUPED", true)
        {
        }

        // used only for design time support.
        public EntityPurchaseLedgerGroupedTabViewModel()
            : base(Framework.Common.Services.Default.NavigationContext.DesignContext(), "GROUPED", false)
        {
        }

        #endregion

        #region #PROPERTIES

        /// <summary>
        /// Rebuilt on every Search and printed under the title in the spreadsheet export, so it
        /// always describes the criteria of the last search run.
        /// </summary>
        private string _exportSubHeaderText;
        private CultureInfo _cultureToRestore;
        /// <summary>
        /// Company id and name display taken from the wrapper in Refresh; used as the title line of
        /// the spreadsheet export.
        /// </summary>
        private string _coyIdShortName;
        /// <summary>
        /// Company id from Refresh; becomes part of the spreadsheet file name in ExportAsync.
        /// </summary>
        private string _coy_Id;
        private string _exportPurchaseLedgerFileName;

        public string ExportPurchaseLedgerFileName
        {
            get { return _exportPurchaseLedgerFileName; }
            set { Set(() => ExportPurchaseLedgerFileName, ref _exportPurchaseLedgerFileName, value); }
        }

        /// <summary>
        /// Null until a lookup succeeds, and also set to null when the returned supplier has no
        /// address or contact field at all (see GetSupplierDetail).
        /// </summary>
        private CompanyEntityDetailsViewModel _supplierDetail;

        public CompanyEntityDetailsViewModel SupplierDetail
        {
            get { return _supplierDetail; }
            set { Set(() => SupplierDetail, ref _supplierDetail, value); }
        }

        /// <summary>
        /// Replaced by a new instance on every Search and cleaned up by CleanupGroupedInvoiceList;
        /// null before the first search and after Cleanup.
        /// </summary>
        private EntityPurchaseLedgerGroupedCollectionViewModel _groupedInvoicesList;

        public EntityPurchaseLedgerGroupedCollectionViewModel GroupedInvoicesList
        {
            get { return _groupedInvoicesList; }
            set { Set(() => GroupedInvoicesList, ref _groupedInvoicesList, value); }
        }

        /// <summary>
        /// Created by Refresh for the selected company; it receives RaiseCanSearchCommandExecute as
        /// a callback so CanSearch can be re-queried when its fields change.
        /// </summary>
        private PurchaseLedgerSearchRequestViewModel _searchRequest;

        public PurchaseLedgerSearchRequestViewModel SearchRequest
        {
            get { return _searchRequest; }
            set
            {
                Set(() => SearchRequest, ref _searchRequest, value);
            }
        }

        /// <summary>
        /// Reset to false by Clear, Refresh and Cleanup; Search reads
        /// SearchRequest.Entity.IsAsAtDateAmount, not this property.
        /// </summary>
        private bool _isAsAtDateAmount;
        public bool IsAsAtDateAmount
        {
            get { return _isAsAtDateAmount; }
            set
            {
                Set(() => IsAsAtDateAmount, ref _isAsAtDateAmount, value);
            }
        }

        /// <summary>
        /// Set by Refresh from the wrapper and copied into each search request as CoyCur.
        /// </summary>
        private string _fuctionalCurrency;
        private bool _isAdvancedFilter;

        /// <summary>
        /// Mirrors the flag into SearchRequest. Turning it off also resets the advanced criteria,
        /// so values typed in the hidden panel do not carry into later searches. Before Refresh has
        /// created SearchRequest, only the local flag changes.
        /// </summary>
        public bool IsAdvancedFilter
        {
            get { return _isAdvancedFilter; }
            set
            {
                Set(() => IsAdvancedFilter, ref _isAdvancedFilter, value);
                if (SearchRequest != null)
                {
                    SearchRequest.IsAdvancedFilter = IsAdvancedFilter;
                    if (!IsAdvancedFilter)
                    {
                        SearchRequest.ResetAdvFilters();
                    }
                }
            }
        }

        /// <summary>
        /// Each command is created on first access and cached in its field; Cleanup sets the fields
        /// to null, so a later access builds a new instance.
        /// </summary>
        private RelayCommand<string> _getSupplierDetailCommand;

        public RelayCommand<string> GetSupplierCommand
        {
            get
            {
                return _getSupplierDetailCommand ?? (_getSupplierDetailCommand = new RelayCommand<string>(GetSupplierDetail));
            }
        }

        private RelayCommand _searchCommand;

        public RelayCommand SearchCommand
        {
            // Search is enabled only while CanSearch holds; RaiseCanSearchCommandExecute makes the
            // command re-query it.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch)); }
        }


        private RelayCommand _clearCommand;

        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); }
        }

        /// <summary>
        /// Id returned for the last queued report, passed on in the message built by
        /// SendRequestMessenger.
        /// </summary>
        private string _reportRequestId;

        private RelayCommand<VGridView> _clearFilterCommand;

        public RelayCommand<VGridView> ClearFilterCommand
        {
            get
            {
                // Enabled whenever a grid is passed as the argument; see CanClearFilters.
                return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters));
            }
        }

        private RelayCommand<VGridView> _exportCommand;

        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                // Has no can-execute check; Export itself ignores the call while the collection is
                // missing or still busy.
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export));
            }
        }

        private RelayCommand _invExportCommand;

        public RelayCommand InvExportCommand
        {
            // Enabled only while at least one grouped row is selected; RaiseCommandChanges
            // re-evaluates it when the selection or the loaded data changes.
            get { return _invExportCommand ?? (_invExportCommand = new RelayCommand(InvExport, CanInvExport)); }
        }

        #endregion

        #region #METHODS

        /// <summary>
        /// This is async void, so every exception is caught here. Cancellation or a failed lookup
        /// leaves result null and SupplierDetail unchanged.
        /// </summary>
        private async void GetSupplierDetail(string selectedSupplierId)
        {
            // A null id returns at once and leaves the current SupplierDetail as it is.
            if (selectedSupplierId != null)
            {
                // The old detail view model is cleaned up before the lookup, but SupplierDetail
                // keeps pointing at it until a new result replaces it.
                if (_supplierDetail != null)
                {
                    _supplierDetail.Cleanup();
                }
                // Replaces the current cancellation token with a new one for this lookup;
                // InvExportAsync calls the same pair of base methods, so the two share one token
                // slot.
                ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                CompanyEntityDetails result = null;

                // AddIsBusy is paired with RemoveIsBusy in finally, so the busy indicator is
                // lowered even when the call throws or is cancelled.
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(selectedSupplierId, token);
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null)
                {
                    // When all nine address and contact fields are null or empty, no detail panel
                    // is shown and SupplierDetail becomes null. If even one field is set, for
                    // example only CmpEmail, a view model is still built.
                    if (String.IsNullOrEmpty(result.CmpAddr) &&
                        String.IsNullOrEmpty(result.CmpTown) &&
                        String.IsNullOrEmpty(result.CmpState) &&
                        String.IsNullOrEmpty(result.CmpPostCode) &&
                        String.IsNullOrEmpty(result.CmpTelephone) &&
                        String.IsNullOrEmpty(result.CmpMobile) &&
                        String.IsNullOrEmpty(result.CmpFax) &&
                        String.IsNullOrEmpty(result.CmpEmail) &&
                        String.IsNullOrEmpty(result.CmpWww))
                    {
                        SupplierDetail = null;
                    }
                    else
                    {
                        SupplierDetail = new CompanyEntityDetailsViewModel(result, NavigationContext);
                    }
                }
            }
        }

        private void Search()
        {
            // The previous collection is cleaned up and set to null first, so every search starts
            // from a newly built collection.
            CleanupGroupedInvoiceList();
            // The sub-header is rebuilt from scratch. Each criterion adds "Label - value" followed
            // by spaces. The status part and the parts for visible date sections are added even
            // when they have no value, and their dates use the dd MMM yyyy format.
            _exportSubHeaderText = "";
            DateTime? dt;
            if (SearchRequest != null)
            {
                _exportSubHeaderText = "Status - " + ((SearchRequest != null && SearchRequest.Entity != null) ? SearchRequest.Entity.StatusCategory.ToString() : "") + "      ";
                dt = ((SearchRequest.IsAtDateVisible && SearchRequest.Entity != null) ? SearchRequest.Entity.AsAtDate : null);
                _exportSubHeaderText += (SearchRequest.IsAtDateVisible ? "As At Date - " + (dt.HasValue ? dt.Value.Date.ToString("dd MMM yyyy") : "") + "    " : "");
                dt = ((SearchRequest.AreFromToDatesVisible && SearchRequest.Entity != null) ? SearchRequest.Entity.FromEffectiveDate : null);
                _exportSubHeaderText += (SearchRequest.AreFromToDatesVisible ? "From Date - " + (dt.HasValue ? dt.Value.Date.ToString("dd MMM yyyy") : "") + "    " : "");
                dt = ((SearchRequest.AreFromToDatesVisible && SearchRequest.Entity != null) ? SearchRequest.Entity.ToEffectiveDate : null);
                _exportSubHeaderText += (SearchRequest.AreFromToDatesVisible ? "To Date - " + (dt.HasValue ? dt.Value.Date.ToString("dd MMM yyyy") : "") + "    " : "");
                // The account code text comes from the display of the lookup's selected item,
                // while the request below sends Entity.FromAccountCode.
                var chartAccountCode = SearchRequest.HavingAccountLookup != null && SearchRequest.HavingAccountLookup.SelectedItem != null ? SearchRequest.HavingAccountLookup.SelectedItem.ChartAccountDisplay : "";
                if (!String.IsNullOrWhiteSpace(chartAccountCode))
                {
                    _exportSubHeaderText += "Account Code - " + chartAccountCode + "    ";
                }
                if (!String.IsNullOrWhiteSpace(SearchRequest.SupplierName))
                {
                    _exportSubHeaderText += "Supplier Name - " + SearchRequest.SupplierName + "    ";
                }
                // A line break is added only when at least one of the seven invoice criteria below
                // is set, so a search without them gives a one-line sub-header.
                if (!String.IsNullOrWhiteSpace(SearchRequest.InvoiceNumber) || !String.IsNullOrWhiteSpace(SearchRequest.InvoiceCurrency) || SearchRequest.InvTotalFrom != null || SearchRequest.InvTotalTo != null || SearchRequest.InvoiceFromDate != null || SearchRequest.InvoiceToDate != null || SearchRequest.InvPayDueDate != null)
                {
                    _exportSubHeaderText += "\n";
                }
                if (!String.IsNullOrWhiteSpace(SearchRequest.InvoiceNumber))
                {
                    _exportSubHeaderText += "Invoice Number - " + SearchRequest.InvoiceNumber + "    ";
                }
                if (!String.IsNullOrWhiteSpace(SearchRequest.InvoiceCurrency))
                {
                    _exportSubHeaderText += "Invoice Currency - " + SearchRequest.InvoiceCurrency + "    ";
                }
                if (SearchRequest.InvTotalFrom != null)
                {
                    _exportSubHeaderText += "Invoice Total From - " + SearchRequest.InvTotalFrom + "    ";
                }
                if (SearchRequest.InvTotalTo != null)
                {
                    _exportSubHeaderText += "Invoice Total To - " + SearchRequest.InvTotalTo + "    ";
                }
                // These values are appended with their default string conversion, not the dd MMM
                // yyyy format used for the status dates above.
                if (SearchRequest.InvoiceFromDate != null)
                {
                    _exportSubHeaderText += "Invoice From Date - " + SearchRequest.InvoiceFromDate + "    ";
                }
                if (SearchRequest.InvoiceToDate != null)
                {
                    _exportSubHeaderText += "Invoice To Date - " + SearchRequest.InvoiceToDate + "    ";
                }
                if (SearchRequest.InvPayDueDate != null)
                {
                    _exportSubHeaderText += "Invoice Pay Due Date - " + SearchRequest.InvPayDueDate + "    ";
                }
            }

            // The collection gets the wrapper's functional currency and travel-type flag from
            // Parameter, or null and false when there is no parameter, plus the entity's as-at
            // amount flag.
            GroupedInvoicesList = new EntityPurchaseLedgerGroupedCollectionViewModel(NavigationContext, (Parameter != null ? (Parameter as AccountingCompanyPreviewWrapperViewModel).FunctionalCurrency : null), (Parameter != null ? (Parameter as AccountingCompanyPreviewWrapperViewModel).IsTravelType : false), SearchRequest.Entity.IsAsAtDateAmount);

            // OnRefreshComplete and OnSelectedItemsChanged both end in RaiseCommandChanges, so the
            // export and filter buttons follow the loaded data and the selection.
            GroupedInvoicesList.OnRefreshComplete += OnRefreshComplete;
            // The service request is a new plain object filled from SearchRequest.Entity.
            // InvExportAsync later reads this same object, so the PDF report uses these values and
            // not whatever is on the form at that time.
            GroupedInvoicesList.PurchaseLedgerSearchRequest = new PurchaseLedgerInvoiceSearchRequest();
            GroupedInvoicesList.PurchaseLedgerSearchRequest.AccountingCompanyId = SearchRequest.Entity.AccountingCompanyId;
            GroupedInvoicesList.PurchaseLedgerSearchRequest.StatusCategory = SearchRequest.Entity.StatusCategory;
            // Dates are rebuilt from year, month and day to drop the time part, so a value at
            // 15:30 becomes midnight of the same day. The as-at date is sent only while its field
            // is visible; otherwise it is null.
            GroupedInvoicesList.PurchaseLedgerSearchRequest.AsAtDate = SearchRequest.IsAtDateVisible && SearchRequest.Entity.AsAtDate != null ? new DateTime(SearchRequest.Entity.AsAtDate.Value.Year, SearchRequest.Entity.AsAtDate.Value.Month, SearchRequest.Entity.AsAtDate.Value.Day) : null;
            GroupedInvoicesList.PurchaseLedgerSearchRequest.CoyCur = _fuctionalCurrency;
            // The effective from and to dates are sent only while the range section is visible,
            // and are also cut to the date.
            GroupedInvoicesList.PurchaseLedgerSearchRequest.FromEffectiveDate = SearchRequest.AreFromToDatesVisible && SearchRequest.Entity.FromEffectiveDate != null ? new DateTime(SearchRequest.Entity.FromEffectiveDate.Value.Year, SearchRequest.Entity.FromEffectiveDate.Value.Month, SearchRequest.Entity.FromEffectiveDate.Value.Day) : null;
            GroupedInvoicesList.PurchaseLedgerSearchRequest.ToEffectiveDate = SearchRequest.AreFromToDatesVisible && SearchRequest.Entity.ToEffectiveDate != null ? new DateTime(SearchRequest.Entity.ToEffectiveDate.Value.Year, SearchRequest.Entity.ToEffectiveDate.Value.Month, SearchRequest.Entity.ToEffectiveDate.Value.Day) : null;
            // The account code is sent only when SearchRequest reports that it applies.
            GroupedInvoicesList.PurchaseLedgerSearchRequest.FromAccountCode = SearchRequest.IsAccountCodeSearchParameterApplicable ? SearchRequest.Entity.FromAccountCode : null;
            GroupedInvoicesList.PurchaseLedgerSearchRequest.IsFetchAccount = true;
            GroupedInvoicesList.PurchaseLedgerSearchRequest.SupplierName = SearchRequest.Entity.SupplierName;
            GroupedInvoicesList.PurchaseLedgerSearchRequest.InvoiceNumber = SearchRequest.Entity.InvoiceNumber;
            GroupedInvoicesList.PurchaseLedgerSearchRequest.InvoiceCurrency = SearchRequest.Entity.InvoiceCurrency;
            GroupedInvoicesList.PurchaseLedgerSearchRequest.InvTotalFrom = SearchRequest.Entity.InvTotalFrom;
            GroupedInvoicesList.PurchaseLedgerSearchRequest.InvTotalTo = SearchRequest.Entity.InvTotalTo;
            // Invoice from and to dates exclude the effective range: while the range is visible
            // they are sent as null, otherwise as their date part.
            GroupedInvoicesList.PurchaseLedgerSearchRequest.InvoiceFromDate = SearchRequest.AreFromToDatesVisible ? null : (SearchRequest.Entity.InvoiceFromDate != null ? SearchRequest.Entity.InvoiceFromDate.Value.Date : null);
            GroupedInvoicesList.PurchaseLedgerSearchRequest.InvoiceToDate = SearchRequest.AreFromToDatesVisible ? null : (SearchRequest.Entity.InvoiceToDate != null ? SearchRequest.Entity.InvoiceToDate.Value.Date : null);
            // The pay due date is sent whenever it is set, whichever date section is visible.
            GroupedInvoicesList.PurchaseLedgerSearchRequest.InvPayDueDate = SearchRequest.Entity.InvPayDueDate != null ? SearchRequest.Entity.InvPayDueDate.Value.Date : null;

            // The as-at amount flag counts only with a visible as-at date, so a date-range search
            // always sends false.
            if (SearchRequest.IsAtDateVisible)
                GroupedInvoicesList.PurchaseLedgerSearchRequest.IsAsAtDateAmount = SearchRequest.Entity.IsAsAtDateAmount;
            else
                GroupedInvoicesList.PurchaseLedgerSearchRequest.IsAsAtDateAmount = false;

            GroupedInvoicesList.OnSelectedItemsChanged += RaiseCommandChanges;
            // Refresh runs last, after both handlers are attached and the request is filled, so
            // the load sees the full criteria and its completion reaches this view model.
            GroupedInvoicesList.Refresh();
        }

        /// <summary>
        /// Needs valid criteria and a selected status, plus the dates of the visible section: both
        /// dates for a range, the as-at date for the as-at view, or none when neither section is
        /// visible. For example, a visible range with only a from date gives false. The checks read
        /// SearchRequest.FromDate, ToDate and AsAtDate, while Search sends the Entity's values.
        /// </summary>
        protected bool CanSearch()
        {
            return (SearchRequest != null && SearchRequest.IsValid && SearchRequest.SelectedClientInvoiceStatus != null
                && (((SearchRequest.AreFromToDatesVisible && SearchRequest.FromDate != null && SearchRequest.ToDate != null) || (SearchRequest.IsAtDateVisible && SearchRequest.AsAtDate != null)) || (SearchRequest.AreFromToDatesVisible == false && SearchRequest.IsAtDateVisible == false))
                );
        }

        /// <summary>
        /// Restores the default criteria, clears the advanced filters and runs a search through the
        /// command. The argument true is not used, because the command wraps a parameterless
        /// method. Refresh also calls this to load the first results.
        /// </summary>
        private void Clear()
        {
            IsAsAtDateAmount = false;
            SearchRequest.SetDefaultParameters();
            SearchRequest.ResetAdvFilters();
            SearchCommand.Execute(true);
        }

        /// <summary>
        /// Handed to SearchRequest by Refresh; does nothing until SearchCommand has been requested
        /// for the first time.
        /// </summary>
        public void RaiseCanSearchCommandExecute()
        {
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Notifications are suspended while each column's filter is cleared, so the grid is
        /// refiltered once at ResumeNotifications rather than once per column. A null grid or
        /// filter list does nothing.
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

        private void OnRefreshComplete()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Only commands that have already been requested are notified; a null field means the
        /// command has not been created yet.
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
        /// True for any grid that is passed, even one that has no filter set.
        /// </summary>
        private bool CanClearFilters(VGridView arg)
        {
            return arg != null;
        }

        /// <summary>
        /// Only a wrapper with an entity resets the tab. It stores the company data, builds a new
        /// search request with validation rules and defaults, clears the account lookup, runs the
        /// first search through Clear, and hides the advanced filters. Any other parameter goes
        /// straight to the base.
        /// </summary>
        public override void Refresh(Object parameter)
        {
            IsAsAtDateAmount = false;
            AccountingCompanyPreviewWrapperViewModel accountingcompanyWrapper = parameter as AccountingCompanyPreviewWrapperViewModel;

            if (accountingcompanyWrapper != null && accountingcompanyWrapper.Entity != null)
            {
                // The file name uses the current culture's short date format, so separators and
                // order depend on the machine, for example "C01_14-03-2024".
                ExportPurchaseLedgerFileName = String.Format(accountingcompanyWrapper.Entity.AccountingCompanyId + "_" + System.DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));
                _coy_Id = String.Empty;
                _coy_Id = accountingcompanyWrapper.Entity.AccountingCompanyId;
                _coyIdShortName = accountingcompanyWrapper.CoyAndCoyNameDisplay;
                _fuctionalCurrency = accountingcompanyWrapper.FunctionalCurrency;
                // The request is bound to the wrapper's company id and chart header id, and gets
                // RaiseCanSearchCommandExecute as its change callback.
                SearchRequest = new PurchaseLedgerSearchRequestViewModel(NavigationContext, accountingcompanyWrapper.Entity.AccountingCompanyId, accountingcompanyWrapper.ChartHeaderId, RaiseCanSearchCommandExecute, true);
                SearchRequest.AddValidationRules();
                SearchRequest.SetDefaultParameters();
                if (SearchRequest.HavingAccountLookup != null)
                {
                    SearchRequest.HavingAccountLookup.Clear();
                }
                Clear();
                // Set after Clear, so the new request's advanced filters are reset once more and
                // the panel starts hidden.
                IsAdvancedFilter = false;
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Does nothing while there is no collection or it is still busy. Otherwise the grid is
        /// stored in _dataGrid, which ExportAsync reads.
        /// </summary>
        private async void Export(VGridView grid)
        {
            if (GroupedInvoicesList != null && !GroupedInvoicesList.IsBusy)
            {
                _dataGrid = grid;
                await ExportAsync();
            }
        }

        /// <summary>
        /// Static, so one value is shared by every instance of this tab; it holds the grid passed
        /// to the latest Export.
        /// </summary>
        private static VGridView _dataGrid;

        private async Task ExportAsync()
        {
            // The name adds the hour, minute and second so that repeated exports on the same day
            // get different names. Example: "GroupedPurchaseLedger_C01_14-03-2024 9-5-7".
            var fileName = String.Format("GroupedPurchaseLedger_{0}_{1} {2}-{3}-{4}", _coy_Id, System.DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second);
            // The title line carries the company display, and the next line carries the criteria
            // text from the last Search.
            var header = String.Format("PURCHASE LEDGER  -  {0} \n {1}", _coyIdShortName, _exportSubHeaderText);
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            // The workbook is written fully into memory, then the stream is rewound to position
            // zero so the download service reads it from the start.
            var stream = new MemoryStream();
            var workbook = ExportGridHelper.CreateWorkbook(_dataGrid, header, false, false);
            formatProvider.Export(workbook, stream);
            stream.Seek(0, SeekOrigin.Begin);
            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The identifier is the file name plus the provider's first supported extension, which
            // is .xlsx for the XLSX provider.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            AddIsBusy();
            String path = null;
            // A cancelled download leaves path null, so no message is shown and no file is opened.
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator()
                                                                                         , new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A non-empty path means the file was saved. It is then opened through the shell with
            // the program tied to its extension.
            if (!String.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Information, "Data exported successfully.");
                Process.Start(path);
            }

        }

        private bool CanInvExport()
        {
            return GroupedInvoicesList != null && GroupedInvoicesList.SelectedItemCount > 0;
        }

        /// <summary>
        /// Any selected row with no SupplierId stops the whole export with an error. Every row
        /// becomes a CDATA CustomerId, and XCData does not accept null, so this check has to come
        /// first.
        /// </summary>
        private void InvExport()
        {
            if (CanInvExport())
            {
                bool nullSuppliers = GroupedInvoicesList.SelectedItems.Any(x => x.SupplierId == null);
                if (!nullSuppliers)
                {
                    StringBuilder sb = new StringBuilder();
                    XElement xmlTree = null;
                    // Builds one CustomerStatement element for each selected row, holding its
                    // supplier id and currency as CustomerId and CurId; two selected rows give a
                    // CustomerStatementGroup with two such children.
                    xmlTree = new XElement("CustomerStatementGroup",
                        from cust in GroupedInvoicesList.SelectedItems
                        select new XElement("CustomerStatement",
                                 new XElement("CustomerId", new XCData(cust.SupplierId)),
                                 new XElement("CurId", new XCData(cust.Currency))
                             ));
                    if (xmlTree != null)
                    {
                        sb.Append(xmlTree.ToString());
                    }

                    // InvExportAsync is async void, so InvExport returns before the report is
                    // queued; errors and results are reported from there.
                    InvExportAsync(sb.ToString());
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "Some selected invoices have supplier missing.");
                }
            }
        }

        /// <summary>
        /// Loads the report definition, fills its parameters from the last search request and the
        /// supplier XML, then queues it. A successful queue is handed on through
        /// SendRequestMessenger.
        /// </summary>
        public async void InvExportAsync(string xml)
        {
            ReportLight reportRequest = null;

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            try
            {
                // The definition is looked up by the key value of ReportMaster.PLSMASR;
                // cancellation leaves reportRequest null, which leads to the "No details found."
                // alert below.
                reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.PLSMASR.GetKeyValue(), token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The report needs both a definition and a search that has already run, because the
            // parameters come from the collection's request object.
            if (reportRequest != null && GroupedInvoicesList != null && GroupedInvoicesList.PurchaseLedgerSearchRequest != null)
            {
                reportRequest.ReportFormat = ReportExportTypes.PDF;

                // A second busy count covers filling the parameters and the queue request; the
                // finally below removes it.
                AddIsBusy();

                // Parameters are matched by substring, so a name only has to contain the marker. A
                // name containing several markers is set by each matching branch in turn, and the
                // last one wins. Names that match none keep their existing value.
                foreach (var item in reportRequest.ReportParameters)
                {
                    if (item.ParameterName.Contains("@sCoyId"))
                        item.ValueToSet = new List<Object>() { GroupedInvoicesList.PurchaseLedgerSearchRequest.AccountingCompanyId };
                    if (item.ParameterName.Contains("@XML_SupplierCurrList"))
                        item.ValueToSet = new List<Object>() { xml };
                    if (item.ParameterName.Contains("@iStatusCategory"))
                        item.ValueToSet = new List<Object>() { GroupedInvoicesList.PurchaseLedgerSearchRequest.StatusCategory.GetKeyValue() };

                    // Date parameters are rebuilt from year, month and day and are sent as a null
                    // DateTime? when absent.
                    if (item.ParameterName.Contains("@dAsAtDate"))
                        item.ValueToSet = new List<Object>() { GroupedInvoicesList.PurchaseLedgerSearchRequest.AsAtDate != null ? new DateTime(GroupedInvoicesList.PurchaseLedgerSearchRequest.AsAtDate.Value.Year, GroupedInvoicesList.PurchaseLedgerSearchRequest.AsAtDate.Value.Month, GroupedInvoicesList.PurchaseLedgerSearchRequest.AsAtDate.Value.Day) : (DateTime?)null };
                    if (item.ParameterName.Contains("@sAccountCode"))
                        item.ValueToSet = new List<Object>() { GroupedInvoicesList.PurchaseLedgerSearchRequest.FromAccountCode };
                    if (item.ParameterName.Contains("@sCurId"))
                        item.ValueToSet = new List<Object>() { GroupedInvoicesList.PurchaseLedgerSearchRequest.InvoiceCurrency };
                    if (item.ParameterName.Contains("@dInvTotalFrom"))
                        item.ValueToSet = new List<Object>() { GroupedInvoicesList.PurchaseLedgerSearchRequest.InvTotalFrom };
                    if (item.ParameterName.Contains("@dInvTotalTo"))
                        item.ValueToSet = new List<Object>() { GroupedInvoicesList.PurchaseLedgerSearchRequest.InvTotalTo };
                    if (item.ParameterName.Contains("@sInvoiceNo"))
                        item.ValueToSet = new List<Object>() { GroupedInvoicesList.PurchaseLedgerSearchRequest.InvoiceNumber };
                    if (item.ParameterName.Contains("@dDueDate"))
                        item.ValueToSet = new List<Object>() { GroupedInvoicesList.PurchaseLedgerSearchRequest.InvPayDueDate != null ? new DateTime(GroupedInvoicesList.PurchaseLedgerSearchRequest.InvPayDueDate.Value.Year, GroupedInvoicesList.PurchaseLedgerSearchRequest.InvPayDueDate.Value.Month, GroupedInvoicesList.PurchaseLedgerSearchRequest.InvPayDueDate.Value.Day) : (DateTime?)null };
                    if (item.ParameterName.Contains("@dInvFromDate"))
                        item.ValueToSet = new List<Object>() { GroupedInvoicesList.PurchaseLedgerSearchRequest.InvoiceFromDate != null ? new DateTime(GroupedInvoicesList.PurchaseLedgerSearchRequest.InvoiceFromDate.Value.Year, GroupedInvoicesList.PurchaseLedgerSearchRequest.InvoiceFromDate.Value.Month, GroupedInvoicesList.PurchaseLedgerSearchRequest.InvoiceFromDate.Value.Day) : (DateTime?)null };
                    if (item.ParameterName.Contains("@dInvToDate"))
                        item.ValueToSet = new List<Object>() { GroupedInvoicesList.PurchaseLedgerSearchRequest.InvoiceToDate != null ? new DateTime(GroupedInvoicesList.PurchaseLedgerSearchRequest.InvoiceToDate.Value.Year, GroupedInvoicesList.PurchaseLedgerSearchRequest.InvoiceToDate.Value.Month, GroupedInvoicesList.PurchaseLedgerSearchRequest.InvoiceToDate.Value.Day) : (DateTime?)null };
                    if (item.ParameterName.Contains("@dEffectiveFromDate"))
                        item.ValueToSet = new List<Object>() { GroupedInvoicesList.PurchaseLedgerSearchRequest.FromEffectiveDate != null ? new DateTime(GroupedInvoicesList.PurchaseLedgerSearchRequest.FromEffectiveDate.Value.Year, GroupedInvoicesList.PurchaseLedgerSearchRequest.FromEffectiveDate.Value.Month, GroupedInvoicesList.PurchaseLedgerSearchRequest.FromEffectiveDate.Value.Day) : (DateTime?)null };
                    if (item.ParameterName.Contains("@dEffectiveToDate"))
                        item.ValueToSet = new List<Object>() { GroupedInvoicesList.PurchaseLedgerSearchRequest.ToEffectiveDate != null ? new DateTime(GroupedInvoicesList.PurchaseLedgerSearchRequest.ToEffectiveDate.Value.Year, GroupedInvoicesList.PurchaseLedgerSearchRequest.ToEffectiveDate.Value.Month, GroupedInvoicesList.PurchaseLedgerSearchRequest.ToEffectiveDate.Value.Day) : (DateTime?)null };

                    // Gets the supplier name when all selected rows share one name, otherwise "All
                    // Suppliers". Three rows for the same supplier give that supplier's name; rows
                    // for two suppliers give "All Suppliers".
                    if (item.ParameterName.Contains("CategDesc"))
                        item.ValueToSet = new List<Object>() { GroupedInvoicesList.SelectedItems.Select((selected) => selected.SupplierName).Distinct().Count() == 1 ? GroupedInvoicesList.SelectedItem.SupplierName : "All Suppliers" };
                    // Gets the status category's description, while @iStatusCategory above gets
                    // its key value.
                    if (item.ParameterName.Contains("InvTypeDesc"))
                        item.ValueToSet = new List<Object>() { GroupedInvoicesList.PurchaseLedgerSearchRequest.StatusCategory.GetDescription() };
                    if (item.ParameterName.Contains("@isAsAtDateAmount"))
                        item.ValueToSet = new List<Object>() { GroupedInvoicesList.PurchaseLedgerSearchRequest.IsAsAtDateAmount };
                }

                _reportRequestId = null;
                try
                {
                    // _reportRequestId is a field and is reset before each request. If this call is
                    // cancelled, it stays empty and the failure message is shown.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A non-empty id means the request was accepted: the user is told it is queued,
                // and the id is sent out as a message.
                if (!String.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Information
                        , "Report print request has been queued for processing.");

                    SendRequestMessenger(_reportRequestId);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error
                        , "The request could not be completed. Please try again.");
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error
                    , "No details found.");
            }
        }

        /// <summary>
        /// Sends a Reload message for a CustomQueueRequest that carries the report id, tagged with
        /// this tab's navigation context id. The request asks for the file to be opened and a
        /// success message to be shown once it is downloaded.
        /// </summary>
        private void SendRequestMessenger(String reportRequestId)
        {
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(new CustomQueueRequest()
            {
                RequestId = reportRequestId,
                OpenDownloadedFile = true,
                ShowFileDownloadedMessage = true,
                SuccessMessage = "Report generated successfully."
            }, ChangeTypes.Reload, NavigationContext.ID));
        }


        /// <summary>
        /// Releases the search request and the collection and drops the cached commands. Reading a
        /// command afterwards builds a new one, but SearchRequest stays null until the next
        /// Refresh.
        /// </summary>
        public override void Cleanup()
        {
            if (_searchRequest != null)
            {
                _searchRequest.Cleanup();
                _searchRequest = null;
            }
            _searchCommand = null;
            _clearCommand = null;
            _exportCommand = null;
            _clearFilterCommand = null;
            _invExportCommand = null;
            _isAsAtDateAmount = false;
            CleanupGroupedInvoiceList();
            base.Cleanup();
        }

        /// <summary>
        /// Cleans up the collection and sets the property to null through Set, which raises a
        /// change notification for GroupedInvoicesList.
        /// </summary>
        private void CleanupGroupedInvoiceList()
        {
            if (GroupedInvoicesList != null)
            {
                GroupedInvoicesList.Cleanup();
                GroupedInvoicesList = null;
            }
        }

        #endregion #METHODS
    }
}
