/*
 * Exports the PMS overview summary report as a PDF for a vessel and a date range. Refresh stores
 * the vessel id and menu item from a PMSNavigationParameter. Initialise defaults the range to the
 * current calendar month and registers the date validation rules. The export command validates
 * first and then runs PrintDetailAsync. That method fetches the report definition and fills its
 * parameters from the vessel, dates, menu type and logged-in user. It passes the request to
 * VesselReportServices with a progress indicator, and the dialog is not closed afterwards.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Model;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Reports
{
    public class PmsOverviewSummaryReportViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        private string _vesselId;
        private UserMenuItem _selectedVessel;
        private ProgressIndicator _progress;
        /// <summary>
        /// Nullable so the validation rules can report a blank date.
        /// </summary>
        private DateTime? _startDate;
        private DateTime? _endDate;

        RelayCommand _exportCommand;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the Progress
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// StartDate
        /// </summary>
        public DateTime? StartDate
        {
            get { return _startDate; }
            set { Set(() => StartDate, ref _startDate, value); }
        }

        /// <summary>
        /// EndDate
        /// </summary>
        public DateTime? EndDate
        {
            get { return _endDate; }
            set { Set(() => EndDate, ref _endDate, value); }
        }

        /// <summary>
        /// Get ExportCommand
        /// </summary>
        public RelayCommand ExportCommand
        {
            // Has no CanExecute predicate; validity is checked inside ExportReport instead, so
            // invalid input shows up only as validation errors.
            get { return _exportCommand ?? (_exportCommand = new RelayCommand(ExportReport)); }
        }

        #endregion

        #region Constructors       
        /// <summary>
        /// Default constructor
        /// </summary>
        public PmsOverviewSummaryReportViewModel() : base("Overview Summary Report", "Overview Summary Report",null)
        {
          
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Refresh the data
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // Any other parameter type leaves the vessel fields as they were.
            var param = parameter as PMSNavigationParameter;
            if (param != null)
            {
                // Assigned to the fields directly, so no property-change notifications are raised.
                _vesselId = param.VesselId;
                _selectedVessel = param.SelectedVessel;

                // With an explicit vessel id, the item's Identifier is nulled, so @Identifier is
                // sent as null and @VesselId identifies the vessel. This changes the UserMenuItem
                // object held by the navigation parameter itself.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    _selectedVessel.Identifier = null;
                }
            }
        }

        /// <summary>
        /// Order matters: the dates are set first, the rules are then registered, and only then
        /// does the base initialise.
        /// </summary>
        protected override void Initialise()
        {
            // Writes the fields directly, so no change notification or validation fires before the
            // rules exist.
            SetStartEndDate();
            AddValidationRule();
            base.Initialise();
        }

        private void AddValidationRule()
        {
            // Each rule returns an empty string when the value is valid and a message otherwise.
            AddPropertyValidation(() => StartDate, () =>
            {
                string errorMessage = string.Empty;
                if (!StartDate.HasValue && !StartDate.HasValue)
                {
                    errorMessage = "Start date cannot be blank.";
                }

                return errorMessage;
            });

            AddPropertyValidation(() => EndDate, () =>
            {
                string errorMessage = string.Empty;
                if (!EndDate.HasValue && !EndDate.HasValue)
                {
                    errorMessage = "End date cannot be blank";
                }

                // Compares only the date part, so a start and end on the same day pass even if the
                // end's time is earlier.
                if (StartDate.HasValue && EndDate.HasValue && EndDate.Value.Date < StartDate.Value.Date)
                {
                    errorMessage = "End Date should be greater than Start Date.";
                }

                return errorMessage;
            });
        }

        private void SetStartEndDate()
        {
            // The end is the first of next month minus one day; in a 30-day month the range runs
            // from day 1 to day 30, and AddMonths also rolls December into the next year.
            _startDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            _endDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1);
        }

        private void ExportReport()
        {
            // Validate runs the rules above; when it fails, nothing is exported and the errors
            // stay on the fields.
            bool isValid = this.Validate();
            if (isValid)
            {
                // Fire-and-forget; PrintDetailAsync handles its own errors.
                _ = PrintDetailAsync();
            }
        }

        private async Task PrintDetailAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            // A fresh token for this run, created after the previous one is released; it is passed
            // to both the lookup and the export.
            var token = CreateCurrentCancelationToken();
            try
            {
                // May be null, in which case @UserId is sent as null through the null-conditional
                // access.
                var currentUser = VMService.SecurityService.UserLoginLogDetail;
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename
                (EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.OverviewSummaryReport), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    // An else-if chain with Contains matching, so each parameter takes only the
                    // first check its name satisfies.
                    foreach (var p in reportRequest.ReportParameters)
                    {
                        if (p.ParameterName.Contains("@VesselId"))
                        {
                            p.ValueToSet = new List<object> { _vesselId };
                        }
                        else if (p.ParameterName.Contains("@StartDate"))
                        {
                            // Sent as the nullable value including its time part; the default
                            // range uses midnight times.
                            p.ValueToSet = new List<object> { StartDate };
                        }
                        else if (p.ParameterName.Contains("@EndDate"))
                        {
                            p.ValueToSet = new List<object> { EndDate };
                        }
                        else if (p.ParameterName.Contains("@MenuType"))
                        {                            
                            p.ValueToSet = new List<object> { GetVesselMenuType() };
                        }
                        else if (p.ParameterName.Contains("@Identifier"))
                        {
                            // Null whenever Refresh received a non-blank vessel id.
                            p.ValueToSet = new List<object> { _selectedVessel.Identifier };
                        }
                        else if (p.ParameterName.Contains("@UserId"))
                        {                   
                            p.ValueToSet = new List<object> { currentUser?.UserId };
                        }
                    }

                    // Created only when a definition exists.
                    CreateProgess();
                    VesselReportServices reportServices = new VesselReportServices();
                    await reportServices.ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    // Only this case and general exceptions raise an alert; cancellation ends
                    // silently.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Report details not found.");
                }
            }
            catch (OperationCanceledException) { }
            catch (Exception ex)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
            }
            finally
            {
                // Always removes the busy mark; unlike the report dialogs that close on finish,
                // this one stays open.
                RemoveIsBusy();
                // Clears the indicator even if ProgressComplete already did; CleanupProgess
                // tolerates a null Progress.
                CleanupProgess();
            }
        }

        private string GetVesselMenuType()
        {
            // Relies on Refresh having set _selectedVessel; SharedFunctions maps the item type to
            // the string sent as @MenuType.
            UserMenuItemType selectedUserMenuType = _selectedVessel.UserMenuItemType;
            string menuType = SharedFunctions.GetSelectedUserMenuType(selectedUserMenuType);
            return menuType;
        }

        private void CreateProgess()
        {
            // Reuses an existing indicator rather than subscribing to ProgressComplete twice.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // On completion, the indicator is dropped so the bound view stops showing it.
            CleanupProgess();
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // The handler is removed before the reference is cleared, so the indicator no
                // longer refers to this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>to finalize/perform cleanup operations before 
        /// it is reclaimed by garbage collection. </summary>
        public override void Cleanup()
        {
            // Only the export command is dropped before base cleanup; a later read of
            // ExportCommand creates a new one.
            _exportCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
