/*
 * Lets the user pick a vessel and an optional date range, then queues a server-side defect listing
 * report for that vessel and reports the outcome through dialogs. Initialise builds the vessel
 * lookup, whose selection callback keeps VesselId in step so that the single validation rule can
 * check it. The Print command validates and then starts PrintAsync without waiting for it.
 * PrintAsync fetches the stored report definition, fills its parameters from the selection and
 * from fixed values, exports it, and keeps the returned request id in _reportRequestId.
 * ReportCreated is hooked to the notification service in the constructor and unhooked in Cleanup,
 * and it matches later queue responses against that id to announce success or failure.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    /// <summary>
    /// Vessel Defect List Report view model
    /// </summary>
    public partial class VesselDefectListReportViewModel : BaseNavigationViewModel
    {
        /// <summary>
        ///  Progress indicator
        /// </summary>
        private ProgressIndicator _progress;

        /// <summary>
        /// _reportRequestId
        /// </summary>
        private string _reportRequestId;

        /// <summary>
        /// VesselLookupControl
        /// </summary>
        private VesselLookupControlViewModel _vesselLookupControl;

        /// <summary>
        /// FromDate
        /// </summary>
        private DateTime? _fromDate;

        /// <summary>
        /// ToDate
        /// </summary>
        private DateTime? _toDate;

        /// <summary>
        /// VesselId
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// IsPDF
        /// </summary>
        private bool _isPDF = true;

        /// <summary>
        /// _isExcel
        /// </summary>
        private bool _isExcel;

        /// <summary>
        /// _printCommand
        /// </summary>
        private RelayCommand _printCommand;

        /// <summary>
        /// Progress
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            // Progress is replaced by CreateProgess and cleared by CleanupProgess, and bindings
            // see each change through the notification raised by this setter.
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// VesselLookupControl
        /// </summary>
        public VesselLookupControlViewModel VesselLookupControl
        {
            get { return _vesselLookupControl; }
            set { Set(() => VesselLookupControl, ref _vesselLookupControl, value); }
        }

        /// <summary>
        /// FromDate
        /// </summary>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        /// <summary>
        /// ToDate
        /// </summary>
        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        /// <summary>
        /// VesselId
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            // In this class, VesselId is set only by the lookup's selection callback, and it is
            // the value the validation rule checks; PrintAsync itself reads the vessel from the
            // lookup's selected item.
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        /// <summary>
        /// IsPDF
        /// </summary>
        public bool IsPDF
        {
            get { return _isPDF; }
            set { Set(() => IsPDF, ref _isPDF, value); }
        }

        /// <summary>
        /// IsExcel
        /// </summary>
        public bool IsExcel
        {
            get { return _isExcel; }
            set { Set(() => IsExcel, ref _isExcel, value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselDefectListReportViewModel"/> class.
        /// </summary>
        public VesselDefectListReportViewModel() : base(
            "Vessel Defect List Report", 
            "Vessel Defect List Report", null)
        {
            // In design mode, a lookup with a design navigation context, a sample vessel and a
            // range from one day ago to now are set up so the view has data to show; Initialise
            // assigns a new lookup when it runs.
            if (IsInDesignMode)
            {
                VesselLookupControl = new VesselLookupControlViewModel(NavigationContext.DesignContext(), null, false);
                VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>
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

            // The subscription is made in every mode, design mode included, and it stays until
            // Cleanup removes it. Responses for other requests also arrive here, and ReportCreated
            // filters them out.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        /// <summary>
        /// Initializes the specified initialise object.
        /// </summary>
        protected override void Initialise()
        {
            // The lookup is given VesselLookupControl_SelectedItemChanged, so each selection
            // change copies the vessel id into VesselId, which the rule registered next then
            // validates.
            VesselLookupControl = new VesselLookupControlViewModel(NavigationContext, VesselLookupControl_SelectedItemChanged, false);
            CreateValidationRules();
        }

        /// <summary>
        /// Check to ensure if this view model can close
        /// </summary>
        public override bool CanClose()
        {
            // Closing is refused while any busy mark is held, which covers a PrintAsync run from
            // AddIsBusy until its finally block calls RemoveIsBusy.
            return !IsBusy;
        }

        #region Progress Indicator

        /// <summary>
        /// Create progress object
        /// </summary>
        private void CreateProgess()
        {
            // The indicator is created once and reused by later runs until its ProgressComplete
            // event fires. ProgressIndicatorOnProgressComplete then unhooks and clears it, so the
            // next run builds a fresh one.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        #endregion

        #region Report Download

        /// <summary>
        /// Reports created
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="reportResponse">Report response</param>
        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            // Only a non-null response whose ResponseId equals _reportRequestId by ordinal
            // comparison is handled, and responses carrying any other id are ignored.
            // string.Equals also returns true when both values are null.
            if (reportResponse != null 
                && string.Equals(reportResponse.ResponseId, _reportRequestId))
            {
                // PrintAsync has already released its busy mark, so none is removed here.
                if (reportResponse.IsSuccess)
                    VMService.DialogService.AlertOnUI(MessageType.Success, "The vessel order status report has been downloaded successfully");
                else
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The vessel order status report has failed");
            }
        }

        #endregion

        #region Validation

        /// <summary>
        /// Create validation rules
        /// </summary>
        private void CreateValidationRules()
        {
            // The rule is tied to VesselId. Returning a message reports an error and returning
            // null reports none, so an id of "" or "  " yields "Select vessel." and a real vessel
            // id passes.
            AddPropertyValidation(() => VesselId, () =>
            {
                if (string.IsNullOrWhiteSpace(VesselId))
                    return "Select vessel.";

                return null;
            });
        }

        #endregion

        #region Print

        /// <summary>
        /// Print command.
        /// </summary>
        public RelayCommand PrintCommand
        {
            get
            {
                // The command is built on first access and then cached; Cleanup clears the field,
                // so a later access builds a new one. It has no can-execute check, so rejecting an
                // incomplete selection is left to Print's validation.
                return _printCommand ?? (_printCommand = new RelayCommand(Print));
            }
        }

        /// <summary>
        /// Do print.
        /// </summary>
        private void Print()
        {
            // Nothing happens when validation fails. Otherwise PrintAsync is started and not
            // awaited, so the command returns at once while the request runs and reports its own
            // outcome through dialogs.
            bool isValid = this.Validate();
            if (isValid)
            {
                var task = PrintAsync();
            }
        }

        /// <summary>
        /// Print async
        /// </summary>
        private async Task PrintAsync()
        {
            // The earlier run's token is released and a new one is created for this run. The id is
            // cleared before any await, so ReportCreated stops matching the previous run's request
            // while this one is in flight.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            _reportRequestId = null;
            // The busy mark added here is removed in the finally block on every path, and that
            // removal is what lets CanClose succeed again.
            AddIsBusy();

            try
            {
                //Get report request by file name to search for report
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(
                    EnumsHelper.GetKeyValue(ReportMaster.MarineDefectManagerListingReport),
                    token);

                // A null result means no stored report definition was found under the key of
                // ReportMaster.MarineDefectManagerListingReport, and the user is told "No details
                // found".
                if (reportRequest != null)
                {
                    //For the paramters assigned
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;
                    // Each parameter is tested against every name below on its own, not with
                    // else-if, so a name matched by several tests ends with the value of the last
                    // matching block. Most tests use Contains, so a name such as "@VesselIdList"
                    // would also count as "@VesselId".
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // A parameter not matched by any block below keeps whatever ValueToSet the
                        // fetched request already held. All the matched filters except the vessel
                        // id and the dates are fixed, and IsPDF and IsExcel are never read
                        // here.
                        if (reportParameter.ParameterName.Contains("@VesselId"))
                        {
                            // Each value is wrapped in a one-element list because ValueToSet takes
                            // a list of objects; this list holds the id of the lookup's currently
                            // selected vessel.
                            reportParameter.ValueToSet = new List<object>
                            {
                                VesselLookupControl.SelectedItem.Entity.VesselId
                            };
                        }
                        if (reportParameter.ParameterName.Contains("@TopSystemArea"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                null
                            };
                        }
                        // FromDate and ToDate are passed as they are, so null is sent when no date
                        // is picked. No rule checks them or their order.
                        if (reportParameter.ParameterName.Contains("@FromDate"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                FromDate
                            };
                        }
                        if (reportParameter.ParameterName.Contains("@ToDate"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                ToDate
                            };
                        }
                        if (reportParameter.ParameterName.Contains("@PgrId"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                null
                            };
                        }
                        if (reportParameter.ParameterName.Contains("@PtrId"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                null
                            };
                        }
                        if (reportParameter.ParameterName.Contains("@ShowDue"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                false
                            };
                        }
                        if (reportParameter.ParameterName.Contains("@ShowOverdue"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                false
                            };
                        }
                        if (reportParameter.ParameterName.Contains("@IsCritical"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                false
                            };
                        }
                        if (reportParameter.ParameterName.Contains("@GuaranteeClaimRequired"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                false
                            };
                        }
                        if (reportParameter.ParameterName.Contains("@AddInDamageForm"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                false
                            };
                        }
                        if (reportParameter.ParameterName.Contains("@IsOffHire"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                false
                            };
                        }
                        if (reportParameter.ParameterName.Contains("@PriorityIds"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                ""
                            };
                        }
                        if (reportParameter.ParameterName.Contains("@StatusIds"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                "GLAS00000029,GLAS00000030,GLAS00000033,GLAS00000046"
                            };
                        }
                        if (reportParameter.ParameterName.Contains("@TypeIds"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                ""
                            };
                        }
                        if (reportParameter.ParameterName.Contains("@CategoryIds"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                ""
                            };
                        }
                        if (reportParameter.ParameterName.Equals("@SystemAreaIds"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                ""
                            };
                        }
                        // The report is sent page number 1 here, and page size 999 in the next
                        // block.
                        if (reportParameter.ParameterName.Contains("@PageNumber"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                1
                            };
                        }
                        if (reportParameter.ParameterName.Contains("@PageSize"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                999
                            };
                        }
                        // Exact matching is needed here because "@SystemAreaIds" contains
                        // "@SystemArea", so a Contains test would also hit that parameter; the
                        // "@SystemAreaIds" block above uses Equals as well.
                        if (reportParameter.ParameterName.Equals("@SystemArea"))
                        {
                            reportParameter.ValueToSet = new List<object>
                            {
                                ""
                            };
                        }
                    }


                    // The indicator must exist before the export call because it is passed in to
                    // receive progress, and one left from an earlier unfinished run is reused.
                    // ExportVesselReport returns the request id that ReportCreated later matches,
                    // and the finally block treats a null or blank return as failure.
                    CreateProgess();

                    //Export the selected report
                    _reportRequestId = await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);


                }
                else
                    VMService.DialogService.AlertOnUI(
                        MessageType.Error,
                        "No details found");
            }
            catch (OperationCanceledException)
            {
                //Do nothing since the ex is thrown by cancel token
            }
            finally
            {
                // The busy mark is released before any outcome alert is shown, so the view is no
                // longer busy when the message appears.
                RemoveIsBusy();

                // This runs after every path, including cancellation and "No details found". If no
                // id was assigned on this run, the user gets the generic error; the field is
                // cleared before each run, so an earlier run's id does not count.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Error occurred while generating report, please try again later.");
                else
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
            }

        }

        #endregion


        /// <summary>
        /// Event fired when the vessel selection has changed
        /// </summary>
        private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            // Clearing the selection sets VesselId to an empty string rather than null, and the
            // validation rule rejects either one.
            VesselId = selectedItem != null
                ? selectedItem.Entity.VesselId
                : string.Empty;
        }

        #region Progress Indicator

        /// <summary>
        /// Cleanup progress
        /// </summary>
        private void CleanupProgess()
        {
            // Unhooking before clearing stops the discarded indicator from calling back into this
            // view model. A second call finds Progress null and does nothing.
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        #endregion

        /// <summary>
        /// Cleanup this instance of the view model.
        /// </summary>
        public override void Cleanup()
        {
            // Unhooking ReportCreated stops queue responses from reaching this view model once it
            // has been cleaned up, which balances the subscription made in the constructor.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;

            // Dropping the cached command means PrintCommand builds a new one if it is read again.
            _printCommand = null;

            if (VesselLookupControl != null)
            {
                // The lookup is cleaned up before its reference is dropped, and base.Cleanup runs
                // last, after this class has released its own resources.
                VesselLookupControl.Cleanup();
                VesselLookupControl = null;
            }

            base.Cleanup();
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Completion of the progress indicator is the point at which it is discarded, so a
            // later print gets a new one from CreateProgess.
            CleanupProgess();
        }
    }
}
