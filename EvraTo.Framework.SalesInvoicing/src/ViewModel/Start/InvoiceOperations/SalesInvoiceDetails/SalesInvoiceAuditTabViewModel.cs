/*
 * Runs the audit log tab of a sales invoice detail view, and offers printing and Excel export of
 * those logs. Refresh loads the log rows through a vessel or a standard endpoint and stores the
 * invoice and company ids that Print later passes as report parameters. Print queues a PDF report
 * request and keeps the returned request id, and ReportCreated opens the generated file only when
 * an incoming queue response carries that id. Export renders the bound grid to an xlsx workbook in
 * memory, hands it to the document service and opens the saved file. The runtime constructor
 * subscribes to a refresh message and to the queue response event, and Cleanup removes both
 * subscriptions.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SalesInvoiceDetails
{
    public class SalesInvoiceAuditTabViewModel : TabItemViewModel<SalesInvoiceSearchDetailViewModel>
    {
        /// <summary>
        /// Serves as the messenger token and also as the expected message text, because MemoCreated
        /// refreshes only when the string it receives equals this value.
        /// </summary>
        private const string REFRESH_MEMO_TAB = "Refresh Memo Tab Token";

        private string _invoiceId;
        private string _coyId;
        /// <summary>
        /// Holds the id returned by the latest InitiateReportRequest call, which ReportCreated
        /// compares with each queue response. Each print overwrites it, so a response to an earlier
        /// print no longer matches.
        /// </summary>
        private string _reportRequestId;
        private List<InvoiceAuditLogDetail> _auditLogslist;
        private bool _isConsolidated;

        #region Command Fields

        private RelayCommand _printCommand;
        private RelayCommand<VGridView> _exportCommand;

        #endregion Command Fields

        #region Properties

        public List<InvoiceAuditLogDetail> AuditLogsList
        {
            get { return _auditLogslist; }
            set { Set(() => AuditLogsList, ref _auditLogslist, value); }
        }
        public bool IsConsolidated
        {
            get { return _isConsolidated; }
            set { Set(() => IsConsolidated, ref _isConsolidated, value); }
        }

        #endregion Properties

        #region Commands

        /// Gets the Print command used to call the print action
        public RelayCommand PrintCommand
        {
            get
            {
                // Created lazily. Its CanPrint state is re-evaluated after every Refresh through
                // RaiseCanExecuteChanged, which enables or disables the print button.
                return _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint));
            }
        }

        ///Export Command
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export));
            }
        }

        #endregion Commands

        #region Contructor

        /// <summary>
        /// Design-time constructor. It uses the design navigation context, fills sample rows only
        /// when running in the designer, and registers no message or event handlers.
        /// </summary>
        public SalesInvoiceAuditTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "LOGS", false)
        {
            if (IsInDesignMode)
            {
                AuditLogsList = GetDummyData();
            }
        }

        /// <summary>
        /// Runtime constructor. Its two subscriptions stay active until Cleanup removes them.
        /// </summary>
        public SalesInvoiceAuditTabViewModel(INavigationContext context, bool isConsolidated) : base(context, "LOGS", false)
        {
            //Register Messages
            Messenger.Default.Register<string>(this, REFRESH_MEMO_TAB, MemoCreated);

            //Subscribe for Report completion
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;

            IsConsolidated = isConsolidated;
        }

        #endregion Contructor

        /// <summary>
        /// Clears nothing when the parameter is null, but still toggles the busy state and
        /// re-evaluates the print command.
        /// </summary>
        public override async void Refresh(SalesInvoiceSearchDetailViewModel parameter)
        {
            if (!IsInDesignMode)
            {
                // Releasing the previous token before creating a new one lets a refresh or print
                // that is still awaiting a service call be cancelled. Its
                // OperationCanceledException is swallowed.
                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();

                AddIsBusy();

                try
                {
                    if (parameter != null)
                    {
                        // Stored before the fetch, so Print uses these ids even if the fetch is
                        // cancelled or returns nothing.
                        _invoiceId = parameter.InvoiceId;
                        _coyId = parameter.AccountingCompanyId;

                        List<InvoiceAuditLogDetail> logs;
                        if (parameter.IsVessel)
                        {
                            logs = await VMService.DataService.AccountsServiceCoreAPI.GetVesselSalesInvoiceAuditLog(parameter.InvoiceId, token);
                        }
                        else
                        {
                            logs = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceTemporaryAuditLog(parameter.InvoiceId, token);
                        }

                        // A null response leaves the previously shown list in place rather than
                        // clearing it.
                        if (logs != null)
                        {
                            AuditLogsList = logs;
                        }
                    }
                }

                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // Runs after the busy state is removed, on success or on cancellation, so the
                // print button reflects whether any rows are now loaded.
                if (PrintCommand != null)
                {
                    PrintCommand.RaiseCanExecuteChanged();
                }
            }
        }

        #region Private Methods

        /// <summary>
        /// Reads the field directly. A null or empty list disables printing.
        /// </summary>
        private bool CanPrint()
        {
            return _auditLogslist != null && _auditLogslist.Count > 0;
        }

        private void Print()
        {
            // Starts the request and returns immediately. The task manages its own busy state and
            // user messages.
            var task = PrintVesselSalesInvoiceAuditReportAsync();
        }

        /// <summary>
        /// Looks up the audit report definition, sets PDF output, fills the parameters and submits
        /// the request to the report queue. The file arrives later through ReportCreated, not as a
        /// result of this method.
        /// </summary>
        private async System.Threading.Tasks.Task PrintVesselSalesInvoiceAuditReportAsync()
        {
            AddIsBusy();

            // Shares the cancellation token slot with Refresh, so starting a print cancels a
            // refresh still in flight, and the reverse.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.SotfwareInvoiceAuditReport.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Matches with Contains, so every parameter whose name includes this text
                        // gets the value. A null or blank id is sent as an empty string.
                        if (reportParameter.ParameterName.Contains("@Invoiceid"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object> { string.IsNullOrWhiteSpace(_invoiceId) ? string.Empty : _invoiceId };
                        }

                        if (reportParameter.ParameterName.Contains("@COY_ID"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object> { string.IsNullOrWhiteSpace(_coyId) ? string.Empty : _coyId };
                        }

                        if (reportParameter.ParameterName.Contains("@FLEET_ID"))
                        {
                            // The fleet parameter is always sent empty.
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object> { string.Empty };
                        }
                    }

                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                    // A null or empty id is treated as failure. Success only means the request was
                    // queued, not that the report exists yet.
                    if (string.IsNullOrEmpty(_reportRequestId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Report print request has been queued for processing.");
                    }
                }
                else
                {
                    // Shown when no report definition is found for the key.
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
        /// Receives every queue response from the notification service. Responses with another id,
        /// or whose file does not exist, are ignored. A match is opened with Process.Start in the
        /// default application for its file type.
        /// </summary>
        private void ReportCreated(object sender, CustomQueueResponse reportGenerationMessage)
        {
            if (reportGenerationMessage != null)
            {
                if (reportGenerationMessage.ResponseId == _reportRequestId &&
                    File.Exists(reportGenerationMessage.FilePath))
                {
                    System.Diagnostics.Process.Start(reportGenerationMessage.FilePath);

                    VMService.DialogService.AlertOnUI(MessageType.Information, "Report generated successfully.");
                }
            }
        }

        /// <summary>
        /// Sample rows for the designer, dated four and three days before now. LogDateUTC is the
        /// same local time converted to UTC.
        /// </summary>
        private List<InvoiceAuditLogDetail> GetDummyData()
        {
            List<InvoiceAuditLogDetail> returnList = new List<InvoiceAuditLogDetail>();

            returnList.Add(new InvoiceAuditLogDetail
            {
                Action = "Currency Change from GBP to USD",
                Event = "Change to",
                LogDate = DateTime.Now.AddDays(-4),
                LogDateUTC = TimeZoneInfo.ConvertTimeToUtc(DateTime.Now.AddDays(-4)),
                UpdatedBy = "Jordan Fisk",
                UpdatorRole = "Accountant"
            });

            returnList.Add(new InvoiceAuditLogDetail
            {
                Action = "Approved from Pending state",
                Event = "Approved",
                LogDate = DateTime.Now.AddDays(-3),
                LogDateUTC = TimeZoneInfo.ConvertTimeToUtc(DateTime.Now.AddDays(-3)),
                UpdatedBy = "Morgan Lowe",
                UpdatorRole = "Senior Accountant"
            });

            return returnList;
        }

        /// <summary>
        /// Reloads using the tab's current Parameter, through the same Refresh path as normal
        /// navigation.
        /// </summary>
        private void MemoCreated(string message)
        {
            if (message == REFRESH_MEMO_TAB)
            {
                Refresh(Parameter);
            }
        }

        #endregion Private Methods

        #region Commands

        /// Export to excel
        private async void Export(VGridView gridView)
        {
            // Async void wrapper so the relay command can call the task-returning export.
            await ExportAsync(gridView);
        }

        /// Exports current gridview to excel
        private async System.Threading.Tasks.Task ExportAsync(VGridView dataGrid)
        {
            // Builds the sheet header from Parameter. For example, company "CAT" and invoice
            // "INV1" give "CAT - Invoice Id - INV1 - Audit Logs".
            string fileName = "Invoice Audit Logs Report";

            string header = Parameter.AccountingCompanyId + " - Invoice Id - " + Parameter.InvoiceId + " - Audit Logs";

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            Stream stream = new MemoryStream();

            Workbook workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false, false);

            formatProvider.Export(workbook, stream);
            // Rewinds the stream so the download reads the workbook from its first byte.
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The file name takes the first extension the xlsx provider reports.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            string path;
            // The busy state covers only the download, not the workbook build above.
            AddIsBusy();

            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new EvraTo.Framework.Common.ViewModel.ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                RemoveIsBusy();
            }

            // A blank path means nothing was saved, and no message is shown.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Exported successfully.");
                System.Diagnostics.Process.Start(path);
            }
        }

        #endregion Commands

        /// <summary>
        /// Empties and drops the log list and the export command, then removes the message and
        /// event subscriptions made by the runtime constructor before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_auditLogslist != null)
            {
                _auditLogslist.Clear();
                _auditLogslist = null;
            }

            _exportCommand = null;

            //Unregister Messages
            Messenger.Default.Unregister<string>(this, REFRESH_MEMO_TAB, MemoCreated);

            //Unsubscribe for Report completion
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;

            base.Cleanup();
        }
    }
}
