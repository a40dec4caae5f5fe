/*
 * Drives a dialog that exports one of two spare-usage reports: a marine spare used list in Excel
 * or PDF, or a spare-used-in-work-order report in Excel. RefreshAsync reads the vessel id, VIV id,
 * date range and report-kind flag from the navigation parameter. It then sets the title and, for
 * the work-order report, loads job types into a multi-select list. The print command checks the
 * date rules, then PrintAsync fetches the report definition by file name, fills its parameters
 * from the stored ids, dates and selected job types, and hands it to the vessel report export with
 * a progress indicator. The progress indicator is created on demand and removed either when it
 * signals completion or when printing ends.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Reports
{
    public class SpareUsedListReportDialogViewModel :  BaseNavigationViewModel
    {
        #region Declarations
        private string _vesselId;
        private string _vivId;
        /// <summary>
        /// Job type identifiers chosen for the work-order report; PrintAsync resets it to null on
        /// each run and fills it only when at least one job type is selected.
        /// </summary>
        private List<string> _selectedJobTypeIds;
        /// <summary>
        /// Runs SetSelectedColumnsNumber to recount the ticked job types; the command is created on
        /// first access.
        /// </summary>
        public RelayCommand AdditionalColumnCheckUnchecked
        {
            get { return _additionalColumnCheckUnchecked ?? (_additionalColumnCheckUnchecked = new RelayCommand(SetSelectedColumnsNumber)); }
        }
        private RelayCommand _additionalColumnCheckUnchecked;
        private SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModel.MultiSelectDropdownItemViewModel<Lookup>> _jobTypes;
        /// <summary>
        /// Multi-select job type list, filled only for the work-order report; it keeps its previous
        /// value, possibly null, if the lookup returns nothing or is cancelled.
        /// </summary>
        public SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModel.MultiSelectDropdownItemViewModel<Lookup>> JobTypes
        {
            get { return _jobTypes; }
            set { Set(() => JobTypes, ref _jobTypes, value); }
        }

        /// <summary>
        /// Passed to the export so it can report progress, and cleared again by CleanupProgess.
        /// </summary>
        private ProgressIndicator _progress;
        public ProgressIndicator Progress
        {
            get
            {
                return _progress;
            }

            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }
        private DateTime? _fromDate;
        public DateTime? FromDate
        {
            get
            {
                return this._fromDate;
            }

            set
            {
                Set(() => this.FromDate, ref this._fromDate, value);
            }
        }
        private DateTime? _toDate;
        public DateTime? ToDate
        {
            get
            {
                return this._toDate;
            }

            set
            {
                Set(() => this.ToDate, ref this._toDate, value);
            }
        }
        /// <summary>
        /// True prints the marine spare used list, false the spare-used-in-work-order report; set
        /// from IsMapSpare on refresh.
        /// </summary>
        private bool _isMarineSpareUsedListReport;
        public bool IsMarineSpareUsedListReport
        {
            get
            {
                return this._isMarineSpareUsedListReport;
            }

            set
            {
                Set(() => this.IsMarineSpareUsedListReport, ref this._isMarineSpareUsedListReport, value);
            }
        }
        private bool _isPDFPrint;
        public bool IsPDFPrint
        {
            get
            {
                return _isPDFPrint;
            }
            set
            {
                Set(() => IsPDFPrint, ref _isPDFPrint, value);
            }
        }

        /// <summary>
        /// Excel is the default format. PDF and Excel are separate flags, and PrintAsync checks
        /// Excel first, so if both are true the Excel variant is used.
        /// </summary>
        private bool _isExcelPrint = true;

        public bool IsExcelPrint
        {
            get
            {
                return _isExcelPrint;
            }
            set
            {
                Set(() => IsExcelPrint, ref _isExcelPrint, value);
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the SpareUsedListReportDialogViewModel class.
        /// </summary>
        public SpareUsedListReportDialogViewModel()
            : base(string.Empty, string.Empty, null)
        {

            // Gives the designer sample dates; at run time the dates come from the navigation
            // parameter.
            if (this.IsInDesignMode)
            {
                FromDate = DateTime.Now;
                ToDate = DateTime.Now;
            }

        
        }
        #endregion

        #region Commands

        public override async Task RefreshAsync(object parameter)
        {
            // Uses the token already current for this view model; PrintAsync later replaces it
            // with a fresh one.
            var token = this.GetCurrentCancellationToken();
            // Any other parameter leaves the ids, dates and report kind as they were, so the title
            // and job type load follow the earlier values.
            if (parameter is PMSNavigationParameter param)
            {
                _vesselId = param.VesselId;
                _vivId = param.VivId;
                FromDate = param.FromDate;
                ToDate = param.ToDate;
                IsMarineSpareUsedListReport = param.IsMapSpare;
                
            }
            this.Title = IsMarineSpareUsedListReport ? "Marine Spare Used List Report" : "Marine Spare Used In Work Order Report";
            // Job types serve only as a filter for the work-order report.
            if (!IsMarineSpareUsedListReport)
            {
                await GetJobTypeDetail(token);
            }
        }

        protected override void Initialise()
        {
            // Registers the date rules that Validate checks before printing.
            this.CreateValidationRules();
        }
        private async Task GetJobTypeDetail(System.Threading.CancellationToken token)
        {
            // Stays null if the call is cancelled, so the collection below is left untouched.
            List<Lookup> jobType = null;
            this.AddIsBusy();
            try
            {
                // The null argument requests the job types with no filter value.
                jobType = await this.VMService.DataService.VesselServiceCoreAPI.GetJobType(null, token);

            }
            catch (OperationCanceledException)
            {


            }
            finally
            {
                this.RemoveIsBusy();
            }


            // An empty result also leaves JobTypes as it was.
            if (jobType != null && jobType.Any())
            {
                // Wraps each Lookup as the Entity of a dropdown item; selection state lives on
                // these items and is read by SetSelectedColumnsNumber and PrintAsync.
                this.JobTypes = new EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModel.MultiSelectDropdownItemViewModel<DataServices.Shared.Contracts.Common.Lookup>>(this.NavigationContext, jobType.Select(c => new EvraTo.Framework.Common.Module.ViewModel.MultiSelectDropdownItemViewModel<DataServices.Shared.Contracts.Common.Lookup>
                {
                    Entity = c
                }));
            }
        }
        private void SetSelectedColumnsNumber()
        {
            if (JobTypes != null)
            {
                // Example: three of five job types ticked gives SelectedItemCount 3.
                this.JobTypes.SelectedItemCount = this.JobTypes.Where(x => x.IsSelected).Count();
            }
        }
        RelayCommand _printCommand;
        /// <summary>
        /// Gets the PrintCommand.
        /// </summary>
        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand
                    ?? (_printCommand = new RelayCommand(() =>
                    {
                        // Printing starts only if Validate returns true after the date rules from
                        // CreateValidationRules.
                        if (this.Validate())
                        {
                            this.PrintAsync();
                        }

                    }));
            }
        }
        private async Task PrintAsync()
        {
            // Cleared each run so a previous selection is not carried into the next report.
            _selectedJobTypeIds = null;
            if (IsMarineSpareUsedListReport)
            {
                this.AddIsBusy();
                // Replaces the current cancellation token with a new one that covers both the
                // definition lookup and the export.
                this.ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                try
                {
                    EvraTo.Contracts.DtoClasses.ReportLight reportRequest = null;
                    // The definition is looked up by a file name taken from the ReportMaster
                    // value; the Excel and PDF variants are separate definitions.
                    if (IsExcelPrint)
                    {
                        reportRequest = await this.VMService.DataService.ReportMaintainerService.GetReportLightByFilename(DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.Marine_Spare_Used_List_Report), token);
                    }
                    else if (IsPDFPrint)
                    {
                        reportRequest = await this.VMService.DataService.ReportMaintainerService.GetReportLightByFilename(DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.Marine_Spare_Used_List_ReportViaPDF), token);
                    }
                    // Null here covers both a missing definition and the case where neither format
                    // flag is set.
                    if (reportRequest != null)
                    {
                        if (IsExcelPrint)
                        {
                            reportRequest.ReportFormat = ReportExportTypes.Excel;
                        }
                        else if (IsPDFPrint)
                        {
                            reportRequest.ReportFormat = ReportExportTypes.PDF;
                        }
                        // Matching uses Contains, so any parameter whose name includes the marker
                        // is set; parameters matching none keep the values the definition came
                        // with. Each value is wrapped in a one-item list.
                        foreach (var reportParameter in reportRequest.ReportParameters)
                        {
                            if (reportParameter.ParameterName.Contains("@VivId"))
                            {
                                reportParameter.ValueToSet = new List<object>() { _vivId };
                            }
                            if (reportParameter.ParameterName.Contains("@dFromDate"))
                            {
                                reportParameter.ValueToSet = new List<object>() { FromDate };
                            }
                            if (reportParameter.ParameterName.Contains("@dToDate"))
                            {
                                reportParameter.ValueToSet = new List<object>() { ToDate };
                            }
                        }
                        // Creates the indicator only if none exists, so an indicator still present
                        // is reused.
                        this.CreateProgess();
                        await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                    }
                    else
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                    }
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    // Busy state is dropped and progress removed whether the export finished,
                    // failed or was cancelled.
                    this.RemoveIsBusy();
                    CleanupProgess();
                }
            }
            else
            {
                // Example: with job types A and B ticked and C not, the field holds the
                // identifiers of A and B; with none ticked it stays null.
                if (JobTypes != null && JobTypes.Any(x => x.IsSelected))
                {
                    _selectedJobTypeIds = JobTypes.Where(x => x.IsSelected).Select(y => y.Entity.Identifier).ToList();
                }
                this.AddIsBusy();
                this.ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                try
                {
                    var reportRequest = await this.VMService.DataService.ReportMaintainerService.GetReportLightByFilename(DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.MARINE_SPARE_USED_IN_WORK_ORDER_REPORT), token);
                    if (reportRequest != null)
                    {
                        // This report is exported to Excel whatever the format flags say.
                        reportRequest.ReportFormat = ReportExportTypes.Excel;

                        foreach (var reportParameter in reportRequest.ReportParameters)
                        {
                            if (reportParameter.ParameterName.Contains("@sVES_ID"))
                            {
                                reportParameter.ValueToSet = new List<object>() { _vesselId };
                            }
                            if (reportParameter.ParameterName.Contains("@dFromDate"))
                            {
                                reportParameter.ValueToSet = new List<object>() { FromDate };
                            }
                            if (reportParameter.ParameterName.Contains("@dToDate"))
                            {
                                reportParameter.ValueToSet = new List<object>() { ToDate };
                            }
                            if (reportParameter.ParameterName.Contains("@JobTypeIds"))
                            {
                                // The whole id list, or null, becomes the single element of the
                                // value list.
                                reportParameter.ValueToSet = new List<object>() { _selectedJobTypeIds };
                            }
                        }
                        this.CreateProgess();
                        await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                    }
                    else
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                    }
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    this.RemoveIsBusy();
                    CleanupProgess();
                }

            }
        }
        #endregion
        #region Methods

        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                // The completion handler removes the indicator, so a later print creates a new
                // one.
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Unsubscribes and clears Progress; the finally block in PrintAsync may call
            // CleanupProgess again, which does nothing once Progress is null.
            CleanupProgess();
        }
        private void CreateValidationRules()
        {
            // Each rule returns an empty string when valid and a message otherwise.
            this.AddPropertyValidation(() => this.FromDate, () =>
            {
                string message = string.Empty;
                if (!this.FromDate.HasValue && !this.FromDate.HasValue)
                {
                    message = "From date cannot be blank";
                }
                return message;
            });
            this.AddPropertyValidation(() => this.ToDate, () =>
            {
                string message = string.Empty;
                if (!this.ToDate.HasValue && !this.ToDate.HasValue)
                {
                    message = "To date cannot be blank";
                }
                // Applies only when both dates are set. Example: From on day 10 and To on day 9
                // gives this message; equal dates pass.
                if (this.FromDate != null && this.ToDate != null && this.ToDate < this.FromDate)

                {
                    message = "To Date should be greater than or equal to From Date";
                }
              
                return message;
            });
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unsubscribing before dropping the reference stops the handler from running for
                // an indicator this view model no longer holds.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        public override void Cleanup()
        {
            // The job type collection is cleaned up and dropped; a later work-order refresh
            // rebuilds it.
            if (JobTypes != null)
            {
                this.JobTypes.Cleanup();
                this.JobTypes = null;
            }
            // Dropping the command lets the getter build a new one if the view model is used
            // again.
            _printCommand = null;
            this.CleanupProgess();
            base.Cleanup();
        }

        #endregion
    }
}
