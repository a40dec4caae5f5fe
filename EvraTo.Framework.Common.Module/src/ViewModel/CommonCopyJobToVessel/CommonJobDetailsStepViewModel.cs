/*
 * Runs the job details step of a wizard. It loads lookup lists and the job being edited, locks or
 * unlocks inputs depending on whether the job already exists, checks the required fields, and on
 * Next copies the chosen values into the wizard's shared data. GetData fixes the loading order:
 * dropdowns, job details, system area path, additional parameters and permits load one after
 * another, and then original source and parameter values load in parallel. After that it wires
 * change callbacks and applies enablement. CanGoNext and the rules registered in CreateValidations
 * check the same conditions, so the Next button and the field errors agree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.Custom.PMSLibrary;
using Constant = EvraTo.Framework.Common.Module.Patterns.Wizard.Constant;
using PMSNavigationParameter = EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonCopyJobToVessel
{
    /// <summary>
    /// Common Job Details Step ViewModel.
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.Module.Patterns.Wizard.WizardStepViewModel{EvraTo.Framework.Common.Module.ViewModel.CommonCopyJobToVessel.CommonJobCopyToVesselViewModel}" />
#pragma warning disable S2436 // Classes should not have too many generic parameters
    public partial class CommonJobDetailsStepViewModel : WizardStepViewModel<CommonJobCopyToVesselViewModel>
#pragma warning restore S2436 // Classes should not have too many generic parameters
    {
        #region Variables

        /// <summary>
        /// The flags in this group track first-time selection and load state.
        /// SetDropDownEnabilities clears the two first-time flags when an existing job is loaded.
        /// </summary>
        private bool _onInitialCertificateLoad = true;
        private bool _isCalendarFirstTimeSelect = true;
        private bool _isCounterFirstTimeSelect = true;
        /// <summary>
        /// Set in SetDropDownEnabilities. It is true only when the loaded job's entity has at least
        /// one schedule task.
        /// </summary>
        private bool _isAnyComponentsMapped = false;
        private bool _isGuidelineChanged = false;
        private bool _isInitialLoad = true;

        private string _jobId;
        private bool _isCertificateSelected;
        private bool _isConfirmationAsked;
        /// <summary>
        /// Holds the job type id copied from SharedObject.PjcId when an existing job is loaded.
        /// </summary>
        private string _jobTypeId;
        private bool _isCbmTaskRequired = true;
        private bool _jobTypeRequired = true;
        private bool _isCbmTaskEnabled = true;
        private bool _isJobTypeEnable = true;
        /// <summary>
        /// Enable and required flags for the job type and CBM task inputs. All of them start true
        /// and SetCBMDropdownEnabilities turns them off together.
        /// </summary>
        private bool _isUpdateScheduleTaskEnable = false;
        private bool _isInEdit = false;
        private GenericJobDescriptionResponseViewModel _selectedJobDescription;
        private bool _isStandardDescriptionChanged;
        private string _selectedSystemAreaId;
        private RankLookupControlViewModel _rankLookup;
        private List<Lookup> _departmentList;
        private Lookup _selectedDepartment;

        /// <summary>
        /// The selected responsibility.
        /// </summary>
        private BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Crew.SearchCrewRankResponse> _selectedResponsibility;
        private string _approverRankId;
        /// <summary>
        /// Written directly, either from the loaded job or from the CompletionDate default, and
        /// then announced with one explicit property change in SetDropDownEnabilities.
        /// </summary>
        private string _scheduleBasedOnIdentifier;
        private bool _isCBMSelected;
        private bool _isUpdateScheduleTaskVisible;
        private bool _isDecriptionOfEventVisible;
        private string _descriptionOfEvent;

        private bool _isIntervalTypeEnable = true;
        private bool _isCounterDropDownEnable = true;
        private bool _isCalendarDropDownEnable = true;
        private bool _isRunningHoursEnable = true;
        private bool _isRevolutionEnable = true;
        private bool _isEventsEnable = true;

        private string _standardDescription;
        private GenericJobDetailViewModel _sharedObject;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;
        private MaintenanceAttributeLookup _selectedJobIntervalType;
        private SpecialisedObservableCollection<Lookup> _guidelineTemplateList;
        private SpecialisedObservableCollection<CBMTask> _cbmTaskTypeList;
        private Lookup _selectedGuidelineTemplate;
        private string _guidelineDescription;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _scheduleList;
        private MaintenanceAttributeLookup _selectedSchedule;
        private SpecialisedObservableCollection<Lookup> _jobTypeList;
        private Lookup _selectedJobType;
        /// <summary>
        /// The job type that was selected when an existing job was loaded, saved before any later
        /// change of selection.
        /// </summary>
        private Lookup _previousJobType;
        private List<Lookup> _calendarBasedList;
        private Lookup _selectedCalendar;
        private List<Lookup> _counterBasedList;
        private Lookup _selectedCounter;
        private bool _isCalendarBased;
        private bool _isCounterBased;
        private bool _isCalendarVsSingleCounter;
        private bool _isRunningHoursRange;
        private bool _isMultipleCounter;
        private bool _isCalendarRange;
        private int? _calendarFromValue;
        private int? _calendarToValue;
        private bool _addDeleteCounter;
        private int? _counter;
        private int? _calendar;
        private int? _runningHoursFromValue;
        private int? _runningHoursToValue;
        private int? _runningHoursValue;
        private int? _revolutionValue;
        private int? _eventsValue;
        private SpecialisedObservableCollection<ConditionBasedMonitoringParameters> _cBMTestList;
        private CBMTask _selectedCbmTest;
        private bool _isCriticalityEnabled;
        private bool _isHSEAssesmentEnabled;
        private bool _isVesselApproverEnabled;
        private bool _isOfficeApproverEnabled;
        private bool _isScheduledTaskBasedOnEnabled;
        private bool _canUpdateIntervalValues;
        private bool _canSelectRoundsJob;
        private bool _isJsaRequiredEnabled;
        private bool _isPermitRequiredEnabled;
        private SpecialisedObservableCollection<SymptomsWrapper<Lookup>> _permitTypeList;
        private bool _isRecommendedPermitsVisible;
        private SpecialisedObservableCollection<Lookup> _selectedPermits;
        private bool _isScheduleTaskCritical;

        /// <summary>
        /// The approvers list.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _approversList;
        /// <summary>
        /// Critical flag for the schedule task. GoNext passes it on as SharedData.IsCritical.
        /// </summary>
        private bool _updateScheduleTask = false;

        private OilGradeTypeLookupControlViewModel _oilGradeTypeLookup;

        private SpecialisedObservableCollection<Lookup> _analyseByCompanyList;
        private SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel> _oilSourceList;
        private string _oilGradeSourceId;
        private string _selectedAnalysisByCompanyId;
        private BaseScrollItem<Lookup> _selectedOilGrade;
        private List<Lookup> _cbmTaskTemplates;
        private string _ttcId;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _originalSourceList;
        /// <summary>
        /// Scope names start from the wizard's Constant values instead of being empty.
        /// </summary>
        private string _calendarSharedScopeSizeName = Constant.CalendarSharedScopeName;
        private string _calendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarAndMultipleCounterSharedScopeName;
        private string _originalSourceIdentifier;
        /// <summary>
        /// Command fields are created lazily by their properties and reused after that.
        /// </summary>
        private RelayCommand _copyDescriptionCommand;
        private RelayCommand _viewParametersCommand;
        private RelayCommand _selectRecommendedPermitsCommand;

        #endregion

        #region Properties

        /// <summary>
        /// True when the job has any of three kinds of extra data: analysis parameters, oil
        /// parameters or round job parameters.
        /// </summary>
        public bool HasAdditionalParameters => HasParameterAnalysisParameters || HasOilParameters || HasRoundJobParameters;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonJobDetailsStepViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        /// <param name="commandChangesAction">The command changes action.</param>
        /// <param name="sharedObject">The shared object.</param>
        /// <param name="jobId">The Job.</param>
        public CommonJobDetailsStepViewModel(INavigationContext navigationContext,
            Action commandChangesAction, CommonJobCopyToVesselViewModel sharedObject, string jobId)
            : base(navigationContext, "Job Details", commandChangesAction, sharedObject)
        {
            // The rounds-job callback is wired here only if a shared object already exists at
            // construction. GetData attaches it again after loading, using +=.
            if (SharedObject != null)
            {
                SharedObject.IsRoundsJobChanged = OnIsRoundsChanged;
            }

            // The job id is stored before OnInitialised runs, so it is already set for anything
            // that method starts.
            _jobId = jobId;

            // Selecting a rounds job is off by default for this step.
            CanSelectRoundsJob = false;

            OnInitialised();
        }

        /// <summary>
        /// Built on first access. CanCopDescription decides whether the copy-description action is
        /// enabled.
        /// </summary>
        public RelayCommand CopyDescriptionCommand => _copyDescriptionCommand ?? (_copyDescriptionCommand = new RelayCommand(
            NavigateCopyDescription, CanCopDescription));

        /// <summary>
        /// Opens the job's round parameters read-only. CanViewParameters gates it.
        /// </summary>
        public RelayCommand ViewParametersCommand => _viewParametersCommand ?? (_viewParametersCommand = new RelayCommand(
            ViewParameters, CanViewParameters));

        /// <summary>
        /// This command has no can-execute predicate, so it is always enabled.
        /// </summary>
        public RelayCommand SelectRecommendedPermitsCommand => _selectRecommendedPermitsCommand ?? (_selectRecommendedPermitsCommand = new RelayCommand(SelectRecommendedPermits));

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonJobDetailsStepViewModel"/> class.
        /// </summary>
        public CommonJobDetailsStepViewModel() : base(Services.Default.NavigationContext.DesignContext(),
            "JOB DETAILS")
        {
            // Everything in this block is sample data for the designer. At runtime IsInDesignMode
            // is false and this constructor sets nothing up.
            if (IsInDesignMode)
            {
                IsIntervalTypeEnable = true;
                IsInEdit = true;
                IsCBMSelected = true;

                // In design mode the shared object is a new empty job detail, filled with sample
                // flags and names.
                SharedObject = new GenericJobDetailViewModel(new GenericJobDetail(), NavigationContext);
                SharedObject.IsCriticalityYes = true;
                SharedObject.IsHseAssessmentYes = true;
                SharedObject.IsHeadofDepartmentYes = true;
                SharedObject.IsOfficeApprovalRequiredYes = true;
                SharedObject.IsRoundsJob = true;
                SharedObject.JobName = "Job Name";

                // Each sample list is created only if it is still null, so values that already
                // exist are kept.
                if (JobIntervalTypeList == null)
                {
                    JobIntervalTypeList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>
                    {
                        new MaintenanceAttributeLookup
                        {
                            AttributeId = "GLAS00000015",
                            AttributeName = "Calendar or Multiple Counters"
                        },
                        new MaintenanceAttributeLookup
                        {
                            AttributeId = "GLAS00000016",
                            AttributeName = "Multiple Counters"
                        }
                    };
                }

                // This sample PjcId is replaced further down by the first job type identifier.
                SharedObject.PjcId = "GLAS00000015";

                if (ScheduleList == null)
                {
                    ScheduleList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>
                    {
                        new MaintenanceAttributeLookup
                        {
                            AttributeName = "Completion Date"
                        },

                        new MaintenanceAttributeLookup
                        {
                            AttributeName = "Due Date"
                        }
                    };
                }

                if (CalendarBasedList == null)
                {
                    CalendarBasedList = new List<Lookup>
                    {
                        new Lookup
                        {
                            Identifier = "1",
                            Description = "Week(s)"
                        },

                        new Lookup
                        {
                            Identifier = "2",
                            Description = "Month(s)"
                        }
                    };
                }

                if (CounterBasedList == null)
                {
                    CounterBasedList = new List<Lookup>
                    {
                        new Lookup
                        {
                            Identifier = "1",
                            Description = "Running Hours"
                        },

                        new Lookup
                        {
                            Identifier = "2",
                            Description = "Revolution"
                        },

                        new Lookup
                        {
                            Identifier = "3",
                            Description = "Trigger"
                        }
                    };
                }

                if (JobTypeList == null)
                {
                    JobTypeList = new SpecialisedObservableCollection<Lookup>
                    {
                        new Lookup
                        {
                            Identifier = "1",
                            Description = "Adjust (ADJ)"
                        },

                        new Lookup
                        {
                            Identifier = "2",
                            Description = "Analysis (ANY)"
                        },
                    };
                }

                // Overwrites the earlier sample value. With the sample job types, FirstOrDefault
                // gives "1".
                SharedObject.PjcId = JobTypeList.Select(x => x.Identifier).FirstOrDefault();

                SharedObject.JobCode = "MC1234";

                // The CBM test list holds every value of the ConditionBasedMonitoringParameters
                // enum.
                CBMTestList = new SpecialisedObservableCollection<ConditionBasedMonitoringParameters>();
                CBMTestList.AddRange(EnumsHelper.GetValues<ConditionBasedMonitoringParameters>());

                ScheduleBasedOnIdentifier = ScheduleList.Select(x => x.AttributeId).FirstOrDefault();
                SharedObject.JobScheduleId = EnumsHelper
                    .GetKeyValue(JobScheduleMaintenanceType.Planned);

                // Picks the first sample interval type and counter, with a counter value of 12, so
                // the designer shows a filled-in interval.
                SelectedJobIntervalType = JobIntervalTypeList.FirstOrDefault();

                Counter = 12;
                SelectedCounter = CounterBasedList.FirstOrDefault();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Next is allowed only when base.CanGoNext agrees and every required field is present.
        /// Department and responsibility are always required. An approver rank is required when
        /// head-of-department approval is Yes. Oil jobs also need an oil source, an analysing
        /// company and an oil grade, and parameter analysis jobs need a template (TtcId).
        /// </summary>
        public override bool CanGoNext()
        {
            var isAvailable = _selectedDepartment != null && _selectedResponsibility != null;

            // If _sharedObject is null, the approver check is skipped entirely.
            if (_sharedObject != null && _sharedObject.IsHeadofDepartmentYes)
            {
                isAvailable = !string.IsNullOrWhiteSpace(ApproverRankId) && isAvailable;
            }

            // Each oil field failure only sets the flag to false, so later checks cannot set it
            // back to true.
            if (CheckIfOilJob())
            {
                if (string.IsNullOrWhiteSpace(_oilGradeSourceId))
                {
                    isAvailable = false;
                }

                if (string.IsNullOrWhiteSpace(_selectedAnalysisByCompanyId))
                {
                    isAvailable = false;
                }

                if (_selectedOilGrade == null)
                {
                    isAvailable = false;
                }
            }

            if (CheckIfParameterAnalysisJob())
            {
                if (string.IsNullOrWhiteSpace(TtcId))
                {
                    isAvailable = false;
                }
            }

            // The local rules and the base rules must both pass.
            return base.CanGoNext() && isAvailable;
        }

        /// <summary>
        /// On Next, copies the chosen values into SharedData, but only if Validate passes and
        /// SharedData exists. It also builds a one-line summary of the interval in
        /// SharedData.Counter.
        /// </summary>
        public override void GoNext()
        {
            if (Validate() && SharedData != null)
            {
                if (_sharedObject != null)
                {
                    // The copy happens only when a job detail object is loaded. Null selections
                    // are copied as null through the ?. operators.
                    SharedData.SharedObject = _sharedObject;
                    SharedData.ScheduleBasedOn = _selectedSchedule?.AttributeName;
                    SharedData.IntervalType = _selectedJobIntervalType?.AttributeName;
                    SharedData.RankId = _selectedResponsibility?.Entity?.RankId;
                    SharedData.ResponsibleDepartmentId = _selectedDepartment?.Identifier;
                    SharedData.IsCritical = _isScheduleTaskCritical;
                    SharedData.ApproverRankId = ApproverRankId;
                    SharedData.SelectedAnalysisByCompanyId = _selectedAnalysisByCompanyId;
                    SharedData.SelectedOilGrade = _selectedOilGrade;
                    SharedData.OilGradeSourceId = _oilGradeSourceId;
                    SharedData.TtcId = _ttcId;

                    // The first branch that matches sets Counter, so the order of these checks
                    // matters. If no branch matches, Counter keeps whatever value it had. Example:
                    // counter-based with _counter 12 and a counter whose LongDescription is
                    // "Running Hours" gives "12 Running Hours".
                    if (_isCounterBased && _selectedCounter != null && _counter.HasValue)
                    {
                        SharedData.Counter = $"{_counter.Value} {_selectedCounter.LongDescription}";
                    }
                    else if (_isCalendarBased && _selectedCalendar != null && _calendar.HasValue)
                    {
                        SharedData.Counter = $"{_calendar.Value} {_selectedCalendar.LongDescription}";
                    }
                    else if (_isCalendarVsSingleCounter && _selectedCounter != null && _counter.HasValue &&
                             _selectedCalendar != null && _calendar.HasValue)
                    {
                        SharedData.Counter =
                            $"{_calendar.Value} {_selectedCalendar.LongDescription}, {_counter} {_selectedCounter.LongDescription}";
                    }
                    else if (_isMultipleCounter && _runningHoursValue.HasValue && _revolutionValue.HasValue &&
                             _eventsValue.HasValue)
                    {
                        SharedData.Counter =
                            $"{_runningHoursValue.Value} Hours, {_revolutionValue.Value} Revolutions, {_eventsValue.Value} Events";
                    }
                    else if (_isRunningHoursRange && _runningHoursFromValue.HasValue && _runningHoursToValue.HasValue)
                    {
                        SharedData.Counter =
                            $"From {_runningHoursFromValue.Value} Hours to {_runningHoursToValue.Value} Hours";
                    }
                    else if (IsCalendarRange && _selectedCalendar != null && _calendarFromValue.HasValue &&
                             _calendarToValue.HasValue)
                    {
                        var calendarUnit = SelectedCalendar.LongDescription;
                        SharedData.Counter =
                            $"From {_calendarFromValue.Value} {calendarUnit} to {_calendarToValue.Value} {calendarUnit}";
                    }
                }
            }

            // Base navigation runs whether or not the values above were copied.
            base.GoNext();
        }

        /// <summary>
        /// A non-empty PjbId marks a job that already exists. For such a job, the interval and
        /// counter or calendar dropdowns are locked, job type and CBM task are locked through
        /// SetCBMDropdownEnabilities, and the schedule basis comes from the job when it has one. A
        /// new job defaults the schedule basis to CompletionDate.
        /// </summary>
        private void SetDropDownEnabilities()
        {
            if (SharedObject != null)
            {
                if (!string.IsNullOrWhiteSpace(SharedObject.PjbId))
                {
                    // Records the current job type before any later change so it can be compared
                    // or restored.
                    PreviousJobType = SelectedJobType;

                    _isCalendarFirstTimeSelect = false;
                    _isCounterFirstTimeSelect = false;
                    _isAnyComponentsMapped = SharedObject.Entity != null && SharedObject.Entity.ScheduleTask != null &&
                                            SharedObject.Entity.ScheduleTask.Any();

                    // SetIntervalTypeEnablity runs after _isAnyComponentsMapped is set, so it sees
                    // the current mapping state.
                    SetIntervalTypeEnablity();
                    IsCounterDropDownEnable = false;
                    IsCalendarDropDownEnable = false;

                    _jobTypeId = SharedObject.PjcId;

                    SetCBMDropdownEnabilities();

                    // An existing job with an empty ScheduleBasedOnId keeps the identifier it
                    // already had.
                    if (!string.IsNullOrWhiteSpace(SharedObject.ScheduleBasedOnId))
                    {
                        _scheduleBasedOnIdentifier = SharedObject.ScheduleBasedOnId;
                    }
                }
                else
                {
                    _scheduleBasedOnIdentifier =
                        EnumsHelper.GetKeyValue(ScheduleBasedOnType.CompletionDate);
                }

                // Raised once at the end because the backing field was written directly and its
                // setter was bypassed.
                RaisePropertyChanged(() => ScheduleBasedOnIdentifier);
            }
        }

        /// <summary>
        /// Runs only for an existing job that has a job description. The result is written to the
        /// field and announced with an explicit property change.
        /// </summary>
        private void SetStandardDescription()
        {
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PjbId) &&
                SharedObject.JobDescription != null)
            {
                _standardDescription = SharedObject.JobDescription.Description;
                // Line breaks become HTML so the description shows as markup: "\n" becomes "<br/>"
                // and "\r" becomes "&nbsp;". For a "\r\n" pair this gives "&nbsp;<br/>".
                _standardDescription = _standardDescription.Replace("\n", "<br/>");
                _standardDescription = _standardDescription.Replace("\r", "&nbsp;");
                RaisePropertyChanged(() => StandardDescription);
            }
        }

        /// <summary>
        /// Turns off both editing and the required flag for job type and CBM task, so the locked
        /// inputs are not marked as mandatory.
        /// </summary>
        private void SetCBMDropdownEnabilities()
        {
            IsJobTypeEnable = false;
            IsCbmTaskEnable = false;
            JobTypeRequired = false;
            IsCbmTaskRequired = false;
        }

        /// <summary>
        /// Opens the manage-parameters screen in view mode, using this step's ID as parent and the
        /// job's round parameters.
        /// </summary>
        private void ViewParameters()
        {
            var navigationParameter = new PMSNavigationParameter
            {
                ParentId = ID,
                Parameters = GetRoundJobParameters(),
                IsInViewMode = true
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToManageParameters(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// Returns a copy of the entity's parameters as a list. When there are none, or any link in
        /// the chain is null, it returns null rather than an empty list.
        /// </summary>
        private List<RoundsJobParameter> GetRoundJobParameters()
        {
            return SharedObject?.Entity?.Parameters?.Any() == true ? _sharedObject.Entity.Parameters.ToList() : null;
        }

        /// <summary>
        /// Rebuilds the approver list for the selected department. The old list is cleared and set
        /// to null first, so the UI shows no approvers while the fetch runs.
        /// </summary>
        public async Task GetApproverList()
        {
            if (_approversList != null)
            {
                ApproversList.Clear();
                ApproversList = null;
            }

            List<Lookup> approvers = null;
            // The busy counter is raised before the call and lowered in finally, so it stays
            // balanced on success, on cancellation and on any other exception.
            var cancelToken = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // With no department, or a blank identifier, no call is made and ApproversList
                // stays null.
                if ((SelectedDepartment != null) && !string.IsNullOrWhiteSpace(SelectedDepartment.Identifier))
                {
                    // Fetches crew ranks for the department using the current cancellation token.
                    approvers = await VMService.DataService.VesselServiceCoreAPI
                        .GetCrewRanks(SelectedDepartment.Identifier, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty result also leaves ApproversList null rather than an empty collection.
            if (approvers != null && approvers.Any())
            {
                ApproversList = new SpecialisedObservableCollection<Lookup>(
                    NavigationContext, approvers);
            }
        }

        /// <summary>
        /// Each rule returns an empty string when the value is valid and a message otherwise. The
        /// conditional rules (approver, oil fields, template) match the checks in CanGoNext, so a
        /// field shows an error exactly when Next is blocked by it.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => SelectedDepartment,
                () => SelectedDepartment == null ? "Responsible department cannot be blank." : string.Empty);

            AddPropertyValidation(() => SelectedResponsibility,
                () => SelectedResponsibility == null ? "Responsibility cannot be blank." : string.Empty);

            // The approver is required only when _sharedObject exists and head-of-department
            // approval is Yes.
            AddPropertyValidation(() => ApproverRankId,
                () => _sharedObject != null && _sharedObject.IsHeadofDepartmentYes &&
                      string.IsNullOrWhiteSpace(ApproverRankId)
                    ? "Approver cannot be blank."
                    : string.Empty);

            AddPropertyValidation(() => SelectedAnalysisByCompanyId,
                () => CheckIfOilJob() && string.IsNullOrWhiteSpace(SelectedAnalysisByCompanyId)
                    ? "Analyse by company cannot be blank."
                    : string.Empty);

            AddPropertyValidation(() => SelectedOilGrade,
                () => CheckIfOilJob() && SelectedOilGrade == null ? "Oil Grade cannot be blank." : string.Empty);

            AddPropertyValidation(() => OilGradeSourceId,
                () => CheckIfOilJob() && string.IsNullOrWhiteSpace(OilGradeSourceId) ? "Oil source cannot be blank." : string.Empty);

            AddPropertyValidation(() => TtcId,
                () => CheckIfParameterAnalysisJob() && string.IsNullOrWhiteSpace(TtcId) ? "Template cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Loads everything the step needs. The first five loads run one after another in this
        /// order. Original source and parameter values then load at the same time, each with its
        /// own call for the current cancellation token.
        /// </summary>
        private async Task GetData()
        {
            await GetDropdownValues();
            await GetJobDetails();
            await GetSystemAreaPath(GetCurrentCancellationToken());
            await GetAdditionalParameters();
            await GetPermitsList();

            await Task.WhenAll(
                GetOriginalSource(GetCurrentCancellationToken()), GetParametersValues(GetCurrentCancellationToken()));

            // Edit mode is switched off once loading finishes.
            IsInEdit = false;

            // Callbacks are attached after the data loads, so they belong to the shared object
            // that GetData left in place. The JSA and permit callbacks replace any earlier handler
            // because they use plain assignment.
            if (SharedObject != null)
            {
                SharedObject.IsRoundsJobChanged += OnIsRoundsChanged;
                SharedObject.IsJsaRequiredChanged = OnIsJsaRequiredChanged;
                SharedObject.IsPermitRequiredChanged = OnIsPermitRequiredChanged;
            }

            // Enablement, description, dropdown locks and permit visibility are applied only after
            // all data and callbacks are in place, because they read the loaded job.
            SetControlEnabilities();
            SetStandardDescription();
            SetDropDownEnabilities();
            SetRecommendPermitsVisibility();

            // Job details are applied only for an existing job, identified by a non-empty PjbId.
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PjbId))
            {
                SetJobDetails();
            }
        }

        /// <summary>
        /// Called when [selected department changed].
        /// </summary>
        private void OnSelectedDepartmentChanged()
        {
            InitialiseRankLookup();

            ApproverRankId = null;
            SelectedResponsibility = null;
            // The approver reload is started but not awaited. This method returns while the list
            // loads, and the old list is already cleared by then.
            var data = GetApproverList();

            // Marks the step dirty and refreshes command states, so CanGoNext is checked again now
            // that responsibility is empty.
            AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// A new lookup is created on each call and filtered by the selected department's
        /// identifier, which is null when no department is chosen.
        /// </summary>
        private void InitialiseRankLookup()
        {
            RankLookup = new RankLookupControlViewModel(
                NavigationContext)
            {
                DepartmentId = SelectedDepartment?.Identifier
            };
        }

        #endregion

        /// <summary>
        /// Like the other properties below, the setter raises a change notification on every
        /// assignment, even when the value is the same.
        /// </summary>
        public bool IsVesselApproverEnabled
        {
            get { return _isVesselApproverEnabled; }
            set
            {
                _isVesselApproverEnabled = value;
                RaisePropertyChanged(() => IsVesselApproverEnabled);
            }
        }

        public bool IsOfficeApproverEnabled
        {
            get { return _isOfficeApproverEnabled; }
            set
            {
                _isOfficeApproverEnabled = value;
                RaisePropertyChanged(() => IsOfficeApproverEnabled);
            }
        }

        public bool CanSelectRoundsJob
        {
            get { return _canSelectRoundsJob; }
            set
            {
                _canSelectRoundsJob = value;
                RaisePropertyChanged(() => CanSelectRoundsJob);
            }
        }

        public bool IsPermitRequiredEnabled
        {
            get { return _isPermitRequiredEnabled; }
            set
            {
                _isPermitRequiredEnabled = value;
                RaisePropertyChanged(() => IsPermitRequiredEnabled);
            }
        }

        /// <summary>
        /// Permit types are wrapped in SymptomsWrapper items, which are held in this collection.
        /// </summary>
        public SpecialisedObservableCollection<SymptomsWrapper<Lookup>> PermitTypeList
        {
            get { return _permitTypeList; }
            set
            {
                _permitTypeList = value;
                RaisePropertyChanged(() => PermitTypeList);
            }
        }

        public bool IsRecommendedPermitsVisible
        {
            get { return _isRecommendedPermitsVisible; }
            set
            {
                _isRecommendedPermitsVisible = value;
                RaisePropertyChanged(() => IsRecommendedPermitsVisible);
            }
        }

        public SpecialisedObservableCollection<Lookup> SelectedPermits
        {
            get { return _selectedPermits; }
            set
            {
                _selectedPermits = value;
                RaisePropertyChanged(() => SelectedPermits);
            }
        }

        /// <summary>
        /// GetApproverList sets this to null before fetching and assigns it again only when the
        /// department returns ranks.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> ApproversList
        {
            get { return _approversList; }
            set
            {
                _approversList = value;
                RaisePropertyChanged(() => ApproversList);
            }
        }

        public OilGradeTypeLookupControlViewModel OilGradeTypeLookup
        {
            get { return _oilGradeTypeLookup; }
            set
            {
                _oilGradeTypeLookup = value;
                RaisePropertyChanged(() => OilGradeTypeLookup);
            }
        }

        public SpecialisedObservableCollection<Lookup> AnalyseByCompanyList
        {
            get { return _analyseByCompanyList; }
            set
            {
                _analyseByCompanyList = value;
                RaisePropertyChanged(() => AnalyseByCompanyList);
            }
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookupViewModel> OilSourceList
        {
            get { return _oilSourceList; }
            set
            {
                _oilSourceList = value;
                RaisePropertyChanged(() => OilSourceList);
            }
        }

        /// <summary>
        /// Required for oil jobs. It is checked in CanGoNext and by a validation rule, and GoNext
        /// copies it to SharedData.
        /// </summary>
        public string OilGradeSourceId
        {
            get { return _oilGradeSourceId; }
            set
            {
                _oilGradeSourceId = value;
                RaisePropertyChanged(() => OilGradeSourceId);
            }
        }

        /// <summary>
        /// Required for oil jobs. GoNext passes it on as SharedData.SelectedAnalysisByCompanyId.
        /// </summary>
        public string SelectedAnalysisByCompanyId
        {
            get { return _selectedAnalysisByCompanyId; }
            set
            {
                _selectedAnalysisByCompanyId = value;
                RaisePropertyChanged(() => SelectedAnalysisByCompanyId);
            }
        }

        /// <summary>
        /// Required for oil jobs. A null value blocks Next.
        /// </summary>
        public BaseScrollItem<Lookup> SelectedOilGrade
        {
            get { return _selectedOilGrade; }
            set
            {
                _selectedOilGrade = value;
                RaisePropertyChanged(() => SelectedOilGrade);
            }
        }

        public List<Lookup> CbmTaskTemplates
        {
            get { return _cbmTaskTemplates; }
            set
            {
                _cbmTaskTemplates = value;
                RaisePropertyChanged(() => CbmTaskTemplates);
            }
        }

        /// <summary>
        /// Template id, required for parameter analysis jobs. GoNext copies it to SharedData.TtcId.
        /// </summary>
        public string TtcId
        {
            get { return _ttcId; }
            set
            {
                _ttcId = value;
                RaisePropertyChanged(() => TtcId);
            }
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> OriginalSourceList
        {
            get { return _originalSourceList; }
            set
            {
                _originalSourceList = value;
                RaisePropertyChanged(() => OriginalSourceList);
            }
        }

        public string OriginalSourceIdentifier
        {
            get { return _originalSourceIdentifier; }
            set
            {
                _originalSourceIdentifier = value;
                RaisePropertyChanged(() => OriginalSourceIdentifier);
            }
        }

        /// <summary>
        /// Backing field for CanUpdateInvervalValues.
        /// </summary>
        private bool _canUpdateInvervalValues;

        /// <summary>
        /// Setting this always raises a change notification for the property.
        /// </summary>
        public bool CanUpdateInvervalValues
        {
            get { return _canUpdateInvervalValues; }
            set
            {
                _canUpdateInvervalValues = value;
                RaisePropertyChanged(() => CanUpdateInvervalValues);
            }
        }

        /// <summary>
        /// Backing field for IsScheduleTaskBasedOnEnabled, declared next to its property.
        /// </summary>
        private bool _isScheduleTaskBasedOnEnabled;

        /// <summary>
        /// Setting this always raises a change notification for the property.
        /// </summary>
        public bool IsScheduleTaskBasedOnEnabled
        {
            get { return _isScheduleTaskBasedOnEnabled; }
            set
            {
                _isScheduleTaskBasedOnEnabled = value;
                RaisePropertyChanged(() => IsScheduleTaskBasedOnEnabled);
            }
        }

    }
}
