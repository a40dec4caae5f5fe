/*
 * Keeps the job-details tab in step with the job's shared entity as the user edits it. Change
 * handlers for the calendar, counter, running-hours, description and guideline fields write values
 * and interval types straight into the JobIntervalValue rows of SharedObject.Entity and raise
 * value-changed notifications. Two of those handlers set the _isStandardDescriptionChanged and
 * _isGuidelineChanged flags that SetSave reads, so SetSave sees only edits made before it runs.
 * SetSave copies the remaining fields onto SharedObject, decides which description and guideline
 * ids are kept, and drops interval rows for counters left empty. Each interval update touches at
 * most two rows per kind: the first live row without a PjvId and the first live row with one.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;
using JobScheduleMaintenanceType = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.JobScheduleMaintenanceType;
#pragma warning disable 1591

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public partial class JobDetailsTabViewModel : TabItemViewModel
    {
        #region variables

        /// <summary>
        /// Upper limit for Calendar when the month interval is selected;
        /// GetMaxValidationForCalendar also puts this value into its error text.
        /// </summary>
        private const int maxCalendarInMonth = 240;
        /// <summary>
        /// Upper limit for Calendar when the week interval is selected; the week message writes the
        /// number as literal text instead of reading this constant.
        /// </summary>
        private const int maxWeeksValue = 6;

        #endregion

        #region public methods

        /// <summary>
        /// Writes the tab's current state onto SharedObject ahead of saving; it does nothing at all
        /// when SharedObject is null.
        /// </summary>
        public void SetSave()
        {
            if (SharedObject != null)
            {
                SharedObject.ScheduleBasedOnId = ScheduleBasedOnIdentifier;
                // Each Is...Yes flag on the shared object is copied into the field of the same
                // meaning, so both must already reflect the user's choice.
                SharedObject.Criticality = SharedObject.IsCriticalityYes;
                SharedObject.HSEAssessment = SharedObject.IsHseAssessmentYes;
                SharedObject.RequiredHODApproval = SharedObject.IsHeadofDepartmentYes;
                SharedObject.RequiredOfficeApproval = SharedObject.IsOfficeApprovalRequiredYes;
                // The schedule type is always set to Planned, whatever it held before.
                SharedObject.JobScheduleId = EnumsHelper.GetKeyValue(JobScheduleMaintenanceType.Planned);
                SharedObject.PgrId = _selectedSystemAreaId;

                // Creates the description object when absent so the assignments below always have
                // a target.
                if (SharedObject.JobDescription == null)
                {
                    SharedObject.JobDescription = new JobDescription();
                }

                // Null or whitespace-only text is stored as an empty string; for example "   " is
                // saved as "".
                SharedObject.JobDescription.Description = !string.IsNullOrWhiteSpace(StandardDescription) ? StandardDescription : string.Empty;

                // An untouched description keeps the id of the selected standard description; once
                // the text has been edited, JobDescription.PjdId is cleared so the text no longer
                // points at that entry.
                if (!_isStandardDescriptionChanged)
                {
                    if (_selectedJobDescription != null)
                    {
                        SharedObject.PjdId = _selectedJobDescription.JobDescriptionId;

                        if (SharedObject.JobDescription != null)
                            SharedObject.JobDescription.PjdId = _selectedJobDescription.JobDescriptionId;
                    }
                }
                else
                {
                    if (SharedObject.JobDescription != null)
                        SharedObject.JobDescription.PjdId = null;
                }
                // Runs after the description step, so a guideline change clears
                // JobDescription.PjdId even when the block above has just set it.
                if (_isGuidelineChanged)
                {
                    SharedObject.JobDescription.PgtId = SelectedGuidelineTemplate.Identifier;
                    if (SharedObject.JobDescription != null)
                        SharedObject.JobDescription.PjdId = null;
                }
                // Counter rows are pruned only for these two interval types; for any other type
                // the rows stay as they are.
                if ((SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrMultipleCounters)) || (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.MultipleCounters)))
                {
                    if (!RevolutionValue.HasValue)
                    {
                        // A live Revolution row without a PjvId is removed from the collection
                        // outright.
                        var toBeDeleted = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution) && !x.IsDeleted && x.PjvId == null).FirstOrDefault();
                        if (toBeDeleted != null)
                        {
                            SharedObject.Entity.JobIntervalValue.Remove(toBeDeleted);
                        }

                        // A live Revolution row that carries a PjvId stays in the collection and
                        // is only flagged IsDeleted.
                        var toBeDeletedData = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution) && !x.IsDeleted && x.PjvId != null).FirstOrDefault();
                        if (toBeDeletedData != null)
                        {
                            toBeDeletedData.IsDeleted = true;
                        }
                    }

                    // Same removal rule as above, for the Events counter.
                    if (!EventsValue.HasValue)
                    {
                        var toBeDeleted = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events) && !x.IsDeleted && x.PjvId == null).FirstOrDefault();
                        if (toBeDeleted != null)
                        {
                            SharedObject.Entity.JobIntervalValue.Remove(toBeDeleted);
                        }

                        var toBeDeletedData = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events) && !x.IsDeleted && x.PjvId != null).FirstOrDefault();
                        if (toBeDeletedData != null)
                        {
                            toBeDeletedData.IsDeleted = true;
                        }
                    }

                    // Same removal rule, for the RunningHours counter.
                    if (!RunningHoursValue.HasValue)
                    {
                        var toBeDeleted = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) && !x.IsDeleted && x.PjvId == null).FirstOrDefault();
                        if (toBeDeleted != null)
                            SharedObject.Entity.JobIntervalValue.Remove(toBeDeleted);

                        var toBeDeletedData = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) && !x.IsDeleted && x.PjvId != null).FirstOrDefault();

                        if (toBeDeletedData != null)
                        {
                            toBeDeletedData.IsDeleted = true;
                        }
                    }
                }
            }
        }

        #endregion

        #region private event methods

        /// <summary>
        /// Hiding the event description clears its text and drops its validation, so a hidden field
        /// keeps no stale value or error.
        /// </summary>
        private void OnIsDecriptionOfEventVisibleChanged()
        {
            if (IsDecriptionOfEventVisible == false)
            {
                DescriptionOfEvent = null;
                RemoveDecriptionOfEventValidation();
            }
        }

        /// <summary>
        /// The flag is set only for non-null text and is never reset here, so one edit makes
        /// SetSave clear the standard description id.
        /// </summary>
        private void OnStandardDescriptionChanged()
        {
            if (StandardDescription != null)
            {
                _isStandardDescriptionChanged = true;
                RaiseValueChanged();
            }
        }

        /// <summary>
        /// The guideline description is loaded first; the value-changed notification and the flag
        /// that SetSave reads follow only when a template is selected.
        /// </summary>
        private void OnSelectedGuidelineTemplateChanged()
        {
            GetSelectedGuidelineDescription();

            if (_selectedGuidelineTemplate != null)
            {
                RaiseValueChanged();
                _isGuidelineChanged = true;
            }
        }

        /// <summary>
        /// Returns an error message when Calendar exceeds the limit for the selected unit,
        /// otherwise an empty string. Only the upper bound is checked, and a null Calendar fails
        /// both comparisons.
        /// </summary>
        public string GetMaxValidationForCalendar()
        {
            if (SelectedCalendar != null)
            {
                // Example: Month selected with Calendar 300 gives "Months should be between 1 to
                // 240."; Week with 7 gives the week message; Week with 6 gives an empty string.
                if (SelectedCalendar.Identifier == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month) && Calendar > maxCalendarInMonth)
                {
                    return string.Format("Months should be between 1 to {0}.", maxCalendarInMonth);
                }
                else if (SelectedCalendar.Identifier == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week) && Calendar > maxWeeksValue)
                {
                    return "Weeks should be between 1 to 6.";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Moves the calendar-based interval rows to the newly selected calendar unit and tells the
        /// component mapping tab about the interval type.
        /// </summary>
        private void OnSelectedCalendarChanged()
        {
            // The first selection keeps the loaded Calendar value; any later change of unit clears
            // it, because a number entered for one unit would be misread in another.
            if (!_isCalendarFirstTimeSelect)
            {
                Calendar = null;
            }
            _isCalendarFirstTimeSelect = false;
            if (SelectedCalendar != null)
            {
                // Only the interval type id is changed here; the stored IntervalValue stays as it
                // was.
                var currentModelOfInterValue1 = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased && x.PjvId == null && !x.IsDeleted).FirstOrDefault();
                if (currentModelOfInterValue1 != null)
                {
                    currentModelOfInterValue1.PjiId = SelectedCalendar.Identifier;
                }

                var currentModelOfInterValue2 = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased && x.PjvId != null && !x.IsDeleted).FirstOrDefault();
                if (currentModelOfInterValue2 != null)
                {
                    currentModelOfInterValue2.PjiId = SelectedCalendar.Identifier;
                }

                // Sent only when a unit is selected, using the component mapping tab token.
                Messenger.Default.Send(SelectedJobIntervalType, Constant.ComponentMappingTabToken);
            }

            RaiseValueChanged();
            RaisePropertyChanged(() => Calendar);
        }

        /// <summary>
        /// Counter counterpart of OnSelectedCalendarChanged, with the same first-selection rule,
        /// but it sends no message.
        /// </summary>
        private void OnSelectedCounterChanged()
        {
            if (!_isCounterFirstTimeSelect)
            {
                Counter = null;
            }
            _isCounterFirstTimeSelect = false;
            if (SelectedCounter != null)
            {
                // True only for the Events counter; choosing any other counter sets it false,
                // which is the condition OnIsDecriptionOfEventVisibleChanged checks before
                // clearing the event description.
                IsDecriptionOfEventVisible = SelectedCounter.Identifier == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events);

                // Non-calendar rows take the new counter type id.
                var currentModelOfInterValue1 = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased == false && x.PjvId == null && !x.IsDeleted).FirstOrDefault();
                if (currentModelOfInterValue1 != null)
                {
                    currentModelOfInterValue1.PjiId = SelectedCounter.Identifier;
                }

                var currentModelOfInterValue2 = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased == false && x.PjvId != null && !x.IsDeleted).FirstOrDefault();
                if (currentModelOfInterValue2 != null)
                {
                    currentModelOfInterValue2.PjiId = SelectedCounter.Identifier;
                }
            }

            RaisePropertyChanged(() => Counter);
            RaiseValueChanged();
        }

        /// <summary>
        /// Copies the counter value into the non-calendar interval rows.
        /// </summary>
        private void OnCounterChanged()
        {
            var currentModelOfInterValue1 = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased == false && x.PjvId == null && !x.IsDeleted).FirstOrDefault();
            // A null Counter leaves the stored IntervalValue unchanged, so clearing the field
            // after a counter change does not reset the row.
            if (currentModelOfInterValue1 != null && Counter != null)
            {
                currentModelOfInterValue1.IntervalValue = Counter.Value;
            }

            var currentModelOfInterValue2 = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased == false && x.PjvId != null && !x.IsDeleted).FirstOrDefault();
            if (currentModelOfInterValue2 != null && Counter != null)
            {
                currentModelOfInterValue2.IntervalValue = Counter.Value;
            }
            RaiseValueChanged();
        }

        /// <summary>
        /// Copies the calendar value into the calendar-based rows, with the same null rule as
        /// OnCounterChanged.
        /// </summary>
        private void OnCalendarChanged()
        {
            var currentModelOfInterValue1 = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased && x.PjvId == null && !x.IsDeleted).FirstOrDefault();
            if (currentModelOfInterValue1 != null && Calendar != null)
            {
                currentModelOfInterValue1.IntervalValue = Calendar.Value;
            }

            var currentModelOfInterValue2 = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased && x.PjvId != null && !x.IsDeleted).FirstOrDefault();
            if (currentModelOfInterValue2 != null && Calendar != null)
            {
                currentModelOfInterValue2.IntervalValue = Calendar.Value;
            }

            // Unlike in OnSelectedCalendarChanged, the message is sent even when Calendar is null.
            Messenger.Default.Send(SelectedJobIntervalType, Constant.ComponentMappingTabToken);
            RaiseValueChanged();
        }

        /// <summary>
        /// Writes the lower running-hours bound into IntervalValue of the RunningHours rows.
        /// OnRunningHoursValueChanged writes the same field, so whichever runs last wins. This
        /// handler raises no value-changed notification.
        /// </summary>
        private void OnRunningHoursFromValueChanged()
        {
            var currentModelOfInterValue1 = SharedObject.Entity.JobIntervalValue.Where(x => 
            x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) && !x.IsDeleted && x.PjvId == null).FirstOrDefault();
            if (currentModelOfInterValue1 != null && RunningHoursFromValue != null)
            {
                currentModelOfInterValue1.IntervalValue = RunningHoursFromValue.Value;
            }

            var currentModelOfInterValue2 = SharedObject.Entity.JobIntervalValue.Where(x => 
            x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) && !x.IsDeleted && x.PjvId != null).FirstOrDefault();
            if (currentModelOfInterValue2 != null && RunningHoursFromValue != null)
            {
                currentModelOfInterValue2.IntervalValue = RunningHoursFromValue.Value;
            }
        }

        /// <summary>
        /// Writes the upper running-hours bound into ToIntervalValue of the RunningHours rows and
        /// raises no notification.
        /// </summary>
        private void OnRunningHoursToValueChanged()
        {
            var currentModelOfInterValue1 = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) && !x.IsDeleted && x.PjvId == null).FirstOrDefault();
            if (currentModelOfInterValue1 != null)
            {
                // Assigned without a null check, so clearing the field also clears the stored
                // upper bound.
                currentModelOfInterValue1.ToIntervalValue = RunningHoursToValue;
            }

            var currentModelOfInterValue2 = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) && !x.IsDeleted && x.PjvId != null).FirstOrDefault();
            if (currentModelOfInterValue2 != null)
            {
                currentModelOfInterValue2.ToIntervalValue = RunningHoursToValue;
            }
        }
        /// <summary>
        /// Writes the single running-hours interval into the RunningHours rows, leaving them
        /// unchanged when the value is null, then raises a value change.
        /// </summary>
        private void OnRunningHoursValueChanged()
        {
            var currentModelOfInterValue1 = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) && !x.IsDeleted && x.PjvId == null).FirstOrDefault();
            if (currentModelOfInterValue1 != null && RunningHoursValue != null)
            {
                currentModelOfInterValue1.IntervalValue = RunningHoursValue.Value;
            }

            var currentModelOfInterValue2 = SharedObject.Entity.JobIntervalValue.Where(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) && !x.IsDeleted && x.PjvId != null).FirstOrDefault();
            if (currentModelOfInterValue2 != null && RunningHoursValue != null)
            {
                currentModelOfInterValue2.IntervalValue = RunningHoursValue.Value;
            }

            RaiseValueChanged();
        }

        #endregion
    }
}
#pragma warning restore 1591
