/*
 * Drives the tab titled "NON PO INVOICE" in the project analysis screen. Refresh checks the shared
 * search parameter, copies its company, project and date range into a reused invoice collection
 * view model, and reloads that collection. Changes to the collection re-evaluate whether the
 * clear-filter and export commands can run. Both commands receive the grid from the view. Clearing
 * removes every column filter in one batch. Export builds an xlsx workbook from the grid, passes
 * it to the document service for download, then alerts and opens the saved file. Cleanup releases
 * the child collection and the cached commands.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data.FinanceOverview;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;


namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.ProjectCodeAnalysis
{
    /// <summary>
    /// ViewModel for the Project Non PO Invoice Analysis
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.Module.Patterns.Tabs.TabItemViewModel&lt;EvraTo.Framework.SalesInvoicing.ViewModel.Start.ProjectCodeAnalysis.EntProjectSearchParameterViewModel&gt;" />
    public class EntProjectCodeNonPoInvoiceViewModel : TabItemViewModel<EntProjectSearchParameterViewModel>
    {
        /// <summary>
        /// Child collection created on the first load and reused by later loads; Cleanup sets it
        /// back to null.
        /// </summary>
        private EntProjectNonPoInvoiceCollectionViewModel _projectCodeInvHeader;
        private RelayCommand<VGridView> _clearFilterCommand;
        private RelayCommand<VGridView> _exportExcelCommand;

        public EntProjectNonPoInvoiceCollectionViewModel ProjectCodeInvHeader
        {
            get => _projectCodeInvHeader;
            set => Set(() => ProjectCodeInvHeader, ref _projectCodeInvHeader, value);
        }

        /// <summary>
        /// Built on first access and cached in the field; once Cleanup nulls the field, the next
        /// access builds a new instance.
        /// </summary>
        public RelayCommand<VGridView> ClearFilterCommand => _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters));

        public RelayCommand<VGridView> ExportExcelCommand => _exportExcelCommand ?? (_exportExcelCommand = new RelayCommand<VGridView>(ExportExcel, CanExport));

        #region Default/Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EntProjectCodeNonPoInvoiceViewModel" /> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public EntProjectCodeNonPoInvoiceViewModel(INavigationContext navigationContext) : base(navigationContext, "NON PO INVOICE", false)
        {
        }

        #endregion

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public void RaiseCommandChanges()
        {
            // The null-conditional calls skip commands the view has not requested yet, so no
            // command is created just to be notified.
            _exportExcelCommand?.RaiseCanExecuteChanged();
            _clearFilterCommand?.RaiseCanExecuteChanged();
        }

        #region Base Implementation

        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override void Refresh(EntProjectSearchParameterViewModel parameter)
        {
            //This will refresh the grid records.. Passing the data for lazy loading.            
            if (parameter != null && parameter.FromDate.HasValue && parameter.ToDate.HasValue && !string.IsNullOrWhiteSpace(parameter.PrjId))
                GetProjectHeaderDetail();
        }

        /// <summary>
        /// Opens the procurement item view only when the entity, its order number and its company
        /// id are all present.
        /// </summary>
        private void NavigateOrder(BaseScrollItem<EntProjectPurchInvoiceResponseViewModel> purchaseOrder)
        {
            if (purchaseOrder?.Entity != null && purchaseOrder.Entity.OrderNumber != null && purchaseOrder.Entity.CoyId != null)
            {
                VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(purchaseOrder.Entity.OrderNumber, purchaseOrder.Entity.CoyId);
            }
        }

        private void ItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Refresh starts this without awaiting it; the inner task contains no await, so its work
        /// finishes before this call returns.
        /// </summary>
        private async void GetProjectHeaderDetail()
        {
            await GetAsyncProjectPurchOrderDetail();
        }

        private async Task GetAsyncProjectPurchOrderDetail()
        {
            // The collection is created once and kept, so later searches reload the same instance
            // instead of replacing the bound property.
            if (ProjectCodeInvHeader == null)
            {
                ProjectCodeInvHeader = new EntProjectNonPoInvoiceCollectionViewModel(NavigationContext);
            }

            // The filter values are copied before Refresh so the reload uses the current search;
            // CoyId is passed on even though Refresh never checked it.
            ProjectCodeInvHeader.CoyId = Parameter.CoyId;
            ProjectCodeInvHeader.PrjId = Parameter.PrjId;
            ProjectCodeInvHeader.FromDate = Parameter.FromDate;
            ProjectCodeInvHeader.ToDate = Parameter.ToDate;

            ProjectCodeInvHeader.Refresh();
            ProjectCodeInvHeader.CollectionChanged += ItemsOnCollectionChanged;

            // Also re-evaluated here, so the command states match the reloaded collection even if
            // no collection change is raised.
            RaiseCommandChanges();
        }

        private bool CanClearFilters(VGridView arg)
        {
            // Both branches yield true, so the clear command is enabled for any argument, null
            // included; ClearFilters does its own null check.
            return arg == null ? arg == null : true;
        }

        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Suspending notifications batches the per-column clears, so the grid refilters
                // once on resume rather than once per column.
                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (var item in dataGrid.Columns)
                {
                    item.ClearFilters();
                }

                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        private bool CanExport(VGridView dataGrid)
        {
            return dataGrid != null;
        }

        private async void ExportExcel(VGridView dataGrid)
        {
            await ExportAsync(dataGrid);
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            var header = $"Non PO Invoice";
            // The file name uses the local short date format, with '/' and '\' turned into '-'.
            var fileName = $"{header} {DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")}";
            var formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();
            // Only columns that derive from GridViewBoundColumnBase reach the workbook; other
            // column types are left out of the export.
            var columns = dataGrid.Columns.OfType<GridViewBoundColumnBase>().Select(c => c).ToList();
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, columns);

            formatProvider.Export(workbook, stream);

            // Export leaves the position at the end of the stream; rewinding lets the download
            // service read the workbook from its first byte.
            stream.Seek(0, SeekOrigin.Begin);

            // SupportedExtensions.First() appends the xlsx extension, giving an identifier such as
            // "Non PO Invoice <short date>.xlsx".
            var response = new ShipSureDocumentDownloadResponse { ByteStream = stream, Identifier = fileName + formatProvider.SupportedExtensions.First() };

            AddIsBusy();

            string filePathAndName = null;

            try
            {
                // Any exception from the download is caught and leaves filePathAndName null, so
                // RemoveIsBusy still runs and no alert or launch follows.
                filePathAndName = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception)
            {
            }

            RemoveIsBusy();

            // A blank path means the download failed or returned nothing; only a real path gets
            // the alert and is passed to Process.Start.
            if (!string.IsNullOrWhiteSpace(filePathAndName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully.");
                Process.Start(filePathAndName);
            }
        }

        #endregion


        #region Cleanup
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, 
        /// or resetting unmanaged resources.
        /// </summary>
        public override void Cleanup()
        {
            // The child is cleaned up before its reference is dropped, so its own resources are
            // released; nulling the command fields makes any later access build new commands.
            if (_projectCodeInvHeader != null)
            {
                _projectCodeInvHeader.Cleanup();
                _projectCodeInvHeader = null;
            }

            _clearFilterCommand = null;
            _exportExcelCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
