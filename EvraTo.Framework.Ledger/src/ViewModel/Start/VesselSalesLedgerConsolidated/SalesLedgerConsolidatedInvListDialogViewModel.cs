/*
 * Shows the consolidated sales invoices for one search request and lets the user clear the grid
 * filters or export the grid to an xlsx file. Refresh takes a navigation dictionary, reads the
 * request stored under "GroupInvoiceRequest", sets the title, currency and outstanding-amount
 * visibility, and builds the invoice collection. When that collection finishes loading, both
 * commands re-check whether they can run, so Export becomes available only after the grid has
 * rows. Export builds the workbook in memory, passes it to the document service and opens the
 * saved file. Cleanup releases the collection and drops the cached commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;
using GalaSoft.MvvmLight.Command;
using System.Diagnostics;

namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselSalesLedgerConsolidated
{
    public class SalesLedgerConsolidatedInvListDialogViewModel : BaseNavigationViewModel
    {
        #region Properties

        private SalesLedgerConsolidatedInvCollection _salesLedgerInvoiceList;
        public SalesLedgerConsolidatedInvCollection SalesLedgerInvoiceList
        {
            get => _salesLedgerInvoiceList;
            set => Set(() => SalesLedgerInvoiceList, ref _salesLedgerInvoiceList, value);
        }

        private string _functionalCurrency;
        public string FunctionalCurrency
        {
            get => _functionalCurrency;
            set => Set(() => FunctionalCurrency, ref _functionalCurrency, value);
        }

        /// <summary>
        /// True for every status category except FullyReceived, as set in Refresh.
        /// </summary>
        private bool _isOutstandingAmountVisible;
        public bool IsOutstandingAmountVisible
        {
            get => _isOutstandingAmountVisible;
            set => Set(() => IsOutstandingAmountVisible, ref _isOutstandingAmountVisible, value);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Both commands are created on first access and then cached; their CanExecute state is
        /// re-raised by SalesLedgerInvoiceListOnRefresh.
        /// </summary>
        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand
            => _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export, CanExport));

        private RelayCommand<VGridView> _clearFilterCommand;
        public RelayCommand<VGridView> ClearFilterCommand
            => _clearFilterCommand ?? (
            _clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters));

        #endregion

        #region Constructor

        public SalesLedgerConsolidatedInvListDialogViewModel()
            : base("Invoice List", "Invoice List", (BaseIconViewModel)null)
        {
        }

        #endregion Constructor

        #region Override Event

        protected override void Refresh(object parameter)
        {
            // Any other parameter type, or a missing or mistyped "GroupInvoiceRequest" entry,
            // skips all setup; base.Refresh still runs.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> dictObj = parameter as Dictionary<string, object>;
                SalesGroupedInvoiceConsolidatedSearchRequest request = null;

                if (dictObj.ContainsKey("GroupInvoiceRequest") && dictObj["GroupInvoiceRequest"] is SalesGroupedInvoiceConsolidatedSearchRequest)
                {
                    request = (SalesGroupedInvoiceConsolidatedSearchRequest)dictObj["GroupInvoiceRequest"];
                    // The company id is appended to the current title; for example, "Invoice List"
                    // with id "ABC" becomes "Invoice List - ABC".
                    Title = Title + " - " + request.AccountingCompanyId;
                    IsOutstandingAmountVisible = request.StatusCategory != SalesInvoiceStatusViewCategory.FullyReceived;
                    FunctionalCurrency = request.FunctionalCurrency;

                    // A new collection is built on each qualifying Refresh and subscribed to, so
                    // that the completion of its load re-enables the commands.
                    SalesLedgerInvoiceList = new SalesLedgerConsolidatedInvCollection(NavigationContext);
                    SalesLedgerInvoiceList.SetRequest(request);
                    SalesLedgerInvoiceList.OnRefreshComplete += SalesLedgerInvoiceListOnRefresh;

                    // Data is loaded only when the request names a customer; otherwise the list
                    // stays empty, and Export stays disabled because the grid has no items.
                    if (!string.IsNullOrWhiteSpace(request.CustomerId)) { SalesLedgerInvoiceList.Refresh(); }
                }
            }

            base.Refresh(parameter);
        }

        #endregion

        #region Methods

        public void ViewInvoice(SalesInvoiceConsolidatedDetailViewModel selecteditem)
        {
        }

        public bool CanViewInvoice() { return true; }

        #endregion

        #region Event

        private void SalesLedgerInvoiceListOnRefresh()
        {
            // The null-conditional calls cover commands the view has not requested yet.
            _exportCommand?.RaiseCanExecuteChanged();
            _clearFilterCommand?.RaiseCanExecuteChanged();
        }

        private bool CanClearFilters(VGridView dataGrid) => dataGrid != null;
        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Notifications are suspended so that clearing each column does not re-filter the
                // grid once per column; they resume once after the loop.
                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (GridViewColumn column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }

                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Requires at least one grid item; this is re-evaluated when the collection's refresh
        /// completes.
        /// </summary>
        private bool CanExport(VGridView dataGrid) => dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0;
        /// <summary>
        /// Wraps ExportAsync so the command's void delegate can start it.
        /// </summary>
        private async void Export(VGridView dataGrid) => await ExportAsync(dataGrid);
        private async Task ExportAsync(VGridView dataGrid)
        {
            // Hour, minute and second are written without padding, so 9:05:07 gives the suffix
            // "957". Slashes in the date are replaced with "-" to keep the name usable as a file
            // name.
            string fileName = string.Format("{0} {1} {2}{3}{4}", Title, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            var header = string.Format(Title, new object[] { });
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();

            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false, false);
            formatProvider.Export(workbook, stream);

            // The stream is rewound after writing so the download reads the workbook from its
            // first byte rather than from the end.
            stream.Seek(0, SeekOrigin.Begin);

            // The identifier is the file name followed by the xlsx provider's first supported
            // extension.
            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse
            {
                ByteStream = stream,
                Identifier = fileName + formatProvider.SupportedExtensions.First()
            };

            // Busy is removed once the download returns or fails; a failure is reported to the
            // user and leaves the path empty.
            AddIsBusy();
            string path = null;
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception ex)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, ex.Message);
            }
            finally
            {
                RemoveIsBusy();
            }

            // A path exists only when the download succeeded; after an exception it stays null and
            // nothing is opened.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Exported successfully.");
                // Starting a process with a file path opens the file in its associated
                // application.
                Process.Start(path);
            }
        }

        #endregion

        #region Deconstructor

        /// <summary>
        /// Cleans up and releases the collection, then drops the cached commands, so later access
        /// to the command properties creates fresh instances.
        /// </summary>
        public override void Cleanup()
        {
            if (_salesLedgerInvoiceList != null)
            {
                _salesLedgerInvoiceList.Cleanup();
                _salesLedgerInvoiceList = null;
            }

            if (_exportCommand != null)
            {
                _exportCommand = null;
            }

            if (_clearFilterCommand != null)
            {
                _clearFilterCommand = null;
            }

            base.Cleanup();
        }

        #endregion Deconstructor
    }
}
