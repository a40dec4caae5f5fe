/*
 * Drives the sales-quote tab of the project code analysis screen. When Refresh gets a search
 * parameter with a project id and both dates, it copies the company, project and date range into a
 * sales-order collection view model, sets its stage filter to the All stage, and asks it to
 * reload. The grid commands act on the grid passed as the command parameter: one clears every
 * column filter, one exports the grid's bound columns to an in-memory xlsx workbook handed to the
 * document download service, and one opens the sales order view for a row by passing its company
 * id and order number. Collection changes re-evaluate the export and clear-filter commands, and
 * Cleanup releases the collection and drops the cached commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Framework.Common.Module.Helper.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.ProjectCodeAnalysis
{
    public class EntProjectCodeSalesQuoteTabViewModel : TabItemViewModel<EntProjectSearchParameterViewModel>
    {
        #region Property

        /// <summary>
        /// Created on the first qualifying Refresh and reused afterwards; Cleanup calls its Cleanup
        /// and sets it back to null.
        /// </summary>
        private EntProjectSalesOrderCollectionViewModel _projectCodeOrder;

        public EntProjectSalesOrderCollectionViewModel ProjectCodeOrder
        {
            get { return _projectCodeOrder; }
            set { Set(() => ProjectCodeOrder, ref _projectCodeOrder, value); }
        }

        #endregion Property

        #region Command

        private RelayCommand<BaseScrollItem<EntProjectSalesOrderResponseViewModel>> _navigateOrderCommand;

        public RelayCommand<BaseScrollItem<EntProjectSalesOrderResponseViewModel>> NavigateOrderCommand
        {
            // Commands are built on first read and cached until Cleanup sets the fields to null.
            get { return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand<BaseScrollItem<EntProjectSalesOrderResponseViewModel>>(NavigateOrder)); }
        }

        private RelayCommand<VGridView> _clearFilterCommand;

        public RelayCommand<VGridView> ClearFilterCommand
        {
            get { return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters)); }
        }

        private RelayCommand<VGridView> _exportExcelCommand;

        public RelayCommand<VGridView> ExportExcelCommand
        {
            get { return _exportExcelCommand ?? (_exportExcelCommand = new RelayCommand<VGridView>(ExportExcel, CanExport)); }
        }

        #endregion Command

        #region Constructor

        public EntProjectCodeSalesQuoteTabViewModel(INavigationContext navigationContext)
            : base(navigationContext: navigationContext, title: "SALES QUOTES")
        {
        }

        #endregion Constructor

        /// <summary>
        /// Makes bound controls ask CanExport and CanClearFilters again; commands never read yet
        /// are null and skipped.
        /// </summary>
        public void RaiseCommandChanges()
        {
            _exportExcelCommand?.RaiseCanExecuteChanged();
            _clearFilterCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Nothing reloads when the parameter is null, either date is missing or PrjId is blank;
        /// CoyId is not checked.
        /// </summary>
        public override void Refresh(EntProjectSearchParameterViewModel parameter)
        {
            if (parameter != null && parameter.FromDate.HasValue && parameter.ToDate.HasValue && !String.IsNullOrWhiteSpace(parameter.PrjId))
            {
                GetProjectPurchOrderDetail();
            }
        }

        private void NavigateOrder(BaseScrollItem<EntProjectSalesOrderResponseViewModel> orderItem)
        {
            // Company id and order number must both be non-blank, so a row with an empty OrderNo
            // does not navigate.
            if (orderItem != null && orderItem.Entity != null && !String.IsNullOrWhiteSpace(orderItem.Entity.CoyId) && !String.IsNullOrWhiteSpace(orderItem.Entity.OrderNo))
            {
                // The navigation service receives the row as named values under the keys
                // "AccountingCompanyId" and "OrderNumber".
                var p = new Dictionary<string, object>();

                p.Add("AccountingCompanyId", orderItem.Entity.CoyId);
                p.Add("OrderNumber", orderItem.Entity.OrderNo);

                VMService.ModuleNavigationService.SalesInvoicing.EntitySalesOrderNavItemView(p);
            }
        }

        #region clear grid filter

        private bool CanClearFilters(VGridView arg)
        {
            // Both branches evaluate to true, so the command stays enabled; ClearFilters deals
            // with a null grid itself.
            return arg is null ? arg is null : arg is not null;
        }

        private void ClearFilters(VGridView dataGrid)
        {
            // A null grid or missing filter descriptors makes this a no-op.
            if (dataGrid is null || dataGrid.FilterDescriptors is null) return;
            // Suspending notifications while each column clears its filter lets the changes be
            // reported as one batch when notifications resume.
            dataGrid.FilterDescriptors.SuspendNotifications();
            foreach (GridViewColumn c in dataGrid.Columns)
            {
                c.ClearFilters();
            }
            dataGrid.FilterDescriptors.ResumeNotifications();
        }

        #endregion clear grid filter

        /// <summary>
        /// Lets Refresh start the load without awaiting it.
        /// </summary>
        private async void GetProjectPurchOrderDetail()
        {
            await GetAsyncProjectPurchOrderDetail();
        }

        private async Task GetAsyncProjectPurchOrderDetail()
        {
            // Values come from the base class's Parameter property rather than from the argument
            // Refresh checked.
            ProjectCodeOrder ??= new EntProjectSalesOrderCollectionViewModel(NavigationContext);
            ProjectCodeOrder.CoyId = Parameter.CoyId;
            ProjectCodeOrder.PrjId = Parameter.PrjId;
            ProjectCodeOrder.FromDate = Parameter.FromDate;
            ProjectCodeOrder.ToDate = Parameter.ToDate;
            // The stage filter is set to the key of the All stage, so the query is not narrowed to
            // a single stage.
            ProjectCodeOrder.StageId = EnumsHelper.GetKeyValue(EntitySalesOrderStage.All);

            // The reload is requested first; the handler is attached afterwards and command state
            // is re-evaluated once immediately.
            ProjectCodeOrder.Refresh();
            ProjectCodeOrder.CollectionChanged += ItemsOnCollectionChanged;
            RaiseCommandChanges();
        }

        private void ItemsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        #region Export filtered items

        private bool CanExport(VGridView dataGrid)
        {
            // Unlike clearing filters, export needs a grid with at least one item; an empty grid
            // disables it.
            return dataGrid is not null && dataGrid.Items is not null && dataGrid.Items.Count > 0;
        }

        private async void ExportExcel(VGridView dataGrid)
        {
            await ExportAsync(dataGrid);
        }

        /// <summary>
        /// Writes the grid's bound columns as an xlsx workbook into memory and passes the stream to
        /// the download service under a dated name.
        /// </summary>
        private async Task ExportAsync(VGridView dataGrid)
        {
            var header = String.Format("Sales Quotes");
            // Slashes and backslashes in the short date become dashes so the date part cannot
            // split the file name into folders.
            var fileName = String.Format("{0} {1}", header, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();
            // Only bound columns reach the workbook.
            var columns = dataGrid.Columns.OfType<GridViewBoundColumnBase>().Select(c => c).ToList();
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, columns);
            formatProvider.Export(workbook, stream);

            // The stream is rewound so the download service reads from the start.
            stream.Seek(0, SeekOrigin.Begin);

            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The name gets the provider's extension, e.g. "Sales Quotes 01-02-2024.xlsx", with
            // the date in the current culture's short format.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // Busy state covers just the download; because the catch is empty, RemoveIsBusy runs
            // even when the call throws.
            AddIsBusy();
            string path = null;
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest()
                {
                    HideDownloadedDocumentOnUI = false,
                });
            }
            catch (Exception)
            {
            }
            
            RemoveIsBusy();

            // After an exception the path stays null, so nothing is shown; a real path gives an
            // information alert and then opens the file with the shell's default program.
            if (!String.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully.");
                System.Diagnostics.Process.Start(path);
            }
        }

        #endregion Export filtered items

        /// <summary>
        /// Cleans up the collection before dropping it, clears the commands so later reads rebuild
        /// them, then runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_projectCodeOrder != null)
            {
                _projectCodeOrder.Cleanup();
                _projectCodeOrder = null;
            }
            _clearFilterCommand = null;
            _exportExcelCommand = null;
            _navigateOrderCommand = null;
            base.Cleanup();
        }

    }

}
