/*
 * Drives the purchase-order tab of the project code analysis screen. When Refresh gets a search
 * parameter with a project id and both dates, it copies the company, project and date range into a
 * collection view model, creating it on first use, and asks it to reload. The grid commands act on
 * whichever grid the view passes as the command parameter: one clears every column filter, one
 * exports the grid's bound columns to an in-memory xlsx workbook and hands it to the document
 * download service, and one opens the procurement item view for a row. Changes to the collection
 * re-evaluate the export and clear-filter commands, and Cleanup releases the collection and drops
 * the cached commands.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.ProjectCodeAnalysis
{
    public class EntProjectCodePurchaseOrderTabViewModel : TabItemViewModel<EntProjectSearchParameterViewModel>
    {
        #region Property

        /// <summary>
        /// Created on the first qualifying Refresh and reused by later ones; Cleanup calls its
        /// Cleanup and sets it back to null.
        /// </summary>
        private EntProjectPurchOrderCollectionViewModel _projectCodePurchOrder;
        public EntProjectPurchOrderCollectionViewModel ProjectCodePurchOrder
        {
            get { return _projectCodePurchOrder; }
            set { Set(() => ProjectCodePurchOrder, ref _projectCodePurchOrder, value); }
        }

        #endregion Property

        #region Command

        private RelayCommand<BaseScrollItem<EntProjectPurchaseOrderResponseViewModel>> _navigateOrderCommand;

        public RelayCommand<BaseScrollItem<EntProjectPurchaseOrderResponseViewModel>> NavigateOrderCommand
        {
            // Each command is built on first read and cached; after Cleanup clears the field, the
            // next read builds a new instance.
            get { return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand<BaseScrollItem<EntProjectPurchaseOrderResponseViewModel>>(NavigateOrder)); }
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

        public EntProjectCodePurchaseOrderTabViewModel(INavigationContext navigationContext)
            : base(navigationContext: navigationContext, title: "PURCHASE ORDER")
        {
        }

        #endregion Constructor

        /// <summary>
        /// Makes bound controls ask CanExport and CanClearFilters again; a command that has never
        /// been read is still null and is skipped.
        /// </summary>
        public void RaiseCommandChanges()
        {
            _exportExcelCommand?.RaiseCanExecuteChanged();
            _clearFilterCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// A null parameter, a missing FromDate or ToDate, or a blank PrjId (for example "  ")
        /// leaves the loaded data unchanged; CoyId is not checked here.
        /// </summary>
        public override void Refresh(EntProjectSearchParameterViewModel parameter)
        {
            if (parameter != null && parameter.FromDate.HasValue && parameter.ToDate.HasValue && !String.IsNullOrWhiteSpace(parameter.PrjId))
            {
                GetProjectPurchOrderDetail();                
            }
        }

        private void NavigateOrder(BaseScrollItem<EntProjectPurchaseOrderResponseViewModel> purchaseOrder)
        {
            // Needs a row entity with non-null OrderNo and CoyId; empty strings are not rejected
            // by this check.
            if (purchaseOrder != null && purchaseOrder.Entity != null && purchaseOrder.Entity.OrderNo != null && purchaseOrder.Entity.CoyId != null)
            {
                VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(purchaseOrder.Entity.OrderNo, purchaseOrder.Entity.CoyId);
            }
        }

        private void ItemsOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Lets Refresh start the load without awaiting it.
        /// </summary>
        private async void GetProjectPurchOrderDetail()
        {
            await GetAsyncProjectPurchOrderDetail();
        }

        private async Task GetAsyncProjectPurchOrderDetail()
        {
            // Values are read from the base class's Parameter property, not from the argument
            // checked in Refresh.
            ProjectCodePurchOrder ??= new EntProjectPurchOrderCollectionViewModel(NavigationContext);
            ProjectCodePurchOrder.CoyId = Parameter.CoyId;
            ProjectCodePurchOrder.PrjId = Parameter.PrjId;
            ProjectCodePurchOrder.FromDate = Parameter.FromDate;
            ProjectCodePurchOrder.ToDate = Parameter.ToDate;

            // The reload is requested first; then the handler is attached and the command state is
            // re-evaluated once right away.
            ProjectCodePurchOrder.Refresh();
            ProjectCodePurchOrder.CollectionChanged += ItemsOnCollectionChanged;
            RaiseCommandChanges();
        }

        #region clear grid filter

        private bool CanClearFilters(VGridView arg)
        {
            // Both branches evaluate to true, so the command stays enabled; a null grid is handled
            // inside ClearFilters.
            return arg is null ? arg is null : arg is not null;
        }

        private void ClearFilters(VGridView dataGrid)
        {
            // A null grid or a grid without filter descriptors is left alone.
            if (dataGrid is null || dataGrid.FilterDescriptors is null) return;
            // Notifications are suspended while each column clears its filter and resumed once
            // afterwards, so the filter changes are reported as one batch.
            dataGrid.FilterDescriptors.SuspendNotifications();
            foreach (GridViewColumn c in dataGrid.Columns)
            {
                c.ClearFilters();
            }
            dataGrid.FilterDescriptors.ResumeNotifications();
        }

        #endregion clear grid filter

        #region Export filtered items
        private bool CanExport(VGridView dataGrid)
        {
            // Export is enabled for any non-null grid, including one with no rows.
            return dataGrid is not null;
        }

        private async void ExportExcel(VGridView dataGrid)
        {
            await ExportAsync(dataGrid);
        }

        /// <summary>
        /// Builds the workbook from the grid's bound columns, writes it as xlsx into memory and
        /// hands the stream to the download service under a dated file name.
        /// </summary>
        private async Task ExportAsync(VGridView dataGrid)
        {
            var header = String.Format("Purchase Order");
            // Slashes and backslashes in the short date become dashes, so the date cannot add path
            // separators to the file name.
            var fileName = String.Format("{0} {1}", header, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"));
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();
            // Only bound columns are passed on; other column types are left out of the workbook.
            var columns = dataGrid.Columns.OfType<GridViewBoundColumnBase>().Select(c => c).ToList();
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, columns);
            formatProvider.Export(workbook, stream);

            // Rewinds the stream so the download service reads the workbook from its first byte.
            stream.Seek(0, SeekOrigin.Begin);

            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // Extension comes from the provider, e.g. "Purchase Order 01-02-2024" plus ".xlsx";
            // the date part follows the current culture's short date format.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // The busy indicator covers only the download call; because the catch swallows any
            // exception, RemoveIsBusy still runs.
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

            // A null or blank path, which is the case after an exception, ends the export without
            // a message; otherwise the user is told and the file is opened with the shell's
            // default program.
            if (!String.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully.");            
                System.Diagnostics.Process.Start(path);                
            }
        }

        #endregion Export filtered items

        /// <summary>
        /// Cleans up the collection before dropping it and clears the commands so they are rebuilt
        /// if read again, then runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_projectCodePurchOrder != null)
            {
                _projectCodePurchOrder.Cleanup();
                _projectCodePurchOrder = null;
            }
            _clearFilterCommand = null;
            _exportExcelCommand = null;
            _navigateOrderCommand = null;
            base.Cleanup();
        }

    }
}
