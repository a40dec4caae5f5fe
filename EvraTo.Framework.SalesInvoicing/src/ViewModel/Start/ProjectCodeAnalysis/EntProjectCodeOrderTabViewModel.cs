/*
 * Drives the tab titled "SALES ORDER" in the project analysis screen. When the shared search
 * parameter has both dates and a project id, Refresh copies company, project and date range into a
 * reused sales order collection. It also fixes the stage to the FollowUp key and reloads the
 * collection. Collection changes re-evaluate whether the clear-filter and export commands can run.
 * The navigate command opens the sales order view for a grid row. Clearing removes every column
 * filter in one batch, and export turns the grid into an xlsx workbook for download. Cleanup
 * releases the child collection and all three cached commands.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.Document;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Framework.Common.Module.Helper.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.ProjectCodeAnalysis
{
    /// <summary>
    /// ViewModel for the Project Sales Order Analysis
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.Module.Patterns.Tabs.TabItemViewModel&lt;EvraTo.Framework.SalesInvoicing.ViewModel.Start.ProjectCodeAnalysis.EntProjectSearchParameterViewModel&gt;" />
    public class EntProjectCodeOrderTabViewModel : TabItemViewModel<EntProjectSearchParameterViewModel>
    {
        /// <summary>
        /// Created on the first load and reused by later loads; Cleanup cleans it up and sets it to
        /// null.
        /// </summary>
        private EntProjectSalesOrderCollectionViewModel _projectCodeOrder;
        private RelayCommand<BaseScrollItem<EntProjectSalesOrderResponseViewModel>> _navigateOrderCommand;
        private RelayCommand<VGridView> _clearFilterCommand;
        private RelayCommand<VGridView> _exportExcelCommand;

        public EntProjectSalesOrderCollectionViewModel ProjectCodeOrder
        {
            get => _projectCodeOrder;
            set => Set(() => ProjectCodeOrder, ref _projectCodeOrder, value);
        }

        /// <summary>
        /// The navigate command has no can-execute delegate, so it is always enabled, and
        /// NavigateOrder drops rows that lack the required data.
        /// </summary>
        public RelayCommand<BaseScrollItem<EntProjectSalesOrderResponseViewModel>> NavigateOrderCommand =>
                _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand<BaseScrollItem<EntProjectSalesOrderResponseViewModel>>(NavigateOrder));

        /// <summary>
        /// Both grid commands are built lazily and cached; the view passes the grid itself as the
        /// command parameter.
        /// </summary>
        public RelayCommand<VGridView> ClearFilterCommand => _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters));

        public RelayCommand<VGridView> ExportExcelCommand => _exportExcelCommand ?? (_exportExcelCommand = new RelayCommand<VGridView>(ExportExcel, CanExport));

        #region Default/Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EntProjectCodeOrderTabViewModel" /> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public EntProjectCodeOrderTabViewModel(INavigationContext navigationContext) : base(navigationContext, "SALES ORDER", false)
        {
        }

        #endregion

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public void RaiseCommandChanges()
        {
            // Only the grid commands are notified; the navigate command has no condition to
            // re-evaluate.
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
            if(parameter != null && parameter.FromDate.HasValue && parameter.ToDate.HasValue && !string.IsNullOrWhiteSpace(parameter.PrjId))
                GetProjectPurchOrderDetail();
        }

        private void NavigateOrder(BaseScrollItem<EntProjectSalesOrderResponseViewModel> orderItem)
        {
            // A blank company id or order number stops navigation, because the target view needs
            // both keys to find the order.
            if (orderItem?.Entity != null && !string.IsNullOrWhiteSpace(orderItem.Entity.CoyId) && !string.IsNullOrWhiteSpace(orderItem.Entity.OrderNo))
            {
                // The keys "AccountingCompanyId" and "OrderNumber" name the values handed to the
                // sales order view; renaming either key on one side would break the lookup.
                var parameter = new Dictionary<string, object>
                {
                    {"AccountingCompanyId", orderItem.Entity.CoyId},
                    {"OrderNumber",orderItem.Entity.OrderNo}
                };
                VMService.ModuleNavigationService.SalesInvoicing.EntitySalesOrderNavItemView(parameter);
            }
        }

        private bool CanClearFilters(VGridView arg)
        {
            // Both branches yield true, so the button is enabled for any argument, null included;
            // ClearFilters does the null check.
            return arg == null ? arg == null : true;
        }

        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Suspending notifications lets every column clear its filter, then the grid
                // refilters once on resume instead of once per column.
                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (var item in dataGrid.Columns)
                {
                    item.ClearFilters();
                }

                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Refresh starts this without awaiting it; the task it awaits contains no await, so the
        /// reload finishes before this method returns.
        /// </summary>
        private async void GetProjectPurchOrderDetail()
        {
            await GetAsyncProjectPurchOrderDetail();
        }

        private async Task GetAsyncProjectPurchOrderDetail()
        {
            if (ProjectCodeOrder == null)
            {
                ProjectCodeOrder = new EntProjectSalesOrderCollectionViewModel(NavigationContext);
            }

            // The search values are copied before Refresh so the reload uses the current
            // parameter; CoyId is copied even though Refresh did not check it.
            ProjectCodeOrder.CoyId = Parameter.CoyId;
            ProjectCodeOrder.PrjId = Parameter.PrjId;
            ProjectCodeOrder.FromDate = Parameter.FromDate;
            ProjectCodeOrder.ToDate = Parameter.ToDate;
            // Unlike the other fields, the stage does not come from the search parameter; every
            // load of this tab uses the key that EnumsHelper gives for the FollowUp stage.
            ProjectCodeOrder.StageId = EnumsHelper.GetKeyValue(EntitySalesOrderStage.FollowUp);

            ProjectCodeOrder.Refresh();
            ProjectCodeOrder.CollectionChanged += ItemsOnCollectionChanged;

            // Re-evaluated directly as well, so the buttons track the reloaded collection even
            // when no collection change is raised.
            RaiseCommandChanges();
        }

        private void ItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaiseCommandChanges();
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
            var header = $"Sales Order";
            var fileName = $"{header} {DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")}";
            var formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();
            // Only columns deriving from GridViewBoundColumnBase are passed to ExportGridHelper;
            // other column types do not appear in the sheet.
            var columns = dataGrid.Columns.OfType<GridViewBoundColumnBase>().Select(c => c).ToList();
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, columns);

            formatProvider.Export(workbook, stream);

            // The provider writes to the end of the stream; seeking back to the start lets the
            // download service read the whole workbook.
            stream.Seek(0, SeekOrigin.Begin);

            // The identifier joins the header, the short date with slashes turned into dashes, and
            // the provider's first supported extension, such as "Sales Order <short date>.xlsx".
            var response = new ShipSureDocumentDownloadResponse { ByteStream = stream, Identifier = fileName + formatProvider.SupportedExtensions.First() };

            // AddIsBusy and RemoveIsBusy bracket the download; because exceptions are caught,
            // RemoveIsBusy is reached on failure too.
            AddIsBusy();

            string filePathAndName = null;

            try
            {
                // A thrown exception is swallowed and leaves filePathAndName null, so the method
                // then skips the alert and the launch.
                filePathAndName = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception)
            {
            }

            RemoveIsBusy();

            // The alert and Process.Start run only for a non-blank path, so the file is opened
            // only after a download that returned a location.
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
            // The child's own Cleanup runs before the field is nulled; all three command fields
            // are then cleared, so later accesses build new commands.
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
        #endregion
    }
}
