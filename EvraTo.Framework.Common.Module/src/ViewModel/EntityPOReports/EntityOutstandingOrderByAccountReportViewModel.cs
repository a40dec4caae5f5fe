/*
 * Screen model that queues an outstanding-order-by-account report for one accounting company and
 * reports how it ends. Initialise builds the company lookup, whose selection callback copies the
 * chosen id into AccountingCompanyId, and the validation rule needs that id before Print will
 * start PrintAsync. PrintAsync loads the report definition, sets its format and company parameter,
 * and queues it, keeping the returned id in _reportRequestId. Queue responses from the
 * notification service arrive in ReportCreated, which acts only on the response with that id. The
 * handler is subscribed in the constructor and removed in Cleanup.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityPOReports
{
    public class EntityOutstandingOrderByAccountReportViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Id returned when the report was queued. It is reset to null at the start of each print,
        /// so responses to earlier requests stop matching.
        /// </summary>
        private string _reportRequestId;
        private AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        private string _accountingCompanyId;
        private bool _isPDF;
        private bool _isExcel;
        private bool _isWord;
        private RelayCommand _printCommand;

        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get => _accountingCompanyLookup;
            set => Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value);
        }

        public string AccountingCompanyId
        {
            get => _accountingCompanyId;
            set => Set(() => AccountingCompanyId, ref _accountingCompanyId, value);
        }

        public bool IsPDF
        {
            get => _isPDF;
            set => Set(() => IsPDF, ref _isPDF, value);
        }

        public bool IsExcel
        {
            get => _isExcel;
            set => Set(() => IsExcel, ref _isExcel, value);
        }

        public bool IsWord
        {
            get => _isWord;
            set => Set(() => IsWord, ref _isWord, value);
        }


        /// <summary>
        /// In design mode the lookup and its selection are preset so the designer shows a filled-in
        /// form. The lookup used at run time is built in Initialise.
        /// </summary>
        public EntityOutstandingOrderByAccountReportViewModel() : base("Entity Outstanding Order By Account Report",
            "Entity Outstanding Order By Account Report")
        {
            if (IsInDesignMode)
            {
                AccountingCompanyLookup =
                    new AccountingCompanyLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                AccountingCompanyLookup.SelectedItem = new AccountingCompanyPreviewViewModel()
                    {Entity = new AccountingCompanyPreview() {AccountingCompanyId = "ANK0"}};
            }

            // The shared notification service holds a reference to this instance through this
            // handler until Cleanup removes it.
            var notificationService = ServiceLocator.Current.GetInstance<INotificationService>();
            notificationService.OnQueueResponseReceived += ReportCreated;
        }

        public RelayCommand PrintCommand =>
            _printCommand ?? (_printCommand = new RelayCommand(Print));

        #region Overrides

        protected override void Initialise()
        {
            // Excel is the default export. While it is set, PrintAsync also picks the Excel report
            // definition.
            IsExcel = true;


            AccountingCompanyLookup =
                new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompany_SelectionChanged);
            CreateValidationRules();
        }

        /// <summary>
        /// Closing is refused while any busy count is held.
        /// </summary>
        public override bool CanClose() => !IsBusy;

        #endregion

        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            // Comparing ids ignores responses for other screens or for earlier requests.
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, _reportRequestId))
            {
                RemoveIsBusy();
                if (reportResponse.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success,
                        "The outstanding order by account report has been downloaded successfully");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error,
                        "The outstanding order by account report has failed");
                }
            }
        }

        #region Methods

        private void CreateValidationRules()
        {
            AddPropertyValidation(() => AccountingCompanyId,
                () => { return string.IsNullOrWhiteSpace(AccountingCompanyId) ? "Select company." : null; });
        }

        private void AccountingCompany_SelectionChanged(AccountingCompanyPreviewViewModel selectedItem)
        {
            // A cleared selection stores an empty string, which the validation rule rejects.
            AccountingCompanyId = selectedItem != null ? selectedItem.Entity.AccountingCompanyId : string.Empty;
        }

        /// <summary>
        /// The returned task is not awaited, so Print returns once PrintAsync reaches its first
        /// await.
        /// </summary>
        private void Print()
        {
            if (Validate())
            {
                var task = PrintAsync();
            }
        }

        public async Task PrintAsync()
        {
            ReleaseCurrentCancelationToken();
            // The same token goes to both service calls. A cancellation lands in the empty catch
            // and then runs the finally block.
            var token = CreateCurrentCancelationToken();
            _reportRequestId = null;


            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService
                    .GetReportLightByFilename(IsExcel
                        ? EnumsHelper.GetKeyValue(
                            ReportMaster.PurchasingEntityOutstandingOrderByAccountExcelReport)
                        : EnumsHelper.GetKeyValue(ReportMaster.PurchasingEntityOutstandingOrderByAccountReport),
                        token);
                if (reportRequest != null)
                {
                    // IsExcel wins, then IsPDF, and otherwise the format is Word. For example,
                    // IsExcel false and IsPDF false gives Word, whatever IsWord holds.
                    reportRequest.ReportFormat = IsExcel ? ReportExportTypes.Excel :
                        IsPDF ? ReportExportTypes.PDF : ReportExportTypes.Word;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // The match uses Contains, so every parameter whose name includes this
                        // text gets the selected company id.
                        if (reportParameter.ParameterName.Contains("@accountingCompanyId"))
                        {
                            reportParameter.ValueToSet = new List<object>
                                {AccountingCompanyLookup.SelectedItem.Entity.AccountingCompanyId};
                        }
                    }

                    AddIsBusy();

                    // A non-empty id counts as success in the finally block, and ReportCreated
                    // later matches on it.
                    _reportRequestId =
                        await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                // The finally block runs on every outcome. A missing definition, a cancellation or
                // an empty id all end in the error alert, so the "No details found" case shows two
                // alerts.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error,
                        "Error occurred while generating report, please try again later.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success,
                        "Report print request has been queued for processing.");
                }
            }
        }

        #endregion

        /// <summary>
        /// Removes the handler from the notification service and cleans up the lookup before the
        /// base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            var notificationService = ServiceLocator.Current.GetInstance<INotificationService>();
            notificationService.OnQueueResponseReceived -= ReportCreated;
            _printCommand = null;
            if (AccountingCompanyLookup != null)
            {
                AccountingCompanyLookup.Cleanup();
                AccountingCompanyLookup = null;
            }

            base.Cleanup();
        }
    }
}
