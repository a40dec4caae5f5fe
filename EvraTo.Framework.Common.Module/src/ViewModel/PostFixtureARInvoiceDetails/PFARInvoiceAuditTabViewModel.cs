/*
 * Shows the audit log of one invoice and prints it as a queued report. Refresh starts an
 * asynchronous load that fills AuditLogsList, and each change to the list re-queries PrintCommand.
 * PrintCommand is enabled only when the list has entries. Printing looks up the report definition,
 * fills its company and voucher parameters from the current invoice header and submits it, then
 * alerts the user with the outcome. Loading and printing both release the base class's current
 * cancellation token and create a new one before calling a service, so they share that token.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.PostFixtureARInvoiceDetails
{
    public class PFARInvoiceAuditTabViewModel : TabItemViewModel<InvoiceHeader>
    {
        #region Private Properties
        /// <summary>
        /// Holds the id returned by the most recent print submission. It is reset to null when each
        /// print starts, and the finally block of PrintAsync reads it to choose which alert to
        /// show.
        /// </summary>
        private string _reportRequestId;
        private bool _isForPayment;
        #endregion

        #region Public Properties

        private List<InvoiceAuditLogDetail> _auditLogslist;
        public List<InvoiceAuditLogDetail> AuditLogsList
        {
            get { return _auditLogslist; }
            set
            {
                Set(ref _auditLogslist, value);
            }
        }
        #endregion

        #region Commands

        private RelayCommand _printCommand;
        /// <summary>
        /// Created on first access. CanPrint is evaluated again whenever RaiseCanExecuteChanged is
        /// called after a load.
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint));

        #endregion
        #region Constructor
        /// <summary>
        /// The design-time constructor fills the list with two sample entries so the view has rows
        /// to show in a designer. Outside design mode the list stays null.
        /// </summary>
        public PFARInvoiceAuditTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), commandTitle: "LOGS",isNotReleaseToken:false)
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
                    UpdatedBy = "Jamie Doe",
                    UpdatorRole = "Accountant"
                });
                AuditLogsList.Add(new InvoiceAuditLogDetail()
                {
                    Action = "Approved from Pending state",
                    Event = "Approved",
                    LogDate = DateTime.Now.AddDays(-3),
                    LogDateUTC = TimeZoneInfo.ConvertTimeToUtc(DateTime.Now.AddDays(-3)),
                    UpdatedBy = "Sam Roe",
                    UpdatorRole = "Senior Accountant"
                });
            }
        }
        public PFARInvoiceAuditTabViewModel(INavigationContext context, bool isForPayment) : base(context, commandTitle: "LOGS", isNotReleaseToken: false)
        {
            _isForPayment = isForPayment;
        }

        #endregion

        #region Override Methods

        public override void Refresh(InvoiceHeader parameter)
        {

            if (parameter != null) 
            {
                // The load is started without being awaited, so Refresh returns before the list is
                // filled. A null parameter leaves the current list as it is.
                var sync = GetInvoiceAuditLogAsync(parameter);
            }
        }

        private async Task GetInvoiceAuditLogAsync(InvoiceHeader parameter)
        {
            List<InvoiceAuditLogDetail> auditLogs = null;
            AddIsBusy();
            // The previous token is released before a new one is created, so this call works only
            // with the token it has just made.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                auditLogs = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceAuditLog(new GetInvoiceAuditLogRequest {
                    AccountingCompanyId = parameter.AccountingCompanyID,
                    VoucherNumber = parameter.VoucherNumber,
                    FetchVesInvAuditLogs = false
                }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled call or a null result keeps the previous list, so an old log stays on
            // screen rather than being cleared.
            if (auditLogs != null)
            {
                AuditLogsList = auditLogs;
            }
            // Printing depends on the list being non-empty, so the command's enabled state is
            // queried again after each load.
            _printCommand?.RaiseCanExecuteChanged();
        }
        #endregion

        #region Private Methods

        private bool CanPrint()
        {
            return AuditLogsList != null && AuditLogsList.Any();
        }
        private void Print()
        {
            // Fire-and-forget; PrintAsync handles busy state and cancellation.
            _ = PrintAsync();
        }

        private async Task PrintAsync()
        {
            AddIsBusy();
            _reportRequestId = null;

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // The report definition is found by the file name key of the invoice audit log
                // report.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.FinanceInvoiceAuditLogsReport), token);

                if (reportRequest != null)
                {

                    reportRequest.ReportFormat = ReportExportTypes.Pdf;
                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        // Parameters are matched by substring, so any name that contains "@coyid"
                        // or "@voucherno" receives a one-element list holding the company id or
                        // the voucher number.
                        if (reportParameter.ParameterName.Contains("@coyid"))
                        {
                            reportParameter.ValueToSet = new List<object>() { Parameter.AccountingCompanyID };
                        }
                        if (reportParameter.ParameterName.Contains("@voucherno"))
                        {
                            reportParameter.ValueToSet = new List<object>() { Parameter.VoucherNumber };
                        }
                    }

                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    // No report id is set on this path, so after this alert the finally block also
                    // shows the error alert.
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Information, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                // _reportRequestId is cleared when each print starts, so only this request's id is
                // reported. It also stays empty after a cancel, which shows the error alert.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Information, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Default, "Report print request has been queued for processing.");
                    // Reached only when the submission returned a non-blank id.
                    this.SendRequestMessenger(_reportRequestId);
                }
            }
        }
        /// <summary>
        /// Builds a queue request for the given id, with flags that ask for the downloaded file to
        /// be opened and a download message to be shown, and with a success text.
        /// </summary>
        private void SendRequestMessenger(string reportRequestId)
        {
            CustomQueueRequest customQueueRequest = new CustomQueueRequest();
            customQueueRequest.RequestId = reportRequestId;
            customQueueRequest.OpenDownloadedFile = true;
            customQueueRequest.ShowFileDownloadedMessage = true;
            customQueueRequest.SuccessMessage = "Report generated successfully.";
        }

        #endregion

        #region Cleanup

        ///<inheritdoc/>
        public override void Cleanup()
        {
            // The list is cleared before the reference is dropped. Setting the property raises a
            // change notification, so a bound view also lets go of it.
            if (AuditLogsList != null)
            {
                AuditLogsList.Clear();
                AuditLogsList = null;
            }
            // Dropping the cached command means the next access to PrintCommand builds a new one.
            _printCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
