/*
 * Screen model that queues a supplier purchase orders report for one supplier over a date range
 * and reports how it ends. Initialise builds a supplier-only company lookup whose selection
 * callback fills CompanyId. Validation rules on both dates and on the company must pass before
 * Print starts PrintAsync. PrintAsync fetches the report definition, fills the supplier id,
 * supplier name and both dates into its parameters, sets the format and queues it, keeping the
 * returned id. The busy state stays raised from queuing until ReportCreated gets the notification
 * service response with that id. Cleanup removes the subscription made in the constructor.
 */
using GalaSoft.MvvmLight.CommandWpf;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityPOReports
{
    public class EntitySupplierPurchaseOrdersReportViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Id of the queued request. It is reset to null at the start of each print, so only the
        /// latest request's response is acted on.
        /// </summary>
        private string _reportRequestId;
        private CompanyLookupControlViewModel _companyLookup;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private string _companyId;
        private bool _isPDF;
        private bool _isExcel;
        private bool _isWord;
        private RelayCommand _printCommand;

        public CompanyLookupControlViewModel CompanyLookup
        {
            get => _companyLookup;
            set => Set(() => CompanyLookup, ref _companyLookup, value);
        }


        public DateTime? FromDate
        {
            get => _fromDate;
            set => Set(() => FromDate, ref _fromDate, value);
        }

        public DateTime? ToDate
        {
            get => _toDate;
            set => Set(() => ToDate, ref _toDate, value);
        }


        public string CompanyId
        {
            get => _companyId;
            set => Set(() => CompanyId, ref _companyId, value);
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


        public EntitySupplierPurchaseOrdersReportViewModel() : base("Entity Supplier Purchase Orders Report", "Entity Supplier Purchase Orders Report")
        {
            // Design mode gets a preset supplier, a selected item and a one-day date range so the
            // designer shows a filled-in form.
            if (IsInDesignMode)
            {
                var companyLookup = new CompanyLookupParameters
                {
                    SelectedItem = new CompanySearchResponse
                    {
                        CompanyId = "SYST00003338",
                        CompanyName = "Rotterdam"
                    },
                    CompanyType = CompanyTypeEnum.Supplier,
                    CompanyTypes = new List<CompanyTypeEnum>()
                        { CompanyTypeEnum.Supplier },
                    ShowCurrency = true,
                    ShowCredit = false
                };

                CompanyLookup =
                    new CompanyLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), companyLookup);

                CompanyLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse()
                {
                    CompanyId = "SYST00003338",
                    CompanyName = "Rotterdam"
                });
                FromDate = DateTime.Now.AddDays(-1);
                ToDate = DateTime.Now;
            }

            // The notification service keeps this instance reachable through this handler until
            // Cleanup unsubscribes it.
            var notificationService = ServiceLocator.Current.GetInstance<INotificationService>();
            notificationService.OnQueueResponseReceived += ReportCreated;
        }

        public RelayCommand PrintCommand =>
            _printCommand ?? (_printCommand = new RelayCommand(Print));

        #region Overrides

        protected override void Initialise()
        {
            // Excel is the default export, and while it is set PrintAsync picks the Excel report
            // definition.
            IsExcel = true;
            // Limits the lookup to supplier companies. The selected company fills the @supplierId
            // and SupplierName parameters.
            var companyLookup = new CompanyLookupParameters
            {
                CompanyTypes = new List<CompanyTypeEnum>()
                    { CompanyTypeEnum.Supplier },
                ShowCurrency = true,
                ShowCredit = false
            };

            CompanyLookup =
                new CompanyLookupControlViewModel(NavigationContext, companyLookup, CompanyLookup_SelectedItemChanged);
            CreateValidationRules();
        }

        /// <summary>
        /// Because of this rule, the screen cannot close while a queued report is still awaiting
        /// its response.
        /// </summary>
        public override bool CanClose() => !IsBusy;

        #endregion

        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            // For the matching id this removes the busy count that PrintAsync left raised after
            // queuing, so the screen can close again.
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, _reportRequestId))
            {
                RemoveIsBusy();
                if (reportResponse.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success,
                        "The supplier purchase order report has been downloaded successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error,
                        "The supplier purchase order report has failed.");
                }
            }
        }

        #region Methods

        private void CreateValidationRules()
        {
            AddPropertyValidation(() => FromDate,
                () =>
                {
                    if (!FromDate.HasValue && !FromDate.HasValue)

                        return "From date should not be empty.";

                    return null;
                });


            // Besides requiring a value, this rule checks order. A FromDate of day 10 with a
            // ToDate of day 9 fails, equal dates pass, and the order check is skipped while
            // FromDate is empty.
            AddPropertyValidation(() => ToDate,
                () =>
                {
                    if (!ToDate.HasValue)
                        return "To date should not be empty.";
                    if (FromDate.HasValue && (ToDate.HasValue && ToDate < FromDate))
                        return "To Date should be greater than or equal to From Date.";

                    return null;
                });

            AddPropertyValidation(() => CompanyId,
                () =>
                {
                    if (string.IsNullOrWhiteSpace(CompanyId))
                        return "Select company.";

                    return null;
                });
        }

        private void CompanyLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // A cleared selection stores an empty string, which the company rule rejects.
            CompanyId = selectedItem != null ? selectedItem.Entity.CompanyId : string.Empty;
        }

        private void Print()
        {
            // The returned task is not awaited, so Print returns once PrintAsync reaches its first
            // await.
            if (Validate())
            {
                var task = PrintAsync();
            }
        }

        private async Task PrintAsync()
        {
            // Busy is raised before the definition lookup. isBusyHeld records whether this method
            // still owns that count, so finally removes it at most once.
            AddIsBusy();
            var isBusyHeld = true;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            _reportRequestId = null;


            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService
                    .GetReportLightByFilename(IsExcel
                        ? EnumsHelper.GetKeyValue(
                            ReportMaster.PurchasingEntitySupplierPurchaseOrdersExcelReport)
                        : EnumsHelper.GetKeyValue(ReportMaster
                            .PurchasingEntitySupplierPurchaseOrdersReport), token);
                // Busy is dropped while the parameters are filled, and raised again only around
                // queuing.
                RemoveIsBusy();
                isBusyHeld = false;
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = IsExcel ? ReportExportTypes.Excel :
                        IsPDF ? ReportExportTypes.PDF : ReportExportTypes.Word;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Each match uses Contains on the parameter name. SupplierName is matched
                        // without the @ prefix, unlike the other three.
                        if (reportParameter.ParameterName.Contains("@supplierId"))
                        {
                            reportParameter.ValueToSet = new List<object>
                                {CompanyLookup.SelectedItem.Entity.CompanyId};
                        }

                        if (reportParameter.ParameterName.Contains("@fromDate"))
                        {
                            // The date is boxed as a nullable DateTime. The validation rules have
                            // already required both dates before Print calls this method.
                            reportParameter.ValueToSet = new List<object>
                                {FromDate};
                        }

                        if (reportParameter.ParameterName.Contains("@toDate"))
                        {
                            reportParameter.ValueToSet = new List<object>
                                {ToDate};
                        }

                        if (reportParameter.ParameterName.Contains("SupplierName"))
                        {
                            reportParameter.ValueToSet = new List<object>
                                {CompanyLookup.SelectedItem.Entity.CompanyName};
                        }
                    }

                    AddIsBusy();
                    isBusyHeld = true;

                    _reportRequestId =
                        await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                    // With a non-empty id the busy count stays raised, and the screen stays busy
                    // until ReportCreated removes it. With an empty id, finally removes it here.
                    isBusyHeld = string.IsNullOrWhiteSpace(_reportRequestId);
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
                // Trace: if the definition fetch is cancelled, isBusyHeld is still true from the
                // start, so busy is removed and the error alert follows.
                if (isBusyHeld)
                    RemoveIsBusy();
                // Cancellation, a missing definition and an empty id all reach this error alert. A
                // missing definition therefore also shows "No details found" first.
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
        /// Unsubscribes from the notification service so the shared service no longer calls into
        /// this instance, then cleans up the lookup before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            var notificationService = ServiceLocator.Current.GetInstance<INotificationService>();
            notificationService.OnQueueResponseReceived -= ReportCreated;
            if (CompanyLookup != null)
            {
                CompanyLookup.Cleanup();
                CompanyLookup = null;
            }

            _printCommand = null;
            base.Cleanup();
        }
    }
}
