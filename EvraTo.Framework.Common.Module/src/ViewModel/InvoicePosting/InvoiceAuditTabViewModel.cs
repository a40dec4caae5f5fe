/*
 * Loads the audit log of one invoice into a tab and reloads it whenever a default-source memo
 * message arrives. It offers two commands: print, which queues a PDF report request and broadcasts
 * its id, and export, which turns the bound grid into an xlsx file and opens it. Refresh starts
 * the load without awaiting it, and once rows arrive the print command's enabled state is checked
 * again against them. Loading and printing both release the current cancellation token and create
 * a new one before calling the service, and both raise and lower the same busy count. The run-time
 * constructor registers for messages, so Cleanup must run to remove that registration.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.ViewModel.InvoicePosting
{
    public partial class InvoiceAuditTabViewModel : TabItemViewModel<InvoiceHeader>
    {

        /// <summary>
        /// Set only from the id returned by InitiateReportRequest during PrintAsync, and read in
        /// its finally block to choose between the success alert and the error alert.
        /// </summary>
        private string _reportRequestId;
        private List<InvoiceAuditLogDetail> _auditLogslist;
        /// <summary>
        /// Copied into every audit-log request as FetchVesInvAuditLogs, so a change made through
        /// the property takes effect from the next load.
        /// </summary>
        private bool _fetchVesInvAuditLogs;
        private bool _isConsolidated;
        #region Public Properties

        /// <summary>
        /// Each load replaces the whole list rather than editing it in place; print is enabled only
        /// while it holds at least one row.
        /// </summary>
        public List<InvoiceAuditLogDetail> AuditLogsList
        {
            set
            { this.Set(ref _auditLogslist, value, "AuditLogsList"); }
            get { return _auditLogslist; }
        }

        public bool IsConsolidated
        {
            get
            { return _isConsolidated; }
            set { Set(() => this.IsConsolidated, ref _isConsolidated, value); }
        }

        private RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            // Created on first read; CanPrint is evaluated again only when a load calls
            // RaiseCanExecuteChanged on this instance.
            get { return _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint)); }
        }

        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                // No can-execute check is passed, so export is always enabled.
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export));
            }
        }
        #endregion

        #region CTOR

        /// <summary>
        /// Design-time constructor: the two sample rows are added only when IsInDesignMode is true,
        /// so at run time the list stays null until a load completes.
        /// </summary>
        public InvoiceAuditTabViewModel() : base (Services.Default.NavigationContext.DesignContext(), "LOGS", false)
        {
            if (IsInDesignMode)
            {
                AuditLogsList = new List<InvoiceAuditLogDetail>();
                AuditLogsList.Add(new InvoiceAuditLogDetail()
                {
                    Action = "Currency Change from GBP to USD",
                    Event = "Change to",
                    LogDate = DateTime.Now.AddDays(-4),
                    LogDateUTC = TimeZoneInfo.ConvertTimeToUtc(DateTime.Now.AddDays(-4)),
                    UpdatedBy = "Jordan Reyes",
                    UpdatorRole = "Accountant"
                });
                AuditLogsList.Add(new InvoiceAuditLogDetail()
                {
                    Action = "Approved from Pending state",
                    Event = "Approved",
                    LogDate = DateTime.Now.AddDays(-3),
                    LogDateUTC = TimeZoneInfo.ConvertTimeToUtc(DateTime.Now.AddDays(-3)),
                    UpdatedBy = "Sam Patel",
                    UpdatorRole = "Senior Accountant"
                });
            }
        }

        /// <summary>
        /// Run-time constructor; the message registration made here is undone only in Cleanup.
        /// </summary>
        public InvoiceAuditTabViewModel(INavigationContext context, bool fetchVesInvAuditLogs, bool isConsolidated) : base(context, "LOGS", false)
        {
            Messenger.Default.Register<CreateMemoSource>(this, MemoCreated);
            _fetchVesInvAuditLogs = fetchVesInvAuditLogs;
            _isConsolidated = isConsolidated;
        }

        #endregion

        #region Public Methods

        public override void Refresh(InvoiceHeader parameter)
        {
            if (parameter != null)
            {
                #pragma warning disable CS4014
                GetInvoiceAuditLogAsync(parameter);
                #pragma warning restore CS4014
            }
        }

        /// <summary>
        /// A memo created on the invoice is logged, so the tab reloads its logs.
        /// </summary>
        private void MemoCreated(CreateMemoSource source)
        {
            // Memos from any other source do not trigger a reload. Parameter is the tab's current
            // invoice, so if it is null, Refresh does nothing.
            if (source == CreateMemoSource.Default)
            {
                Refresh(Parameter);
            }
        }

        /// <summary>
        /// A cancelled call is swallowed and leaves auditLogs null, so the previous list stays on
        /// screen; the busy count is lowered before the result is applied.
        /// </summary>
        private async Task GetInvoiceAuditLogAsync(InvoiceHeader parameter)
        {
            List<InvoiceAuditLogDetail> auditLogs = null;

            AddIsBusy();
            // The previous token is released before this call gets its own.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                auditLogs = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceAuditLog(new GetInvoiceAuditLogRequest() { AccountingCompanyId = parameter.AccountingCompanyID, VoucherNumber = parameter.VoucherNumber, FetchVesInvAuditLogs = _fetchVesInvAuditLogs }, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A null result keeps the old rows, while an empty list replaces them and, through
            // CanPrint, disables print.
            if (auditLogs != null)
            {
                AuditLogsList = auditLogs;
            }
            // Runs even when the list did not change; nothing is raised if the print command has
            // never been read.
            if (_printCommand != null)
                _printCommand.RaiseCanExecuteChanged();
        }

        #endregion

        #region Private Methods

        private bool CanPrint()
        {
            // Example: a null list or zero rows gives false, and one row gives true.
            return AuditLogsList != null && AuditLogsList.Any();
        }

        /// <summary>
        /// RelayCommand takes a plain action, so this async void wrapper is what starts PrintAsync.
        /// </summary>
        private async void Print()
        {
            await PrintAsync();
        }

        private async Task PrintAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            _reportRequestId = null;
            try
            {
                // The report definition is looked up by the key of the finance invoice audit logs
                // report entry.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.FinanceInvoiceAuditLogsReport.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    // The output format is forced to PDF, whatever format the definition holds.
                    reportRequest.ReportFormat = EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.pdf;
                    // Parameter names are matched by substring: any name containing "@coyid" gets
                    // the company id, any containing "@voucherno" gets the voucher number, and all
                    // others keep their values.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@coyid"))
                            reportParameter.ValueToSet = new List<object>() { Parameter.AccountingCompanyID };
                        if (reportParameter.ParameterName.Contains("@voucherno"))
                            reportParameter.ValueToSet = new List<object>() { Parameter.VoucherNumber };

                    }
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    // The id stays null on this path, so the finally block also shows its error
                    // alert after this one; a cancelled print likewise ends in that error alert.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
                // This check runs after both success and failure; _reportRequestId is cleared at the
                // start of each print, so only an id from this request counts as success here.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Error occurred while generating report, please try again later.");
                } 
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                    // Only a non-blank id reaches this call.
                    SendRequestMessenger(_reportRequestId);
                }
            }
        }


        /// <summary>
        /// The queue request asks for the file to be opened and a message shown once the report is
        /// ready. It is sent as an Added change that carries this tab's navigation context id.
        /// </summary>
        private void SendRequestMessenger(string reportRequestId)
        {
            var queueRequest = new CustomQueueRequest
            {
                RequestId = reportRequestId,
                OpenDownloadedFile = true,
                ShowFileDownloadedMessage = true,
                SuccessMessage = "Report generated successfully."
            };

            Messenger.Default.Send<EntityChangedMessage<CustomQueueRequest>>(new EntityChangedMessage<CustomQueueRequest>(queueRequest, ChangeTypes.Added, NavigationContext.ID));
        }

        /// <summary>
        /// Async void wrapper for the export command, as with Print.
        /// </summary>
        private async void Export(VGridView gridView)
        {
            await ExportAsync(gridView);
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            var fileName = "Invoice Audit Logs Report";
            // Example: company "C1" and voucher "V9" give the title "C1-Voucher No. V9-Audit
            // Logs".
            var header = Parameter.AccountingCompanyID + "-Voucher No. " + Parameter.VoucherNumber + "-Audit Logs";
            var formatProvider = new XlsxFormatProvider();
            var stream = new System.IO.MemoryStream();
            var workbook = ExportGridHelper.CreateWorkbook(dataGrid, header, false);
            formatProvider.Export(workbook, stream);
            // Rewinds the stream so the download reads the workbook from its first byte.
            stream.Seek(0, System.IO.SeekOrigin.Begin);

            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The file name is the fixed name plus the provider's first supported extension, for
            // example "Invoice Audit Logs Report.xlsx".
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            // The busy count covers only the download, not the workbook build above.
            AddIsBusy();
            string path = null;
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new Framework.Common.ViewModel.ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (Exception)
            {
                // Any exception lands here and leaves path null, so no success alert follows.
                VMService.DialogService.AlertOnUI(MessageType.Error, "Error occurred while exporting, please try again later.");
            }
            finally
            {
                // RemoveIsBusy is in a finally block, so the busy count is lowered even when the
                // download throws.
                RemoveIsBusy();
            }
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Exported successfully.");
                // Opens the exported file with the application the shell associates with it.
                Process.Start(path);
            }
        }
        #endregion

        /// <summary>
        /// Cleanup previously created controls and if any event handlers are attached to
        /// child controls then we need to detach it here.
        /// </summary>
        public override void Cleanup()
        {
            // The list is cleared before the reference is dropped.
            if (AuditLogsList != null)
            {
                AuditLogsList.Clear();
                AuditLogsList = null;
            }
            // Once the commands are dropped, a later read of either property builds a new
            // instance.
            _printCommand = null;
            _exportCommand = null;

            // Matches the registration in the run-time constructor, using the same handler so that
            // it is removed.
            Messenger.Default.Unregister<CreateMemoSource>(this, MemoCreated);
            base.Cleanup();
        }

        public bool FetchVesInvAuditLogs
        {
            get { return _fetchVesInvAuditLogs; }
            set
            {
                // Raises a change even when the value is the same; the new value is read by the
                // next load.
                _fetchVesInvAuditLogs = value;
                RaisePropertyChanged(() => FetchVesInvAuditLogs);
            }
        }
    }
}
