/*
 * Collects an accounting company and Sales Ledger filter values, then queues a PDF Sales Ledger
 * report request. Refresh creates ExportRequest, which holds the filters. Initialise creates the
 * company lookup, whose selection callback stores the company id, base currency and chart header
 * and passes them into ExportRequest. ExportCommand runs Export, which validates ExportRequest and
 * starts ExportAsync. ExportAsync loads the report definition, fills each parameter from the
 * stored values and ExportRequest, and starts the request; on success it shows an alert and
 * broadcasts a queue message. Cleanup releases both child view models.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;

namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger
{
    public class SLExportReportDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Holds the id returned by InitiateReportRequest. It is reset to null at the start of each
        /// export, so the finally block reports success only when the current run obtained an id.
        /// </summary>
        private string _reportRequestId;
        /// <summary>
        /// Base currency of the selected company, used for the sFunctionalCurr parameter; empty
        /// when nothing is selected.
        /// </summary>
        private string _funcCurrency;
        /// <summary>
        /// Chart header of the selected company; together with the company id it is passed to
        /// ExportRequest.SetReportValues.
        /// </summary>
        private string _chartHeaderId;
        private SalesLedgerSearchRequestViewModel _exportRequest;
        public AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        private string _accountingCompanyId;
        private RelayCommand _exportCommand;
        /// <summary>
        /// Search Request ViewModel
        /// </summary>
        public SalesLedgerSearchRequestViewModel ExportRequest
        {
            get { return _exportRequest; }
            // MvvmLight Set stores the value and raises PropertyChanged only when the value
            // actually changes.
            set { Set(() => ExportRequest, ref _exportRequest, value); }
        }

        /// <summary>
        /// VM will have SelectionChanged action method.
        /// </summary>
        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get { return _accountingCompanyLookup; }
            set { Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value); }
        }

        /// <summary>
        /// Selected Accounting company ID
        /// </summary>
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }

        /// <summary>
        /// Export command
        /// </summary>
        public RelayCommand ExportCommand
        {
            get
            {
                // Created lazily on first access. Cleanup nulls the field, so a later get builds a
                // fresh command.
                return _exportCommand
                       ?? (_exportCommand = new RelayCommand(Export));
            }
        }
        #endregion

        #region Constructor
        public SLExportReportDialogViewModel() : base("Sales Ledger Report", "Sales Ledger Report", null)
        {
        }

        #endregion

        #region Methods       
        protected override void Refresh(object parameter)
        {
            // Each refresh replaces the filter model with a new one bound to the current
            // navigation context. The selection callback relies on this instance existing before
            // it calls SetReportValues.
            ExportRequest = new SalesLedgerSearchRequestViewModel(NavigationContext);
            base.Refresh(parameter);
        }

        protected override async void Initialise()
        {
            // The lookup calls AccountingCompany_SelectionChanged each time its selection changes.
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompany_SelectionChanged);
            CreateValidationRules();
        }

        private void AccountingCompany_SelectionChanged(AccountingCompanyPreviewViewModel selectedItem)
        {
            // A null item or null entity clears all three values to empty strings. The empty id
            // then fails the rule added in CreateValidationRules.
            AccountingCompanyId = (selectedItem == null || selectedItem.Entity == null) ? string.Empty : selectedItem.Entity.AccountingCompanyId;
            _funcCurrency = (selectedItem == null || selectedItem.Entity == null) ? string.Empty : selectedItem.Entity.BaseCurrency;
            _chartHeaderId = (selectedItem == null || selectedItem.Entity == null) ? string.Empty : selectedItem.Entity.ChartHeaderId;

            // ExportRequest is updated only when both ids are non-empty. Clearing the selection
            // leaves its earlier values in place, while the empty AccountingCompanyId makes
            // this.Validate in ExportAsync fail.
            if(!string.IsNullOrEmpty(AccountingCompanyId) && !string.IsNullOrEmpty(_chartHeaderId))
            {
                ExportRequest.SetReportValues(AccountingCompanyId, _chartHeaderId);
            }
        }

        private void CreateValidationRules()
        {
            // An empty or null id returns the message; null means the rule passes.
            AddPropertyValidation(() => AccountingCompanyId, () => string.IsNullOrEmpty(AccountingCompanyId) ? "Please select an accounting company." : null);
        }

        private void Export()
        {
            // This checks only the filter model. The company rule is checked later, inside
            // ExportAsync.
            if (ExportRequest.Validate())
            {
                // The task is kept but not awaited, so Export returns at once; ExportAsync handles
                // its own busy state and alerts.
                var task = ExportAsync();
            }
        }
            
        private async Task ExportAsync()
        {
            // Releases the token of any earlier run before creating the token that both service
            // calls below use.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            _reportRequestId = null;

            // Paired with RemoveIsBusy in the finally block, so the busy state is cleared on every
            // exit path.
            AddIsBusy();
            try
            {

                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.SalesLedgerReport.GetKeyValue(), token);

                // A missing report definition and a failed company validation both lead to the
                // same "No details found" alert.
                if(reportRequest != null && this.Validate())
                {

                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    // Parameters are matched mostly by substring. A name can therefore hit several
                    // branches, and the last matching branch wins. For example, "@sStatus"
                    // contains "sStatus" but fails Equals("sStatus"), so only the first status
                    // branch applies to it. Every branch sets ValueToSet to a one-element list.
                    foreach(var reportParameter in reportRequest.ReportParameters)
                    {
                        if(reportParameter.ParameterName.Contains("@sCoyId"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { AccountingCompanyId };
                        }

                        if(reportParameter.ParameterName.Contains("@sAccountId"))
                        {
                            // If any link from ExportRequest down to AccountId is null, the else
                            // branch sends a list holding null.
                            if (ExportRequest != null && ExportRequest.HavingAccountLookup != null && ExportRequest.HavingAccountLookup.SelectedItem != null && ExportRequest.HavingAccountLookup.SelectedItem.AccountId != null)
                            {
                                string accountId = ExportRequest.HavingAccountLookup.SelectedItem.AccountId;
                                reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { accountId };
                            }
                            else
                            {
                                reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { null };
                            }
                        }

                        if(reportParameter.ParameterName.Contains("@sAsAtDate"))
                        {
                            // Keeps only the date part, at midnight with Kind Unspecified, so the
                            // value is sent as a plain calendar date. When the as-at date is
                            // hidden, null is sent.
                            reportParameter.ValueToSet = new List<object> { ExportRequest.IsAtDateVisible ? new DateTime(ExportRequest.AsAtDate.Value.Date.Ticks, DateTimeKind.Unspecified) : (DateTime?)null };
                        }

                        if(reportParameter.ParameterName.Contains("@sFromDate"))
                        {
                            // Same conversion for the from-date, applied only while the from/to
                            // dates are visible.
                            reportParameter.ValueToSet = new List<object> { ExportRequest.AreFromToDatesVisible ? new DateTime(ExportRequest.FromDate.Value.Date.Ticks, DateTimeKind.Unspecified) : (DateTime?)null };
                        }

                        if (reportParameter.ParameterName.Contains("@sToDate"))
                        {
                            reportParameter.ValueToSet = new List<object> { ExportRequest.AreFromToDatesVisible ? new DateTime(ExportRequest.ToDate.Value.Date.Ticks, DateTimeKind.Unspecified) : (DateTime?)null };
                        }

                        // Only a parameter named exactly "@sStatus" receives the status as its
                        // integer enum value, or null when no status is selected.
                        if(reportParameter.ParameterName.Contains("@sStatus") && reportParameter.ParameterName.Equals("@sStatus"))
                        {
                            var statusIndex = ExportRequest.SelectedClientInvoiceStatus.HasValue ? ((int?)ExportRequest.SelectedClientInvoiceStatus) : null;
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { statusIndex };
                        }

                        if (reportParameter.ParameterName.Contains("@sReceiptCur"))
                        {
                            // The currency is sent only while its field is visible and a value is
                            // chosen; otherwise null is sent.
                            if (ExportRequest.IsReceiptCurrencyVisible && ExportRequest.SelectedCurrency != null)
                            {
                                reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { ExportRequest.SelectedCurrency };
                            }
                            else
                            {
                                reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { null };
                            }
                        }

                        if(reportParameter.ParameterName.Contains("@sRecepitBankAcc"))
                        {
                            // Sends BankAccountNo of the selected bank entity, provided the lookup
                            // is visible and every link in the chain is non-null.
                            if (ExportRequest.IsReceiptBankLookupVisible && ExportRequest.BankCodeLookup != null && ExportRequest.BankCodeLookup.SelectedItem != null && ExportRequest.BankCodeLookup.SelectedItem.Entity != null)
                            {
                                reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { ExportRequest.BankCodeLookup.SelectedItem.Entity.BankAccountNo };
                            }
                            else
                            {
                                reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { null };
                            }
                        }

                        if (reportParameter.ParameterName.Contains("@sCurrency"))
                        {
                            // Always sent as null.
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { null };
                        }

                        if (reportParameter.ParameterName.Contains("@dFromAmount"))
                        {
                            // Sends the lower invoice total filter, or null when it is not set.
                            if (ExportRequest != null && ExportRequest.InvTotalFrom != null)
                            {
                                reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { ExportRequest.InvTotalFrom };
                            }
                            else
                            {
                                reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { null };
                            }
                        }

                        if (reportParameter.ParameterName.Contains("@dToAmount"))
                        {
                            // Sends the upper invoice total filter, or null when it is not set.
                            if (ExportRequest != null && ExportRequest.InvTotalTo != null)
                            {
                                reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { ExportRequest.InvTotalTo };
                            }
                            else
                            {
                                reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { null };
                            }
                        }

                        if (reportParameter.ParameterName.Contains("@sInvoice"))
                        {
                            // An empty or null invoice number is sent as null rather than as an
                            // empty string.
                            if (ExportRequest != null && !string.IsNullOrEmpty(ExportRequest.InvoiceNumber))
                            {
                                reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { ExportRequest.InvoiceNumber };
                            }
                            else
                            {
                                reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { null };
                            }
                        }

                        if (reportParameter.ParameterName.Contains("@sAdditionalColumnKeys"))
                        {
                            // Always sent as null.
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { null };
                        }

                        if (reportParameter.ParameterName.Contains("@isAsAtDateAmount"))
                        {
                            // True only when the as-at date is visible and IsAsAtDateAmount is
                            // set; otherwise false.
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { ExportRequest.IsAtDateVisible ? ExportRequest.IsAsAtDateAmount : false };
                        }

                        // The parameter named exactly "sStatus", without "@", receives the
                        // status's description text, or an empty string when no status is
                        // selected.
                        if (reportParameter.ParameterName.Contains("sStatus") && reportParameter.ParameterName.Equals("sStatus"))
                        {
                            reportParameter.ValueToSet = new List<object> { ExportRequest.SelectedClientInvoiceStatus == null ? string.Empty : ExportRequest.SelectedClientInvoiceStatus.Value.GetDescription() };
                        }

                        if (reportParameter.ParameterName.Contains("sFunctionalCurr"))
                        {
                            // A whitespace-only currency is sent as an empty string.
                            reportParameter.ValueToSet = new List<object> { !string.IsNullOrWhiteSpace(_funcCurrency) ? _funcCurrency : string.Empty };
                        }
                    }                   

                    // The stored id is what the finally block checks to decide whether to confirm
                    // and broadcast.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "No details found");
                }
            }
            catch(OperationCanceledException)
            {
            }
            finally
            {
                // The busy state is removed before any success alert is shown.
                RemoveIsBusy();
                // The id is empty after cancellation, a validation failure or an exception, so the
                // confirmation and message are skipped in those cases.
                if(!string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.InformationWithSuccessStatus, "Report print request has been queued for processing.");

                    SendRequestMessenger();
                }
            }
        }

        private void SendRequestMessenger()
        {
            // Asks the receiver to open the downloaded file and show this success text once the
            // queued request completes.
            var request = new CustomQueueRequest()
            {
                RequestId = _reportRequestId,
                OpenDownloadedFile = true,
                SuccessMessage = "The Sales Ledger report has been downloaded successfully.",
                ShowFileDownloadedMessage = true
            };

            // Broadcast on the default messenger as an Updated change, tagged with
            // NavigationContext.ID.
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(request, ChangeTypes.Updated, NavigationContext.ID));
        }

        /// <summary>
        /// Override base cleanup
        /// </summary>
        public override void Cleanup()
        {
            // The child view model is cleaned up before its reference is dropped.
            if (_exportRequest != null)
            {
                _exportRequest.Cleanup();
                _exportRequest = null;
            }

            if(AccountingCompanyLookup != null)
            {
                AccountingCompanyLookup.Cleanup();
                // Assigning through the properties raises change notifications for any bound view.
                AccountingCompanyLookup = null;
                AccountingCompanyId = null;
            }

            _reportRequestId = null;
            // Dropping the cached command means a later access creates a new one.
            _exportCommand = null;
            // Base cleanup runs last, after this class has released its own child view models.
            base.Cleanup();
        }
        #endregion
    }
}
