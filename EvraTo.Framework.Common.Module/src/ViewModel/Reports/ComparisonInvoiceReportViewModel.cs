/*
 * Collects a vessel-or-fleet choice, a date range and an output format, validates them, and queues
 * a server-side invoice comparison report. Print runs the property validations. In fleet mode it
 * also runs the fleet control's own validation. PrintAsync then fetches the report definition,
 * fills each parameter from the current selection, submits it and keeps the returned request id.
 * The outcome arrives later through the notification service's queue event, which the constructor
 * subscribes to and Cleanup unsubscribes from, and ReportCreated matches each response against the
 * stored id. Switching between vessel and fleet mode clears both selections.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    /// <summary>
    /// IsVessel chooses between vessel mode, which uses the single vessel lookup, and fleet mode,
    /// which uses the fleet control. Most report parameters are filled differently in each mode.
    /// </summary>
    public class ComparisonInvoiceReportViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Fleet picker used in fleet mode. It is created in Initialise with a request limited to
        /// management fleets and cleaned up in Cleanup.
        /// </summary>
        private FleetVesselsListControlViewModel _fleetControl;
        /// <summary>
        /// Id returned by InitiateReportRequest for the latest submission. It is reset to null at
        /// the start of each print, so responses to an earlier request no longer match in
        /// ReportCreated.
        /// </summary>
        private string _reportRequestId;
        /// <summary>
        /// Created lazily by PrintCommand and cleared in Cleanup.
        /// </summary>
        private RelayCommand _printCommand;

        public FleetVesselsListControlViewModel FleetControl
        {
            get { return _fleetControl; }
            set { Set(() => FleetControl, ref _fleetControl, value); }
        }

        #region Properties

        /// <summary>
        /// Vessel picker whose selection callback keeps VesselId in step. PrintAsync reads the
        /// vessel id, name and accounting company straight from its selected entity.
        /// </summary>
        public VesselLookupControlViewModel VesselLookupControl
        {
            get { return _vesselLookupControl; }
            set { Set(() => VesselLookupControl, ref _vesselLookupControl, value); }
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
        /// Set returns true only when the value changes, so LookupTypeChange runs only on a real
        /// mode switch. It clears VesselId and both lookups' selections, so a choice made in the
        /// other mode is not carried into the report.
        /// </summary>
        public bool IsVessel
        {
            get { return _isVessel; }
            set
            {
                if (Set(() => IsVessel, ref _isVessel, value))
                {
                    LookupTypeChange();
                }
            }
        }

        /// <summary>
        /// Mirror of the vessel lookup's selection, checked by the "Select vessel." rule. It is
        /// empty when nothing is selected.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        /// <summary>
        /// PDF is preselected; PrintAsync picks the definition and export type from IsExcel.
        /// </summary>
        private bool _isPDF = true;
        public bool IsPDF
        {
            get { return _isPDF; }
            set { Set(() => IsPDF, ref _isPDF, value); }
        }

        public bool IsExcel
        {
            get { return _isExcel; }
            set { Set(() => IsExcel, ref _isExcel, value); }
        }

        /// <summary>
        /// In the designer, fills the vessel lookup with a sample vessel and a one-day range so the
        /// view has data to show; at run time the controls are built in Initialise. The queue
        /// subscription made here is removed in Cleanup, otherwise the handler stays attached to
        /// the service.
        /// </summary>
        public ComparisonInvoiceReportViewModel()
            : base("Invoice Comparison Report", "Invoice Comparison Report")
        {
            if (IsInDesignMode)
            {
                VesselLookupControl = new VesselLookupControlViewModel(Services.Default.NavigationContext.DesignContext(), null);
                VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>()
                {
                    Entity = new VesselLookupWrapper(new ManagementVesselDetail() { VesselId = "Glas001", VesselName = "Lady Astrid", AccountingCompanyId = "1001" })
                };
                FromDate = DateTime.Now.AddDays(-1);
                ToDate = DateTime.Now;
            }
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }
        #endregion Properties

        #region Icommands
        public RelayCommand PrintCommand
        {
            get { return _printCommand ?? (_printCommand = new RelayCommand(Print)); }
        }
        #endregion Icommands

        #region Methods

        /// <summary>
        /// Starts in vessel mode. Because _isVessel begins false, setting it here runs
        /// LookupTypeChange before either control exists, and that method's null checks make this
        /// order work. The vessel lookup asks only for the active user's vessels, and validation
        /// rules are registered last.
        /// </summary>
        protected override void Initialise()
        {
            IsVessel = true;
            VesselLookupControl = new VesselLookupControlViewModel(NavigationContext, (x) => { VesselLookupControl_SelectedItemChanged(x); }, new VesselLookupParameter() { IsFetchActiveUserResVessel=true });
            FleetControl = new FleetVesselsListControlViewModel(NavigationContext, null, new SearchFleetRequest() { FleetTypes = new List<FleetType>() { FleetType.Management } }, true);
            CreateValidationRules();

        }

        /// <summary>
        /// Closing is blocked while PrintAsync holds the busy mark.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        /// <summary>
        /// Called only from the IsVessel setter, which can run before Initialise has built the
        /// controls.
        /// </summary>
        private void LookupTypeChange()
        {
            VesselId = null;
            if (VesselLookupControl != null)
            {
                VesselLookupControl.SelectedItem = null;
            }

            if (FleetControl != null && FleetControl.FleetLookup != null)
            {
                FleetControl.FleetLookup.SelectedItem = null;
            }
        }

        /// <summary>
        /// Raised for every queue response. The id comparison picks out the one for this screen's
        /// request; PrintAsync has already released its busy mark.
        /// </summary>
        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            // Any response whose id differs from the latest submission is ignored, including a
            // late response for an earlier print.
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, _reportRequestId))
            {
                if (reportResponse.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "The comparison invoice report has been downloaded successfully");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "The comparison invoice report has failed");
                }
            }
        }
        #endregion
        /// <summary>
        /// Rules are evaluated by Validate in Print. Both dates are required.
        /// </summary>
        private void CreateValidationRules()
        {
            AddPropertyValidation<DateTime?>(() => FromDate, () =>
            {
                return !FromDate.HasValue && !FromDate.HasValue ? $"From date should not be empty." : null;
            });
            AddPropertyValidation<DateTime?>(() => ToDate, () =>
            {
                if (!ToDate.HasValue && !ToDate.HasValue)
                {
                    return $"To date should not be empty.";
                }
                else
                {
                    // Full timestamps are compared. Example: FromDate 10 March 12:00 and ToDate 10
                    // March 09:00 fails, even though both fall on the same day.
                    return FromDate.HasValue && ToDate.HasValue && ToDate.HasValue && FromDate.HasValue && ToDate.Value < FromDate.Value
                        ? $"To Date should be greater than or equal to From Date." : null;
                }
            });
            // Applies only in vessel mode. In fleet mode, Print relies on FleetControl.Validate
            // instead.
            AddPropertyValidation<string>(() => VesselId, () =>
            {
                return IsVessel && string.IsNullOrWhiteSpace(VesselId) ? $"Select vessel." : null;
            });
        }

        /// <summary>
        /// Fleet mode needs the fleet control's validation as well. The returned task is discarded,
        /// so PrintAsync reports its own outcome through dialogs.
        /// </summary>
        private void Print()
        {
            if (Validate())
            {
                if (!IsVessel)
                {
                    if (FleetControl.Validate())
                    {
                        _ = PrintAsync();
                    }
                }
                else
                {
                    _ = PrintAsync();
                }
            }
        }

        /// <summary>
        /// Cancels any earlier run's token before creating a new one, clears the previous request
        /// id and marks the screen busy. It loads the PDF or Excel report definition, sets each
        /// parameter by matching a fragment of its name, and submits the request. The finally block
        /// releases the busy mark and tells the user whether a request id came back; the report
        /// itself is reported later by ReportCreated.
        /// </summary>
        private async Task PrintAsync()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            _reportRequestId = null;
            AddIsBusy();

            try
            {
                // The Excel and PDF layouts are separate report definitions, and the export type
                // set below matches the one chosen.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(IsExcel ? EnumsHelper.GetKeyValue(ReportMaster.PurchasingInvoiceComparisonExcelReport) : EnumsHelper.GetKeyValue(ReportMaster.PurchasingInvoiceComparisonReport), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = IsExcel ? ReportExportTypes.EXCELOPENXML : ReportExportTypes.PDF;
                    // Matching uses Contains, so a name holding several fragments receives each
                    // matching assignment in turn and the last one wins. Names matching no
                    // fragment are left untouched.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // In fleet mode the vessel-specific parameters are sent as empty strings
                        // rather than left unset.
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            if (IsVessel)
                            {
                                reportParameter.ValueToSet = new List<object>() { VesselLookupControl.SelectedItem.Entity.VesselId };
                            }
                            else
                            {
                                reportParameter.ValueToSet = new List<object>() { string.Empty };
                            }
                        }

                        if (reportParameter.ParameterName.Contains("@dtFrom"))
                        {
                            reportParameter.ValueToSet = new List<object>() { FromDate };
                        }

                        if (reportParameter.ParameterName.Contains("@dtTo"))
                        {
                            reportParameter.ValueToSet = new List<object>() { ToDate };
                        }

                        if (reportParameter.ParameterName.Contains("@coyId"))
                        {
                            if (IsVessel)
                            {
                                reportParameter.ValueToSet = new List<object>() { VesselLookupControl.SelectedItem.Entity.AccountingCompanyId };
                            }
                            else
                            {
                                reportParameter.ValueToSet = new List<object>() { string.Empty };
                            }
                        }

                        // Tells the report which scope the other parameters describe.
                        if (reportParameter.ParameterName.Contains("@menuType"))
                        {
                            if (IsVessel)
                            {
                                reportParameter.ValueToSet = new List<object>() { "vessel" };
                            }
                            else
                            {
                                reportParameter.ValueToSet = new List<object>() { "fleet" };
                            }
                        }

                        // Fleet id and name come from the fleet lookup's selected item in fleet
                        // mode and are empty in vessel mode.
                        if (reportParameter.ParameterName.Contains("@fleetId"))
                        {
                            if (!IsVessel)
                            {
                                reportParameter.ValueToSet = new List<object>() { FleetControl.FleetLookup.SelectedItem.Identifier };
                            }
                            else
                            {
                                reportParameter.ValueToSet = new List<object>() { string.Empty };
                            }                            
                        }

                        if (reportParameter.ParameterName.Contains("FleetName"))
                        {
                            if (!IsVessel)
                            {
                                reportParameter.ValueToSet = new List<object>() { FleetControl.FleetLookup.SelectedItem.Description };
                            }
                            else
                            {
                                reportParameter.ValueToSet = new List<object>() { string.Empty };
                            }
                                
                        }

                        if (reportParameter.ParameterName.Contains("VesseName"))
                        {
                            if (IsVessel)
                            {
                                reportParameter.ValueToSet = new List<object>() { VesselLookupControl.SelectedItem.Entity.VesselName };
                            }
                            else
                            {
                                reportParameter.ValueToSet = new List<object>() { string.Empty };
                            }
                        }
                    }

                    // This id is what ReportCreated compares against incoming queue responses.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, $"No details found");
                }
            }
            catch (OperationCanceledException)
            {
                return;
            }
            finally
            {
                // Any path that leaves the id blank, such as a missing definition or a blank id
                // from the submission, produces the error alert.
                RemoveIsBusy();
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Report print request has been queued for processing.");
                }
            }
        }

        /// <summary>
        /// A null selection or entity maps to an empty string, which the VesselId rule treats as
        /// missing in vessel mode.
        /// </summary>
        private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            VesselId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.VesselId : string.Empty;
        }

        #region Fields
        /// <summary>
        /// Backing fields. They start unset, so the dates are null and IsVessel is false until
        /// Initialise sets it.
        /// </summary>
        private VesselLookupControlViewModel _vesselLookupControl;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private bool _isVessel;
        private string _vesselId;
        private bool _isExcel;
        #endregion

        /// <summary>
        /// Unsubscribes the queue handler added in the constructor, cleans up both child controls
        /// and drops them, and finally runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
            _printCommand = null;

            if (VesselLookupControl != null)
            {
                VesselLookupControl.Cleanup();
                VesselLookupControl = null;
            }

            if (_fleetControl != null)
            {
                _fleetControl.Cleanup();
                _fleetControl = null;
            }

            base.Cleanup();
        }
    }
}
