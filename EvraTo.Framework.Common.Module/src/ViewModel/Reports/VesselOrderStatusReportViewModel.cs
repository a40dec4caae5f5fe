/*
 * Collects a vessel and a date range, then queues a vessel order status report as PDF or Excel and
 * reports the outcome through dialogs. Initialise creates the vessel lookup with
 * IsFetchActiveUserResVessel set, and its selection callback fills VesselId for validation.
 * PrintCommand runs Print, which validates and starts PrintAsync; that loads the report
 * definition, fills vessel, accounting company and date parameters, and stores the returned
 * request id. ReportCreated matches incoming queue responses against that id, and Cleanup
 * unsubscribes it and releases the lookup.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Resource;
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    public class VesselOrderStatusReportViewModel : BaseNavigationViewModel
    {
        #region Private Variables
        /// <summary>
        /// Holds the id from the last queued request. It is null from the start of each print until
        /// InitiateReportRequest returns, and ReportCreated compares responses against it.
        /// </summary>
        private string _reportRequestId;
        private VesselLookupControlViewModel _vesselLookupControl;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private string _vesselId;
        /// <summary>
        /// PDF is the default; with IsExcel false, PrintAsync requests the PDF definition.
        /// </summary>
        private bool _isPDF = true;
        private bool _isExcel;
        private RelayCommand _printCommand;
        #endregion

        #region Constructors 
        public VesselOrderStatusReportViewModel() : base("Vessel Order Status Report", "Vessel Order Status Report")
        {

            // The designer-only sample vessel and one-day range; Initialise replaces the lookup at
            // run time.
            if (IsInDesignMode)
            {
                VesselLookupControl = new VesselLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, false);
                VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>()
                {
                    Entity = new VesselLookupWrapper(new ManagementVesselDetail
                    {
                        VesselId = "Glas001",
                        VesselName = "Lady Astrid",
                        AccountingCompanyId = "1001"
                    })
                };
                FromDate = DateTime.Now.AddDays(-1);
                ToDate = DateTime.Now;

            }

            // Attached for the life of this instance, which the service keeps referenced until
            // Cleanup detaches it.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets the Print Command.
        /// </summary>
        public RelayCommand PrintCommand
        {
            get
            {
                // Built lazily once and reused until Cleanup clears the field.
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
        /// Set only by the lookup selection callback and read by validation; PrintAsync takes the
        /// vessel id from the lookup's selected item itself.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }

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

        public VesselLookupControlViewModel VesselLookupControl
        {
            get { return _vesselLookupControl; }
            set
            {
                Set(() => VesselLookupControl, ref _vesselLookupControl, value);
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Initialises the properties in the lookup.
        /// </summary>
        protected override void Initialise()
        {
            // The callback argument keeps VesselId in step with the user's pick, which the
            // VesselId rule depends on.
            VesselLookupControl = new VesselLookupControlViewModel(NavigationContext, VesselLookupControl_SelectedItemChanged, new VesselLookupParameter { IsFetchActiveUserResVessel = true });

            CreateValidationRules();


        }

        /// <summary>
        /// Determines whether this instance can close.
        /// </summary>
        public override bool CanClose()
        {
            // Closing is refused while PrintAsync holds the busy state.
            return !IsBusy;
        }

        #endregion

        #region Private Method
        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            // Only the response whose ResponseId equals the stored id (ordinal comparison) alerts.
            // Replies for earlier prints are ignored once a new print has reset or replaced the
            // id.
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, this._reportRequestId))
            {
                if (reportResponse.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "The vessel order status report has been downloaded successfully");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The vessel order status report has failed");
                }
            }
        }


        private void CreateValidationRules()
        {
            // Each rule returns an error message, or null when the value passes.
            AddPropertyValidation(() => FromDate, () =>
            {
                if (!this.FromDate.HasValue && !this.FromDate.HasValue)
                {
                    return "From date should not be empty.";

                }

                return null;

            });

            // The range check applies only when both dates are set. Equal dates pass, and a To one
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

            AddPropertyValidation(() => (VesselId), () =>
            {
                // Fails for the empty string the callback sets when the selection is cleared.
                if (string.IsNullOrWhiteSpace(VesselId))
                {
                    return "Select vessel.";
                }


                return null;
            });
        }

        private void Print()
        {
            if (Validate())
            {
                // Fire and forget: PrintAsync is not awaited and shows its own result dialogs.
                var run = PrintAsync();

            }

        }

        private async Task PrintAsync()
        {
            // The previous token is released and a new one made for this print; both service calls
            // below receive it.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Cleared first so the finally block judges only this print's outcome.
            _reportRequestId = null;
            AddIsBusy();

            try
            {
                // IsExcel picks between two separate report definitions, and the export format
                // below uses the same flag.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(IsExcel == true ? ReportMaster.PurchasingVesselOrderStatusExcelReport.GetKeyValue() : ReportMaster.PurchasingVesselOrderStatusReport.GetKeyValue(), token);
                if (reportRequest != null)
                {

                    reportRequest.ReportFormat = IsExcel == false ? ReportExportTypes.PDF : ReportExportTypes.EXCEL;

                    // Substring matching gives each parameter whose name contains a key that value
                    // as a single-item list. Parameters matching none are left as loaded.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {

                        if (reportParameter.ParameterName.Contains("@vesselId"))
                        {

                            reportParameter.ValueToSet = new List<object> { VesselLookupControl.SelectedItem.Entity.VesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@accountingCompanyId"))
                        {

                            // The accounting company comes from the same selected vessel entry as
                            // the vessel id.
                            reportParameter.ValueToSet = new List<object> { VesselLookupControl.SelectedItem.Entity.AccountingCompanyId };
                        }

                        if (reportParameter.ParameterName.Contains("@fromDate"))
                        {

                            reportParameter.ValueToSet = new List<object> { this.FromDate };
                        }

                        if (reportParameter.ParameterName.Contains("@toDate"))
                        {

                            reportParameter.ValueToSet = new List<object> { this.ToDate };
                        }


                    }
                    // Stays null if this call throws or is cancelled, which leads the finally
                    // block to the generic error.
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
                // Runs after cancellation or a missing definition too, so those also end in the
                // generic error; the id was cleared when this print started.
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

        private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            // A cleared selection becomes string.Empty, which fails the VesselId rule.
            this.VesselId = selectedItem == null ? string.Empty : selectedItem.Entity.VesselId;
        }
        #endregion

        #region Overrides

        public override void Cleanup()
        {

            // Detaching pairs with the constructor's subscription, so queue responses stop
            // reaching this instance.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
            _printCommand = null;
            // The null check covers Cleanup before Initialise or a second call. The lookup is
            // cleaned up before its reference is dropped.
            if (this.VesselLookupControl != null)
            {
                this.VesselLookupControl.Cleanup();
                VesselLookupControl = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
