/*
 * Lets the user pick a date and exports the monthly blank template report as a PDF for the vessel
 * named by the navigation parameter. Refresh sets only VesselName, and Initialise registers the
 * rule that Period must be set. Changing Period marks the view model dirty, which enables
 * PrintCommand. Print validates and then starts PrintAsync. PrintAsync looks up the report
 * definition, writes the vessel name and the chosen date into its parameters, and exports it while
 * a progress indicator exists; the indicator is removed when the export ends, fails or is
 * cancelled.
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
    public class CrewMonthlyBlankTemplateReportViewModel : BaseNavigationViewModel
    {
        private ProgressIndicator _progress;
        private string _vesselName;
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

        public DateTime? Period
        {
            get { return _period; }
            set
            {
                // Set returns true only on a real change, so only a new value marks the view model
                // dirty and re-queries CanPrint.
                if (Set(() => Period, ref _period, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        public CrewMonthlyBlankTemplateReportViewModel()
           : base("Monthly Blank Template", "Monthly Blank Template", null)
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
            // Any non-null parameter is accepted, and whatever its ToString returns becomes the
            // vessel name. A null parameter keeps the previous name.
            if(parameter !=null)
            {
                VesselName = parameter.ToString();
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
            // The rule reports an error while Period is null and returns null once a date is
            // chosen.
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
            // Stays false until Period has changed at least once, because the Period setter is
            // this class's only caller of AddIsDirty.
            return IsDirty;
        }



        #endregion


        #region Command Methods

        private void Print()
        {
            // PrintAsync is started without being awaited, so Print returns before the export
            // finishes.
            if (Validate()) PrintAsync();
        }
        #endregion

        #region Task Launchers

        private async Task PrintAsync()
        {
            
            AddIsBusy();

            //Cancelling previous operation (if there was such)
            //and creating a new token for cancelling the current one (which is being started now)
            ReleaseCurrentCancelationToken();
            // The previous operation is cancelled before the new token is created, so only the
            // newest print keeps a live token.
            var token = CreateCurrentCancelationToken();

            try
            {

                // The definition is looked up by the key for ReportMaster.Monthly_Blank. A null
                // result is shown to the user as an alert and nothing is exported.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.Monthly_Blank), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;


                    foreach (ReportParameter parameter in reportRequest.ReportParameters)
                    {
                        // The match is a case-sensitive substring, so any parameter name
                        // containing VesselName is filled, with or without an @ prefix. Names
                        // matching neither pattern keep their existing values.
                        if (parameter.ParameterName.Contains("VesselName"))
                        {
                            parameter.ValueToSet = new List<object> { VesselName};
                        }
                        if (parameter.ParameterName.Contains("@Date"))
                        {
                            // Unlike the individual report, no range is derived: the chosen date
                            // is passed as-is. Validate in Print keeps it non-null; otherwise
                            // Value throws InvalidOperationException.
                            parameter.ValueToSet = new List<object> { Period.Value };
                        }
                       

                    }


                    // The indicator is created only when a definition was found, just before the
                    // export.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);

                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "No details found.");

                }
            }
            catch (OperationCanceledException)
            {
                // A cancelled request, including one replaced by a newer print, ends silently, and
                // the finally block still runs.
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
                // Both the completion event and the finally block call CleanupProgess. Whichever
                // runs second finds Progress null and does nothing.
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
