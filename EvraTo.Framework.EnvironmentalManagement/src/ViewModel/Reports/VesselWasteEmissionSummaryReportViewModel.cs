/*
 * Collects a date range for a vessel waste summary, validates it, and produces either a PDF or an
 * Excel export depending on a flag passed in at navigation. Refresh reads the fleet or vessel id,
 * fleet name, menu type, vessel flag, format flag and title from a navigation dictionary, then
 * sets the view title. Both export paths fetch a report definition by file name, fill its
 * parameters from the stored values and hand it to the shared export service with a progress
 * indicator. That indicator is dropped on completion or when the export finishes. Neither path
 * closes the view.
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
    public class VesselWasteEmissionSummaryReportViewModel : BaseNavigationViewModel
    {
        #region Private Variables
        /// <summary>
        /// Holds a vessel id when IsVesselClicked is true, otherwise a fleet id; the export paths
        /// route it to a parameter based on that flag.
        /// </summary>
        private string _fleetId;
        private string _menuType;
        private string _userId;
        private UserMenuItemType _userMenuType;
        /// <summary>
        /// Title text passed at navigation; SetTitle substitutes a default when it is blank.
        /// </summary>
        private string _title;
        private bool _isVesselClicked;
        private bool _isPDF;
        private ProgressIndicator _progress;
        private string _fleetName;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        #endregion
        #region Properties
        /// <summary>
        /// When true, _fleetId is treated as a vessel id, and the fleet-level parameters of the
        /// Excel export are sent as null.
        /// </summary>
        public bool IsVesselClicked { get => _isVesselClicked; set => Set(() => IsVesselClicked, ref _isVesselClicked, value); }
        /// <summary>
        /// Set from navigation; it selects between the PDF path and the Excel path in Print.
        /// </summary>
        public bool IsPDF { get => _isPDF; set => Set(() => IsPDF, ref _isPDF, value); }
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
        public VesselWasteEmissionSummaryReportViewModel() : base("Vessel Waste Summary Report", "Vessel Waste Summary Report")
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
        /// Every key must be present, because the dictionary is indexed directly and a missing key
        /// throws KeyNotFoundException. The two flags are cast to bool and MenuType to
        /// UserMenuItemType, so their values must be of those types. The title is applied at once
        /// through SetTitle.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> keys = parameter as Dictionary<string, object>;
                if (keys != null)
                {
                    _fleetId = Convert.ToString(keys["FleetIdentifier"]);
                    FleetName = Convert.ToString(keys["FleetDescription"]);
                    _menuType = Convert.ToString(keys["UserMenuItemParam"]);
                    IsVesselClicked = (bool)keys["IsVesselClickedKey"];
                    IsPDF = (bool)keys["IsPDFFormat"];
                    _userMenuType = (UserMenuItemType)keys["MenuType"];
                    _title = Convert.ToString(keys["Title"]);
                    SetTitle();
                }
            }
        }

        /// <summary>
        /// A null, empty or whitespace title falls back to the default text.
        /// </summary>
        private void SetTitle()
        {
            Title = !string.IsNullOrWhiteSpace(_title) ? _title : "Discharge Summary Report";
        }
        /// <summary>
        /// _userId is set only when a user is returned with a non-blank display name. Otherwise, or
        /// after a cancellation, it stays null and the reports receive null for the user parameter.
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

            if (reportedBy != null && !string.IsNullOrWhiteSpace(reportedBy.UserDisplayName))
                _userId = reportedBy.UserId;
        }

        /// <summary>
        /// Validation gates both paths. IsPDF selects PDF printing, and false selects the Excel
        /// export; neither task is awaited.
        /// </summary>
        private void Print()
        {
            if (Validate())
            {
                if (IsPDF)
                    PrintAsync();
                else
                    ExportAsync();
            }
        }

        /// <summary>
        /// Excel path: uses the Excel variant of the report definition and sets no sludge or bilge
        /// flags.
        /// </summary>
        private async Task ExportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService
                    .GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.VesselWasteSummaryExcelReport), token);

                if (reportRequest != null)
                {
                    //report type Excel
                    reportRequest.ReportFormat = ReportExportTypes.Excel;
                    // Names are matched by substring and each test runs separately, so a name
                    // containing several markers keeps the value from the last matching test.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        //pass userId only for user specific report whether its via fleet or vessel
                        if (reportParameter.ParameterName.Contains("@sUSR_ID"))
                            reportParameter.ValueToSet = new List<object> { _userId };

                        if (reportParameter.ParameterName.Contains("@dDateFrom"))
                            reportParameter.ValueToSet = new List<object> { FromDate };
                        if (reportParameter.ParameterName.Contains("@dDateTo"))
                            reportParameter.ValueToSet = new List<object> { ToDate };
                        // For a vessel, @sFLT_ID and @sMenuType go out as null and the stored id
                        // goes to @sVES_ID. For a fleet it is the reverse, and @sVES_ID is null.
                        if (reportParameter.ParameterName.Contains("@sFLT_ID"))
                            reportParameter.ValueToSet = new List<object> { IsVesselClicked ? null : _fleetId };
                        if (reportParameter.ParameterName.Contains("@sMenuType"))
                            reportParameter.ValueToSet = new List<object> { IsVesselClicked ? null : GetMenuTypeShortCode() };
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                            reportParameter.ValueToSet = new List<object> { IsVesselClicked ? _fleetId : null };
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
                // Runs whether the export succeeds, finds no report or is cancelled, lowering busy
                // and dropping the indicator.
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// PDF path: fills the same date, user, menu type and vessel parameters as the Excel path,
        /// but uses the PDF report definition.
        /// </summary>
        private async Task PrintAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService
                    .GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.VesselWasteSummaryReport), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        //pass userId only for user specific report whether its via fleet or vessel
                        if (reportParameter.ParameterName.Contains("@sUSR_ID"))
                            reportParameter.ValueToSet = new List<object> { _userId };

                        if (reportParameter.ParameterName.Contains("@dDateFrom"))
                            reportParameter.ValueToSet = new List<object> { FromDate };
                        if (reportParameter.ParameterName.Contains("@dDateTo"))
                            reportParameter.ValueToSet = new List<object> { ToDate };
                        // Unlike in the Excel path, @sFLT_ID always receives the stored id, even
                        // when IsVesselClicked is true and that id is a vessel id.
                        if (reportParameter.ParameterName.Contains("@sFLT_ID"))
                            reportParameter.ValueToSet = new List<object> { _fleetId };
                        // The report is fixed to sludge only: @Sludge is true and @Bilge is false.
                        if (reportParameter.ParameterName.Contains("@Sludge"))
                            reportParameter.ValueToSet = new List<object> { true };
                        if (reportParameter.ParameterName.Contains("@Bilge"))
                            reportParameter.ValueToSet = new List<object> { false };
                        if (reportParameter.ParameterName.Contains("@sMenuType"))
                            reportParameter.ValueToSet = new List<object> { IsVesselClicked ? null : GetMenuTypeShortCode() };
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                            reportParameter.ValueToSet = new List<object> { IsVesselClicked ? _fleetId : null };
                    }
                    // Same indicator handling as the Excel path: it is created after the
                    // parameters are set and reused if present.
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
            // FromDate is required; an empty string means the rule passes.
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
        /// <summary>
        /// Short code for the stored menu type, as returned by SharedFunctions; both paths send it
        /// only when IsVesselClicked is false.
        /// </summary>
        private string GetMenuTypeShortCode()
        {
            string menutype = SharedFunctions.GetSelectedUserMenuType(_userMenuType);
            return menutype;
        }

        /// <summary>
        /// Does nothing when no indicator exists, so the completion handler, either finally block
        /// and Cleanup can each call it.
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
