/*
 * Lets the user pick a reporting month and exports the individual monthly hours report as a PDF.
 * Refresh takes the navigation data, which holds the vessel name, the ids and the sign-on and
 * sign-off dates, and Initialise registers the rule that Period must be set. Changing Period marks
 * the view model dirty, and PrintCommand is enabled only while IsDirty holds. Print validates
 * first and only then starts PrintAsync. PrintAsync looks up the report definition, fills its
 * parameters from the stored ids and a one-month date range, and exports it with a progress
 * indicator that is removed when the export ends.
 */
using GalaSoft.MvvmLight.Command;
using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using System.Collections.Generic;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    public class CrewIndividualMonthlyHoursReportViewModel : BaseNavigationViewModel
    {
        private ProgressIndicator _progress;
        private string _vesselId;
        private string _wrkId;
        private string _vesselName;
        /// <summary>
        /// Set only in Refresh. Their properties have no setter, so Refresh raises the change
        /// notifications itself.
        /// </summary>
        private DateTime? _crewSignOnDate;
        private DateTime? _crewSignOffDate;
        private DateTime? _period;
        private RelayCommand _printCommand;

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        public DateTime? CrewSignOnDate
        {
            get { return _crewSignOnDate; }
        }

        public DateTime? CrewSignOffDate
        {
            get { return _crewSignOffDate; }
        }

        public DateTime? Period
        {
            get { return _period; }
            set
            {
                // Set returns true only when the value actually changed, so assigning the same
                // month again neither marks the view model dirty nor re-queries CanPrint.
                if (Set(() => Period, ref _period, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public CrewIndividualMonthlyHoursReportViewModel()
           : base("Individual Monthly Hours", "Individual Monthly Hours", null)
        {
            // Sample values let the designer render the view without navigation data.
            if (IsInDesignMode)
            {
                VesselName = "SAMPLE VESSEL";
                Period = DateTime.Now;

            }
        }
        #region Command Properties

        public RelayCommand PrintCommand
        {
            get
            {
                // Created lazily on first access. Cleanup clears the field, so a later access
                // builds a fresh command.
                return _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint));
            }
        }





        #endregion
        #region Overridden Methods
        protected override void Refresh(object parameter)
        {
            // Any parameter that is not a Dictionary<string, object> leaves all state unchanged. A
            // dictionary missing one of the five keys makes the indexer throw
            // KeyNotFoundException, and a value of the wrong type becomes null through as.
            var customNavigationData = parameter as Dictionary<string, object>;
            if (customNavigationData != null)
            {
                VesselName = customNavigationData["VesselName"] as string;
                _vesselId = customNavigationData["VesselId"] as string;
                _wrkId = customNavigationData["wrkId"] as string;
                _crewSignOnDate = customNavigationData["FromDate"] as DateTime?;
                RaisePropertyChanged(() => CrewSignOnDate);
                _crewSignOffDate = customNavigationData["ToDate"] as DateTime?;
                RaisePropertyChanged(() => CrewSignOffDate);
            }
        }
        protected override void Initialise()
        {
            CreateValidationRules();
        }
        /// <summary>
        /// Raise the "CanExecuteChanged" for the commands
        /// The commands themself have no link to the UI, the link must be set in the view to the corresponding command
        /// To have the links, the commands must be public bindable properties
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (PrintCommand != null)
            {
                PrintCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        /// <summary>
        /// Create all validationrules for all "controls/models" in the viewmodel
        /// </summary>
        private void CreateValidationRules()
        {
            // The rule returns an error message while Period is null, and null (no error) once a
            // month is chosen.
            AddPropertyValidation(() => Period,
                () =>
                {
                    if (Period == null)
                    {
                       
                        if (Period == null) return "Period cannot be blank.";
                        
                    }
                    return null;
                });
        }

        #region Command CanExecute Methods

        private bool CanPrint()
        {
            // Printing stays disabled until Period has been changed at least once, because the
            // Period setter is this class's only caller of AddIsDirty.
            return IsDirty;
        }



        #endregion


        #region Command Methods

        private void Print()
        {
            // PrintAsync is started without being awaited, so Print returns while the report is
            // still being fetched and exported.
            if (Validate()) PrintAsync();
        }
        #endregion

        #region Task Launchers

        private async Task PrintAsync()
        {
            // Period is non-null here only because Print runs this after Validate succeeds.
            // Otherwise the cast throws InvalidOperationException.
            DateTime FromDate = (DateTime)Period;
            DateTime ToDate = (DateTime)Period;
            // The range is one month starting on Period's day, and the time of day is kept on both
            // ends. For example, 1 March gives 1 March to 31 March, and 15 January gives 15
            // January to 14 February.
            ToDate = ToDate.AddMonths(1).AddDays(-1);

            AddIsBusy();

            //Cancelling previous operation (if there was such)
            //and creating a new token for cancelling the current one (which is being started now)
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {

                // The definition is looked up by the key for ReportMaster.Individual_Monthly. A
                // null result is shown to the user as an alert and nothing is exported.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.Individual_Monthly), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;


                    // Names are matched by case-sensitive substring, and each one is tested
                    // against every pattern. A name that matches none keeps the value the
                    // definition already had.
                    foreach (ReportParameter parameter in reportRequest.ReportParameters)
                    {
                        if (parameter.ParameterName.Contains("@VES_ID"))
                        {
                            parameter.ValueToSet = new List<object> { _vesselId };
                        }

                        if (parameter.ParameterName.Contains("@DEP_ID"))
                        {
                            // @DEP_ID and @RNK_ID both get a one-element list holding null.
                            parameter.ValueToSet = new List<object> { null };
                        }
                        if (parameter.ParameterName.Contains("@WRK_ID"))
                        {
                            parameter.ValueToSet = new List<object> { _wrkId };
                        }
                        if (parameter.ParameterName.Contains("@RNK_ID"))
                        {
                            parameter.ValueToSet = new List<object> { null };
                        }
                        if (parameter.ParameterName.Contains("@START_DATE"))
                        {
                            parameter.ValueToSet = new List<object> { FromDate };
                        }
                        if (parameter.ParameterName.Contains("@END_DATE"))
                        {
                            parameter.ValueToSet = new List<object> { ToDate };
                        }
                    }


                    // The indicator is created only just before the export, so a lookup that
                    // returns null never shows progress.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);

                }
                else
                {
                    VMService.DialogService.AlertOnUI( MessageType.Information, "No details found.");

                }
            }
            catch (OperationCanceledException)
            {
                // A cancelled request ends silently, including one cancelled because a newer print
                // started. The finally block still runs.
                return;
            }
            finally
            {
                // Busy state and the progress indicator are released after success, failure and
                // cancellation alike.
                RemoveIsBusy();
                CleanupProgess();
            }

        }




        #endregion

        #region Progress Indicator Helpers
        /// <summary>
        /// Create the ProgressIndicator object if not alreadt required
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                // The completion event and the finally block can both call CleanupProgess.
                // Whichever runs second finds Progress null and does nothing.
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Clean up when the export is complete
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        #endregion

        public override void Cleanup()
        {
            // Dropping the command lets PrintCommand build a new one if the view model is used
            // again.
            _printCommand = null;
            CleanupProgess();
            base.Cleanup();
        }
    }
}
