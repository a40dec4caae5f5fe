/*
 * Collects a date range, a crew member, an output format and a safety-precaution flag for a daily
 * planning report, then fetches the report definition, fills in its parameters and exports it.
 * RefreshAsync takes the WorkPlanningRequest passed as the navigation parameter's shared object,
 * seeds the dates from it, and builds the crew lookup and the duration choices. Choosing a
 * duration rewrites FromDate and ToDate, and each real change to either date re-evaluates
 * PrintCommand. Print validates and then starts PrintAsync without awaiting it; PrintAsync owns
 * the busy state and the progress indicator, and closes the dialog when it ends.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning

{
    #region Using Directives
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Threading.Tasks;
    using EvraTo.Contracts;
    using EvraTo.Contracts.Custom.Vessel;
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.DataServiceContracts.Custom;
    using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
    using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using System.Linq;
    using System.Collections.Generic;
    #endregion

    public class DailyPlanningReportDialogViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Filter request from the calling screen. It supplies the vessel, status, responsibility,
        /// job type and criticality values sent to the report, and it must be set before the crew
        /// lookup is built or printing is allowed.
        /// </summary>
        private WorkPlanningRequest _param;

        private DateTime? _fromDate;
        private DateTime? _toDate;
        private OnBoardCrewLookupControlViewModel _crewLookup;
        private ProgressIndicator _progress;
        private bool _isPDFSelected;
        private bool _isExcelSelected;
        private bool _isIncludeSafetyPrecaution;
        private SpecialisedObservableCollection<Lookup> _durationList;
        private string _selectedDuration;
        /// <summary>
        /// False once a named duration is chosen; true only when the selection is blank, so the
        /// dates can then be entered by hand.
        /// </summary>
        private bool _isPlannedDateEditable;
        #endregion

        #region Public Properties


        public DateTime? FromDate
        {
            get => _fromDate;
            set
            {
                // Set returns true only when the value actually changed, so the print command is
                // re-checked only on real changes, including the ones SetPlannedDates makes.
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public DateTime? ToDate
        {
            get => _toDate;
            set
            {
                if (Set(() => ToDate, ref _toDate, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get => _crewLookup;
            set => Set(() => CrewLookup, ref _crewLookup, value);
        }
        public ProgressIndicator Progress
        {
            get => _progress;
            set => Set(() => Progress, ref _progress, value);
        }
        public bool IsPDFSelected
        {
            get => _isPDFSelected;
            set => Set(() => IsPDFSelected, ref _isPDFSelected, value);
            
        }
        public bool IsExcelSelected
        {
            get => _isExcelSelected;
            set => Set(() => IsExcelSelected, ref _isExcelSelected, value);
           
        }

        public bool IsIncludeSafetyPrecaution
        {
            get => _isIncludeSafetyPrecaution;
            set => Set(() => IsIncludeSafetyPrecaution, ref _isIncludeSafetyPrecaution, value);
        }

        public SpecialisedObservableCollection<Lookup> DurationList
        {
            get => _durationList;
            set => Set(() => DurationList, ref _durationList, value);
        }

        public string SelectedDuration
        {
            get => _selectedDuration;
            set
            {
                // Only a changed selection recomputes the dates, so setting the same duration
                // again leaves the current dates as they are.
                if (Set(() => SelectedDuration, ref _selectedDuration, value))
                {
                    SetPlannedDates();
                }
            }
        }
        public bool IsPlannedDateEditable
        {
            get => _isPlannedDateEditable;
            set => Set(() => IsPlannedDateEditable, ref _isPlannedDateEditable, value);
        }
        #endregion

        #region Relay Command

        private RelayCommand _printCommand;
        /// <summary>
        /// Built lazily on first read. CanPrint reads the fields directly, so RaiseCommandChanges
        /// must run whenever those fields change.
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint));

        #endregion
        #region Constructor
        public DailyPlanningReportDialogViewModel() : base("Daily Planning Report", "Daily Planning Report", null)
        {

        }


        #endregion

        public override async Task RefreshAsync(object parameter)
        {
            var token = GetCurrentCancellationToken();
            // Only a PMSNavigationParameter seeds the dialog; any other parameter goes straight to
            // building the duration list.
            if (parameter is PMSNavigationParameter param)
            {
                              
                if (param.SharedObject != null && param.SharedObject is WorkPlanningRequest sharedObject)
                {
                    _param = sharedObject;
                }
                InitilizeCrewLookUp();
                // The dates start from the caller's range. PDF output and safety precautions are
                // switched on by default.
                FromDate = _param.StartDate;
                ToDate = _param.EndDate;
                IsPDFSelected = true;
                IsIncludeSafetyPrecaution = true;
            }
            // Rebuilt on every refresh, with Today preselected as the list's selected item.
            SetDurationList();
            RaiseCommandChanges();
        }
        private void InitilizeCrewLookUp()
        {
            // Temporary crew are included, so the performing authority can be a regular or a
            // temporary crew member; PrintAsync falls back to CrewTempId when CrewId is blank.
            var crewRequest = new OnboardCrewSearchRequest() { IsTempCrewRequired = true };
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, null, crewRequest)
            {
                VesselId = _param.VesselId
            };
        }

        protected override void Initialise()
        {
            // Registers the rules that Validate checks in Print.
            CreateValidationRules();
        }

        public override void RaiseCommandChanges()
        {
            // Null-conditional because the command exists only after PrintCommand has been read.
            _printCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }
        private void SetDurationList()
        {
            DurationList = new SpecialisedObservableCollection<Lookup>(NavigationContext)
            {
                new Lookup()
                {
                    Identifier="Today",
                    Description="Today",
                },
                        new Lookup()
                {
                    Identifier="Tomorrow",
                    Description="Tomorrow",
                },
                        new Lookup()
                {
                    Identifier="Week",
                    Description="Week",
                },
                        new Lookup()
                {
                    Identifier="Month",
                    Description="Month",
                }

            };
            DurationList.SelectedItem = DurationList.FirstOrDefault(x => x.Identifier == "Today");
        }

        private void SetPlannedDates()
        {
            // Any non-blank selection locks the dates. A value that matches none of the four
            // options leaves the dates unchanged.
            IsPlannedDateEditable = false;
            if (string.IsNullOrWhiteSpace(SelectedDuration))
            {
                IsPlannedDateEditable = true;
                FromDate = null;
                ToDate = null;
                return;
            }
            if (SelectedDuration == "Today")
            {
                FromDate = DateTime.Today;
                // Each range ends one millisecond before the next midnight. For example, Today on
                // 10 June gives 10 June 00:00 to 10 June 23:59:59.999.
                ToDate = DateTime.Today.AddDays(1).AddMilliseconds(-1);
            }
            else if (SelectedDuration == "Tomorrow")
            {
                FromDate = DateTime.Today.AddDays(1);
                ToDate = DateTime.Today.AddDays(2).AddMilliseconds(-1);
            }
            else if (SelectedDuration == "Week")
            {
                FromDate = DateTime.Today;
                // Seven days including today: 10 June 00:00 to 16 June 23:59:59.999.
                ToDate = DateTime.Today.AddDays(7).AddMilliseconds(-1);
            }
            else if (SelectedDuration == "Month")
            {
                // Only the year and month are taken, so using Now here instead of Today gives the
                // same first-of-month start.
                var date = DateTime.Now;
                FromDate = new DateTime(date.Year, date.Month, 1);
                // Like the other options, this ends at 23:59:59.999 on the last day of the month,
                // e.g. 1 March to 31 March 23:59:59.999.
                ToDate = FromDate.Value.AddMonths(1).AddMilliseconds(-1);
            }
        }
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => FromDate, () =>
            {
                var result = string.Empty;
                if (FromDate == null || !FromDate.HasValue)
                {
                    result = "From date cannot be blank";
                }
                return result;
            });
            AddPropertyValidation(() => ToDate, () =>
            {
                var result = string.Empty;
                if (ToDate == null || !ToDate.HasValue)
                {
                    result = "To date cannot be blank";
                }
                // Equal dates pass; only a To date earlier than the From date fails. This check
                // cannot fire in the same pass as the blank message, because it needs both dates
                // set.
                if (FromDate != null && ToDate != null && ToDate.HasValue && FromDate.HasValue && ToDate < FromDate)
                {
                    result = "To Date should be greater than or equal to From Date";
                }
                return result; ;
            });

        }

        #region Print
        /// <summary>
        /// Enables the command as soon as both dates and the request exist. The order of the dates
        /// is enforced only by Validate in Print.
        /// </summary>
        private bool CanPrint() => (_fromDate !=null && _toDate != null) && _param!=null;
        private void Print()
        {
            if (Validate())
            {
                // Started without awaiting; PrintAsync manages its own busy state, cancellation
                // and cleanup.
                _ = PrintAsync();
            }
        }
        private async Task PrintAsync()
        {
            AddIsBusy();
            // A fresh token for each print, passed to both the report lookup and the export.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Id lists become comma-joined strings, for example {3, 7} gives "3,7"; a null list
            // becomes an empty string.
            var statusIds = _param.StatusIds != null ? string.Join(",", _param.StatusIds) : "";
            var responsibilityIds = _param.ResponsibilityIds != null ? string.Join(",", _param.ResponsibilityIds) : "";
            var jobTypeIds = _param.JobTypeIds != null ? string.Join(",", _param.JobTypeIds) : "";
            try
            {
                ReportLight reportRequest=null;
                if (IsPDFSelected)
                {
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(Framework.Common.Module.ViewModel.Data.Enumerations.ReportMaster.DailyPlanningReportPDF.GetKeyValue(), token);
                }

                // Checked after PDF, so when both are ticked the Excel definition replaces the PDF
                // one and the format below is Excel.
                if (IsExcelSelected)
                {
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(Framework.Common.Module.ViewModel.Data.Enumerations.ReportMaster.DailyPlanningReportEXCEL.GetKeyValue(), token);
                }

                // Null when neither format is selected or the lookup returns nothing, which leads
                // to the error alert.
                if (reportRequest != null && _param != null)
                {
                    reportRequest.ReportFormat = IsExcelSelected ? EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.Excel : EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.Pdf;

                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Names are matched with Contains, and the checks are independent ifs. A
                        // parameter name containing more than one key ends up with the value of
                        // the last key it matches.
                        if (reportParameter.ParameterName.Contains("@sVesId"))
                        {
                            reportParameter.ValueToSet = new List<object> { _param.VesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@dFromDate"))
                        {
                            reportParameter.ValueToSet = new List<object> { FromDate };
                        }
                        if (reportParameter.ParameterName.Contains("@dToDate"))
                        {
                            reportParameter.ValueToSet = new List<object> { ToDate };
                        }
                        if (reportParameter.ParameterName.Contains("@PerformingAuthority"))
                        {
                            // Uses the regular CrewId when it is not blank, falls back to
                            // CrewTempId otherwise, and sends null when no crew member is
                            // selected.
                            reportParameter.ValueToSet = new List<object> { (_crewLookup != null && _crewLookup.SelectedItem!=null)  ? (!string.IsNullOrWhiteSpace(_crewLookup?.SelectedItem?.Entity.CrewId) ? _crewLookup?.SelectedItem?.Entity.CrewId :_crewLookup?.SelectedItem?.Entity.CrewTempId) : null};
                        }
                        if (reportParameter.ParameterName.Contains("@sStatusIds"))
                        {
                            reportParameter.ValueToSet = new List<object> { statusIds };
                        }
                        if (reportParameter.ParameterName.Contains("@JobNumber"))
                        {
                            // Always sent as null.
                            reportParameter.ValueToSet = new List<object> { null };
                        }
                        if (reportParameter.ParameterName.Contains("@ResponsibilityIds"))
                        {
                            reportParameter.ValueToSet = new List<object> { responsibilityIds };
                        }
                        if (reportParameter.ParameterName.Contains("@JobTypeIds"))
                        {
                            reportParameter.ValueToSet = new List<object> { jobTypeIds };
                        }
                        if (reportParameter.ParameterName.Contains("@sCritical"))
                        {
                            reportParameter.ValueToSet = new List<object> { _param.Criticality };
                        }
                        // This key has no @ prefix, so any parameter name containing the text
                        // matches.
                        if (reportParameter.ParameterName.Contains("IsSafetyPrecaution"))
                        {
                            reportParameter.ValueToSet = new List<object> { IsIncludeSafetyPrecaution };
                        }

                    }

                    // Created only if none exists, right before the export that reports into it.
                    CreateProgess();

                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs whether the export finishes, fails or is cancelled. CleanupProgess does
                // nothing if the completion event has already removed the indicator.
                RemoveIsBusy();
                CleanupProgess();
            }
            // Reached after a normal export, the no-details alert or a swallowed cancellation.
            CloseAfterSave();

        }
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                // Removed again in CleanupProgess, so a discarded indicator keeps no handler
                // attached.
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;

            }
        }
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }

        }
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Completion detaches and drops the indicator straight away; the later call in
            // PrintAsync's finally block then finds it null.
            CleanupProgess();
        }
        #endregion

        public override void Cleanup()
        {
            if(CrewLookup != null)
            {
                CrewLookup.Cleanup();
                CrewLookup = null;
            }
            if(_printCommand != null)
            {
                // Dropping the cached command means a later read of PrintCommand builds a new one.
                _printCommand = null;
            }
            base.Cleanup();
        }
    }
}
