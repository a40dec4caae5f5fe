/*
 * Lets the user pick a date range for one vessel and export a garbage-discharge report as an XLSX
 * file. Navigation calls Refresh with a dictionary holding "VesselId", and that starts a
 * background lookup of the vessel name for display. Initialise registers the date validation rules
 * and sets a default range of one month ending now. PrintCommand validates the dates. PrintAsync
 * then loads the report definition, fills in the vessel and date parameters, and passes the
 * request with a ProgressIndicator to VesselReportServices. Both async paths share the busy
 * counter and the base class's current cancellation token, and each releases that token before
 * creating its own.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Reports
{
    public class GarbageWasteDetailsReportViewModel : BaseNavigationViewModel
    {
        #region Variables
        private string _vesselId;
        /// <summary>
        /// Holds a value only while an export is in progress. CreateProgess assigns it, and
        /// CleanupProgess unsubscribes from it and sets it back to null.
        /// </summary>
        private ProgressIndicator _progress;
        private string _vesselName;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private RelayCommand _printCommand;
        #endregion

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// Gets or sets the selected vessel name.
        /// </summary>
        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                // Set returns true only when the value really changed. ToDate's validation rule
                // reads FromDate, so a notification is raised for ToDate as well, but only when
                // ToDate has a value to check.
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    if (ToDate.HasValue)
                    {
                        RaisePropertyChanged(() => ToDate);
                    }
                }
            }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                Set(() => ToDate, ref _toDate, value);
            }
        }

        public GarbageWasteDetailsReportViewModel()
            : base("Garbage Report", "Garbage Report", null)
        {
            // Replaces the title passed to the base constructor with one built from the discharge
            // type's description.
            this.Title = DischargeType.CollectionPointToCollectionPoint.GetDescription() + " Report";

            // Placeholder values so the designer has something to show. They are never used at run
            // time.
            if (IsInDesignMode)
            {
                this.VesselName = "PHOENIX LIGHT";
                this.FromDate = DateTime.Now;
                this.ToDate = DateTime.Now;
            }
        }

        public RelayCommand PrintCommand
        {
            // The command is created on first access and cached. Cleanup clears the field, so a
            // later access builds a new command.
            get { return _printCommand ?? (_printCommand = new RelayCommand(Print)); }
        }

        protected override void Initialise()
        {
            // The rules are registered before the dates are assigned, so the assignments below
            // already run against them.
            CreateValidationRules();

            this.ToDate = DateTime.Now;
            // AddMonths keeps the time of day and clamps to the end of the shorter month. For
            // example, 31 March 10:30 gives 28 or 29 February 10:30. The time is dropped later,
            // when the report parameters are built.
            this.FromDate = ToDate.Value.AddMonths(-1);
        }

        /// <summary>
        /// Expects a Dictionary&lt;string, object&gt; that contains the key "VesselId". If the key
        /// is missing, the indexer throws. Any other parameter type leaves _vesselId as a previous
        /// call set it.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // Source - Vessel details.
            if (parameter != null)
            {
                Dictionary<string, object> param = parameter as Dictionary<string, object>;
                if (param != null)
                {
                    // Convert.ToString turns a null value into an empty string, so the whitespace
                    // check below skips the lookup.
                    _vesselId = Convert.ToString(param["VesselId"]);
                }

                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // Not awaited, so Refresh returns before the name arrives. VesselName is
                    // updated whenever the lookup finishes.
                    GetVesselNameAsync();
                }
            }
        }

        private async Task GetVesselNameAsync()
        {
            DataServices.Shared.Contracts.Vessel.VesselPreview vesselHeaderDetails = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // On cancellation the exception is swallowed and vesselHeaderDetails stays null,
                // so VesselName keeps its old value.
                vesselHeaderDetails = await VMService.DataService.VesselServiceCoreAPI.GetVesselHeaderDetail(_vesselId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, cancellation or any other exception, so the busy count always
                // drops back. Exceptions other than cancellation still propagate after this.
                RemoveIsBusy();
            }

            if (vesselHeaderDetails != null)
            {
                this.VesselName = vesselHeaderDetails.Name;
            }
        }

        private void Print()
        {
            // Validate runs the rules from CreateValidationRules. The export starts only when
            // every rule returns an empty message.
            if (this.Validate())
            {
                PrintAsync();
            }
        }
        private async Task PrintAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // The report definition is looked up by the key of
                // ReportMaster.GarbageWasteReport. A null result shows the "No details found."
                // alert instead of exporting.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.GarbageWasteReport.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.XLSX;

                    // Parameters are matched on a substring of their names, so a name that
                    // contains a marker anywhere receives that value. A parameter that matches no
                    // marker keeps the value it came with.
                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _vesselId };
                        }

                        if (reportParameter.ParameterName.Contains("@dDateFrom"))
                        {
                            // .Date removes the time, so 15 Feb 10:30 becomes 15 Feb 00:00. The
                            // rebuilt DateTime has Kind Unspecified, so it no longer claims to be
                            // local time.
                            reportParameter.ValueToSet = new List<Object>() { new DateTime((FromDate.Value.Date).Ticks, DateTimeKind.Unspecified) };
                        }

                        if (reportParameter.ParameterName.Contains("@dDateTo"))
                        {
                            reportParameter.ValueToSet = new List<Object>() { new DateTime((ToDate.Value.Date).Ticks, DateTimeKind.Unspecified) };
                        }
                    }
                    
                    // The indicator is created just before the export so the service can report
                    // progress through it.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, @"No details found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                // CleanupProgess checks for null, so it does nothing here if the ProgressComplete
                // handler has already run.
                CleanupProgess();
            }
        }
        /// <summary>
        /// Only creates an indicator when none exists, and subscribes its completion event exactly
        /// once.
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
        /// When the export signals completion, the indicator is released straight away, without
        /// waiting for PrintAsync to reach its finally block.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Each rule returns an empty string when the value is valid and an error message
        /// otherwise.
        /// </summary>
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => FromDate, () =>
            {
                var error = string.Empty;
                if (!FromDate.HasValue && !FromDate.HasValue)
                {
                    error = "From date cannot be blank";
                }
                return error;
            });

            AddPropertyValidation(() => ToDate, () =>
            {
                var error = string.Empty;
                if (!ToDate.HasValue && !ToDate.HasValue)
                {
                    error = "To date cannot be blank";
                }

                // This check needs both dates, so it replaces the blank-date message only when no
                // date is blank. Only the date parts are compared: 9 March against 10 March fails,
                // while two times on the same day pass.
                if (FromDate.HasValue && ToDate.HasValue && ToDate.Value.Date < FromDate.Value.Date)
                {
                    error = "To Date should be greater than or equal to From Date";
                }
                return error;
            });
        }
        /// <summary>
        /// Unsubscribes before dropping the reference, so the indicator no longer holds a handler
        /// pointing back at this view model.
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
        /// Clears the cached command and any active progress indicator before the base class cleans
        /// up.
        /// </summary>
        public override void Cleanup()
        {            
            _printCommand = null;
            CleanupProgess();
            base.Cleanup();
        }
    }
}
