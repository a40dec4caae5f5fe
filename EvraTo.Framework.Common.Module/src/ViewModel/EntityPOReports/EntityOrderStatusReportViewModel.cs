/*
 * Collects an accounting company and a from/to date range for the entity order status report,
 * validates them, queues the report on a shared report service, then waits for a queue
 * notification to learn whether it finished. Initialise builds the company lookup and registers
 * the rules that Print checks. The lookup's selection callback copies the chosen company id into
 * AccountingCompanyId. PrintAsync loads the report definition, fills its parameters and stores the
 * returned request id in _reportRequestId. ReportCreated is subscribed in the constructor and
 * removed in Cleanup, and it matches incoming responses against that id.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityPOReports
{
    public class EntityOrderStatusReportViewModel : BaseNavigationViewModel
    {
        #region Menmbers

        /// <summary>
        /// Id returned by InitiateReportRequest for the latest print. ReportCreated uses it to pick
        /// this view model's response out of all queue notifications, and the finally block of
        /// PrintAsync uses it to choose between the success and failure alerts.
        /// </summary>
        private string _reportRequestId;
        private AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        /// <summary>
        /// Kept in step with the lookup selection by AccountingCompany_SelectionChanged, so the
        /// validation rule can check that a company is chosen.
        /// </summary>
        private string _accountingCompanyId;
        /// <summary>
        /// Output format flags. PrintAsync gives IsExcel priority, then IsPDF, and falls back to
        /// Word whenever both are false.
        /// </summary>
        private bool _isPDF;
        private bool _isExcel;
        private bool _isWord;

        #endregion

        #region Properties

        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get { return _accountingCompanyLookup; }
            set { this.Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value); }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { this.Set(() => FromDate, ref _fromDate, value); }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set { this.Set(() => ToDate, ref _toDate, value); }
        }

        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { this.Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }

        public bool IsPDF
        {
            get { return _isPDF; }
            set { this.Set(() => IsPDF, ref _isPDF, value); }
        }

        public bool IsExcel
        {
            get { return _isExcel; }
            set { this.Set(() => IsExcel, ref _isExcel, value); }
        }

        public bool IsWord
        {
            get { return _isWord; }
            set { this.Set(() => IsWord, ref _isWord, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Both titles passed to the base are the same display text. In design mode the view model
        /// gets sample data so the designer has something to show: a design navigation context, one
        /// sample company and a one-day range. Runtime setup happens in Initialise.
        /// </summary>
        public EntityOrderStatusReportViewModel()
                : base("Entity Order Status Report", "Entity Order Status Report", null)
        {
            if (IsInDesignMode)
            {
                AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null);
                AccountingCompanyLookup.SelectedItem = new Module.ViewModelBase.AccountingCompanyPreviewViewModel { Entity = new EvraTo.DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview() { AccountingCompanyId = "ANK0" } };
                FromDate = DateTime.Now.AddDays(-1);
                ToDate = DateTime.Now;
            }
            // The handler is subscribed on every construction, including design mode. Cleanup
            // removes it; without that, the notification service would keep this instance alive
            // and keep calling ReportCreated.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        #endregion

        #region Command

        private RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            get
            {
                // Created on first access. Cleanup nulls the field, so a later read builds a new
                // command.
                return _printCommand ?? (_printCommand = new RelayCommand(Print));
            }
        }

        #endregion

        #region Base Implementation

        protected override void Initialise()
        {
            // Excel is the default format, so the Excel variant of the report definition is
            // requested unless the user changes the choice.
            IsExcel = true;
            // Replaces any design-time lookup with one bound to the real navigation context. Its
            // callback feeds AccountingCompanyId.
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompany_SelectionChanged);
            CreateValidationRules();
        }

        public override bool CanClose()
        {
            // Closing is refused while a busy marker is outstanding. That covers the time from the
            // start of PrintAsync until its finally block or a matching queue response clears it.
            return !IsBusy;
        }

        private void AccountingCompany_SelectionChanged(AccountingCompanyPreviewViewModel selectedItem)
        {
            // Deselecting stores an empty string rather than null, which still fails the
            // IsNullOrWhiteSpace rule, so printing stays blocked until a company is chosen again.
            AccountingCompanyId = selectedItem != null ? selectedItem.Entity.AccountingCompanyId : string.Empty;
        }

        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            // Notifications arrive for every queued request, and only the one whose ResponseId
            // equals the latest print's id is handled. A late response to an earlier print carries
            // the old id, so it no longer matches once a new print has stored its own id.
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, _reportRequestId))
            {
                RemoveIsBusy();
                if (reportResponse.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "The entity order status report has been downloaded successfully");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failure, "The entity order status report has failed");
                }
            }
        }

        /// <summary>
        /// Each rule returns an error message, or null when the value is valid. Validate in Print
        /// runs them all.
        /// </summary>
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => FromDate, () =>
            {
                if (!FromDate.HasValue && !FromDate.HasValue)
                {
                    return "From date should not be empty.";
                }
                return null;
            });
            // With FromDate one day after ToDate, the FromDate rule passes but this one returns
            // the ordering message. Equal dates pass both rules.
            AddPropertyValidation(() => ToDate, () =>
            {
                if (!ToDate.HasValue && !ToDate.HasValue)
                {
                    return "To date should not be empty.";
                }
                else if (FromDate.HasValue && ToDate.HasValue && ToDate.Value < FromDate.Value)
                {
                    return "To Date should be greater than or equal to From Date.";
                }
                return null;
            });
            AddPropertyValidation(() => AccountingCompanyId, () =>
            {
                if (string.IsNullOrWhiteSpace(AccountingCompanyId))
                {
                    return "Select company.";
                }
                return null;
            });
        }

        private void Print()
        {
            // Nothing starts when any rule fails. The task is not awaited, so Print returns at
            // once and PrintAsync reports its own outcome through alerts.
            if (this.Validate())
            {
                var printTask = PrintAsync();
            }
        }

        private async Task PrintAsync()
        {
            AddIsBusy();
            // The previous print's token is released before a new one is created. The id is
            // cleared so the finally block cannot report success from an earlier request.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            _reportRequestId = null;
            try
            {
                // The definition is looked up by a file-name key chosen by format. Excel uses its
                // own report, while PDF and Word share the other one.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(IsExcel ? ReportMaster.PurchasingEntityOrderStatusExcelReport.GetKeyValue<ReportMaster>() : ReportMaster.PurchasingEntityOrderStatusReport.GetKeyValue<ReportMaster>(), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = IsExcel ? ReportExportTypes.Excel : (IsPDF ? ReportExportTypes.PDF : ReportExportTypes.Word);
                    // Parameters are matched by substring, so any name containing one of these
                    // markers receives that value, and each match replaces ValueToSet with a
                    // one-element list. The company id is read from the lookup's current
                    // selection, not from AccountingCompanyId.
                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@accountingCompanyId"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { AccountingCompanyLookup.SelectedItem.Entity.AccountingCompanyId };
                        }
                        if (reportParameter.ParameterName.Contains("@fromDate"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { FromDate };
                        }
                        if (reportParameter.ParameterName.Contains("@toDate"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { ToDate };
                        }
                    }

                    // This call only queues the report. Its completion later arrives as a
                    // notification carrying this id.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    // With no definition the id stays null, so the finally block shows the generic
                    // failure alert after this one.
                    VMService.DialogService.AlertOnUI(MessageType.Failure, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The final alert depends only on _reportRequestId; the field is cleared at the
                // start of each print.
                RemoveIsBusy();
                // A cancellation swallowed by the catch above also leaves the id empty and ends in
                // the failure alert.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failure, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                }
            }
        }

        public override void Cleanup()
        {
            // Unsubscribing comes first, so no notification reaches this instance while its lookup
            // is being torn down.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
            _printCommand = null;
            if (AccountingCompanyLookup != null)
            {
                AccountingCompanyLookup.Cleanup();
                AccountingCompanyLookup = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
