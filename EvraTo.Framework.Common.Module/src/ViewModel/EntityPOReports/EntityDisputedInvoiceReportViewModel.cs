/*
 * Lets the user pick an accounting company and an export format, queues a disputed-invoice report
 * request, and alerts twice: once when the queue accepts the request and again when the
 * notification service reports how it ended. Initialise creates the company lookup, and its
 * selection callback copies the chosen company id into AccountingCompanyId. The validation rule
 * needs that id before Print starts PrintReportAsync. PrintReportAsync loads the report
 * definition, sets the company parameter and stores the returned request id in _reportRequestId.
 * ReportCreated, subscribed in the constructor and removed in Cleanup, matches incoming queue
 * responses against that id.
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
    [Accelerator("<EntityDisputedInvoiceReport>")]
    public class EntityDisputedInvoiceReportViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Id of the latest queued request. It is null while a print is running or when no id came
        /// back, and ReportCreated ignores any response whose id does not equal it.
        /// </summary>
        private string _reportRequestId;
        public EntityDisputedInvoiceReportViewModel():base("Entity Disputed Invoice Report", "Entity Disputed Invoice Report")
        {
            // At design time the lookup gets a fixed sample company so the designer shows a
            // selection; at runtime Initialise builds the lookup instead.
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
            }

            // Subscribes in every mode, design mode included; only Cleanup removes this handler
            // from the shared notification service.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        private AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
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
            // Built on first read and reused afterwards; Cleanup clears the field, so a later read
            // builds a new command.
            get { return _printCommand ?? (_printCommand = new RelayCommand(Print)); }
        }

        protected override void Initialise()
        {
            // Excel is the default. IsPDF and IsWord only count once IsExcel is false.
            IsExcel = true;
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext,
                AccountingCompany_SelectionChanged);

            CreateValidationRules();
        }

        public override bool CanClose()
        {
            // Closing is refused while a print holds the busy flag, so the view stays open until
            // RemoveIsBusy runs.
            return !IsBusy;
        }

        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            // Both the null check and the id match must pass; a response carrying any other id
            // produces no alert here.
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, _reportRequestId))
            {
                if (reportResponse.IsSuccess)
                    VMService.DialogService.AlertOnUI(MessageType.Success,
                        "The disputed invoice report has been downloaded successfully.");
                else
                    VMService.DialogService.AlertOnUI(MessageType.Warning,
                        "The disputed invoice report has failed.");
            }
        }

        private void AccountingCompany_SelectionChanged(AccountingCompanyPreviewViewModel selectedItem)
        {
            // Without a selection or entity the id becomes empty, which the rule in
            // CreateValidationRules rejects with "Select company."
            AccountingCompanyId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.AccountingCompanyId : string.Empty;
        }

        private void CreateValidationRules()
        {
            AddPropertyValidation(() => AccountingCompanyId,
                () => string.IsNullOrWhiteSpace(AccountingCompanyId) ? "Select company." : null);
        }

        private void Print()
        {
            // The print starts only when Validate returns true. The task is not awaited, so
            // PrintReportAsync reports its own outcome through alerts.
            if (Validate())
            {
                var printTask = PrintReportAsync();
            }
        }

        public async Task PrintReportAsync()
        {
            AddIsBusy();
            // The previous print's token is released before a new one is created, so each run
            // works with its own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            _reportRequestId = null;
            try
            {
                //Get ReportRequest Object
                var reportRequest = await VMService.DataService.ReportMaintainerService
                    .GetReportLightByFilename(
                        IsExcel
                            ? ReportMaster.PurchasingEntityDisputedInvoicesExcelReport.GetKeyValue()
                            : ReportMaster.PurchasingEntityDisputedInvoicesReport.GetKeyValue(), token);

                // With no definition the user sees "No details found", and the id stays null, so
                // the check after the try block then adds the error alert as well.
                if (reportRequest != null)
                {
                    // Excel wins over PDF, and PDF wins over Word. For example, with IsExcel false
                    // and IsPDF false the format is Word even when IsWord is also false. IsExcel
                    // also picked which report file was loaded above.
                    reportRequest.ReportFormat = IsExcel ? ReportExportTypes.Excel :
                        IsPDF ? ReportExportTypes.PDF : ReportExportTypes.Word;

                    //Set print Criteria
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Names are matched by substring, so every parameter whose name contains
                        // "@coyId" receives the company id as a one-item list; other parameters
                        // keep their values.
                        if (reportParameter.ParameterName.Contains("@coyId"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { AccountingCompanyId };
                        }

                    }

                    // Only a completed queue call sets the id; it is cleared at the start of each
                    // print.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found");
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // Busy is cleared before the final alerts, so CanClose returns true again by the
                // time they appear.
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

        public override void Cleanup()
        {
            // The handler is removed first so no queue response reaches ReportCreated after the
            // lookup has been torn down.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;

            if (AccountingCompanyLookup != null)
            {
                AccountingCompanyLookup.Cleanup();
                AccountingCompanyLookup = null;
            }
            _printCommand = null;
            base.Cleanup();
        }
    }
}
