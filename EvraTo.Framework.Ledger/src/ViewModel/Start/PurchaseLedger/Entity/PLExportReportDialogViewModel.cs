/*
 * Builds a Purchase Ledger report request from search criteria and a chosen accounting company,
 * then queues it for processing. Refresh rebuilds the search request, and Initialise creates the
 * company lookup, whose selection callback stores the company id and base currency in fields.
 * ExportCommand runs Export, which validates the criteria and starts ExportAsync without awaiting
 * it. ExportAsync fetches the report definition, fills its parameters by name, submits it, and on
 * success sends the queued request id through the messenger. Cleanup releases the child view
 * models and clears the shared fields.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using System.Dynamic;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Entity
{
    public class PLExportReportDialogViewModel : BaseNavigationViewModel
    {
        #region Members

        /// <summary>
        /// Set only from InitiateReportRequest's result. It is read in ExportAsync's finally block
        /// and by SendRequestMessenger, so a non-empty value means the current run queued a report.
        /// </summary>
        private string _reportRequestId;
        /// <summary>
        /// Base currency of the selected company, or an empty string when there is no selection or
        /// it has no Entity. It fills the sOutstandingCurr report parameter.
        /// </summary>
        private string _funcCurrency;
        #endregion

        #region Properties

        private PurchaseLedgerSearchRequestViewModel _exportRequest;
        public PurchaseLedgerSearchRequestViewModel ExportRequest
        {
            get { return _exportRequest; }
            set { Set(() => ExportRequest, ref _exportRequest, value); }
        }
        public AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        /// <summary>
        /// Its selection callback, passed in Initialise, keeps AccountingCompanyId and
        /// _funcCurrency in step with the chosen company.
        /// </summary>
        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get { return _accountingCompanyLookup; }
            set { Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value); }
        }
        private string _accountingCompanyId;
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }

        #endregion

        #region "Commands"
        private RelayCommand _exportCommand;
        public RelayCommand ExportCommand
        {
            get
            {
                // Created on first read. Cleanup nulls the field, so a later read would build a
                // new command.
                return _exportCommand ?? (_exportCommand = new RelayCommand(Export));
            }
        }


        #endregion

        #region Constructors

        public PLExportReportDialogViewModel() : base("Purchase Ledger Report", "Purchase Ledger Report")

        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces ExportRequest with a new instance on every refresh, so earlier criteria are
        /// dropped. Defaults and validation rules are applied before the base refresh runs.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExportRequest = new PurchaseLedgerSearchRequestViewModel(NavigationContext, null, null, null, true, null, false, false, false);
            ExportRequest.SetDefaultParameters();

            ExportRequest.AddValidationRules();
            base.Refresh(parameter);
        }

        /// <summary>
        /// The company rule is registered on this view model, not on ExportRequest, so it is
        /// checked by this.Validate in ExportAsync rather than in Export.
        /// </summary>
        protected async override void Initialise()
        {
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompany_SelectionChanged);
            CreateValidationRules();
        }
        /// <summary>
        /// A null selection, or one without an Entity, sets both values to empty strings, which
        /// makes the company validation rule fail.
        /// </summary>
        private void AccountingCompany_SelectionChanged(AccountingCompanyPreviewViewModel selectedItem)
        {
            AccountingCompanyId = (selectedItem != null) && selectedItem.Entity != null ? selectedItem.Entity.AccountingCompanyId : string.Empty;
            _funcCurrency = (selectedItem != null) && selectedItem.Entity != null ? selectedItem.Entity.BaseCurrency : string.Empty;
        }
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => AccountingCompanyId, () =>
            {
                return string.IsNullOrEmpty(AccountingCompanyId) ? "Please select an accounting company." : null;
            });
        }

        /// <summary>
        /// Only the search criteria are validated here. The returned task is not awaited, and
        /// ExportAsync catches its own exceptions and reports them through the dialog service.
        /// </summary>
        private void Export()
        {
            if (ExportRequest.Validate())
            {
                Task task = ExportAsync();
            }


        }
        private async Task ExportAsync()
        {
            // The previous run's token is released before a new one is created. The new token is
            // passed to both service calls below.
            base.ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Cleared so that if this run fails or is cancelled before submitting, the finally
            // block sees no id and shows no queued message.
            _reportRequestId = null;
            // Paired with RemoveIsBusy in finally, so the busy state is removed on every exit
            // path, including cancellation.
            this.AddIsBusy();
            try
            {
                EvraTo.Contracts.DtoClasses.ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.PurchaseLedgerReport.GetKeyValue(), token);

                // A missing report definition and a failed company check both lead to the same "No
                // details found" warning.
                if (reportRequest != null && this.Validate())
                {
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;

                    // Parameters are matched by substring, so a name containing several keys
                    // receives each matching value in turn and the last one set stays.
                    foreach (EvraTo.Contracts.DtoClasses.ReportLightTypes.ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@CoyId"))
                        {
                            reportParameter.ValueToSet = new List<object> { AccountingCompanyId };
                        }
                        if (reportParameter.ParameterName.Contains("@Status"))
                        {
                            reportParameter.ValueToSet = new List<object> { ExportRequest.SelectedClientInvoiceStatus.Value.GetKeyValue() };
                        }

                        if (reportParameter.ParameterName.Contains("@AsAtDate"))
                        {
                            // When the as-at date is hidden, null is sent. Otherwise only the
                            // calendar date is sent, with the time dropped and the kind set to
                            // Unspecified.
                            reportParameter.ValueToSet = new List<object> { !ExportRequest.IsAtDateVisible ? (DateTime?)null : new DateTime(((DateTime)ExportRequest.AsAtDate).Date.Ticks, DateTimeKind.Unspecified) };
                        }
                        if (reportParameter.ParameterName.Contains("@FromAccountCode"))
                        {
                            // The from account code and, below, the additional column keys are
                            // always sent as a single null value.
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                        if (reportParameter.ParameterName.Contains("@SupplierName"))
                        {
                            reportParameter.ValueToSet = new List<object> { ExportRequest.SupplierName };
                        }
                        if (reportParameter.ParameterName.Contains("@InvoiceCurrency"))
                        {
                            reportParameter.ValueToSet = new List<object> { ExportRequest.InvoiceCurrency };
                        }

                        if (reportParameter.ParameterName.Contains("@InvTotalFrom"))
                        {
                            reportParameter.ValueToSet = new List<object> { ExportRequest.InvTotalFrom };
                        }
                        if (reportParameter.ParameterName.Contains("@InvTotalTo"))
                        {
                            reportParameter.ValueToSet = new List<object> { ExportRequest.InvTotalTo };
                        }
                        if (reportParameter.ParameterName.Contains("@InvoiceNumber"))
                        {
                            reportParameter.ValueToSet = new List<object> { ExportRequest.InvoiceNumber };
                        }
                        if (reportParameter.ParameterName.Contains("@InvPayDueDate"))
                        {
                            // Unlike the as-at and effective dates, the due date and invoice dates
                            // depend only on whether a value is present, not on any visibility
                            // flag.
                            reportParameter.ValueToSet = new List<object> { (ExportRequest.InvPayDueDate == null) ? (DateTime?)null : new DateTime(((DateTime)(ExportRequest.InvPayDueDate)).Date.Ticks, DateTimeKind.Unspecified) };
                        }
                        if (reportParameter.ParameterName.Contains("@FromEffectiveDate"))
                        {
                            // The effective from and to dates are both sent only when
                            // AreFromToDatesVisible is true. Otherwise both are null.
                            reportParameter.ValueToSet = new List<object> { !ExportRequest.AreFromToDatesVisible ? (DateTime?)null : new DateTime(((DateTime)ExportRequest.FromDate).Date.Ticks, DateTimeKind.Unspecified) };
                        }
                        if (reportParameter.ParameterName.Contains("@ToEffectiveDate"))
                        {
                            reportParameter.ValueToSet = new List<object> { !ExportRequest.AreFromToDatesVisible ? (DateTime?)null : new DateTime(((DateTime)ExportRequest.ToDate).Date.Ticks, DateTimeKind.Unspecified) };
                        }


                        if (reportParameter.ParameterName.Contains("@InvoiceFromDate"))
                        {
                            reportParameter.ValueToSet = new List<object> { (ExportRequest.InvoiceFromDate == null) ? (DateTime?)null : new DateTime(((DateTime)(ExportRequest.InvoiceFromDate)).Date.Ticks, DateTimeKind.Unspecified) };
                        }
                        if (reportParameter.ParameterName.Contains("@InvoiceToDate"))
                        {
                            reportParameter.ValueToSet = new List<object> { (ExportRequest.InvoiceToDate == null) ? (DateTime?)null : new DateTime(((DateTime)(ExportRequest.InvoiceToDate)).Date.Ticks, DateTimeKind.Unspecified) };
                        }
                        if (reportParameter.ParameterName.Contains("@AdditionalColumnKeys"))
                        {
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                        // The extra Equals check means only a parameter named exactly "@Type" gets
                        // the type identifier.
                        if (reportParameter.ParameterName.Contains("@Type") && reportParameter.ParameterName.Equals("@Type"))
                        {
                            reportParameter.ValueToSet = new List<object> { ExportRequest.TypeIdentifier };
                        }
                        if (reportParameter.ParameterName.Contains("@isAsAtDateAmount"))
                        {
                            // When the as-at date is hidden, false is sent whatever
                            // IsAsAtDateAmount holds.
                            reportParameter.ValueToSet = new List<object> { (ExportRequest.IsAtDateVisible) ? ExportRequest.IsAsAtDateAmount : false };
                        } 
                        if (reportParameter.ParameterName.Contains("sType") && reportParameter.ParameterName.Equals("sType"))
                        {
                            // Sends the description of the TypeList entry whose Identifier
                            // matches. If none matches, First throws, and the general catch shows
                            // that error as a warning.
                            reportParameter.ValueToSet = new List<object> { (!string.IsNullOrWhiteSpace(ExportRequest.TypeIdentifier) ? ExportRequest.TypeList.First(x => x.Identifier == ExportRequest.TypeIdentifier).Description : string.Empty) };
                        }
                        if (reportParameter.ParameterName.Contains("sOutstandingCurr"))
                        {
                            reportParameter.ValueToSet = new List<object> { (!string.IsNullOrWhiteSpace(_funcCurrency) ? _funcCurrency : string.Empty) };
                        }
                        if (reportParameter.ParameterName.Contains("sStatus") && reportParameter.ParameterName.Equals("sStatus"))
                        {
                            // Sends the status description, or an empty string when no status is
                            // selected.
                            reportParameter.ValueToSet = new List<object> { (ExportRequest.SelectedClientInvoiceStatus != null ? ExportRequest.SelectedClientInvoiceStatus.Value.GetDescription() : string.Empty) };
                        }

                    }
                    // A non-empty id returned here is what triggers the success message and
                    // SendRequestMessenger in finally.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }

            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                // Cancellation is swallowed without a message, while any other exception is shown
                // to the user as a warning with its message.
                VMService.DialogService.AlertOnUI(MessageType.Warning, ex.Message);
            }
            finally
            {
                this.RemoveIsBusy();
                // _reportRequestId is cleared at the start of each export, so it only holds an id
                // created by this run.
                if (!string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Report print request has been queued for processing.");
                    // Runs after the busy state is removed and reads the id stored by this run.
                    SendRequestMessenger();
                }
            }
        }

        private void SendRequestMessenger()
        {
            var request = new CustomQueueRequest() { RequestId = _reportRequestId, OpenDownloadedFile = true, SuccessMessage = "The Purchase Ledger report has been downloaded successfully.", ShowFileDownloadedMessage = true };
            // Recipients of this message get the request as an Add, tagged with this dialog's
            // NavigationContext.ID. The request asks for the downloaded file to be opened and the
            // success message shown.
            Messenger.Default.Send<EntityChangedMessage<CustomQueueRequest>>(new EntityChangedMessage<CustomQueueRequest>(request, ChangeTypes.Add, NavigationContext.ID));
        }

        public override void Cleanup()
        {


            // Works on the backing field directly and nulls it after cleanup, so a second Cleanup
            // call skips this block.
            if (_exportRequest != null)
            {
                _exportRequest.Cleanup();
                _exportRequest = null;
            }


            // AccountingCompanyId is cleared only when a lookup exists, but the currency and
            // request id below are cleared in every case.
            if (AccountingCompanyLookup != null)
            {
                AccountingCompanyLookup.Cleanup();
                AccountingCompanyLookup = null;
                AccountingCompanyId = null;
            }
            _funcCurrency = null;
            _reportRequestId = null;
            _exportCommand = null;
            // The base cleanup runs last, after the child view models have been released.
            base.Cleanup();
        }

        #endregion
    }
}
