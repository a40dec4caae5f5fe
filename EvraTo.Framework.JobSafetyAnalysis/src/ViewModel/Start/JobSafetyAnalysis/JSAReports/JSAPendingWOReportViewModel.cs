/*
 * Lets the user print a PDF report of pending job safety analysis work orders, filtered by a
 * due-in window. RefreshAsync stores the vessel or fleet scope from the navigation parameters and
 * then loads the current user's id. PrintCommand later turns the selected due-days label into a
 * number, fills the named parameters of the report definition fetched from the report service, and
 * hands it to VesselReportServices for export with a progress indicator. Until a refresh has run,
 * the scope and user id fields stay null and are sent to the report as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JSAReports
{
    public class JSAPendingWOReportViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// After a refresh with a dictionary parameter, one of _vesselId and _fleetId is always
        /// cleared, depending on _menuType.
        /// </summary>
        private string _vesselId = null;
        private string _userId;
        private string _fleetId;
        private string _menuType;
        private ProgressIndicator _progress;
        private List<string> _dueDaysList;
        private string _dueDays;

        #endregion Fields

        #region Properties

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// A fixed set of labels built in the constructor; only the digits of the chosen label are
        /// used when printing.
        /// </summary>
        public List<string> DueDaysList
        {
            get { return _dueDaysList; }
            set { Set(() => DueDaysList, ref _dueDaysList, value); }
        }

        /// <summary>
        /// The selected label; PrintReportAsync extracts its digits, so "Due in 90 Days" becomes
        /// 90.
        /// </summary>
        public string DueDays
        {
            get { return _dueDays; }
            set { Set(() => DueDays, ref _dueDays, value); }
        }

        #endregion Properties

        #region Commands

        private GalaSoft.MvvmLight.Command.RelayCommand _printCommand;

        /// <summary>
        /// Created lazily and always executable; validation happens inside PrintReport rather than
        /// through a CanExecute callback.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand PrintCommand
        {
            get
            {
                return _printCommand ?? (_printCommand =
                    new GalaSoft.MvvmLight.Command.RelayCommand(PrintReport));
            }
        }

        #endregion

        #region Cnstr.

        public JSAPendingWOReportViewModel() : base("JSA Pending WO", "JSA Pending WO")
        {
            DueDaysList = new List<string>() { "Due in 30 Days", "Due in 60 Days", "Due in 90 Days", "Due in 120 Days", "Due in 365 Days" };
            // Defaults to the first entry, "Due in 30 Days", so a print without a user choice asks
            // for 30 days.
            DueDays = DueDaysList.FirstOrDefault();
            RaisePropertyChanged(() => DueDays);
        }

        #endregion

        #region RefreshControl.

        /// <summary>
        /// A dictionary parameter must contain the keys VesselId, FleetId and MenuType, since the
        /// Dictionary indexer throws KeyNotFoundException for a missing key; values that are not
        /// strings become null. A null or non-dictionary parameter keeps the previous scope.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                var refreshParameter = parameter as Dictionary<string, object>;
                if (refreshParameter != null)
                {
                    _vesselId = refreshParameter["VesselId"] as string;
                    _fleetId = refreshParameter["FleetId"] as string;
                    _menuType = refreshParameter["MenuType"] as string;

                    // A non-blank menu type selects a fleet-level report, so the vessel id is
                    // dropped; otherwise the report is vessel-level and the fleet id is dropped.
                    if (!string.IsNullOrWhiteSpace(_menuType))
                    {
                        _vesselId = null;
                    }
                    else
                    {
                        _fleetId = null;
                    }
                }
            }

            // The user id is reloaded on every refresh while the busy indicator is shown.
            AddIsBusy();
            await GetLoggedInUser();
            RemoveIsBusy();

        }

        #endregion

        #region UserMethods.

        private void PrintReport()
        {
            // Validate is inherited; when it fails nothing is printed. The export task is started
            // without being awaited, so the command returns at once.
            if (Validate())
            {
                var ignored = PrintReportAsync();
            }
        }

        private async Task PrintReportAsync()
        {
            AddIsBusy();
            // The view model's current token is replaced with a new one before the service calls;
            // GetLoggedInUser draws from the same current token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            string days = string.Empty;
            // Keeps only the digit characters of the label: "Due in 120 Days" yields "120", and a
            // label without digits leaves value at 0.
            for (int i = 0; i < DueDays.Length; i++)
            {
                if (Char.IsDigit(DueDays[i])) days += DueDays[i].ToString();
            }
            int value = 0;
            if (days.Length > 0) value = int.Parse(days);
          
            try
            {
                // Looks up the report definition by the key of
                // ReportMaster.JobSafetyPendingWOReport; a null result shows the "No details
                // found." alert instead of exporting.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.JobSafetyPendingWOReport.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    // Parameters are matched by substring of their names; a parameter matching
                    // none of the five patterns is not touched here.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            // This is null for fleet-level reports, because RefreshAsync clears
                            // the vessel id in that case.
                            reportParameter.ValueToSet = new List<object> { _vesselId };
                        }

                        if (reportParameter.ParameterName.Contains("@InDays"))
                        {
                            reportParameter.ValueToSet = new List<object> { value };
                        }
                        if (reportParameter.ParameterName.Contains("@MenuType"))
                        {
                            reportParameter.ValueToSet = new List<object> { _menuType };
                        }
                        if (reportParameter.ParameterName.Contains("@UserId"))
                        {
                            reportParameter.ValueToSet = new List<object> { _userId };
                        }
                        if (reportParameter.ParameterName.Contains("@FleetId"))
                        {
                            reportParameter.ValueToSet = new List<object> { _fleetId };
                        }
                    }
                    // Reuses an existing indicator, or creates one that cleans itself up when it
                    // completes.
                    CreateProgess();

                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
                }

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs after success, cancellation or failure; CleanupProgess can run again
                // harmlessly if ProgressComplete already removed the indicator.
                RemoveIsBusy();
                CleanupProgess();
            }
        }
       
        #endregion

        #region IsBusyHandling

        /// <summary>
        /// Subscribes only when a new indicator is created, so repeated calls do not stack
        /// handlers.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Keeps its own busy count around the lookup; a cancelled lookup leaves _userId unchanged.
        /// </summary>
        private async Task GetLoggedInUser()
        {
            User reportedBy = null;

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                reportedBy = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // The user id is kept only when the user also has a non-blank display name.
            if (reportedBy != null && !string.IsNullOrWhiteSpace(reportedBy.UserDisplayName))
            {
                _userId = reportedBy.UserId;
            }
        }

        /// <summary>
        /// Detaches the handler before dropping the reference; the null check makes repeated calls
        /// do nothing.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        #endregion

        #region Cleanup.

        /// <summary>
        /// Nulling _printCommand makes the PrintCommand getter build a new command if it is read
        /// again.
        /// </summary>
        public override void Cleanup()
        {
            if (_dueDaysList != null)
            {
                _dueDaysList.Clear();
                _dueDaysList = null;
            }
            _printCommand = null;
            CleanupProgess();
            base.Cleanup();
        }
        #endregion
    }
}
