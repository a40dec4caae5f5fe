using System;
using System.Collections.Generic;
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
    /// Represents a view model for the project code sales invoice tab item with support for asynchronous loading.
    /// </summary>
    public class EntProjectCodeInvoiceTabViewModel : TabItemViewModel<EntProjectSearchParameterViewModel>
    {
        #region Member Variables..

        /// <summary>
        /// Exposes the 'ProjectCodeInvoice' property..
        /// </summary>
        private EntProjectSalesInvoiceCollectionViewModel _projectCodeInvoice;

        /// <summary>
        /// Exposes the 'NavigateOrderCommand' property..
        /// </summary>
        private RelayCommand<BaseScrollItem<EntProjectSalesInvoiceResponseViewModel>> _navigateOrderCommand;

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
        /// Exposes the 'ProjectCodeInvoice' property..
        /// </summary>
        public EntProjectSalesInvoiceCollectionViewModel ProjectCodeInvoice
        {
            // Null until the first valid Refresh, so bindings see no collection until a project
            // and both dates are supplied.
            get { return _projectCodeInvoice; }
            set { Set(() => ProjectCodeInvoice, ref _projectCodeInvoice, value); }
        }

        /// <summary>
        /// Exposes the 'NavigateOrderCommand' command..
        /// </summary>
        public RelayCommand<BaseScrollItem<EntProjectSalesInvoiceResponseViewModel>> NavigateOrderCommand
        {
            // Built on first access and cached; Cleanup clears it so a later access builds a new
            // one.
            get { return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand<BaseScrollItem<EntProjectSalesInvoiceResponseViewModel>>(NavigateOrder)); }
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
        /// Initializes a new instance of the <see cref="EntProjectCodeInvoiceTabViewModel" /> class.
        /// </summary>
        /// <param name="navigationContext">The Navigation context.</param>
        public EntProjectCodeInvoiceTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "SALES INVOICE", false)
        {
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public void RaiseCommandChanges()
        {
            // The commands exist only after a binding has read them, hence the null-conditional
            // calls.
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
            // Requires both dates and a non-blank project id; otherwise the existing rows stay
            // unchanged.
            if (parameter != null && parameter.FromDate.HasValue && parameter.ToDate.HasValue && !string.IsNullOrWhiteSpace(parameter.PrjId))
            {
                GetProjectPurchOrderDetail();
            }
        }

        /// <summary>
        /// Navigates the order.
        /// </summary>
        /// <param name="orderItem">The order item.</param>
        private void NavigateOrder(BaseScrollItem<EntProjectSalesInvoiceResponseViewModel> orderItem)
        {
            // Both the source company id and the sales order number must be non-blank, since both
            // go into the navigation parameters.
            if (orderItem != null && orderItem.Entity != null && !string.IsNullOrWhiteSpace(orderItem.Entity.SrcCoyId) && !string.IsNullOrWhiteSpace(orderItem.Entity.SalesOrderNo))
            {
                // The keys "AccountingCompanyId" and "OrderNumber" are how the sales order view
                // receives its target, so they must match what that view reads.
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("AccountingCompanyId", orderItem.Entity.SrcCoyId);
                param.Add("OrderNumber", orderItem.Entity.SalesOrderNo);

                VMService.ModuleNavigationService.SalesInvoicing.EntitySalesOrderNavItemView(param);
            }
        }

        /// <summary>
        /// Determines whether this instance [can clear filters] the specified ar.
        /// </summary>
        /// <param name="arg">The ar.</param>
        private bool CanClearFilters(VGridView arg)
        {
            // True whether the argument is null or not, so the clear-filter command is never
            // disabled.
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
                // Clearing inside a suspended block gives the grid a single filter refresh rather
                // than one per column.
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (var c in dataGrid.Columns)
                {
                    c.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Loads the project sales invoices.
        /// </summary>
        private async void GetProjectPurchOrderDetail()
        {
            // Async void starts the load from synchronous Refresh; an exception in the awaited
            // task is not handled here.
            await GetAsyncProjectPurchOrderDetail();
        }

        /// <summary>
        /// Gets the project sales invoices asynchronously.
        /// </summary>
        private async Task GetAsyncProjectPurchOrderDetail()
        {
            // Created once and then reused so the grid keeps binding to the same collection across
            // refreshes.
            if (ProjectCodeInvoice == null)
            {
                ProjectCodeInvoice = new EntProjectSalesInvoiceCollectionViewModel(NavigationContext);
            }

            // Project, company and date range are set before Refresh, so the reload uses the
            // complete new criteria.
            ProjectCodeInvoice.CoyId = Parameter.CoyId;
            ProjectCodeInvoice.PrjId = Parameter.PrjId;
            ProjectCodeInvoice.FromDate = Parameter.FromDate;
            ProjectCodeInvoice.ToDate = Parameter.ToDate;
            ProjectCodeInvoice.Refresh();
            // Default to When Users Filter the Items the properties will need to reflect
            ProjectCodeInvoice.CollectionChanged -= ItemsOnCollectionChanged;
            ProjectCodeInvoice.CollectionChanged += ItemsOnCollectionChanged;
            // Covers reloads that leave the item count the same and so raise no collection event.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Items the on collection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs" /> instance containing the event data.</param>
        private void ItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any change in the rows re-evaluates whether export and clear-filter can run.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance [can export] the specified data grid.
        /// </summary>
        /// <param name="dataGrid">The data grid.</param>
        private bool CanExport(VGridView dataGrid)
        {
            // Enabled for any non-null grid, including one with no rows.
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
            var header = string.Format("Sales Invoice");
            // The date uses the current culture's short format, e.g. "Sales Invoice 31-01-2024",
            // with '/' and '\' turned into '-'.
            var fileName = string.Format("{0} {1}", header, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));

            // Get the workbook format from the provider..                            
            var formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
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
            // The provider's first supported extension, ".xlsx", is appended to the dated name.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // Try and process the results..
            AddIsBusy();
            // Null after a failed download, which prevents the success alert and the file opening.
            string path = null;
            try
            {
                var queueRequest = new Common.Model.CustomQueueRequest();
                queueRequest.HideDownloadedDocumentOnUI = false;

                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), queueRequest);

            }
            catch (Exception) { }
            RemoveIsBusy();

            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Data exported successfully.");
                // Starts the shell's default application for the saved workbook.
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
            // The collection's own Cleanup runs before the reference and its event subscription
            // are dropped.
            if (_projectCodeInvoice != null)
            {
                _projectCodeInvoice.Cleanup();
                _projectCodeInvoice = null;
            }

            // Cleared so a reused instance builds new commands through the lazy getters.
            _clearFilterCommand = null;
            _exportExcelCommand = null;
            _navigateOrderCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
