/*
 * Collects a date range for a report, validates it, then fetches the report definition by file
 * name, fills its parameters and exports it as a PDF, closing the view afterwards. Refresh takes
 * the target identifier, fleet name and menu type from a navigation dictionary. Initialise
 * registers the date rules and starts the lookup of the current user's id. PrintCommand runs
 * validation first, and only a valid range starts the export. The export creates a progress
 * indicator, which is dropped either when it reports completion or when the export finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Reports
{
    public class VesselWasteEmissionListingReportViewModel : BaseNavigationViewModel
    {
        #region Private Variables
        /// <summary>
        /// Holds a vessel id when _userMenuType is Vessel, otherwise a fleet id; the menu type
        /// decides which report parameter receives it.
        /// </summary>
        private string _identifier;
        private string _userId;
        private UserMenuItemType _userMenuType;
        private ProgressIndicator _progress;
        private string _fleetName;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        #endregion
        #region Properties
        public ProgressIndicator Progress { get => _progress; set => Set(() => Progress, ref _progress, value); }
        public string FleetName { get => _fleetName; set => Set(() => FleetName, ref _fleetName, value); }
        /// <summary>
        /// Changing FromDate also re-raises ToDate's change notification when ToDate is set,
        /// because ToDate's rule compares against FromDate.
        /// </summary>
        public DateTime? FromDate
        {
            get => _fromDate;
            set
            {
                if (Set(() => FromDate, ref _fromDate, value))
                    if (ToDate.HasValue)
                        RaisePropertyChanged(() => ToDate);
            }
        }
        public DateTime? ToDate { get => _toDate; set => Set(() => ToDate, ref _toDate, value); }
        #endregion

        public VesselWasteEmissionListingReportViewModel() : base("CO2 Emission Report", "CO2 Emission Report")
        {
            if (IsInDesignMode)
            {
                FleetName = "GLASS / GROUP1";
                FromDate = DateTime.Now;
                ToDate = DateTime.Now;
            }
        }
        private RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            // Created lazily on first read and cleared in Cleanup, so a read after cleanup builds
            // a new command.
            get { return _printCommand ?? (_printCommand = new RelayCommand(Print)); }
        }

        protected override void Initialise()
        {
            CreateValidationRules();
            GetLoggedInUser();
        }

        /// <summary>
        /// Each key is optional, and a missing key leaves the earlier value in place. MenuType is
        /// cast directly, so its value must be a UserMenuItemType.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> keys = parameter as Dictionary<string, object>;
                if (keys != null)
                {
                    if (keys.ContainsKey("Identifier"))
                        _identifier = Convert.ToString(keys["Identifier"]);

                    if (keys.ContainsKey("FleetDescription"))
                        FleetName = Convert.ToString(keys["FleetDescription"]);
                    if (keys.ContainsKey("MenuType"))
                        _userMenuType = (UserMenuItemType)keys["MenuType"];
                }
            }
        }

        /// <summary>
        /// _userId stays null until this lookup returns. A cancelled lookup or a missing user
        /// leaves it unset, and the export sends whatever value it holds at that moment.
        /// </summary>
        private async Task GetLoggedInUser()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            User reportedBy = null;
            AddIsBusy();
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

            if (reportedBy != null)
                _userId = reportedBy.UserId;
        }

        /// <summary>
        /// Validate runs the rules added in CreateValidationRules; the export task is started
        /// without being awaited.
        /// </summary>
        private void Print()
        {
            if (Validate())
                PrintAsync();
        }
        /// <summary>
        /// Busy is raised before the token is replaced. The finally block lowers it and drops the
        /// progress indicator whether the export succeeds, finds no report or is cancelled.
        /// </summary>
        private async Task PrintAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService
                    .GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.CO2EmissionReport), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;
                    // Names are matched by substring and each test runs separately, so a name
                    // containing several of these markers keeps the value from the last matching
                    // test.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        //pass userId only for user specific report whether its via fleet or vessel
                        if (reportParameter.ParameterName.Contains("@userid"))
                            reportParameter.ValueToSet = new List<object> { _userId };

                        if (reportParameter.ParameterName.Contains("@dFrom"))
                            reportParameter.ValueToSet = new List<object> { FromDate };
                        if (reportParameter.ParameterName.Contains("@dTo"))
                            reportParameter.ValueToSet = new List<object> { ToDate };

                        // For a vessel the menu type is sent as null; for any other menu type, its
                        // short code from SharedFunctions is sent.
                        if (reportParameter.ParameterName.Contains("@sMenuType"))
                            reportParameter.ValueToSet = new List<object> { _userMenuType == UserMenuItemType.Vessel ? null : GetMenuTypeShortCode() };

                        // The identifier goes to @VesselId for a vessel and to @sFLT_ID otherwise;
                        // the other of these two parameters keeps the value it was loaded with.
                        if (_userMenuType == UserMenuItemType.Vessel)
                        {
                            if (reportParameter.ParameterName.Contains("@VesselId"))
                                reportParameter.ValueToSet = new List<object> { _identifier };
                        }
                        else
                        {
                            if (reportParameter.ParameterName.Contains("@sFLT_ID"))
                                reportParameter.ValueToSet = new List<object> { _identifier };
                        }
                    }
                    // The indicator is created only after the parameters are filled, and an
                    // existing one is reused.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
            // This runs after the finally block, so the view also closes after a cancellation or a
            // "No details found" warning.
            CloseAfterSave();
        }

        /// <summary>
        /// Subscribes once per new indicator; CleanupProgess performs the matching unsubscribe.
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
        /// Completion drops the indicator, so the next export starts with a fresh one.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => FromDate, () =>
            {
                string errorMessage = string.Empty;
                if (!FromDate.HasValue && !FromDate.HasValue)
                    errorMessage = "From date cannot be blank";

                return errorMessage;
            });
            // Checks run in order, and a later match overwrites an earlier message. With From on
            // day D, the limit is D plus one year: a To date on that limit or later fails, while
            // the day before passes. AddYears maps 29 February to 28 February.
            AddPropertyValidation(() => ToDate, () =>
            {
                string errorMessage = string.Empty;
                DateTime? fromDate = null;
                if (FromDate.HasValue)
                    fromDate = FromDate.Value.AddYears(1);
                if (!ToDate.HasValue && !ToDate.HasValue)
                    errorMessage = "To date cannot be blank";
                if (FromDate.HasValue && ToDate.HasValue && ToDate.Value.Date < FromDate.Value.Date)
                    errorMessage = "To Date should be greater than or equal to From Date";
                if (FromDate.HasValue && ToDate.HasValue && fromDate != null && ToDate.Value.Date >= fromDate.Value.Date)
                    errorMessage = "Selected From Date and To Date should not be more than one year";
                return errorMessage;
            });

        }
        private string GetMenuTypeShortCode()
        {
            string menutype = SharedFunctions.GetSelectedUserMenuType(_userMenuType);
            return menutype;
        }

        /// <summary>
        /// Does nothing when no indicator exists, so the completion handler, the finally block and
        /// Cleanup can each call it.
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
        /// Releases the command and the progress subscription before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _printCommand = null;

            CleanupProgess();

            base.Cleanup();
        }
    }
}
