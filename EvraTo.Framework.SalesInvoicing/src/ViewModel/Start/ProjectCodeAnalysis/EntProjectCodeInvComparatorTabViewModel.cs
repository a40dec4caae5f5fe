/*
 * Runs the purchase comparator tab of the project code analysis screen. Refresh takes a search
 * parameter and, when a project and both dates are present, copies the stored Parameter's company,
 * project and dates into a comparator collection that it creates once, then reloads it. Grid
 * commands work on the VGridView passed from the view: one opens a row's procurement item, one
 * clears column filters, and one writes the bound columns to an xlsx workbook and downloads it.
 * After a load and on each later collection change, the export and clear-filter commands re-check
 * whether they can run.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.ProjectCodeAnalysis
{
    public class EntProjectCodeInvComparatorTabViewModel : TabItemViewModel<EntProjectSearchParameterViewModel>
    {
        #region Properties
        /// <summary>
        /// Created on the first load and reused by later refreshes; only its filter fields change
        /// between loads.
        /// </summary>
        private EntProjectPurchInvComparatorCollectionViewModel _projectCodeComparator;

        public EntProjectPurchInvComparatorCollectionViewModel ProjectCodeComparator
        {
            get => _projectCodeComparator;
            set => Set(() => ProjectCodeComparator, ref _projectCodeComparator, value);
        }

        #endregion

        #region Commands

        private RelayCommand<BaseScrollItem<EntProjectPurchInvComparatorResponseViewModel>> _navigateOrderCommand;
        /// <summary>
        /// Each command is built lazily on first read; Cleanup nulls the fields.
        /// </summary>
        public RelayCommand<BaseScrollItem<EntProjectPurchInvComparatorResponseViewModel>> NavigateOrderCommand => _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand<BaseScrollItem<EntProjectPurchInvComparatorResponseViewModel>>(NavigateOrder));

        private GalaSoft.MvvmLight.Command.RelayCommand<VGridView> _clearFilterCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand<VGridView> ClearFilterCommand => _clearFilterCommand ?? (_clearFilterCommand = new GalaSoft.MvvmLight.Command.RelayCommand<VGridView>(ClearFilters, CanClearFilters));

        private GalaSoft.MvvmLight.Command.RelayCommand<VGridView> _exportExcelCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand<VGridView> ExportExcelCommand => _exportExcelCommand ?? (_exportExcelCommand = new GalaSoft.MvvmLight.Command.RelayCommand<VGridView>(ExportExcel, CanExport));
        #endregion

        #region Constructor

        public EntProjectCodeInvComparatorTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "PURCHASE COMPARATOR", false)
        {
        }

        #endregion
        #region Methods

        /// <summary>
        /// Asks both grid commands to re-run their CanExecute checks. A command that has not been
        /// read yet is skipped, since it will evaluate fresh when it is first created.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (this._exportExcelCommand != null)
            {
                this._exportExcelCommand.RaiseCanExecuteChanged();
            }
            if (this._clearFilterCommand != null)
            {
                this._clearFilterCommand.RaiseCanExecuteChanged();
            }
        }

        public override void Refresh(EntProjectSearchParameterViewModel parameter)
        {
            // A parameter missing the project or either date leaves the current grid contents
            // untouched.
            if (parameter != null && parameter.FromDate != null && parameter.ToDate != null && !string.IsNullOrWhiteSpace(parameter.PrjId))
            {
                GetProjectPurchOrderDetail();
            }
        }

        private void NavigateOrder(BaseScrollItem<EntProjectPurchInvComparatorResponseViewModel> purchaseOrder)
        {
            // Navigation needs both the order number and the company id; a row lacking either does
            // nothing.
            if (purchaseOrder != null && purchaseOrder.Entity != null && purchaseOrder.Entity.OrderNumber != null && purchaseOrder.Entity.CoyId != null)
            {
                VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(purchaseOrder.Entity.OrderNumber, purchaseOrder.Entity.CoyId);
            }
        }

        private void ItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.RaiseCommandChanges();
        }

        #region NewMethods

        /// <summary>
        /// The async void wrapper lets Refresh start the load without awaiting it.
        /// </summary>
        private async void GetProjectPurchOrderDetail()
        {
            await GetAsyncProjectPurchOrderDetail();
        }

        private async Task GetAsyncProjectPurchOrderDetail()
        {
            // The collection is created here rather than in the constructor, so a tab that is
            // never refreshed never builds one.
            if (ProjectCodeComparator == null)
            {
                ProjectCodeComparator = new EntProjectPurchInvComparatorCollectionViewModel(this.NavigationContext );
            }

            // The values come from the Parameter property rather than from the argument checked in
            // Refresh.
            ProjectCodeComparator.CoyId = Parameter.CoyId;
            ProjectCodeComparator.PrjId = Parameter.PrjId;
            ProjectCodeComparator.FromDate = Parameter.FromDate;
            ProjectCodeComparator.ToDate = Parameter.ToDate;

            ProjectCodeComparator.Refresh();
            // After this subscription, any change to the comparator's items re-evaluates the
            // export and clear-filter commands.
            ProjectCodeComparator.CollectionChanged += ItemsOnCollectionChanged;
            RaiseCommandChanges();
        }

        #endregion Methods
        #region IExcelExport

        /// <summary>
        /// Both branches return true, so the command is enabled whether or not a grid is passed.
        /// </summary>
        private bool CanClearFilters(VGridView arg)
        {
            if (arg == null)
            {
                return arg == null ? true : false;
            }
            else
            {
                return arg != null ? true : false;
            }
        }

        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Notifications are suspended while each column's filters are cleared, then
                // resumed once, so the change is applied as a single batch.
                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (GridViewColumn column in dataGrid.Columns)
                {
                    column.ClearFilters();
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
            var header = string.Format("Purchase Comparator");
            // The file name uses the short date, for example "Purchase Comparator 05-03-2024", and
            // the extension is appended below.
            var fileName = $"{header}" + " " + $"{DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")}";
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();
            // Only bound columns are exported; template or unbound columns are left out of the
            // workbook.
            IList<GridViewBoundColumnBase> columns = dataGrid.Columns.OfType<GridViewBoundColumnBase>().Select(c => c).ToList();
            Workbook workbook = EvraTo.Framework.Common.Module.Helper.Data.ExportGridHelper.CreateWorkbook(dataGrid, header, columns);

            // The workbook is written into the memory stream, which is then rewound so the
            // download reads from its first byte.
            formatProvider.Export(workbook, stream);
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The identifier is the file name plus the provider's first supported extension, which
            // for XlsxFormatProvider is ".xlsx".
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // The busy indicator is shown only around the download. An exception in the download
            // is caught and leaves path null, so no alert is shown and no file is opened.
            AddIsBusy();
            string path = null;
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception)
            {
            }
            RemoveIsBusy();
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully.");
                // Opens the saved file with the program that the operating system associates with
                // its extension.
                System.Diagnostics.Process.Start(path);
            }
        }

        #endregion

        #endregion

        #region Cleanup

        /// <summary>
        /// The comparator collection is cleaned up before the base so its own resources are
        /// released first; the command fields are nulled so they are rebuilt if read again.
        /// </summary>
        public override void Cleanup()
        {
            if (_projectCodeComparator != null)
            {
                _projectCodeComparator.Cleanup();
                _projectCodeComparator = null;
            }
            _clearFilterCommand = null;
            _exportExcelCommand = null;
            _navigateOrderCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
