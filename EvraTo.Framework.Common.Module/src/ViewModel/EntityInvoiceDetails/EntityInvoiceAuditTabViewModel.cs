/*
 * Shows the audit log of one invoice in a tab and lets the user print, export or clear the grid
 * filters. Refresh starts a load keyed by the header's accounting company and voucher number
 * without awaiting it, and a "RefreshEntityMemo" message reloads the same invoice. Print looks up
 * the audit-log report definition, fills its company and voucher parameters, queues it and sends
 * the returned request id through the messenger. Export builds an xlsx workbook from the grid and
 * saves it through the document service. Loading and printing each release the current
 * cancellation token before creating a new one, so they share one current token.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails
{
    partial class EntityInvoiceAuditTabViewModel : TabItemViewModel<EntityInvoiceHeader>
    {
        /// <summary>
        /// Kept as a field and cleared at the start of each print, so only the id from the
        /// current print is checked.
        /// </summary>
        private string _reportRequestId;
        /// <summary>
        /// Wrappers over the fetched log entries; the grid binds to them, and whether the list has
        /// entries decides if Print and ClearFilters can run.
        /// </summary>
        private List<InvoiceAuditLogDetailWrapperViewModel> _auditLogslist;

        private RelayCommand _printCommand;
        RelayCommand<VGridView> _clearFilterCommand;
        RelayCommand<VGridView> _exportCommand;

        public List<InvoiceAuditLogDetailWrapperViewModel> AuditLogsList
        {
            get => _auditLogslist;
            set
            {
                Set(ref _auditLogslist, value);
            }
        }

        /// <summary>
        /// CanPrint is evaluated again only when RaiseCanExecuteChanged is called after a load.
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ??
           (_printCommand = new RelayCommand(Print, CanPrint));

        public RelayCommand<VGridView> ClearFilterCommand => _clearFilterCommand ??
            (_clearFilterCommand = new RelayCommand<VGridView>(ClearFilters, CanClearFilters));

        public RelayCommand<VGridView> ExportCommand => _exportCommand ??
           (_exportCommand = new RelayCommand<VGridView>(Export));

        /// <summary>
        /// Parameterless constructor for the designer: it fills two sample rows only in design mode
        /// and registers no messenger handler.
        /// </summary>
        public EntityInvoiceAuditTabViewModel() : base(NavigationContext.DesignContext(), "LOGS", false)
        {
            if (IsInDesignMode)
            {
                this.AuditLogsList = new List<InvoiceAuditLogDetailWrapperViewModel>
                {
                    new InvoiceAuditLogDetailWrapperViewModel
                    {
                        Action = "Currency Change from GBP to USD", Event = "Change to", LogDate = (DateTime.Now.AddDays(-4)), LogDateUTC =  TimeZoneInfo.ConvertTimeToUtc(DateTime.Now.AddDays(-4)), UpdatedBy = "John Smith", UpdatorRole ="Accountant"
                    } ,
                    new InvoiceAuditLogDetailWrapperViewModel
                    {
                        Action = "Approved from Pending state", Event = "Approved",  LogDate = (DateTime.Now.AddDays(-3)), LogDateUTC =  TimeZoneInfo.ConvertTimeToUtc(DateTime.Now.AddDays(-3)),UpdatedBy = "Jane Doe", UpdatorRole = "Senior Accountant"
                    }
                };
            }
        }

        public EntityInvoiceAuditTabViewModel(INavigationContext context) : base(context, "LOGS",false)
        {
            // Listens for string messages sent with the "RefreshEntityMemo" token; Cleanup must
            // unregister with the same token and handler to remove this registration.
            Messenger.Default.Register<string>(this, "RefreshEntityMemo", MemoCreated);
        }

        public override void Refresh(EntityInvoiceHeader parameter)
        {
            if (parameter != null)
            {
                // The load is not awaited, so Refresh returns at once and the list arrives later;
                // a null parameter leaves the current list unchanged.
                _ = GetInvoiceAuditLogAsync(parameter);
            }
        }

        /// <summary>
        /// A new memo is written to the invoice's audit log, so the log of the current invoice is
        /// loaded again.
        /// </summary>
        private void MemoCreated(string message)
        {
            // The message body must match the token text as well; any other string sent on this
            // token is ignored.
            if (message == "RefreshEntityMemo")
            {
                Refresh(Parameter);
            }
        }

        private async Task GetInvoiceAuditLogAsync(EntityInvoiceHeader parameter)
        {
            List<InvoiceAuditLogDetail> auditLogs = null;

            this.AddIsBusy();
            // The previous token is released before a new one is made, so this load's token
            // becomes the current one.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            try
            {
                auditLogs = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceAuditLog(new GetInvoiceAuditLogRequest() { AccountingCompanyId = parameter.AccountingCompanyID, VoucherNumber = parameter.VoucherNumber,FetchVesInvAuditLogs =false }, token);
            }
            catch (OperationCanceledException)
            {
                // Do nothing in case of cancel.
            }
            finally
            {
                this.RemoveIsBusy();
            }
            
            // A null or empty result leaves AuditLogsList unchanged.
            if (auditLogs != null && auditLogs.Any())
                AuditLogsList = auditLogs.Select(x => new InvoiceAuditLogDetailWrapperViewModel(x, base.NavigationContext)).ToList();

            // The null checks skip commands that were never read; raising re-runs CanPrint and
            // CanClearFilters against the new list.
            _printCommand?.RaiseCanExecuteChanged();
            _clearFilterCommand?.RaiseCanExecuteChanged();
        }

        private bool CanPrint() => AuditLogsList != null && AuditLogsList.Any();

        private void Print()
        {
            // Fire-and-forget, as Refresh does; PrintAsync handles busy state and cancellation.
            _ = PrintAsync();
        }

        private bool CanClearFilters(VGridView dataGrid) => AuditLogsList != null && AuditLogsList.Any();
        private async Task PrintAsync()
        {
            _reportRequestId = null;
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            try
            {
                // Looks up the report definition by the file-name key of the audit-log report; a
                // null result means no definition was found.
                var reportRequest = await this.VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.FinanceInvoiceAuditLogsReport.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.PDF;
                    // Names are matched by substring, so any parameter whose name contains
                    // "@coyid" gets the company id and any containing "@voucherno" gets the
                    // voucher number.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@coyid"))
                        {
                            reportParameter.ValueToSet = new List<object> { Parameter.AccountingCompanyID };
                        }
                        if (reportParameter.ParameterName.Contains("@voucherno"))
                        {
                            reportParameter.ValueToSet = new List<object> { Parameter.VoucherNumber };
                        }
                    }
                    // The returned id names the queued report request; an empty id is reported as
                    // a failure in the finally block.
                    _reportRequestId = await this.VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    // The id is still null here, so the finally block also shows the
                    // report-generation warning after this one.
                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing in case of cancel.
            }
            finally
            {
                this.RemoveIsBusy();

                // Runs in finally, so a cancelled request still reaches this check and shows the
                // error.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Error occurred while generating report, please try again later.");
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                    // Sends the id tagged with this navigation context's ID and asks for the file
                    // to be opened and a message shown once it is downloaded.
                    SendRequestMessenger(_reportRequestId);
                }
            }

        }

        void SendRequestMessenger(string reportRequestId)
        {
            var customQueueRequest = new CustomQueueRequest()
            {
                RequestId = reportRequestId,
                OpenDownloadedFile = true,
                ShowFileDownloadedMessage = true,
                SuccessMessage = "Report generated successfully."
            };

            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(customQueueRequest, ChangeTypes.ModelUpdated, base.NavigationContext.ID));
        }

        private async void Export(VGridView gridView)
        {
            // Export is skipped before any list has been assigned and while any busy operation is
            // running.
            if (AuditLogsList != null && !IsBusy)
            {
                await ExportAsync(gridView);
            }
        }
        private async Task ExportAsync(VGridView dataGrid)
        {
            var fileName = "Entity Invoice Audit Logs Report";
            // With company "C01" and voucher "123" the sheet header reads "C01 - Voucher No. 123 -
            // Audit Logs".
            var header = Parameter.AccountingCompanyID + " - Voucher No. " + Parameter.VoucherNumber + " - Audit Logs";
            var formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            var stream = new MemoryStream();
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false, false);
            formatProvider.Export(workbook, stream);
            // The stream is rewound after writing so the document service reads the workbook from
            // its first byte.
            stream.Seek(0, SeekOrigin.Begin);

            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // File name plus the first extension the xlsx provider supports.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            string path = null;
            AddIsBusy();
            try
            {
                // Any exception, not only cancellation, is caught here and shown as a warning;
                // path then stays null and nothing is opened.
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Error occurred while exporting, please try again later.");
            }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Exported successfully.");
                Process.Start(path);
            }
        }

        private void ClearFilters(VGridView dataGrid)
        {
            if (dataGrid?.FilterDescriptors != null)
            {
                // Notifications are suspended while each column clears its filters and resumed
                // once, so the grid applies the change in one pass instead of once per column.
                dataGrid.FilterDescriptors.SuspendNotifications();

                foreach (var c in dataGrid.Columns)
                {
                    c.ClearFilters();
                }

                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        public override void Cleanup()
        {
            // Empties the list before dropping it, then clears the commands and removes the memo
            // handler before base cleanup.
            if (this.AuditLogsList != null)
            {
                this.AuditLogsList.Clear();
                this.AuditLogsList = null;
            }
            _printCommand = null;
            _exportCommand = null;
            _clearFilterCommand = null;

            Messenger.Default.Unregister<string>(this, "RefreshEntityMemo", MemoCreated);

            base.Cleanup();
        }
    }
}
