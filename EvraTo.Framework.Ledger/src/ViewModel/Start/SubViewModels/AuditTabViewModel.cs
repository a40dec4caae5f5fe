/*
 * Shows the audit log entries for one ledger voucher in a tab and lets the user export the grid to
 * an xlsx file or queue a PDF audit report on the server. Refresh loads the logs for the
 * parameter's company code and voucher number and replaces AuditLogsList, then re-evaluates
 * PrintCommand. A "RefreshLedgerAuditLogs" message triggers the same refresh, but only for this
 * tab's navigation context. Printing fetches a report definition, fills its parameters from
 * Parameter, starts a report request and broadcasts the returned ID. Refresh and print both
 * replace the current cancellation token, and busy state is kept by paired AddIsBusy/RemoveIsBusy
 * calls.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Ledger.ViewModel.Start.SubViewModels
{
    public class AuditTabViewModel : TabItemViewModel<LedgerViewModel>
    {
        #region Constructor
        public AuditTabViewModel(INavigationContext context) : base(context, "LOGS", true, false)
        {
            // The token limits delivery to senders of this message name; UpdateAudit then also
            // checks the context ID.
            Messenger.Default.Register<LedgerCloudDocumentWrapper>(this, "RefreshLedgerAuditLogs", UpdateAudit);
        }

        /// <summary>
        /// Parameterless constructor for the designer; it loads sample voucher data only when
        /// IsInDesignMode is true.
        /// </summary>
        public AuditTabViewModel() : base(Common.Services.Default.NavigationContext.DesignContext(), "LOGS", false)
        {
            if (IsInDesignMode)
            {
                Refresh(new LedgerViewModel(new Model.LedgerCustomEntity() { AccoutingCompanyDetails = new AccCompanyDetail() { CoyId = "TQAH" } }, NavigationContext) { VoucherNumber="123456GL"});
            }
        }
        #endregion

        #region Properties
        private SpecialisedObservableCollection<LedgerAuditLog> _auditLogslist;
        public SpecialisedObservableCollection<LedgerAuditLog> AuditLogsList
        {
            get => _auditLogslist;
            set => Set(() => AuditLogsList, ref _auditLogslist, value);
        }

        private string _reportRequestId;
        #endregion

        #region Commands
        private RelayCommand _printCommand;
        /// <summary>
        /// CanPrintAuditLog is re-queried only when Refresh calls RaiseCanExecuteChanged, so the
        /// button state follows the last load.
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(PrintAuditLog, CanPrintAuditLog));
        
        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand => _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export));
        
        private async void Export(VGridView gridView)
        {
            // Export is skipped before the first load and while the list reports itself busy; any
            // failure, including from the download, is shown as an error alert.
            if (AuditLogsList != null && !AuditLogsList.IsBusy)
            {
                try
                {
                    await ExportAsync(gridView);
                }
                catch (Exception ex)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
                }
            }
        }
        /// <summary>
        /// Builds the workbook from the grid in memory, passes it to the document download service
        /// as if it were a downloaded document, and opens the saved file.
        /// </summary>
        private async Task ExportAsync(VGridView dataGrid)
        {
            #region Initialize
            string fileName = "General Ledger Audit Logs Report";
            string header = Parameter.AccountingCompanyID + "-Voucher No. " + Parameter.VoucherNumber + "-Audit Logs";

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream output = new MemoryStream();
            Workbook workbook;
            #endregion

            workbook = dataGrid.CreateWorkbook(header, false, false);
            formatProvider.Export(workbook, output);
            // The provider leaves the stream positioned at its end; rewinding lets the download
            // service read it from the first byte.
            output.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse tempResponse = new ShipSureDocumentDownloadResponse();
            tempResponse.ByteStream = output;
            // The file name is the fixed report title followed by the provider's first supported
            // extension.
            tempResponse.Identifier = fileName + formatProvider.SupportedExtensions.First();

            AddIsBusy();
            string path;
            // The finally block keeps the busy count balanced when the download throws; the
            // exception then reaches Export's catch.
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(tempResponse, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty path means nothing was saved, so no message is shown and no file is opened.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Alert, "Data Exported successfully.");
                System.Diagnostics.Process.Start(path);//open file
            }

        }
        #endregion

        #region Messenger Method
        private void UpdateAudit(LedgerCloudDocumentWrapper document)
        {
            // Several tabs may be open at once, so only a document whose ContextId equals this
            // tab's context causes a reload.
            if (document != null && NavigationContext != null && document.ContextId == NavigationContext.ID)
            {
                Refresh(Parameter);
            }
        }
        #endregion

        #region Methods
        public override async void Refresh(LedgerViewModel parameter)
        {
            // Without company details nothing is loaded, but PrintCommand is still re-evaluated
            // below.
            if (parameter != null && parameter.Entity != null && parameter.Entity.AccoutingCompanyDetails!=null)
            {
                ReleaseCurrentCancelationToken();

                CancellationToken token = CreateCurrentCancelationToken();
                AddIsBusy();

                try
                {
                    List<LedgerAuditLog> result = await VMService.DataService.AccountsServiceCoreAPI.GetLedgerLogs(parameter.Entity.AccoutingCompanyDetails.CoyId, parameter.VoucherNumber, token);

                    // A null or empty result gives an empty collection rather than null, so
                    // CanPrintAuditLog's Any check fails and printing stays disabled.
                    if (result != null && result.Any())
                    {
                        AuditLogsList = new SpecialisedObservableCollection<LedgerAuditLog>(result);
                    }
                    else
                    {
                        AuditLogsList = new SpecialisedObservableCollection<LedgerAuditLog>();
                    }
                }
                catch (OperationCanceledException)
                {
                }
                RemoveIsBusy();
            }
            PrintCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Runs in two stages under one cancellation token: fetch the report definition, then
        /// submit it; a cancelled first stage ends with the "No details found." alert.
        /// </summary>
        private async void PrintAuditLog()
        {
            ReportLight reportRequest = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.GlAuditLogsReport.GetKeyValue(), token);               
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (reportRequest != null)
            {
                // The company type decides whether @vesselName carries the accounting company name
                // and whether IsVessel is false or true.
                bool _isEntityAccountingCompany = Parameter.Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.AccountingCompany;
                reportRequest.ReportFormat = ReportExportTypes.Pdf;
                // Names are matched with Contains, and each check runs independently, so a
                // parameter can be set by more than one rule.
                foreach (var p in reportRequest.ReportParameters)
                {
                    if (p.ParameterName.Contains("@coy_id"))
                        p.ValueToSet = new List<object>() { Parameter.AccountingCompanyID };

                    if (p.ParameterName.Contains("@voucherNo"))
                        p.ValueToSet = new List<object>() { Parameter.VoucherNumber };

                    // A voucher with no status is reported as Active.
                    if (p.ParameterName.Contains("@voucherStatus"))
                        p.ValueToSet = new List<object>() { Parameter.VoucherStatus.GetValueOrDefault(GLVoucherStatus.Active).GetDescription() };

                    if (p.ParameterName.Contains("@voucherType"))
                        p.ValueToSet = new List<object>() { !string.IsNullOrWhiteSpace(Parameter.VoucherType) ? Parameter.VoucherType.ToString() : "" };

                    // For an accounting company with no AccCompPreview this sends an empty string;
                    // for a vessel company it sends VesselName, or an empty string when that is
                    // null.
                    if (p.ParameterName.Contains("@vesselName"))
                        p.ValueToSet = new List<object>() { _isEntityAccountingCompany ? (Parameter.Entity.AccCompPreview != null ? Parameter.Entity.AccCompPreview.AccountingCompanyName : "") : (Parameter.VesselName != null ? Parameter.VesselName.ToString() : "") };

                    if(p.ParameterName.Contains("IsVessel"))
                        p.ValueToSet = new List<object>() { ! _isEntityAccountingCompany };
                }
                AddIsBusy();
                try
                {
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // A cancelled or failed submission leaves the ID empty and ends here with the
                // error alert.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Alert, "Report print request has been queued for processing.");
                    // Another component picks up the broadcast request ID and downloads the
                    // finished report.
                    SendRequestMessenger(_reportRequestId);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
            }
        }

        private bool CanPrintAuditLog()
        {
            // Printing needs at least one loaded log entry and a non-blank accounting company ID.
            return AuditLogsList != null && AuditLogsList.Any() && !string.IsNullOrWhiteSpace(Parameter.AccountingCompanyID);
        }

        private void SendRequestMessenger(string reportRequestId)
        {
            var action = new CustomQueueRequest
            {
                RequestId = reportRequestId,
                OpenDownloadedFile = true,
                ShowFileDownloadedMessage = true,
                SuccessMessage = "Report generated successfully."
            };

            // The Print change type and this context's ID let the listener handle the request for
            // this tab; the flags ask it to open the file and show SuccessMessage when done.
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(action, ChangeTypes.Print, NavigationContext.ID));
        }

        public override void Cleanup()
        {
            // The list is cleaned up and then set to null, so later CanPrintAuditLog and Export
            // calls see no data.
            if (AuditLogsList != null)
            {
                AuditLogsList.Cleanup();
                AuditLogsList = null;
            }
            _exportCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
