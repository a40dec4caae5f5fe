/*
 * Lets a user choose a date range for one vessel and export the ozone depleting substances report
 * as a PDF. Refresh reads the vessel id from a navigation dictionary and fetches the vessel name
 * in the background. Initialise registers the date rules and defaults the range to the month
 * ending now. PrintCommand calls Print, which validates and then starts PrintAsync. PrintAsync
 * loads the report definition, sets its vessel and date parameters, and exports through a
 * ProgressIndicator that is released on completion or when the export ends. Both background calls
 * use the base view model's busy count and current cancellation token.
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
    public class OzoneDepletingSubstancesReportViewModel : BaseNavigationViewModel
    {
        #region Class Constructs

        /// <summary>
        /// Title comes from the ozone depleting substances description plus " Report", assigned
        /// after the base constructor.
        /// </summary>
        public OzoneDepletingSubstancesReportViewModel() : base("Ozone Depleting Substances Report", "Ozone Depleting Substances Report")
        {
            Title = EnumsHelper.GetDescription(DischargeType.OzoneDepletingSubstances) + " Report";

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
                // A real change of FromDate, reported by Set, also raises ToDate's change
                // notification while ToDate has a value, because ToDate's rule depends on
                // FromDate.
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
                // The command is built lazily once and cached until Cleanup clears the field.
                return _printCommand ??
                       (_printCommand = new RelayCommand(Print));
            }
        }
        #endregion

        #region Protected Helpers
        /// <summary>
        /// Rules are added before any date is set. ToDate must be assigned first because FromDate
        /// is derived from ToDate.Value. AddMonths(-1) keeps the time and clamps the day, so the
        /// 31st becomes the last day of a shorter previous month.
        /// </summary>
        protected override void Initialise()
        {
            CreateValidationRules();
            ToDate = DateTime.Now;
            FromDate = ToDate.Value.AddMonths(-1);
        }
        /// <summary>
        /// A dictionary parameter must contain "VesselId", or the indexer throws. A non-dictionary
        /// parameter keeps the earlier _vesselId. A null id becomes an empty string and skips the
        /// lookup.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var parameters = parameter as Dictionary<string, object>;
                if (parameters != null)
                {
                    _vesselId = Convert.ToString(parameters["VesselId"]);
                }
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Started without awaiting; VesselName updates when the call finishes.
                    _ = GetVesselNameAsync();
                }
            }
        }
        #endregion

        #region Private Helpers

        /// <summary>
        /// Wraps the vessel header call in a busy marker and a fresh current cancellation token.
        /// Cancellation or a null result leaves VesselName unchanged. Other exceptions are not
        /// caught here.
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
        /// FromDate is invalid only when empty. ToDate is invalid when empty or, with both set,
        /// when its calendar day precedes FromDate's. Times are ignored, so From at 6 PM and To at
        /// 9 AM of the same day passes.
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
        /// The export runs only if Validate passes, and it is not awaited, so the command returns
        /// immediately.
        /// </summary>
        private void Print()
        {
            if (Validate())
            {
                _ = PrintAsync();
            }
        }
        /// <summary>
        /// Fetches the report definition stored under the ozone depleting substances key and shows
        /// "No details found." when it is null. Otherwise it sets PDF output, fills the parameters
        /// and exports. Cancellation is swallowed, but other exceptions are not caught here. The
        /// finally block always ends the busy state and releases the indicator.
        /// </summary>
        private async Task PrintAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.OzoneDepletingSubstancesReport), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    // Matching uses Contains on the name. Parameters matching none of the three
                    // patterns keep their incoming values.
                    foreach (ReportParameter item in reportRequest.ReportParameters)
                    {
                        if (item.ParameterName.Contains("@sVES_ID"))
                        {
                            item.ValueToSet = new List<object> { _vesselId };
                        }
                        if (item.ParameterName.Contains("@dDateFrom"))
                        {
                            // Validate has ensured FromDate has a value. The time is cut to
                            // midnight and the kind reset to Unspecified, so 10:15 PM local
                            // becomes 00:00 of that day with no Local kind.
                            item.ValueToSet = new List<object> { new DateTime(FromDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
                        }
                        if (item.ParameterName.Contains("@dDateTo"))
                        {
                            item.ValueToSet = new List<object> { new DateTime(ToDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
                        }
                    }
                    // Created before the export so that ExportVesselReport gets a live indicator
                    // rather than null.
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
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Creates and subscribes only when no indicator exists, so the completion handler is never
        /// attached twice.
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
            // Calling cleanup here and again in PrintAsync's finally block is harmless, because
            // the second call finds Progress null and does nothing.
            CleanupProgess();
        }

        /// <summary>
        /// The handler is removed before the reference is dropped, so the old indicator stops
        /// calling back into this view model.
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
        /// Releases the cached command and any live indicator before the base class cleans up.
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
