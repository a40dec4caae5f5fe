/*
 * Lets a user set a date range for one vessel and export the sludge waste discharge report as a
 * PDF. Refresh takes the vessel id from a navigation dictionary and loads the vessel name in the
 * background. Initialise adds the date rules and a default one-month range ending now.
 * PrintCommand runs Print, which validates and then starts PrintAsync. PrintAsync loads the report
 * definition, fills its vessel, date and sludge parameters, and exports through a
 * ProgressIndicator that is released on completion or after the export. Both background calls
 * share the base view model's busy count and current cancellation token.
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
    public class SludgeWasteDischargeReportViewModel : BaseNavigationViewModel
    {
        #region Class Constructs

        /// <summary>
        /// Title is the sludge waste discharge type's description plus " Report", assigned after
        /// the base constructor runs.
        /// </summary>
        public SludgeWasteDischargeReportViewModel() : base("Sludge Waste Discharge Report", "Sludge Waste Discharge Report")
        {
            Title = EnumsHelper.GetDescription(DischargeType.SLUDGE_WASTE_RESIDUE) + " Report";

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
        bool _isSludge = true;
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
                // When Set reports that FromDate changed and ToDate has a value, ToDate's
                // notification is raised as well, because ToDate's validation compares against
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
                // The command is built on first access and reused; Cleanup nulls the field so the
                // next access makes a fresh one.
                return _printCommand ??
                       (_printCommand = new RelayCommand(Print));
            }
        }
        #endregion

        #region Protected Helpers
        /// <summary>
        /// The rules go in before the dates. ToDate is set first since FromDate is computed from
        /// it. AddMonths(-1) keeps the time and clamps the day, so the 31st maps to the last day of
        /// a shorter previous month.
        /// </summary>
        protected override void Initialise()
        {
            CreateValidationRules();
            ToDate = DateTime.Now;
            FromDate = ToDate.Value.AddMonths(-1);
        }
        /// <summary>
        /// A dictionary parameter needs a "VesselId" entry, or the indexer throws
        /// KeyNotFoundException. Other parameter types keep the previous _vesselId. A null id
        /// converts to an empty string and skips the lookup.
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
                    // Fire-and-forget; VesselName is set when the lookup returns.
                    _ = GetVesselNameAsync();
                }
            }
        }
        #endregion

        #region Private Helpers

        /// <summary>
        /// Holds a busy marker around the vessel header call, which gets a fresh current
        /// cancellation token. Cancellation or a null result leaves VesselName untouched. Other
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
        /// Only creates and subscribes when no indicator exists, so the completion handler is
        /// attached at most once.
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
            // PrintAsync's finally block also runs this cleanup, and a second call is a no-op
            // because Progress is then null.
            CleanupProgess();
        }
        /// <summary>
        /// Validate applies the rules from CreateValidationRules. Only on success is the export
        /// started, without awaiting it.
        /// </summary>
        private void Print()
        {
            if (Validate())
            {
                _ = PrintAsync();
            }
        }
        /// <summary>
        /// Fetches the report definition stored under the sludge waste discharge key and only shows
        /// "No details found." when it is null. Otherwise it sets PDF output, fills the parameters
        /// and exports with a progress indicator. Cancellation is swallowed, but other exceptions
        /// are not caught here. The finally block always clears the busy state and the indicator.
        /// </summary>
        private async Task PrintAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.SludgeWasteDischargeReport), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    // Parameter names are tested with Contains, so any name containing one of the
                    // four markers is filled. The rest keep their incoming values.
                    foreach (ReportParameter item in reportRequest.ReportParameters)
                    {
                        if (item.ParameterName.Contains("@sVES_ID"))
                        {
                            item.ValueToSet = new List<object> { _vesselId };
                        }
                        if (item.ParameterName.Contains("@dDateFrom"))
                        {
                            // FromDate is set because Validate passed. The value is truncated to
                            // midnight with DateTimeKind.Unspecified, so 10:15 PM local becomes
                            // 00:00 of that day without the Local kind.
                            item.ValueToSet = new List<object> { new DateTime(FromDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
                        }
                        if (item.ParameterName.Contains("@dDateTo"))
                        {
                            item.ValueToSet = new List<object> { new DateTime(ToDate.Value.Date.Ticks, DateTimeKind.Unspecified) };
                        }
                        if (item.ParameterName.Contains("@Sludge"))
                        {
                            // Always true here, so the report receives true for its sludge
                            // parameter.
                            item.ValueToSet = new List<object> { _isSludge };
                        }
                    }
                    // The indicator is made before the export so that ExportVesselReport receives
                    // a live instance.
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
        /// FromDate fails only when empty. ToDate fails when empty or, with both set, when its date
        /// is earlier than FromDate's date. Same-day values pass regardless of time, for example
        /// From at 6 PM and To at 9 AM.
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
        /// Unsubscribing before nulling stops the discarded indicator from calling back into this
        /// view model.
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
        /// Clears the cached command and any live indicator, then defers to the base cleanup.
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
