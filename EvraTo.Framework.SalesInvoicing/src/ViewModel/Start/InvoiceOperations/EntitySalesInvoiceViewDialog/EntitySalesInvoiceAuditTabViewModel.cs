/*
 * Shows the audit log of one entity sales invoice in a tab, and lets the user export the grid to a
 * spreadsheet, print a server-side audit report, or clear the grid filters. Refresh loads the logs
 * for the given invoice header and stores its invoice and company ids, which the print request
 * later uses as report parameters. Printing queues a report and keeps the returned request id. The
 * notification service's queue-response event then calls ReportCreated, which acts only on a
 * response carrying that id. A messenger token triggers a reload, and Cleanup detaches both
 * subscriptions that the runtime constructor adds.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Resource.Controls;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts.Filters;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.EntitySalesInvoiceViewDialog
{
    public class EntitySalesInvoiceAuditTabViewModel : TabItemViewModel<EntitySalesInvoiceHeader>
    {
        /// <summary>
        /// Id returned when the print report was queued; ReportCreated compares each incoming queue
        /// response against it, so only the latest request from this tab is handled.
        /// </summary>
        private string _reportRequestId;
        /// <summary>
        /// Invoice and company ids saved by Refresh for the print report parameters; they stay null
        /// until a non-null header has been refreshed.
        /// </summary>
        private string _invoiceId;
        private string _coyId;

        #region Properties
        /// <summary>
        /// Replaced only when a refresh returns at least one log, so an empty result leaves the
        /// previous list in place.
        /// </summary>
        private List<InvoiceAuditLogDetailWrapperViewModel> _auditLogslist;
        public List<InvoiceAuditLogDetailWrapperViewModel> AuditLogsList
        {
            get { return _auditLogslist; }
            set { Set(() => AuditLogsList, ref _auditLogslist, value); }
        }
        #endregion

        #region Commands
        private RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            get
            {
                // Lazily created; CanPrint enables it only while the list holds items, and Refresh
                // re-raises CanExecute once loading ends.
                return _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint));
            }
        }

        private RelayCommand<VGridView> _clearFilterCommand;
        public RelayCommand<VGridView> ClearFilterCommand
        {
            get { return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters)); }
        }

        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export));
            }
        }

        /// <summary>
        /// Does nothing when no logs are loaded or another operation holds the busy state.
        /// </summary>
        private async void Export(VGridView gridView)
        {
            if (AuditLogsList != null && !IsBusy)
                await ExportAsync(gridView);
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            string fileName = "Entity Invoice Audit Logs Report";
            // For company C01 and invoice INV9 the sheet header reads "C01 - Invoice Id - INV9 -
            // Audit Logs"; it uses the current Parameter, not the ids saved by Refresh.
            string header = this.Parameter.CoyId + " - Invoice Id - " + this.Parameter.InvoiceId + " - Audit Logs";
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            MemoryStream stream = new MemoryStream();
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false, false);
            formatProvider.Export(workbook, stream);
            // Export leaves the stream position at its end, so it is rewound before the download
            // service reads the bytes.
            stream.Seek(0, SeekOrigin.Begin);
            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The provider's first supported extension is appended to give the saved file its
            // name.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            string path = null;
            AddIsBusy();
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new Common.ViewModel.ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                RemoveIsBusy();
            }
            // A blank path means no file was produced, so no success alert appears and nothing is
            // opened.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Exported successfully.");
                Process.Start(path);
            }
        }
        /// <summary>
        /// Notifications are suspended while each column's filter is cleared, so the grid gets one
        /// change notice on resume instead of one per column.
        /// </summary>
        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (var c in dataGrid.Columns)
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

        /// <summary>
        /// Design-time constructor: it fills the list with sample rows and registers no messenger
        /// or notification handlers.
        /// </summary>
        public EntitySalesInvoiceAuditTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "LOGS", false)
        {
            if (IsInDesignMode)
            {
                AuditLogsList = GetDummyData();
            }
        }
        public EntitySalesInvoiceAuditTabViewModel(INavigationContext context)
            : base(context, "LOGS", false)
        {
            Messenger.Default.Register<string>(this, "Refresh Sales Invoice Memo Tab Token", MemoCreated);
            // This handler stays on the notification service until Cleanup removes it, and it
            // keeps this instance reachable until then.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        public override async void Refresh(EntitySalesInvoiceHeader parameter)
        {
            if (!this.IsInDesignMode)
            {
                // The previous token is released and a new one created before the call, so the
                // load is tied to a fresh token; a cancellation is swallowed and only clears the
                // busy state.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    if (parameter != null)
                    {
                        _invoiceId = parameter.InvoiceId;
                        _coyId = parameter.CoyId;
                        var logs = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceTemporaryAuditLog(parameter.InvoiceId, token);
                        if (logs != null && logs.Any())
                        {
                            AuditLogsList = logs.Select(x => new InvoiceAuditLogDetailWrapperViewModel(x, NavigationContext)).ToList();
                        }
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // Reading PrintCommand creates it if needed, so its CanExecute is always
                // re-raised; the filter command is re-raised only if it already exists.
                if (this.PrintCommand != null)
                    this.PrintCommand.RaiseCanExecuteChanged();

                if (this._clearFilterCommand != null)
                    this.ClearFilterCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanPrint()
        {
            return _auditLogslist != null && _auditLogslist.Count > 0;
        }

        private void Print()
        {
            // The task is not awaited; busy state and alerts are handled inside the async method.
            var t = PrintEntitySalesInvoiceAuditReportAsync();
        }

        private async Task PrintEntitySalesInvoiceAuditReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // Looks up the report definition by the key of the audit report enum value; a null
                // result shows the "No details found." alert.
                var reportRequest = await
                  VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.EntitySalesInvoiceAudit), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Attach;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Parameters are matched by a case-sensitive substring of their name; a
                        // blank invoice or company id is sent as an empty string, and the fleet
                        // parameter is always empty.
                        if (reportParameter.ParameterName.Contains("@Invoiceid"))
                        {
                            reportParameter.ValueToSet = new List<object>(new[] { string.IsNullOrWhiteSpace(_invoiceId) ? String.Empty : _invoiceId });
                        }
                        if (reportParameter.ParameterName.Contains("@COY_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>(new[] { string.IsNullOrWhiteSpace(_coyId) ? String.Empty : _coyId });
                        }
                        if (reportParameter.ParameterName.Contains("@FLEET_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>(new[] { string.Empty });
                        }
                    }
                    // The id is kept in a field because the generated report arrives later through
                    // ReportCreated, not as this call's result.
                    _reportRequestId = await
                        VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                    if (string.IsNullOrEmpty(_reportRequestId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Info, "Report print request has been queued for processing."); ;
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Two fixed sample rows dated four and three days back, shown only in the designer.
        /// </summary>
        private List<InvoiceAuditLogDetailWrapperViewModel> GetDummyData()
        {
            var items = new List<InvoiceAuditLogDetailWrapperViewModel>();
            //Add sample
            items.Add(new InvoiceAuditLogDetailWrapperViewModel
            {
                Action = "Currency Change from GBP to USD",
                Event = "Change to",
                LogDate = DateTime.Now.AddDays(-4),
                LogDateUTC = TimeZoneInfo.ConvertTimeToUtc(DateTime.Now.AddDays(-4)),
                UpdatedBy = "Jordan Hale",
                UpdatorRole = "Accountant"
            });

            items.Add(new InvoiceAuditLogDetailWrapperViewModel
            {
                Action = "Approved from Pending state",
                Event = "Approved",
                LogDate = DateTime.Now.AddDays(-3),
                LogDateUTC = TimeZoneInfo.ConvertTimeToUtc(DateTime.Now.AddDays(-3)),
                UpdatedBy = "Morgan Reed",
                UpdatorRole = "Senior Accountant"
            });

            return items;
        }

        /// <summary>
        /// Reloads with the current Parameter when the messenger delivers the registered token
        /// text.
        /// </summary>
        private void MemoCreated(string message)
        {
            if (message == "Refresh Sales Invoice Memo Tab Token")
            {
                Refresh(Parameter);
            }
        }

        private void ReportCreated(object sender, CustomQueueResponse reportGenerationMessage)
        {
            // The outer check already requires the file to exist, so the failure alert appears
            // only for this request's response when its file exists and IsSuccess is false.
            if (reportGenerationMessage != null && reportGenerationMessage.ResponseId == _reportRequestId && File.Exists(reportGenerationMessage.FilePath))
            {
                if (reportGenerationMessage.IsSuccess && File.Exists(reportGenerationMessage.FilePath))
                {
                    Process.Start(reportGenerationMessage.FilePath);
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Report generated successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Failed to generate report.");
                }
            }
        }
        #region Cleanup
        /// <summary>
        /// Clears the list and drops the commands, then unsubscribes from the messenger and the
        /// notification service before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (this._auditLogslist != null)
            {
                this._auditLogslist.Clear();
                this._auditLogslist = null;
            }

            _printCommand = null;
            _exportCommand = null;
            _clearFilterCommand = null;
            Messenger.Default.Unregister<string>(this, "Refresh Sales Invoice Memo Tab Token", MemoCreated);
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
            base.Cleanup();
        }
        #endregion
    }
}
