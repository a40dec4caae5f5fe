/*
 * Builds and runs the validation rules for a maintenance job's details tab, and sets which of its
 * dropdowns are enabled or required. Validate registers each property rule once, keyed by property
 * name in ValidationRules, and then checks rules that span several fields: the counter count and
 * the schedule basis. Problems found that way are shown as UI alerts and combined with the base
 * validation result. Matching Remove methods delete the same keys and raise change notifications,
 * so a rule can be switched off when its field no longer applies. SetDropDownEnabilities and
 * SetStandardDescription read the shared job view model and set enablement flags and display text
 * from it.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using System.Threading.Tasks;
using System.Globalization;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component;
using System.Windows;
using JobScheduleMaintenanceType = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.JobScheduleMaintenanceType;
using ScheduleJobIntervalType = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.ScheduleJobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public partial class JobDetailsTabViewModel : TabItemViewModel
    {
        #region Public Methods
        /// <summary>
        /// Parameterless constructor that uses a design-time navigation context. It fills in sample
        /// lists and values only when IsInDesignMode is true; otherwise it does nothing beyond the
        /// base constructor.
        /// </summary>
        public JobDetailsTabViewModel() : base(NavigationContext.DesignContext(), "JOB DETAILS", true)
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
                SharedObject = new MaintenanceJobViewModel(new MaintenanceJob(), NavigationContext);
                SharedObject.JobName = "Job Name";
                // The ??= assignments keep any list that is already set and create sample entries
                // only when the list is null.
                JobIntervalTypeList ??= new SpecialisedObservableCollection<MaintenanceAttributeLookup>
                {
                    new MaintenanceAttributeLookup { AttributeId = "GLAS00000015", AttributeName = "Calendar or Multiple Counters" },
                    new MaintenanceAttributeLookup { AttributeId = "GLAS00000016", AttributeName = "Multiple Counters" }
                };
                SharedObject.PjcId = "GLAS00000015";
                ScheduleList ??= new SpecialisedObservableCollection<MaintenanceAttributeLookup>
                {
                     new MaintenanceAttributeLookup { AttributeName = "Completion Date" },
                    new MaintenanceAttributeLookup { AttributeName = "Due Date" }
                };
                CalendarBasedList ??= new List<Lookup>() {
                     new Lookup { Identifier = "1", Description = "Week(s)" },
                    new Lookup { Identifier = "2", Description = "Month(s)" }
                };
                CounterBasedList ??= new List<Lookup>() {
                     new Lookup { Identifier = "1", Description = "Running Hours" },
                    new Lookup { Identifier = "2", Description = "Revolution" },
                    new Lookup { Identifier = "3", Description = "Trigger" }
                };
                JobTypeList ??= new SpecialisedObservableCollection<Lookup>
                {
                     new Lookup { Identifier = "1", Description = "Adjust (ADJ)" },
                    new Lookup { Identifier = "2", Description = "Analysis (ANY)" }
                };
                SharedObject.PjcId = JobTypeList.Select(x => x.Identifier).FirstOrDefault();
                SharedObject.JobCode = "MC1234";
                CBMTestList = new SpecialisedObservableCollection<ConditionBasedMonitoringParameters>();
                CBMTestList.AddRange(EnumsHelper.GetValues<ConditionBasedMonitoringParameters>());
                // ScheduleBasedOnIdentifier takes the first schedule entry's AttributeId. The
                // sample entries set no AttributeId, so here it is whatever that property defaults
                // to.
                ScheduleBasedOnIdentifier = ScheduleList.Select(x => x.AttributeId).FirstOrDefault();
                SharedObject.JobScheduleId = EnumsHelper.GetKeyValue(JobScheduleMaintenanceType.Planned);
                SelectedJobIntervalType = JobIntervalTypeList.FirstOrDefault();
                Counter = 12;
                SelectedCounter = CounterBasedList.FirstOrDefault();
                Items = new DocumentDetailCollectionViewModel();
            }
        }
        public override void Refresh(object parameter)
        {
            // The task from GetDropdownValues is discarded, so Refresh returns without waiting for
            // the dropdowns to load.
            var _ = GetDropdownValues();
        }
        public override bool Validate()
        {
            string propertyName;
            // Every rule is added only if its key is missing, so repeated Validate calls never
            // register duplicates. Each lambda reads the current property values when it is
            // evaluated, not the values at registration.
            propertyName = PropertyName<JobDetailsTabViewModel>(x => x.SelectedCbmTest);
            if (!ValidationRules.ContainsKey(propertyName))
                AddPropertyValidation(() => SelectedCbmTest, () =>
                    (IsCBMSelected && SelectedCbmTest == null) ? "CMT Task cannot be blank." : string.Empty);
            CreateValidationForMultipleCounters();
            CreateValidationsForCalendar();
            CreateValidationsForCounter();
            CreateValidationsForRunningHoursFromAndTo();
            CreateDecriptionOfEventValidation();
            // isNoError collects the cross-field checks below, which show alerts directly instead
            // of going through per-property rules.
            bool isNoError = true;
            var EventCount = 0;
            if (SelectedJobIntervalType != null)
            {

                // For both multi-counter interval types, EventCount counts how many of the three
                // counter values are null. For example, with only RunningHoursValue filled,
                // EventCount is 2 and the alert fires. With two or three values filled, EventCount
                // is at most 1 and the check passes.
                if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrMultipleCounters) 
                    || SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.MultipleCounters))
                {
                    if(RunningHoursValue == null) { EventCount++; }
                    if (RevolutionValue == null) { EventCount++; }
                    if (EventsValue == null) { EventCount++; }

                    if(EventCount>1)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "At least two counter values should be filled");
                        isNoError=false;
                    }
                }

                // The schedule-basis checks run only when the job entity has an interval value
                // collection.
                if (SharedObject.Entity.JobIntervalValue != null)
                {
                    if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBased))
                    {
                        // Only the first calendar-based interval entry that is not marked deleted
                        // is considered.
                        var jobIntervalValue = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased && !x.IsDeleted).FirstOrDefault();
                        if (jobIntervalValue != null && SharedObject.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBased) && jobIntervalValue.IntervalValue > 0)
                        {
                            // Long calendar intervals, more than 6 weeks or more than 25 months,
                            // must be scheduled from the completion date. For example, an interval
                            // of 8 weeks with a due-date basis fails, while 4 weeks passes
                            // whatever the basis.
                            if ((jobIntervalValue.PjiId.Equals(EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week)) && jobIntervalValue.IntervalValue > 6) ||
                                    (jobIntervalValue.PjiId.Equals(EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month)) && jobIntervalValue.IntervalValue > 25))
                            {
                                if (ScheduleBasedOnIdentifier != EnumsHelper.GetKeyValue(JobScheduleBasedOn.CompletionDate))
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Schedule based on should be of type completion date.");
                                    isNoError = false;
                                }

                            }
                        }
                    }
                    else
                    {
                        // For any interval type other than calendar-based, only a due-date basis
                        // is rejected. An empty or other basis passes this check.
                        if (ScheduleBasedOnIdentifier == EnumsHelper.GetKeyValue(JobScheduleBasedOn.DueDate))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Schedule based on should be of type completion date.");
                            isNoError = false;
                        }
                    }
                }
            }
            // base.Validate() runs first and is always evaluated, so per-property errors are
            // computed even after an alert has already been shown above.
            return base.Validate() && isNoError;
        }

        /// <summary>
        /// Removes the description-of-event rule and raises a change notification, so anything
        /// bound to DescriptionOfEvent re-reads it after the rule is gone.
        /// </summary>
        private void RemoveDecriptionOfEventValidation()
        {
            var descriptionOfEventRequiredRuleKey = PropertyName<JobDetailsTabViewModel>(x => x.DescriptionOfEvent);
            if (ValidationRules.ContainsKey(descriptionOfEventRequiredRuleKey))
                ValidationRules.Remove(descriptionOfEventRequiredRuleKey);
            RaisePropertyChanged(() => DescriptionOfEvent);
        }

        /// <summary>
        /// The rule reports an error only when the description field is visible and blank or
        /// whitespace; while it is hidden, the rule yields an empty string.
        /// </summary>
        private void CreateDecriptionOfEventValidation()
        {
            var descriptionOfEvent = PropertyName<JobDetailsTabViewModel>(x => x.DescriptionOfEvent);
            if (!ValidationRules.ContainsKey(descriptionOfEvent))
                AddPropertyValidation(() => DescriptionOfEvent, () =>
                    (IsDecriptionOfEventVisible && string.IsNullOrWhiteSpace(DescriptionOfEvent)) ? "Description of event cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Removes both calendar rules, for the interval value and for the interval unit, and
        /// notifies both properties. Calling it when neither rule exists is harmless.
        /// </summary>
        private void RemoveValidationsForCalendar()
        {
            var calenderRequiredRuleKey = PropertyName<JobDetailsTabViewModel>(x => x.Calendar);
            if (ValidationRules.ContainsKey(calenderRequiredRuleKey))
                ValidationRules.Remove(calenderRequiredRuleKey);

            var selectCalendarRequiredRuleKey = PropertyName<JobDetailsTabViewModel>(x => x.SelectedCalendar);
            if (ValidationRules.ContainsKey(selectCalendarRequiredRuleKey))
                ValidationRules.Remove(selectCalendarRequiredRuleKey);

            RaisePropertyChanged(() => Calendar);
            RaisePropertyChanged(() => SelectedCalendar);
        }

        /// <summary>
        /// Both range rules apply only while IsRunningHoursRange is true; otherwise they return
        /// empty strings, even though they stay registered.
        /// </summary>
        private void CreateValidationsForRunningHoursFromAndTo()
        {
            var runningHourFromKey = PropertyName<JobDetailsTabViewModel>(x => x.RunningHoursFromValue);
            if (!ValidationRules.ContainsKey(runningHourFromKey))
                AddPropertyValidation(() => RunningHoursFromValue, () => IsRunningHoursRange ? RunningHoursFromValidation() : string.Empty);

            var runningHourToKey = PropertyName<JobDetailsTabViewModel>(x => x.RunningHoursToValue);
            if (!ValidationRules.ContainsKey(runningHourToKey))
                AddPropertyValidation(() => RunningHoursToValue, () => IsRunningHoursRange ? RunningHoursToValidaton() : string.Empty);
        }

        /// <summary>
        /// Accepts only a non-null To value from 2 to 99,999. For example, 1 gives "greater than
        /// 1", 100000 gives the range message and 500 passes.
        /// </summary>
        private string RunningHoursToValidaton()
        {
            if (RunningHoursToValue == null)
                return "Running hours to cannot be blank.";

            if (RunningHoursToValue <= 1)
                return "Running hours to should be greater than 1.";

            if (RunningHoursToValue > 99999)
                return "Running hours to should be between 2 to 99,999";

            return string.Empty;
        }

        /// <summary>
        /// Accepts a non-null From value above zero. When To is set and positive, From must also be
        /// strictly below To: From 5 with To 5 fails, and From 4 with To 5 passes. If To is null or
        /// not positive, only the lower bound is checked.
        /// </summary>
        private string RunningHoursFromValidation()
        {
            if (RunningHoursFromValue == null)
                return "Running hours from cannot be blank.";

            if (RunningHoursFromValue <= 0)
                return "Running hours from should be greater than zero.";

            // The message is returned with its "{0}" placeholder as written; nothing in this
            // method fills it in.
            if (RunningHoursToValue != null && RunningHoursToValue > 0 && RunningHoursFromValue >= RunningHoursToValue)
                return "Running hours from should be between 1 and {0}.";

            return string.Empty;
        }

        /// <summary>
        /// Counterpart to CreateValidationsForRunningHoursFromAndTo. It deletes both range keys and
        /// notifies both properties, so a later Validate call will register the rules again.
        /// </summary>
        private void RemoveValidationsForRunningHoursRange()
        {
            var runningHourFromKey = PropertyName<JobDetailsTabViewModel>(x => x.RunningHoursFromValue);
            if (ValidationRules.ContainsKey(runningHourFromKey))
                ValidationRules.Remove(runningHourFromKey);

            var runningHourToKey = PropertyName<JobDetailsTabViewModel>(x => x.RunningHoursToValue);
            if (ValidationRules.ContainsKey(runningHourToKey))
                ValidationRules.Remove(runningHourToKey);

            RaisePropertyChanged(() => RunningHoursFromValue);
            RaisePropertyChanged(() => RunningHoursToValue);
        }

        private void CreateValidationsForCounter()
        {
            var counterRequiredRuleKey = PropertyName<JobDetailsTabViewModel>(x => x.Counter);
            // Only the blank check depends on the mode flags, because the condition is (mode) &&
            // Counter == null. Whenever Counter has a value, the zero check and
            // GetMaxEventsValidation apply in any mode. For example, Counter 0 gives "greater than
            // zero" even when neither flag is set, while a null Counter outside those modes falls
            // through to the upper-limit check and yields an empty string.
            if (!ValidationRules.ContainsKey(counterRequiredRuleKey))
                AddPropertyValidation(() => Counter, () => (IsCalendarVsSingleCounter || IsCounterBased) &&
                                                    Counter == null ? "Counter value cannot be blank." : (Counter <= 0 ? "Counter value should be greater than zero." : GetMaxEventsValidation()));

            var selectCounterRequiredRuleKey = PropertyName<JobDetailsTabViewModel>(x => x.SelectedCounter);
            // The counter-type rule requires a selection only in the calendar-vs-single-counter or
            // counter-based modes.
            if (!ValidationRules.ContainsKey(selectCounterRequiredRuleKey))
                AddPropertyValidation(() => SelectedCounter, () => (IsCalendarVsSingleCounter || IsCounterBased) && SelectedCounter == null ? "Counter type cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Applies the upper limit that matches the selected counter type; the lower bound is
        /// checked by the caller. For example, Counter 100000 with RunningHours selected fails, and
        /// the same value with Revolution passes. With no counter type selected, no limit applies.
        /// </summary>
        private string GetMaxEventsValidation()
        {
            if (SelectedCounter != null)
            {
                if (SelectedCounter.Identifier == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) && Counter > 99999)
                    return "Hours should be between 1 to 99,999.";

                if (SelectedCounter.Identifier == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution) && Counter > 999999999)
                    return "Revolution should be between 1 to 999,999,999.";

                if (SelectedCounter.Identifier == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events) && Counter > 9999)
                    return "Events should be between 1 to 9,999.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Deletes the counter value and counter type rules and notifies both properties, so any
        /// displayed errors for them can be cleared.
        /// </summary>
        private void RemoveValidationsForCounter()
        {
            var counterRequiredRuleKey = PropertyName<JobDetailsTabViewModel>(x => x.Counter);
            if (ValidationRules.ContainsKey(counterRequiredRuleKey))
                ValidationRules.Remove(counterRequiredRuleKey);

            var selectCounterRequiredRuleKey = PropertyName<JobDetailsTabViewModel>(x => x.SelectedCounter);
            if (ValidationRules.ContainsKey(selectCounterRequiredRuleKey))
                ValidationRules.Remove(selectCounterRequiredRuleKey);

            RaisePropertyChanged(() => Counter);
            RaisePropertyChanged(() => SelectedCounter);
        }

        /// <summary>
        /// Registers unconditional required-field rules for the guideline template and for the
        /// schedule basis. Like the other Create methods, each rule is added only once.
        /// </summary>
        private void CreateValidations()
        {
            var guidelinesTemplateRequiredRuleKey = PropertyName<JobDetailsTabViewModel>(x => x.SelectedGuidelineTemplate);
            if (!ValidationRules.ContainsKey(guidelinesTemplateRequiredRuleKey))
                AddPropertyValidation(() => SelectedGuidelineTemplate,
                    () => SelectedGuidelineTemplate == null ? "Guidelines option cannot be blank." : string.Empty);

            var scheduleTypeOnRequiredRuleKey = PropertyName<JobDetailsTabViewModel>(x => x.ScheduleBasedOnIdentifier);
            if (!ValidationRules.ContainsKey(scheduleTypeOnRequiredRuleKey))
                AddPropertyValidation(() => ScheduleBasedOnIdentifier,
                    () => string.IsNullOrWhiteSpace(ScheduleBasedOnIdentifier) ? "Schedule based on cannot be blank." : string.Empty);
        }


        /// <summary>
        /// Acts only when SharedObject is set. A non-empty PjbId marks an existing job: its state
        /// is copied into the local flags and the current job type is remembered as the previous
        /// one. For a job without a PjbId, the schedule basis defaults to completion date.
        /// </summary>
        private void SetDropDownEnabilities()
        {
            if (SharedObject != null)
            {
                if (!string.IsNullOrWhiteSpace(SharedObject.PjbId))
                {
                    PreviousJobType = SelectedJobType;
                    _isCalendarFirstTimeSelect = false;
                    _isCounterFirstTimeSelect = false;
                    // A job counts as mapped to components when its entity has at least one
                    // ScheduleTask. Mapping locks the interval type, counter and calendar
                    // dropdowns.
                    _isAnyComponentsMapped = SharedObject.Entity != null
                        && SharedObject.Entity.ScheduleTask != null && SharedObject.Entity.ScheduleTask.Any();
                    // The interval type dropdown needs all three conditions: the module security
                    // permission, no mapped components and edit mode.
                    IsIntervalTypeEnable = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "1F5B0D4B-E200-4105-8770-4C2A34C4A5C0").Permission
                        && !_isAnyComponentsMapped && IsInEditMode;
                    IsCounterDropDownEnable = CanUpdateInvervalValues && !_isAnyComponentsMapped && IsInEditMode;
                    IsCalendarDropDownEnable = CanUpdateInvervalValues && !_isAnyComponentsMapped && IsInEditMode;
                    IsUpdateScheduleTaskVisible = IsInEdit && _isAnyComponentsMapped; // if job is mapped with any components then user can edit all fields except interval type 
                    _jobTypeId = SharedObject.PjcId;
                    SetCBMDropdownEnabilities();
                    // The backing field is written directly, and the RaisePropertyChanged below
                    // publishes the new value. An empty ScheduleBasedOnId keeps the current value.
                    if (!string.IsNullOrWhiteSpace(SharedObject.ScheduleBasedOnId))
                        _scheduleBasedOnIdentifier = SharedObject.ScheduleBasedOnId;
                }
                else
                    _scheduleBasedOnIdentifier = EnumsHelper.GetKeyValue(JobScheduleBasedOn.CompletionDate);
                RaisePropertyChanged(() => ScheduleBasedOnIdentifier);
            }
        }
        private void SetStandardDescription()
        {
            // Runs only for an existing job that has a description object. Otherwise
            // _standardDescription keeps its previous value and no notification is raised.
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PjbId) && SharedObject.JobDescription != null)
            {
                _standardDescription = SharedObject.JobDescription.Description;
                // Line feeds are turned into HTML breaks first. For example, "a\r\nb" becomes
                // "a\r<br/>b" and then "a&nbsp;<br/>b".
                _standardDescription = _standardDescription.Replace("\n", "<br/>");
                _standardDescription = _standardDescription.Replace("\r", "&nbsp;");
                RaisePropertyChanged(() => StandardDescription);
            }
        }
        /// <summary>
        /// A non-empty CbtId locks both the job type and CBM task dropdowns and makes them
        /// optional. Without one, both are required and enabled in edit mode. SharedObject must be
        /// non-null, which the caller in SetDropDownEnabilities guarantees.
        /// </summary>
        private void SetCBMDropdownEnabilities()
        {
            IsJobTypeEnable = string.IsNullOrWhiteSpace(SharedObject.CbtId) && IsInEditMode;
            IsCbmTaskEnable = string.IsNullOrWhiteSpace(SharedObject.CbtId) && IsInEditMode;
            JobTypeRequired = string.IsNullOrWhiteSpace(SharedObject.CbtId);
            IsCbmTaskRequired = string.IsNullOrWhiteSpace(SharedObject.CbtId);
        }
        /// <summary>
        /// Each counter rule checks its range only when the value is present, so a blank counter
        /// passes here. Blanks are handled as a group by the EventCount check in Validate.
        /// </summary>
        private void CreateValidationForMultipleCounters()
        {
            var runningHoursValuePropertyKey = PropertyName<JobDetailsTabViewModel>(x => x.RunningHoursValue);
            if (!ValidationRules.ContainsKey(runningHoursValuePropertyKey))
                AddPropertyValidation(() => RunningHoursValue,
                    () => (RunningHoursValue.HasValue == true) ? RunningHoursValueValidation() : string.Empty);

            var revolutionValuePropertyKey = PropertyName<JobDetailsTabViewModel>(x => x.RevolutionValue);
            if (!ValidationRules.ContainsKey(revolutionValuePropertyKey))
                AddPropertyValidation(() => RevolutionValue,
                    () => (RevolutionValue.HasValue == true) ? RevolutionValueValidation() : string.Empty);

            var eventsValuePropertyKey = PropertyName<JobDetailsTabViewModel>(x => x.EventsValue);
            if (!ValidationRules.ContainsKey(eventsValuePropertyKey))
                AddPropertyValidation(() => EventsValue,
                    () => (EventsValue.HasValue == true) ? EventsValueValidation() : string.Empty);
        }

        /// <summary>
        /// Reads RunningHoursValue.Value, which throws InvalidOperationException when the value is
        /// null. Callers must check HasValue first, as the registered rule does. Valid range is 1
        /// to 99,999.
        /// </summary>
        public string RunningHoursValueValidation()
        {
            if (RunningHoursValue.Value <= 0)
            {
                return "Hours should be greater than zero.";
            }
            else if (RunningHoursValue.Value > 99999)
            {
                return "Hours should be between 1 to 99,999.";
            }
            return string.Empty;
        }

        /// <summary>
        /// Same precondition as RunningHoursValueValidation: RevolutionValue must have a value.
        /// Valid range is 1 to 999,999,999, for example 0 and 1000000000 both fail.
        /// </summary>
        public string RevolutionValueValidation()
        {
            if (RevolutionValue.Value <= 0)
            {
                return "Revolution should be greater than zero.";
            }
            else if (RevolutionValue.Value > 999999999)
            {
                return "Revolution should be between 1 to 999,999,999.";
            }
            return string.Empty;
        }
        /// <summary>
        /// Same precondition: EventsValue must have a value. Valid range is 1 to 9,999; for
        /// example, 10000 returns the range message and 9999 passes.
        /// </summary>
        public string EventsValueValidation()
        {
            if (EventsValue.Value <= 0)
            {
                return "Event should be greater than zero.";
            }
            else if (EventsValue.Value > 9999)
            {
                return "Events should be between 1 to 9,999.";
            }
            return string.Empty;
        }

        #endregion
    }
}
