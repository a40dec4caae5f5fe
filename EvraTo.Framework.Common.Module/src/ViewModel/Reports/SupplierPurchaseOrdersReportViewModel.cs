/*
 * Collects a supplier company and a date range, then queues a supplier purchase orders report as
 * PDF or Excel and reports the outcome through dialogs. Initialise builds the company lookup, and
 * its selection callback fills CompanyId. The validation rules check CompanyId together with both
 * dates. PrintCommand runs Print, which validates and starts PrintAsync; that loads the report
 * definition, fills its parameters and stores the request id it gets back. ReportCreated later
 * receives queue responses from the notification service and alerts only for the one whose id
 * matches the stored id, and Cleanup removes that subscription and the lookup.
 */
using GalaSoft.MvvmLight.CommandWpf;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    public class SupplierPurchaseOrdersReportViewModel : BaseNavigationViewModel
    {
        #region Private Variables
        /// <summary>
        /// Holds the id returned when the last request was queued. It is null from the start of
        /// each print until InitiateReportRequest returns, and ReportCreated compares each incoming
        /// queue response against it.
        /// </summary>
        private string _reportRequestId;
        private CompanyLookupControlViewModel _companyLookup;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private string _companyId;
        /// <summary>
        /// PDF is the default and _isExcel starts false, so a print with no change requests the PDF
        /// definition.
        /// </summary>
        private bool _isPDF = true;
        private bool _isExcel;
        private RelayCommand _printCommand;
        #endregion

        #region Constructors
        public SupplierPurchaseOrdersReportViewModel() : base("Supplier Purchase Orders", "Supplier Purchase Orders")
        {
           
            // Only the designer gets this sample company and one-day range; at run time Initialise
            // creates the lookup instead.
            if (IsInDesignMode)
            {
                var parameters = new CompanyLookupParameters
                {
                    SelectedItem = new CompanySearchResponse
                    {
                        CompanyId = "SYST00003338",
                        CompanyName = "Rotterdam",

                    },
                    CompanyType = CompanyTypeEnum.VSHIPSOFFICE,
                    CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.VSHIPSOFFICE },
                    ShowCurrency = true,
                    ShowCredit = false

                };

                CompanyLookup = new CompanyLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), parameters, null);
                CompanyLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse
                {
                    CompanyId = "SYST00003338",
                    CompanyName = "Rotterdam"
                });
                FromDate = DateTime.Now.AddDays(-1);
                ToDate = DateTime.Now;


            }

            // Subscribing here keeps this instance referenced by the notification service until
            // Cleanup unsubscribes it.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Replaced in Initialise, so a design-time lookup built in the constructor does not carry
        /// into run time.
        /// </summary>
        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set
            {
                Set(() => CompanyLookup, ref _companyLookup, value);
            }
        }

        /// <summary>
        /// Gets the Print Command.
        /// </summary>
        public RelayCommand PrintCommand
        {
            get
            {
                // Created on first read and reused afterwards; Cleanup clears the field, so a
                // later read builds a new command.
                return _printCommand
                    ?? (_printCommand = new RelayCommand(Print));
            }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        /// <summary>
        /// Kept in step with the lookup selection by CompanyLookup_SelectedItemChanged and read
        /// only by validation; PrintAsync takes the supplier id straight from the lookup's selected
        /// item.
        /// </summary>
        public string CompanyId
        {
            get { return _companyId; }
            set { Set(() => CompanyId, ref _companyId, value); }
        }

        public bool IsPDF
        {
            get { return _isPDF; }
            set
            {
                Set(() => IsPDF, ref _isPDF, value);
            }

        }

        public bool IsExcel
        {
            get { return _isExcel; }
            set
            {
                Set(() => IsExcel, ref _isExcel, value);
            }

        }

        #endregion

        #region Overrides

        /// <summary>
        /// Initialises the properties in the lookup.
        /// </summary>
        protected override void Initialise()
        {
            var parameters = new CompanyLookupParameters
            {
                CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.VSHIPSOFFICE },
                ShowCurrency = true,
                ShowCredit = false
            };

            // The callback passed here is what keeps CompanyId updated as the user picks or clears
            // a company.
            CompanyLookup = new CompanyLookupControlViewModel(this.NavigationContext, parameters, this.CompanyLookup_SelectedItemChanged);

            // Registered after the lookup exists; the rules read the properties only when
            // validation runs.
            CreateValidationRules();
        }

        /// <summary>
        /// Determines whether this instance can close.
        /// </summary>
        public override bool CanClose()
        {
            // Refuses to close while PrintAsync holds the busy state, which lasts until the
            // request is queued, cancelled or fails.
            return !IsBusy;
        }

        #endregion

        #region Invokers
        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            // Queue responses for every request arrive here, and only one whose ResponseId equals
            // the stored id (ordinal comparison) raises an alert. A reply for an older print is
            // therefore ignored once a newer print has reset or replaced the id.
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, this._reportRequestId))
            {
                // PrintAsync has already cleared busy once the request was queued.
                if (reportResponse.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "The supplier purchase order report has been downloaded successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The supplier purchase order report has failed.");
                }
            }
        }
        #endregion

        #region Private

        private void CreateValidationRules()
        {
            // Each rule returns an error message, or null when the value is acceptable.
            AddPropertyValidation(() => FromDate, () =>
            {
                if (!this.FromDate.HasValue && !this.FromDate.HasValue)
                {
                    return "From date should not be empty.";



                }

                return null;

            });

            // The range check runs only when both dates are set. Equal dates pass, and a To one
            // day before From fails with the second message.
            AddPropertyValidation(() => ToDate, () =>
            {
                if (!this.ToDate.HasValue && !this.ToDate.HasValue)
                {
                    return "To date should not be empty.";

                }
                else if (this.FromDate.HasValue && this.ToDate.HasValue && this.ToDate < this.FromDate)
                {
                    return "To Date should be greater than or equal to From Date.";
                }
                return null;

            });

            // Empty and whitespace ids fail, and the lookup callback sets string.Empty when the
            // selection is cleared, so clearing the company makes this rule fail.
            AddPropertyValidation(() => (CompanyId), () =>
            {
                if (string.IsNullOrWhiteSpace(CompanyId))
                {
                    return "Select company.";
                }


                return null;
            });



        }

        private void CompanyLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // A cleared selection becomes an empty string rather than null.
            this.CompanyId = selectedItem == null ? string.Empty : selectedItem.Entity.CompanyId;
        }

        private void Print()
        {
            // Nothing is requested when Validate returns false.
            if (Validate())
            {
                // The task is started but not awaited, so Print returns at once; PrintAsync
                // reports its own outcome through dialogs in its finally block.
                var run = PrintAsync();
            }
        }

        private async Task PrintAsync()
        {
            // Busy is raised before anything else, so CanClose refuses to close for the whole
            // request.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // A fresh token for this print is passed to both service calls; cancelling it ends in
            // the empty catch below.
            var token = CreateCurrentCancelationToken();
            _reportRequestId = null;

            try
            {
                // The Excel and PDF versions are separate report definitions chosen by IsExcel,
                // and the export format below follows the same flag rather than IsPDF.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(IsExcel == true ? ReportMaster.PurchasingSupplierPurchaseOrdersExcelReport.GetKeyValue() : ReportMaster.PurchasingSupplierPurchaseOrdersReport.GetKeyValue(), token);
                if (reportRequest != null)
                {

                    reportRequest.ReportFormat = IsExcel == false ? ReportExportTypes.PDF : ReportExportTypes.EXCEL;

                    // Names are matched by substring, so every parameter whose name contains a key
                    // gets that value as a one-element list. Parameters that match no key keep the
                    // value the definition held.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@supplierId"))
                        {

                            // Reads the selected item directly rather than CompanyId, though both
                            // come from the same lookup selection.
                            reportParameter.ValueToSet = new List<object> { this.CompanyLookup.SelectedItem.Entity.CompanyId };
                        }

                        if (reportParameter.ParameterName.Contains("@fromDate"))
                        {

                            reportParameter.ValueToSet = new List<object> { this.FromDate };
                        }

                        if (reportParameter.ParameterName.Contains("@toDate"))
                        {

                            reportParameter.ValueToSet = new List<object> { this.ToDate };
                        }

                        if (reportParameter.ParameterName.Contains("SupplierName"))
                        {

                            reportParameter.ValueToSet = new List<object> { this.CompanyLookup.SelectedItem.Entity.CompanyName };
                        }
                        if (reportParameter.ParameterName.Contains("GroupCurrency"))
                        {

                            // Falls back to "USD" when the global group currency setting is null,
                            // empty or whitespace.
                            reportParameter.ValueToSet = new List<object> { !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.GroupCurrency) ? VMService.ModuleService.GlobalSettings.GroupCurrency : "USD" };
                        }

                    }
                    // The id stays null until this returns, so a failure or cancellation before
                    // this point leaves it empty for the check in finally.
                    _reportRequestId = await this.VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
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
                // Runs on success, on cancellation and on a missing definition alike: any empty
                // request id, including after "No details found", also shows the generic error. The
                // id was cleared when this print started, so only this request's id counts.
                if (string.IsNullOrWhiteSpace(this._reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Report print request has been queued for processing.");
                }
            }

        }

        #endregion

        #region Overrides

        public override void Cleanup()
        {

            // Pairs with the constructor's subscription; after this, queue responses no longer
            // reach ReportCreated.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;

            // The null check covers Cleanup running before Initialise or a second time. The child
            // lookup gets its own Cleanup before the reference is dropped.
            if (this.CompanyLookup != null)
            {
                this.CompanyLookup.Cleanup();
                CompanyLookup = null;
            }
            _printCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
