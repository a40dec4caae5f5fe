/*
 * Holds the job details tab's edit state, bindable properties, commands, constructors and
 * validation for a maintenance job. Edits are mirrored into the shared MaintenanceJobViewModel
 * passed in by the caller. Validate registers each property rule once, guarded by
 * ValidationRules.ContainsKey. It then runs cross-field checks that show dialogs, and folds both
 * results into IsTabValid. The Remove helpers delete rules and raise change notifications, so the
 * next Validate call re-adds them. Refresh starts loading the dropdown lists without waiting for
 * them to finish.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.Messages;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using System.Net.Http;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.Contracts.Custom.Common;
using System.Linq;
using JobScheduleMaintenanceType = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.JobScheduleMaintenanceType;
using ScheduleJobIntervalType = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.ScheduleJobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob
{
    public partial class JobDetailsTabViewModel : TabItemViewModel
    {
        #region Private Members

        private bool _onInitialCertificateLoad = true;
        private bool _isCalendarFirstTimeSelect = true;
        private bool _isCounterFirstTimeSelect = true;
        private bool _isAnyComponentsMapped = false;
        private bool _isGuidelineChanged = false;
        private bool _isInitialLoad = true;
        /// <summary>
        /// Only the constructor's createCopy argument sets this in the code here, and it stays
        /// false when the parameterless design-time constructor is used.
        /// </summary>
        private bool _createCopy = false;
        private bool _isCbmTaskRequired = true;
        private bool _jobTypeRequired = true;
        private bool _isCbmTaskEnabled = true;
        private bool _isJobTypeEnable = true;
        private bool _isUpdateScheduleTaskEnable = false;
        private bool _isInEdit = false;
        private bool _isIntervalTypeEnable = true;
        private bool _isCounterDropDownEnable = true;
        private bool _isCalendarDropDownEnable = true;
        private bool _isRunningHoursEnable = true;
        private bool _isRevolutionEnable = true;
        private bool _isEventsEnable = true;
        private bool _updateScheduleTask = false;

        private string _calendarSharedScopeSizeName = Constant.CalendarSharedScopeName;
        private string _calendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarAndMultipleCounterSharedScopeName;

        #endregion

        #region Public Members

        /// <summary>
        /// Like the other properties here, this stores the value through base.Set, which updates
        /// the backing field and raises a change notification for data binding.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> SelectedPermits
        {
            get
            {
                return _selectedPermits;
            }
            set
            {
                base.Set(() =>
                    SelectedPermits, ref _selectedPermits, value);
            }
        }
       
        public bool IsCalendarRange
        {
            get
            {
                return _isCalendarRange;
            }
            set
            {
                base.Set(() => IsCalendarRange, ref _isCalendarRange, value);
            }
        }

        public int? CalendarFromValue
        {
            get
            {
                return _calendarFromValue;
            }
            set
            {
                // The follow-up handler runs only when Set reports the value actually changed, so
                // assigning the current value again does nothing extra.
                if (base.Set(() => CalendarFromValue, ref _calendarFromValue, value))
                {
                    OnCalendarFromValueChanged();
                }
            }
        }

        public int? CalendarToValue
        {
            get
            {
                return _calendarToValue;
            }
            set
            {
                // Same pattern as CalendarFromValue: OnCalendarToValueChanged runs only on a real
                // change.
                if (base.Set(() => CalendarToValue, ref _calendarToValue, value))
                {
                    OnCalendarToValueChanged();
                }
            }
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> IntervalTypes
        {
            get
            {
                return _intervalTypes;
            }
            set
            {
                base.Set(() =>
                    IntervalTypes, ref _intervalTypes, value);
            }
        }

        /// <summary>
        /// This property has no setter and raises no notification of its own, so views read
        /// whatever the field holds when the binding is evaluated.
        /// </summary>
        public bool IsGoThroughControlOfWorkEnabled
        {
            get
            {
                return _isGoThroughControlOfWorkEnabled;
            }
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> OriginalSourceList { get => _originalSourceList; set => base.Set(() => OriginalSourceList, ref _originalSourceList, value); }

        public string OriginSourceId { 
            get { return _originSourceId; }
            set {
                // A changed value is copied onto SharedObject.PJBOriginSource so the shared job
                // stays in step; while SharedObject is null only the local field is updated.
                if (base.Set(() =>
                    OriginSourceId, ref _originSourceId, value))
                {
                    if (SharedObject != null)
                    {
                        SharedObject.PJBOriginSource = value;
                    }
                }
            }
        }
        #endregion

        #region Commands

        public RelayCommand ChangeSystemAreaCommand
        {
            get
            {
                // Each command is created on first access and cached in its field, so every
                // binding gets the same instance; the second delegate decides whether the command
                // can run.
                return _changeSystemAreaCommand ?? (_changeSystemAreaCommand = new RelayCommand(
                        () => NavigateSystemArea(),
                        () => CanNavigateSystemArea()));
            }
        }

        public RelayCommand CopyDescriptionCommand
        {
            get
            {
                return _copyDescriptionCommand ?? (_copyDescriptionCommand = new RelayCommand(
                        () => NavigateCopyDescription(),
                        () => CanCopDescription()));
            }
        }

        public RelayCommand SelectRecommendedPermitsCommand
        {
            get
            {
                // No can-execute delegate is supplied, so this command is always enabled.
                return _selectRecommendedPermitsCommand ?? (_selectRecommendedPermitsCommand = new RelayCommand(
                        () => SelectRecommendedPermits()));
            }
        }

        public RelayCommand MapReportEformCommand
        {
            get
            {
                return _mapReportEformCommand ?? (_mapReportEformCommand = new RelayCommand(
                        () => MapReportEform(),
                        () => CanMapReportEform()));
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// All arguments are stored before OnInitialised is called, so initialisation can rely on
        /// the vessel, shared job, system area id, copy flag and view mode already being set.
        /// </summary>
        public JobDetailsTabViewModel(INavigationContext navigationContext,
            bool canChangeTabOnDirty,
            UserMenuItem selectedVessel,
            MaintenanceJobViewModel sharedObject,
            string selectedSystemAreaId,
            bool inInViewMode,
            bool createCopy = false) :
                    base(navigationContext, "JOB DETAILS", canChangeTabOnDirty, true)
        {
            _selectedVessel = selectedVessel;

            SharedObject = sharedObject;
            _selectedSystemAreaId = selectedSystemAreaId;
            _createCopy = createCopy;

            _isInViewMode = inInViewMode;

            OnInitialised();
        }

        /// <summary>
        /// Designer-only constructor: it uses the design navigation context and fills sample data
        /// only when IsInDesignMode is true, so a runtime instance built this way stays
        /// unpopulated.
        /// </summary>
        public JobDetailsTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "JOB DETAILS", true)
        {
            if (IsInDesignMode)
            {
                IsIntervalTypeEnable = true;
                IsInEdit = true;
                IsCBMSelected = true;
                SharedObject = new MaintenanceJobViewModel(new MaintenanceJob(), NavigationContext);
                SharedObject.IsCriticalityYes = true;
                SharedObject.IsHseAssessmentYes = true;
                SharedObject.IsHeadofDepartmentYes = true;
                SharedObject.IsOfficeApprovalRequiredYes = true;
                SharedObject.IsRoundsJob = true;
                SharedObject.JobName = "Job Name";

                if (JobIntervalTypeList == null)
                {
                    JobIntervalTypeList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>();
                    JobIntervalTypeList.Add(new MaintenanceAttributeLookup
                    {
                        AttributeId = "GLAS00000015",
                        AttributeName = "Calendar or Multiple Counters"
                    });
                    JobIntervalTypeList.Add(new MaintenanceAttributeLookup
                    {
                        AttributeId = "GLAS00000016",
                        AttributeName = "Multiple Counters"
                    });
                }
                // This sample value does not last, because PjcId is reassigned below from the job
                // type list.
                SharedObject.PjcId = "GLAS00000015";

                if (ScheduleList == null)
                {
                    ScheduleList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>();
                    ScheduleList.Add(new MaintenanceAttributeLookup
                    {
                        AttributeName = "Completion Date"
                    });
                    ScheduleList.Add(new MaintenanceAttributeLookup
                    {
                        AttributeName = "Due Date"
                    });
                }

                if (CalendarBasedList == null)
                {
 
                    CalendarBasedList = new List<Lookup>();
                    CalendarBasedList.Add(new Lookup
                    {
                        Identifier = "1",
                        Description = "Week(s)"
                    });
                    CalendarBasedList.Add(new Lookup
                    {
                        Identifier = "2",
                        Description = "Month(s)"
                    });
                }

                if (CounterBasedList == null)
                {
                 
                    CounterBasedList = new List<Lookup>();
                    CounterBasedList.Add(new Lookup
                    {
                        Identifier = "1",
                        Description = "Running Hours"
                    });
                    CounterBasedList.Add(new Lookup
                    {
                        Identifier = "2",
                        Description = "Revolution"
                    });
                    CounterBasedList.Add(new Lookup
                    {
                        Identifier = "3",
                        Description = "Trigger"
                    });
                }

                if (JobTypeList == null)
                {
                    JobTypeList = new SpecialisedObservableCollection<Lookup>();
                    JobTypeList.Add(new Lookup
                    {
                        Identifier = "1",
                        Description = "Adjust (ADJ)"
                    });
                    JobTypeList.Add(new Lookup
                    {
                        Identifier = "2",
                        Description = "Analysis (ANY)"
                    });
                }

                // With the sample job types this sets PjcId to "1", the first identifier.
                SharedObject.PjcId = JobTypeList.Select(x => x.Identifier).FirstOrDefault();
                SharedObject.JobCode = "MC1234";

                // The sample schedule entries have no AttributeId, so this yields null.
                ScheduleBasedOnIdentifier = ScheduleList.Select(x => x.AttributeId).FirstOrDefault();

                SharedObject.JobScheduleId = EnumsHelper.GetKeyValue(JobScheduleMaintenanceType.Planned);

                // Picks the first sample interval type; Counter 12 with the first counter type,
                // Running Hours, makes a complete sample counter interval.
                SelectedJobIntervalType = JobIntervalTypeList.FirstOrDefault();

                Counter = 12;
                SelectedCounter = CounterBasedList.FirstOrDefault();
                Attachments = new DocumentDetailCollectionViewModel();
            }
        }

        #endregion

        #region Public Methods

        public override void Refresh(Object parameter)
        {
            // The returned task is not awaited, so Refresh returns before the dropdowns finish
            // loading, and the parameter is ignored.
            var task = GetDropdownValues();
        }

        public override bool Validate()
        {

            string cbmTestPropertyName = PropertyName<JobDetailsTabViewModel>(x => x.SelectedCbmTest);
            string jobTypePropertyName = PropertyName<JobDetailsTabViewModel>(property => property.SelectedJobType);
            string selectedIntervalTypeProperty = PropertyName<JobDetailsTabViewModel>(property => property.SelectedJobIntervalType);

            // Rules are added only the first time Validate runs. Each lambda reads the current
            // property values whenever it is evaluated, so later changes (for example to
            // IsCBMSelected) take effect without re-registering.
            if (!ValidationRules.ContainsKey(cbmTestPropertyName))
            {
                // The CBM test is required only while IsCBMSelected is true; otherwise the rule
                // returns an empty string, meaning no error.
                AddPropertyValidation(() => SelectedCbmTest,
                    () => IsCBMSelected && SelectedCbmTest == null ? "CMT Task cannot be blank." : string.Empty);
            }

            if (!ValidationRules.ContainsKey(jobTypePropertyName))
            {
                AddPropertyValidation(() => SelectedJobType,
                    () => SelectedJobType == null ? "Type cannot be blank." : string.Empty);
            }

            if (!ValidationRules.ContainsKey(selectedIntervalTypeProperty))
            {
                AddPropertyValidation(() => SelectedJobIntervalType,
                    () => SelectedJobIntervalType == null ? "Interval type cannot be blank." : string.Empty);
            }

            CreateValidationForMultipleCounters();
            CreateValidationsForCalendar();

            CreateValidationsForCounter();

            CreateValidationsForRunningHoursFromAndTo();

            CreateDecriptionOfEventValidation();

            // Calendar range rules are registered only if IsCalendarRange is true at the time of
            // this call.
            if (IsCalendarRange)
            {
                CreateCalendarRangeValidations();
            }

            // Collects the outcome of the dialog-based checks below, which are not property rules
            // and so are not covered by base.Validate.
            bool isValidCounterValue = true;

            int countOfValues = 0;

            // When no interval type is chosen, these checks are skipped and the interval type rule
            // above reports the blank.
            if(SelectedJobIntervalType != null)
            {
                // For the two multiple-counter interval types, at least two of the three counters
                // must be filled. For example, running hours 500 with revolution and events empty
                // gives a count of 2, and the alert is shown; with one counter empty the count is
                // 1 and the check passes.
                if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrMultipleCounters)
                    || SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.MultipleCounters))
                {
                    if (RunningHoursValue == null)
                        countOfValues += 1;

                    if (RevolutionValue == null)
                        countOfValues += 1;

                    if (EventsValue == null)
                        countOfValues += 1;

                    if (countOfValues > 1)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Info, "At least two counter values should be filled");
                        isValidCounterValue = false;
                    }
                }

                // Schedule-basis checks apply only when the job entity has an interval value
                // collection.
                if (SharedObject.Entity.JobIntervalValue != null)
                {
                    if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBased))
                    {
                        // Uses the first calendar-based entry that is not marked deleted; if there
                        // is none, no calendar check is made.
                        var intervalValues = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased && !x.IsDeleted).FirstOrDefault();
                        if(intervalValues != null)
                        {
                            if (SharedObject.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBased) && intervalValues.IntervalValue != null
                                && intervalValues.IntervalValue > 0)
                            {
                                // Long calendar intervals must be scheduled from completion date.
                                // For example, Month with 30 is over 25 and triggers the check,
                                // while Week with 4 is at most 6 and does not.
                                if (!String.IsNullOrWhiteSpace(intervalValues.PjiId) && intervalValues.IntervalValue != null 
                                    && ((intervalValues.PjiId.Equals(EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week)) && intervalValues.IntervalValue > 6) 
                                        || (intervalValues.PjiId.Equals(EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month))
                                            && intervalValues.IntervalValue > 25)))
                                {
                                    if(ScheduleBasedOnIdentifier != EnumsHelper.GetKeyValue(JobScheduleBasedOn.CompletionDate))
                                    {
                                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Schedule based on should be of type completion date.");
                                        isValidCounterValue = false;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // For every interval type other than calendar-based, a due-date schedule
                        // basis is rejected, whatever the interval values are.
                        if (ScheduleBasedOnIdentifier == EnumsHelper.GetKeyValue(JobScheduleBasedOn.DueDate))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Schedule based on should be of type completion date.");
                            isValidCounterValue = false;
                        }
                    }
                }
            }

            // base.Validate is the left operand, so it runs on every call and refreshes the
            // property errors even when a dialog check has already failed.
            IsTabValid = base.Validate() && isValidCounterValue;

            return IsTabValid;
        }

        /// <summary>
        /// Unlike the other helpers, this one tolerates a null ValidationRules. The change
        /// notification makes bound views re-read the property after its rule is removed.
        /// </summary>
        private void RemoveDecriptionOfEventValidation()
        {
            string decriptionOfEvent = PropertyName<JobDetailsTabViewModel>(x => x.DescriptionOfEvent);
            if (ValidationRules != null && ValidationRules.ContainsKey(decriptionOfEvent))
            {
                ValidationRules.Remove(decriptionOfEvent);
            }
            RaisePropertyChanged(() => DescriptionOfEvent);
        }
        private void CreateDecriptionOfEventValidation()
        {
            string decriptionOfEvent = PropertyName<JobDetailsTabViewModel>(x => x.DescriptionOfEvent);
            if (!ValidationRules.ContainsKey(decriptionOfEvent))
            {
                // The description of event is required only while IsDecriptionOfEventVisible is
                // true.
                AddPropertyValidation(() => DescriptionOfEvent,
                    () => IsDecriptionOfEventVisible && string.IsNullOrWhiteSpace(DescriptionOfEvent) ? "Description of event cannot be blank." : string.Empty);
            }
        }
        /// <summary>
        /// Removes both calendar rules and notifies both properties; the next Validate call re-adds
        /// them through CreateValidationsForCalendar.
        /// </summary>
        private void RemoveValidationsForCalendar()
        {
            string calendarPropertyName = PropertyName<JobDetailsTabViewModel>(x => x.Calendar);
            if (ValidationRules.ContainsKey(calendarPropertyName))
            {
                ValidationRules.Remove(calendarPropertyName);
            }
            string selectedcalendarPropertyName = PropertyName<JobDetailsTabViewModel>(x => x.SelectedCalendar);
            if (ValidationRules.ContainsKey(selectedcalendarPropertyName))
            {
                ValidationRules.Remove(selectedcalendarPropertyName);
            }
            RaisePropertyChanged(() => Calendar);
            RaisePropertyChanged(() => SelectedCalendar);
        }
        private void CreateValidationsForRunningHoursFromAndTo()
        {
            string runningHoursFromPropertyName = PropertyName<JobDetailsTabViewModel>(x => x.RunningHoursFromValue);
            if (!ValidationRules.ContainsKey(runningHoursFromPropertyName))
            {
                // Both range rules report errors only while IsRunningHoursRange is true, and the
                // actual check is delegated to the helper methods below.
                AddPropertyValidation(() => RunningHoursFromValue, () => IsRunningHoursRange ? RunningHoursFromValidation() : string.Empty);
            }

            string runningHoursToPropertyName = PropertyName<JobDetailsTabViewModel>(x => x.RunningHoursToValue);
            if (!ValidationRules.ContainsKey(runningHoursToPropertyName))
            {
                AddPropertyValidation(() => RunningHoursToValue, () => IsRunningHoursRange ? RunningHoursToValidaton() : string.Empty);
            }
        }

        /// <summary>
        /// Accepted range is 2 to 99,999. For example, 1 fails the "greater than 1" test and 100000
        /// fails the upper bound.
        /// </summary>
        private string RunningHoursToValidaton()
        {
            if (RunningHoursToValue == null)
                return "Running hours to cannot be blank.";
            else if (RunningHoursToValue <= 1)
                return "Running hours to should be greater than 1.";
            else if (RunningHoursToValue > 99999)
                return "Running hours to should be between 2 to 99,999";
            else
                return string.Empty;
        }

        /// <summary>
        /// From must be positive and below To. For example, To 100 with From 100 returns "between 1
        /// and 100". If To is null, the lifted comparison To &gt; 0 is false and only the positive
        /// check applies.
        /// </summary>
        private string RunningHoursFromValidation()
        {
            if (RunningHoursFromValue == null)
                return "Running hours from cannot be blank.";
            else if (RunningHoursFromValue <= 0)
                return "Running hours from should be greater than zero.";
            else if (RunningHoursToValue > 0 && RunningHoursFromValue >= RunningHoursToValue)
                return string.Format("Running hours from should be between 1 and {0}.", RunningHoursToValue);
            else
                return string.Empty;
        }

        /// <summary>
        /// Counterpart of CreateValidationsForRunningHoursFromAndTo: it drops both rules and
        /// notifies the properties so their displayed errors are re-read.
        /// </summary>
        private void RemoveValidationsForRunningHoursRange()
        {
            string runningHoursFromPropertyName = PropertyName<JobDetailsTabViewModel>(x => x.RunningHoursFromValue);
            if (ValidationRules.ContainsKey(runningHoursFromPropertyName))
            {
                ValidationRules.Remove(runningHoursFromPropertyName);
            }
            string runningHoursToPropertyName = PropertyName<JobDetailsTabViewModel>(x => x.RunningHoursToValue);
            if (ValidationRules.ContainsKey(runningHoursToPropertyName))
            {
                ValidationRules.Remove(runningHoursToPropertyName);
            }

            RaisePropertyChanged(() => RunningHoursFromValue);
            RaisePropertyChanged(() => RunningHoursToValue);
        }
        private void CreateValidationsForCounter()
        {
            string counterPropertyName = PropertyName<JobDetailsTabViewModel>(x => x.Counter);
            if (!ValidationRules.ContainsKey(counterPropertyName))
            {
                // The interval-mode condition gates only the blank check. The zero-or-less check
                // and the maximum check apply in any mode. For example, Counter 0 reports "greater
                // than zero" even when not counter-based, while a null Counter outside those modes
                // passes, because null <= 0 and null > max are both false.
                AddPropertyValidation(() => Counter,
                    () => (IsCalendarVsSingleCounter || IsCounterBased) && Counter == null ? "Counter value cannot be blank." :
                    Counter <= 0 ? "Counter value should be greater than zero." : GetMaxEventsValidation());
            }


            string selectedCounterPropertyName = PropertyName<JobDetailsTabViewModel>(x => x.SelectedCounter);
            if (!ValidationRules.ContainsKey(selectedCounterPropertyName))
            {
                // The counter type is required only in calendar-versus-single-counter or
                // counter-based modes.
                AddPropertyValidation(() => SelectedCounter,
                    () => (IsCalendarVsSingleCounter || IsCounterBased) && SelectedCounter == null ? "Counter type cannot be blank." : string.Empty);
            }
        }

        /// <summary>
        /// Returns the upper-bound error for the selected counter type. The lower bound is covered
        /// by the zero check in the Counter rule, and with no counter type selected no limit
        /// applies. For example, Revolution with 1,000,000,000 exceeds 999,999,999.
        /// </summary>
        private string GetMaxEventsValidation()
        {
            if(SelectedCounter != null)
            {
                if (SelectedCounter.Identifier == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) && Counter > 99999)
                {
                    return "Hours should be between 1 to 99,999.";
                }
                else if (SelectedCounter.Identifier == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution) && Counter > 999999999)
                {
                    return "Revolution should be between 1 to 999,999,999.";
                }
                else if (SelectedCounter.Identifier == EnumsHelper.GetKeyValue(CounterIntervalTypes.AccumulatedRunningHoursForTriggers) && Counter > 9999)
                {
                    return "Events should be between 1 to 9,999.";
                }
            }
            
            return string.Empty;
        }
        #endregion
    }
}
