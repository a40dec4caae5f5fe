/*
 * Shows the audit log of the sales order held in the tab's Parameter, exports the shown grid to an
 * xlsx file and clears the grid's column filters. Refresh drops any current log collection and,
 * when the parameter has both a company id and an order number, builds a new paged collection and
 * starts its load. Each finished load re-evaluates whether the clear-filter command can run. A
 * "RefreshLogsTab" bool message on the default Messenger reruns Refresh with the current
 * Parameter, and Cleanup unregisters it and detaches from the collection.
 */
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Controls;
using System;
using System.IO;
using System.Linq;
using EvraTo.Contracts.Custom.Document;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Resource.Enums;
using System.Diagnostics;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.AuditLogs
{
    public class EntitySalesOrdersAuditLogsTabViewModel : TabItemViewModel<EntitySalesOrdersPreviewViewModel>
    {
        #region Variables

        /// <summary>
        /// Replaced on each Refresh and left null when the parameter lacks a company id or order
        /// number, which Export treats as "still loading".
        /// </summary>
        private EntitySalesOrdersLogsCollectionViewModel _auditLogsList;
        #endregion

        #region Constructors
        public EntitySalesOrdersAuditLogsTabViewModel(INavigationContext context)
            : base(context, "LOGS", false)
        {
            // The token must match the one passed to Unregister in Cleanup, or this instance stays
            // registered with the shared Messenger.
            Messenger.Default.Register<bool>(this, "RefreshLogsTab", RefreshLogs);
        }
        /// <summary>
        /// This constructor uses a design-time context and never registers for the refresh message.
        /// </summary>
        public EntitySalesOrdersAuditLogsTabViewModel()
              : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "LOGS", false)
        {

        }
        #endregion

        #region property

        public EntitySalesOrdersLogsCollectionViewModel AuditLogsList
        {
            get => _auditLogsList;
            set => Set(() => AuditLogsList, ref _auditLogsList, value);
        }
        #endregion

        #region -- Events --

        private RelayCommand<VGridView> _exportCommand;
        /// <summary>
        /// Created on first access; Cleanup nulls the field, so a later access builds a new
        /// command.
        /// </summary>
        public RelayCommand<VGridView> ExportCommand => _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(this.Export));

        private RelayCommand<VGridView> _clearFilterCommand;
        public RelayCommand<VGridView> ClearFilterCommand => _clearFilterCommand ??
            (_clearFilterCommand = new RelayCommand<VGridView>(this.ClearFilters, this.CanClearFilters));

        #endregion

        #region -- Override Methods --

        /// <summary>
        /// The old collection is reset and released before any new load, so the view never shows
        /// logs of a previous order.
        /// </summary>
        public override void Refresh(EntitySalesOrdersPreviewViewModel parameter)
        {
            // Reset Item
            if (AuditLogsList != null)
            {
                AuditLogsList.Reset();
                AuditLogsList = null;
            }
            //Update data

            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.AccountingCompanyId) && !string.IsNullOrWhiteSpace(parameter.OrderNumber))
            {
                GetAuditLogs(parameter.AccountingCompanyId, parameter.OrderNumber);
            }

        }

        private void RefreshLogs(bool isRefresh)
        {
            if (isRefresh)
            {
                // Only a true message reloads; false is ignored.
                Refresh(Parameter);
            }
        }
        #endregion

        #region Private Method

        private void GetAuditLogs(string accountingCompanyId, string orderNumber)
        {
            //prepare view model
            this.AuditLogsList = new EntitySalesOrdersLogsCollectionViewModel(this.NavigationContext, accountingCompanyId, orderNumber);
            this.AuditLogsList.Refresh();
            // Each completed load raises CanExecuteChanged on the clear-filter command, so the
            // view re-checks whether it can run.
            this.AuditLogsList.OnRefreshComplete += this.RaiseCommandChanged;
        }

        private void RaiseCommandChanged()
        {
            // Checks the field, not the property, so a command that was never requested is not
            // created just to be notified.
            if (this._clearFilterCommand != null)
                this.ClearFilterCommand.RaiseCanExecuteChanged();
        }

        #region Export
        private async void Export(VGridView gridView)
        {
            // Export goes ahead only once a collection exists and is not loading; otherwise the
            // user gets a warning and nothing is written.
            if (this.AuditLogsList != null && !this.AuditLogsList.IsBusy)
                await ExportAsync(gridView);
            else
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Please wait for all data to be loaded for Export.");
                return;
            }
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            string fileName = "Sales order Audit Log Report";
            // With company id "01" and order "123" this reads "Order No. 01-123" followed by the
            // company name.
            var header = $"Sales order Audit Log Report\n Order No. {this.Parameter.AccountingCompanyId + "-" + this.Parameter.OrderNumber}   {this.Parameter.AccountingCompanyName}";

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream documentStream = new MemoryStream();
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, showHeader: false, showFooter: false);
            formatProvider.Export(workbook, documentStream);
            // Export leaves the stream at its end; rewinding lets the download read the workbook
            // from its first byte.
            documentStream.Seek(0, SeekOrigin.Begin);
            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = documentStream;
            // SupportedExtensions of XlsxFormatProvider gives ".xlsx", so the identifier is the
            // report name with that extension.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            // The busy flag covers only the download and is cleared even if the download throws.
            string path = null;
            this.AddIsBusy();
            try
            {
                path = await this.VMService.DataService.DocumentService.ProcessDocumentDownload(response, new Common.ViewModel.ProgressIndicator(), new Common.Model.CustomQueueRequest() { HideDownloadedDocumentOnUI = false }) ;
            }
            catch (Exception)
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Data could not be exported.");
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // The path stays null when the download threw, so no success message is shown and
            // nothing is opened.
            if (!string.IsNullOrWhiteSpace(path))
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Data Exported Successfully.");
                // Opens the exported file with the application the system associates with its
                // extension.
                Process.Start(path);
            }
        }
        #endregion

        #region Clear Filter

        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                // Suspending notifications keeps the grid from re-filtering once per cleared
                // column; resuming applies all changes at once.
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (GridViewColumn c in dataGrid.Columns)
                {
                    c.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        private bool CanClearFilters(VGridView arg)
        {
            return arg != null;
        }

        #endregion
        #endregion

        #region -- Operation [Clean Up] --

        /// <summary>
        /// Unregisters the message first so a late refresh can't rebuild the collection during
        /// teardown, then unhooks and cleans up the collection before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "RefreshLogsTab", RefreshLogs);
            if (this._auditLogsList != null)
            {
                this._auditLogsList.OnRefreshComplete -= this.RaiseCommandChanged;
                this._auditLogsList.Cleanup();
                this._auditLogsList = null;
            }
            this._clearFilterCommand = null;
            this._exportCommand = null;
            base.Cleanup();
        }
        #endregion

    }
}
