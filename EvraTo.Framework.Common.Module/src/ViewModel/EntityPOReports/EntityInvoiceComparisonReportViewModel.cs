/*
 * Lets the user pick an accounting company, a from/to date range and an export format, then queues
 * an invoice comparison report and alerts when the queue accepts it and again when the
 * notification service reports its result. The company lookup's callback feeds
 * AccountingCompanyId. Three validation rules gate Print: the from date must be set, the to date
 * must be set and not before the from date, and a company must be chosen. PrintAsync loads the
 * report definition, fills the company and both date parameters, and stores the returned request
 * id. ReportCreated compares incoming queue responses with that id, and Cleanup removes the
 * subscription and releases the lookup.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Attributes;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityPOReports
{
    [Accelerator("<EntityInvoiceComparisonReport>")]
    public class EntityInvoiceComparisonReportViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the id of the current queued request; it is cleared at the start of each print, so
        /// responses belonging to an earlier print stop matching.
        /// </summary>
        private string _reportRequestId;
        public EntityInvoiceComparisonReportViewModel():base("Entity Invoice Comparison Report", "Entity Invoice Comparison Report")
        {
            // At design time a sample company and a one-day range ending now are shown.
            if (IsInDesignMode)
            {
                AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext.DesignContext());
                AccountingCompanyLookup.SelectedItem = new AccountingCompanyPreviewViewModel()
                {
                    Entity = new AccountingCompanyPreview()
                    {
                        AccountingCompanyId = "ANK0"
                    }
                };
                FromDate = DateTime.Now.AddDays(-1);
                ToDate = DateTime.Now;

            }
            // The subscription lasts until Cleanup removes it.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        private AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get { return _accountingCompanyLookup; }
            set { Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value); }
        }

        /// <summary>
        /// Both dates start as null, so a print cannot pass validation until the user sets them.
        /// </summary>
        private DateTime? _fromDate;
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        private DateTime? _toDate;
        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        private string _accountingCompanyId;
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }

        private bool _isPDF;
        public bool IsPDF
        {
            get { return _isPDF; }
            set { Set(() => IsPDF, ref _isPDF, value); }
        }

        private bool _isExcel;
        public bool IsExcel
        {
            get { return _isExcel; }
            set { Set(() => IsExcel, ref _isExcel, value); }
        }

        private bool _isWord;
        public bool IsWord
        {
            get { return _isWord; }
            set { Set(() => IsWord, ref _isWord, value); }
        }

        private RelayCommand _printCommand;

        public RelayCommand PrintCommand
        {
            get { return _printCommand ?? (_printCommand = new RelayCommand(Print)); }
        }

        protected override void Initialise()
        {
            // Excel is the default format, and it also decides which report file PrintAsync loads.
            IsExcel = true;
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(
                NavigationContext,
                AccountingCompany_SelectionChanged);
            CreateValidationRules();
        }

        public override bool CanClose()
        {
            return !IsBusy;
        }

        private void AccountingCompany_SelectionChanged(AccountingCompanyPreviewViewModel selectedItem)
        {
            // With no selection the id becomes empty, which fails the company rule.
            AccountingCompanyId = selectedItem != null ? selectedItem.Entity.AccountingCompanyId : string.Empty;
        }

        private void CreateValidationRules()
        {
            // This rule only checks that FromDate is present. The range order is checked on
            // ToDate, so a reversed range shows its message against ToDate.
            AddPropertyValidation(() => FromDate,
                () =>
                !FromDate.HasValue && !FromDate.HasValue ? "From date should not be empty." :
                    null);

            // For example, From on the 10th and To on the 9th gives "To Date should be greater
            // than or equal to From Date."; equal dates pass, and a missing ToDate is reported
            // before any order check.
            AddPropertyValidation(() => ToDate,
                () =>
                    !ToDate.HasValue ? "To date should not be empty." :
                    FromDate != null && ToDate != null && ToDate < FromDate ? "To Date should be greater than or equal to From Date." :
                    null);

            // An empty or whitespace id fails with "Select company."
            AddPropertyValidation(() => AccountingCompanyId,
                () => string.IsNullOrWhiteSpace(AccountingCompanyId) ? "Select company." : null);
        }

        private void Print()
        {
            // PrintAsync runs only when Validate returns true, and it is not awaited; all user
            // feedback comes from the alerts inside PrintAsync.
            if (Validate())
            {
                var printTask = PrintAsync();
            }
        }

        private async Task PrintAsync()
        {
            AddIsBusy();
            // Releases the earlier print's token and creates a new one, so each run has its own
            // token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            _reportRequestId = null;
            try
            {
                //Get ReportRequest Object
                var reportRequest = await VMService.DataService.ReportMaintainerService
                    .GetReportLightByFilename(
                        IsExcel ? ReportMaster.PurchasingEntityInvoiceComparisonExcelReport.GetKeyValue() :
                        ReportMaster.PurchasingEntityInvoiceComparisonReport.GetKeyValue(), token);

                // A null definition leads to "No details found"; the id stays null, so the check
                // after the try block adds the error alert too.
                if (reportRequest != null)
                {
                    // Excel takes precedence over PDF, and PDF over Word; when neither IsExcel nor
                    // IsPDF is set, the format falls back to Word.
                    reportRequest.ReportFormat = IsExcel ? ReportExportTypes.Excel :
                        IsPDF ? ReportExportTypes.PDF : ReportExportTypes.Word;

                    //Set print Criteria
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // The three independent checks match parameter names by substring. Each
                        // matching parameter gets a one-item list holding the company id or a
                        // nullable date; the validation rules make sure both dates are set by this
                        // point.
                        if (reportParameter.ParameterName.Contains("@sCOY_ID"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { AccountingCompanyId };
                        }
                        if (reportParameter.ParameterName.Contains("@dtFrom"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { FromDate };
                        }
                        if (reportParameter.ParameterName.Contains("@dtTo"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { ToDate };
                        }

                    }

                    // Only a completed queue call sets the id; it is cleared at the start of each
                    // print.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    // Only shown when the definition lookup returned null, not when the request
                    // itself fails.
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Busy is cleared before the final alert, so the view can be closed once the
                // outcome is shown.
                RemoveIsBusy();
            }

            // This runs after cancellation too, so a cancelled run shows the error alert.
            if (string.IsNullOrWhiteSpace(_reportRequestId))
                VMService.DialogService.AlertOnUI(MessageType.Warning,
                    "Error occurred while generating report, please try again later.");
            else
                VMService.DialogService.AlertOnUI(MessageType.Success,
                    "Report print request has been queued for processing.");
        }


        /// <summary>
        /// Alerts only for a non-null response whose ResponseId equals the stored request id, with
        /// separate messages for success and failure.
        /// </summary>
        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, _reportRequestId))
            {
                if (reportResponse.IsSuccess)
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report exported successfully.");
                else
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Report export failed.");
            }
        }

        public override void Cleanup()
        {
            // Unsubscribes before releasing the lookup and command, so a late queue response
            // cannot run ReportCreated against a half-cleaned view model.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
            _printCommand = null;
            if (_accountingCompanyLookup != null)
            {
                _accountingCompanyLookup.Cleanup();
                _accountingCompanyLookup = null;
            }
            base.Cleanup();
        }
    }
}
