using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.ProjectCodeAnalysis
{
    /// <summary>
    /// Represents a view model for the project code purchase invoice tab item with support for asynchronous loading.
    /// </summary>
    public class EntProjectCodeInvHeaderTabViewModel : TabItemViewModel<EntProjectSearchParameterViewModel>
    {
        #region Member Variables..

        /// <summary>
        /// Exposes the 'ProjectCodeInvHeader' property..
        /// </summary>
        private EntProjectPurchInvoiceCollectionViewModel _projectCodeInvHeader;

        /// <summary>
        /// Exposes the 'NavigateOrderCommand' property..
        /// </summary>
        private RelayCommand<BaseScrollItem<EntProjectPurchInvoiceResponseViewModel>> _navigateOrderCommand;

        /// <summary>
        /// Exposes the 'ClearFilterCommand' property..
        /// </summary>
        private RelayCommand<VGridView> _clearFilterCommand;

        /// <summary>
        /// Exposes the 'ExportExcelCommand' property..
        /// </summary>
        private RelayCommand<VGridView> _exportExcelCommand;

        #endregion

        #region Public Properties..

        /// <summary>
        /// Exposes the 'ProjectCodeInvHeader' property..
        /// </summary>
        public EntProjectPurchInvoiceCollectionViewModel ProjectCodeInvHeader
        {
            // Null until the first valid Refresh, so bindings to the grid see no collection before
            // a project and both dates are chosen.
            get { return _projectCodeInvHeader; }
            set { Set(() => ProjectCodeInvHeader, ref _projectCodeInvHeader, value); }
        }

        /// <summary>
        /// Exposes the 'NavigateOrderCommand' command..
        /// </summary>
        public RelayCommand<BaseScrollItem<EntProjectPurchInvoiceResponseViewModel>> NavigateOrderCommand
        {
            // Created lazily on first access and reused, so every binding shares one instance
            // until Cleanup sets it back to null.
            get { return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand<BaseScrollItem<EntProjectPurchInvoiceResponseViewModel>>(NavigateOrder)); }
        }

        /// <summary>
        /// Exposes the 'ClearFilterCommand' command..
        /// </summary>
        public RelayCommand<VGridView> ClearFilterCommand
        {
            get { return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters)); }
        }

        /// <summary>
        /// Exposes the 'ExportExcelCommand' command..
        /// </summary>
        public RelayCommand<VGridView> ExportExcelCommand
        {
            get { return _exportExcelCommand ?? (_exportExcelCommand = new RelayCommand<VGridView>(ExportExcel, CanExport)); }
        }

        #endregion

        #region Constructor..

        /// <summary>
        /// Initializes a new instance of the <see cref="EntProjectCodeInvHeaderTabViewModel" /> class.
        /// </summary>
        /// <param name="navigationContext">The Navigation context.</param>
        public EntProjectCodeInvHeaderTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "PURCHASE INVOICE", false)
        {
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public void RaiseCommandChanges()
        {
            // Null-conditional because the commands exist only after a binding has read their
            // properties; before that there is nothing to notify.
            _exportExcelCommand?.RaiseCanExecuteChanged();
            _clearFilterCommand?.RaiseCanExecuteChanged();
        }

        #endregion

        #region Public Methods..

        /// <summary>
        /// Refreshes this view model with the specified query parameter.
        /// </summary>
        /// <param name="parameter">The query parameter.</param>
        public override void Refresh(EntProjectSearchParameterViewModel parameter)
        {
            // Loads only when both dates and a non-blank project id are present; any other
            // parameter leaves the current rows as they are.
            if (parameter != null && parameter.FromDate.HasValue && parameter.ToDate.HasValue && !string.IsNullOrWhiteSpace(parameter.PrjId))
            {
                GetProjectHeaderDetail();
            }
        }

        /// <summary>
        /// Navigates the order.
        /// </summary>
        /// <param name="purchaseOrder">The order item.</param>
        private void NavigateOrder(BaseScrollItem<EntProjectPurchInvoiceResponseViewModel> purchaseOrder)
        {
            // Both the order number and the company id are needed to open the procurement view, so
            // a row missing either is ignored.
            if (purchaseOrder != null && purchaseOrder.Entity != null && purchaseOrder.Entity.OrderNumber != null && purchaseOrder.Entity.CoyId != null)
            {
                VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(purchaseOrder.Entity.OrderNumber, purchaseOrder.Entity.CoyId);
            }
        }

        /// <summary>
        /// Items the on collection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs" /> instance containing the event data.</param>
        private void ItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Adding or removing rows re-queries CanExecute, so export and clear-filter buttons
            // stay in step with the data.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Loads the project purchase invoices.
        /// </summary>
        private async void GetProjectHeaderDetail()
        {
            // Async void is here only to start the load from the synchronous Refresh; exceptions
            // from the awaited task are not caught.
            await GetAsyncProjectPurchOrderDetail();
        }

        /// <summary>
        /// Gets the project purchase invoices asynchronously.
        /// </summary>
        private async Task GetAsyncProjectPurchOrderDetail()
        {
            // The collection is created once and reused on later refreshes, so the grid keeps the
            // same source and only its contents change.
            if (ProjectCodeInvHeader == null)
            {
                ProjectCodeInvHeader = new EntProjectPurchInvoiceCollectionViewModel(NavigationContext);
            }

            // All four criteria are copied before Refresh so the query runs with the new project,
            // company and dates together, not a mix of old and new.
            ProjectCodeInvHeader.CoyId = Parameter.CoyId;
            ProjectCodeInvHeader.PrjId = Parameter.PrjId;
            ProjectCodeInvHeader.FromDate = Parameter.FromDate;
            ProjectCodeInvHeader.ToDate = Parameter.ToDate;
            ProjectCodeInvHeader.Refresh();
            // Default to When Users Filter the Items the properties will need to reflect
            ProjectCodeInvHeader.CollectionChanged -= ItemsOnCollectionChanged;
            ProjectCodeInvHeader.CollectionChanged += ItemsOnCollectionChanged;
            // Raised once after loading, because a reload that leaves the row count unchanged may
            // never fire CollectionChanged.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance [can clear filters] the specified ar.
        /// </summary>
        /// <param name="arg">The ar.</param>
        private bool CanClearFilters(VGridView arg)
        {
            // Evaluates true for both null and non-null, so clearing filters is always enabled.
            return arg == null ? arg == null : arg != null;
        }

        /// <summary>
        /// Clears the filters.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Suspending notifications lets every column be cleared with one refresh on resume
                // instead of one per column.
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (var c in dataGrid.Columns)
                {
                    c.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Determines whether this instance [can export] the specified data grid.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        private bool CanExport(VGridView dataGrid)
        {
            // Export is enabled as soon as a grid is passed, even if it has no rows; an empty grid
            // produces a workbook with no data.
            return dataGrid != null;
        }

        /// <summary>
        /// Exports the excel.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        private async void ExportExcel(VGridView dataGrid)
        {
            await ExportAsync(dataGrid);
        }

        /// <summary>
        /// Exports to excel asynchronously.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        private async Task ExportAsync(VGridView dataGrid)
        {
            // The Filename along with the headers..
            var header = string.Format("Purchase Invoice");
            // The name carries the date in the current culture's short format, e.g. "Purchase
            // Invoice 31-01-2024", with '/' and '\' turned into '-'.
            var fileName = string.Format("{0} {1}", header, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));

            // Get the workbook format from the provider..                            
            var formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            // The workbook goes to memory first and is handed to the document service as a stream,
            // not written straight to disk.
            System.IO.Stream stream = new System.IO.MemoryStream();

            // Gets the Columns..
            var columns = dataGrid.Columns.OfType<GridViewBoundColumnBase>().Select(c => c).ToList();

            // Create workbook based on data..
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, columns);

            // Export to the respective format..
            formatProvider.Export(workbook, stream);

            // Reset the Position..
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            // Get the Response..
            var response = new EvraTo.Contracts.Custom.Document.ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The extension comes from the XLSX provider, so the identifier becomes the dated name
            // plus ".xlsx".
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // Try and process the results..
            AddIsBusy();
            // Stays null if the download throws, which skips the success message and the file
            // opening below.
            string path = null;
            try
            {
                var queueRequest = new Common.Model.CustomQueueRequest();
                queueRequest.HideDownloadedDocumentOnUI = false;

                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), queueRequest);

            }
            catch (Exception) { }
            // Runs after the try block whether or not the download succeeded, so busy state is
            // always released here.
            RemoveIsBusy();

            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Data exported successfully.");
                // Opens the saved file with the shell's default handler for .xlsx.
                System.Diagnostics.Process.Start(path);
            }
        }

        #endregion

        #region Overridable Methods..

        /// <summary>
        /// Performs any clean up operations.
        /// </summary>
        public override void Cleanup()
        {
            // Cleans up the collection before dropping it; the CollectionChanged handler goes with
            // it because the object is discarded.
            if (_projectCodeInvHeader != null)
            {
                _projectCodeInvHeader.Cleanup();
                _projectCodeInvHeader = null;
            }

            // Nulling the commands makes the lazy getters create fresh ones if this view model is
            // used again.
            _clearFilterCommand = null;
            _exportExcelCommand = null;
            _navigateOrderCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
