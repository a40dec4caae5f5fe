/*
 * Lets a user pick a date range for one vessel and export this discharge report as a PDF. Refresh
 * takes the vessel id from a navigation dictionary and looks up the vessel name in the background.
 * Initialise registers the date rules and sets a default range of one month ending now.
 * PrintCommand runs Print, which validates and then starts PrintAsync. PrintAsync loads the report
 * definition, fills its vessel, date and sludge parameters, and exports through a
 * ProgressIndicator that is detached when it reports completion or when the export finishes. Both
 * background calls share the base view model's busy count and current cancellation token.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Reports
{
    public class OilyWaterWasteDischargeRepotViewModel : BaseNavigationViewModel
    {
        #region Class Constructs

        /// <summary>
        /// Title is built from the oily water discharge type's description plus " Report", after
        /// the base constructor has run.
        /// </summary>
        public OilyWaterWasteDischargeRepotViewModel() : base("Oily Water Waste Discharge Report", "Oily Water Waste Discharge Report")
        {
            Title = EnumsHelper.GetDescription(DischargeType.OILY_WATER_RESIDUE) + " Report";

            if (IsInDesignMode)
            {
                //  DesignTime Data goes here
                VesselName = "SAMPLE VESSEL";
                FromDate = DateTime.Now;
                ToDate = DateTime.Now;
            }
        }

        #endregion

        #region Private Variables

        private string _vesselId;
        private ProgressIndicator _progress;
        private string _vesselName;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        bool _isSludge = false;
        private RelayCommand _printCommand;

        #endregion

        #region Public Properties       

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        /// <summary>
        /// Gets or sets the start date of the interval.
        /// </summary>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                // ToDate's validation rule compares it with FromDate. When Set reports a real
                // change and ToDate has a value, ToDate's change notification is raised too, so
                // its rule is checked again against the new start date.
                if (Set(() => FromDate, ref _fromDate, value) && ToDate.HasValue)
                {
                    RaisePropertyChanged(() => ToDate);
                }
               
            }
        }

        /// <summary>
        /// Gets or sets the end date of the interval.
        /// </summary>
        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }
        #endregion

        #region Command Properties
        /// <summary>
        /// Gets the PrintCommand.
        /// </summary>
        public RelayCommand PrintCommand
        {
            get
            {
                // The command is created on first read and then reused. Cleanup clears the field,
                // so a later read builds a new command.
                return _printCommand ??
                       (_printCommand = new RelayCommand(Print));
            }
        }
        #endregion

        #region Protected Helpers
        /// <summary>
        /// Rules are registered before the dates are assigned. ToDate is set first because FromDate
        /// is computed from it. AddMonths(-1) keeps the time of day and clamps the day, so the 31st
        /// of a month becomes the last day of a shorter previous month.
        /// </summary>
        protected override void Initialise()
        {
            CreateValidationRules();
            ToDate = DateTime.Now;
            FromDate = ToDate.Value.AddMonths(-1);
        }
        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; with a "VesselId" key, and the indexer throws
        /// KeyNotFoundException if that key is absent. Any other parameter type leaves the previous
        /// _vesselId in place. A null VesselId converts to an empty string, which skips the name
        /// lookup.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var parameters=parameter as Dictionary<string,object>;
                if(parameters != null)
                {
                    _vesselId = Convert.ToString(parameters["VesselId"]);
                }
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // The lookup is not awaited; VesselName is filled in later, when it completes.
                    _ = GetVesselNameAsync();
                }
            }
        }
        #endregion

        #region Private Helpers

        /// <summary>
        /// Keeps the view model busy for the call and passes a fresh current cancellation token to
        /// the vessel service. A cancelled call or a null result leaves VesselName as it was. Other
        /// exceptions are not caught here.
        /// </summary>
        private async Task GetVesselNameAsync()
        {
            VesselPreview vesselHeaderDetails = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                vesselHeaderDetails = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);

            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselHeaderDetails != null)
            {
                VesselName = vesselHeaderDetails.Name;
            }

        }

        /// <summary>
        /// Creates an indicator only when none exists and subscribes to its completion, so repeated
        /// calls never attach the handler twice.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Called when [progress complete].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // PrintAsync's finally block may run this cleanup again, which does nothing because
            // CleanupProgess checks Progress for null first.
            CleanupProgess();
        }
        /// <summary>
        /// Validate runs the rules from CreateValidationRules, and the export starts only if they
        /// pass. The export is not awaited, so the command returns at once.
        /// </summary>
        private void Print()
        {
            if (Validate())
            {
                _ = PrintAsync();
            }
        }
        /// <summary>
        /// Loads the report definition stored under the oily water discharge key; a null result
        /// only shows "No details found." Otherwise it forces PDF output, fills the known
        /// parameters and exports with a progress indicator. Cancellation is ignored silently, and
        /// any other exception shows an export failure alert. In every case the finally block ends
        /// the busy state and detaches the indicator.
        /// </summary>
        private async Task PrintAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.OilyWaterWasteDischargeReport), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    // Names are matched with Contains, not equality. Parameters that match none of
                    // the four keep the values they arrived with.
                    foreach (ReportParameter item in reportRequest.ReportParameters)
                    {
                        if (item.ParameterName.Contains("@sVES_ID"))
                        {
                            item.ValueToSet = new List<object> { _vesselId };
                        }
                        if (item.ParameterName.Contains("@dDateFrom"))
                        {
                            // FromDate has a value here because Validate passed. Only the calendar
                            // day is sent: a FromDate of 10:15 PM becomes midnight of that same
                            // day with DateTimeKind.Unspecified, dropping the Local kind that
                            // DateTime.Now carries.
                            item.ValueToSet = new List<object> { new DateTime(FromDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
                        }
                        if (item.ParameterName.Contains("@dDateTo"))
                        {
                            item.ValueToSet = new List<object> { new DateTime(ToDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
                        }
                        if (item.ParameterName.Contains("@Sludge"))
                        {
                            item.ValueToSet = new List<object> { _isSludge };
                        }

                    }
                    // The indicator is created before the export call so that ExportVesselReport
                    // receives a live instance rather than null.
                    CreateProgess();
                    VesselReportServices vesselReportServices = new VesselReportServices();
                    await vesselReportServices.ExportVesselReport(reportRequest, Progress, token);

                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "No details found.");
                }

            }
            catch (OperationCanceledException)
            {

            }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "The report could not be exported.");
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }
        /// <summary>
        /// FromDate fails only when empty. ToDate fails when empty, and when both are set it fails
        /// if its calendar day is before FromDate's. Because only days are compared, From at 6 PM
        /// and To at 9 AM of the same day passes.
        /// </summary>
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => FromDate, () =>
            {
                string msg = string.Empty;
                if (!FromDate.HasValue)
                {
                    msg = "From date cannot be blank";
                }
                return msg;
            });

            AddPropertyValidation(() => ToDate, () =>
            {
                string msg = string.Empty;
                if (!ToDate.HasValue)
                {
                    msg = "To date cannot be blank";
                }
                if (FromDate.HasValue && ToDate.HasValue && ToDate.Value.Date < FromDate.Value.Date)
                {
                    msg = "To Date should be greater than or equal to From Date";
                }
                return msg;
            });
        }
        /// <summary>
        /// The handler is unsubscribed before the property is cleared, so the discarded indicator
        /// no longer calls back into this view model.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Drops the cached command, detaches any live progress indicator, then lets the base class
        /// clean up.
        /// </summary>
        public override void Cleanup()
        {
            _printCommand = null;
            CleanupProgess();
            base.Cleanup();
        }

        #endregion


    }
}
