/*
 * Reacts to edits on a wizard step that holds job details and interval settings, and loads the
 * system area hierarchy and job type lookups asynchronously. Most interval handlers search
 * SharedObject.Entity.JobIntervalValue for a pair of records, a "from" record without a PjvId and
 * a "to" record with one, and write the edited value into whichever of the two exist. Most
 * handlers then call AddIsDirty and RaiseValueChanged, so the step is tracked as changed and the
 * wizard re-evaluates its commands. The calendar and counter selection handlers use first-time
 * flags so that the first selection keeps the loaded interval value and later selections clear it.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonCopyJobToVessel
{
    public partial class CommonJobDetailsStepViewModel : WizardStepViewModel<CommonJobCopyToVesselViewModel>
    {
        #region private Method

        /// <summary>
        /// Calls the service only when _selectedSystemAreaId is not null or blank. A cancelled
        /// request leaves the list null, so the current SystemAreaHierarchyList is kept.
        /// </summary>
        private async Task GetSystemAreaPath(System.Threading.CancellationToken cancelToken)
        {
            List<SystemAreaHierarchyResponse> areaPathList = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_selectedSystemAreaId))
                {
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(_selectedSystemAreaId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // The hierarchy is stored only when SharedData exists and the service returned at
            // least one entry. Entries are sorted by Index from highest to lowest, so with Index
            // values 0, 1 and 2 the stored order is 2, 1, 0.
            if (SharedData != null && areaPathList != null && areaPathList.Any())
            {
                SharedData.SystemAreaHierarchyList = areaPathList.OrderByDescending(x => x.Index).ToList();
            }
        }

        /// <summary>
        /// Passes null as the first argument to GetJobType. Cancellation is swallowed, and
        /// JobTypeList is left as it was.
        /// </summary>
        private async Task GetJobTypes(System.Threading.CancellationToken token)
        {
            List<Lookup> jobTypeList = new List<Lookup>();
            try
            {
                jobTypeList = await VMService.DataService.VesselServiceCoreAPI.GetJobType(null, token);
            }
            catch (OperationCanceledException)
            {
            }
            // A null or empty result leaves JobTypeList unchanged. A non-empty result replaces the
            // whole collection instance rather than editing the existing one.
            if (jobTypeList != null && jobTypeList.Any())
            {
                JobTypeList = new SpecialisedObservableCollection<Lookup>(jobTypeList);
            }
        }

        #endregion

        #region On property changed

        /// <summary>
        /// Clears the description whenever the field is hidden, so text typed before hiding is not
        /// kept.
        /// </summary>
        private void OnIsDecriptionOfEventVisibleChanged()
        {
            if (!IsDecriptionOfEventVisible)
            {
                DescriptionOfEvent = null;
            }
        }

        private void OnStandardDescriptionChanged()
        {
            // Only a non-null description sets _isStandardDescriptionChanged and marks the step
            // dirty. Setting it back to null changes neither.
            if (StandardDescription != null)
            {
                _isStandardDescriptionChanged = true;
                //below two methods are needed to add the taken to native Model value and track its dirty
                AddIsDirty();
                RaiseValueChanged();
            }
        }

        private void OnSelectedGuidelineTemplateChanged()
        {
            // The guideline description is refreshed even when the template is cleared. Only a
            // non-null template marks the step dirty and sets _isGuidelineChanged.
            GetSelectedGuidelineDescription();
            if (_selectedGuidelineTemplate != null)
            {
                //below two methods are needed to add the taken to native Model value and track its dirty
                AddIsDirty();
                RaiseValueChanged();
                _isGuidelineChanged = true;
            }
        }

        private void OnSelectedCalendarChanged()
        {
            // The first call after the flag is set keeps Calendar, for example the value loaded
            // for an existing job. Every later call clears Calendar, so the user must enter a new
            // value for the newly chosen calendar type.
            if (!_isCalendarFirstTimeSelect)
            {
                Calendar = null;
            }
            _isCalendarFirstTimeSelect = false;
            if (SelectedCalendar != null)
            {
                // The calendar-based record whose PjvId is null is treated as "from", and the one
                // whose PjvId is not null is treated as "to". Both receive the selected calendar's
                // Identifier as their PjiId.
                var calendarFrom = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.IsCalendarBased && x.PjvId == null && !x.IsDeleted);
                if (calendarFrom != null)
                    calendarFrom.PjiId = SelectedCalendar.Identifier;

                var calendarTo = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.IsCalendarBased && x.PjvId != null && !x.IsDeleted);
                if (calendarTo != null)
                    calendarTo.PjiId = SelectedCalendar.Identifier;

                // To send selected interval type to Component mapping tab
                Messenger.Default.Send(SelectedJobIntervalType, Constant.ComponentMappingTabToken);
            }

            AddIsDirty();
            RaiseValueChanged();
            // Notifies the view of Calendar after the handler has run, because the value may have
            // been set to null above.
            RaisePropertyChanged(() => Calendar);
        }

        private void OnCalendarFromValueChanged()
        {
            // Matches with IsNullOrWhiteSpace, so a record with an empty or blank PjvId is picked
            // as the "from" record here. The same record counts as "to" in the handlers that test
            // for null.
            var calendarFrom = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.IsCalendarBased && !x.IsDeleted && string.IsNullOrWhiteSpace(x.PjvId));
            // Both records take CalendarFromValue as their IntervalValue. When the field is
            // cleared to null, the records keep their previous value.
            if (calendarFrom != null && CalendarFromValue.HasValue)
                calendarFrom.IntervalValue = CalendarFromValue;

            var calendarTo = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.IsCalendarBased && !x.IsDeleted && !string.IsNullOrWhiteSpace(x.PjvId));
            if (calendarTo != null && CalendarFromValue.HasValue)
                calendarTo.IntervalValue = CalendarFromValue;

            AddIsDirty();
            RaiseValueChanged();
        }

        private void OnCalendarToValueChanged()
        {
            var calendarFrom = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.IsCalendarBased && !x.IsDeleted && string.IsNullOrWhiteSpace(x.PjvId));
            // ToIntervalValue is written even when CalendarToValue is null, so clearing the field
            // also clears it on both records.
            if (calendarFrom != null)
                calendarFrom.ToIntervalValue = CalendarToValue;

            var calendarTo = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.IsCalendarBased && !x.IsDeleted && !string.IsNullOrWhiteSpace(x.PjvId));
            if (calendarTo != null)
                calendarTo.ToIntervalValue = CalendarToValue;

            AddIsDirty();
            RaiseValueChanged();
        }

        private void OnSelectedCounterChanged()
        {
            if (!_isCounterFirstTimeSelect)
            {
                Counter = null;
            }
            _isCounterFirstTimeSelect = false;
            if (SelectedCounter != null)
            {
                // The event description is shown only when the chosen counter's Identifier equals
                // the key for CounterIntervalTypes.Events. Picking a running hours counter, for
                // example, hides it.
                IsDecriptionOfEventVisible = SelectedCounter.Identifier == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CounterIntervalTypes.Events);

                // Counter records are the ones that are not calendar-based. They are split into
                // "from" and "to" by whether PjvId is null.
                var counterFrom = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => !x.IsCalendarBased && x.PjvId == null && !x.IsDeleted);
                if (counterFrom != null)
                    counterFrom.PjiId = SelectedCounter.Identifier;

                var counterTo = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => !x.IsCalendarBased && x.PjvId != null && !x.IsDeleted);
                if (counterTo != null)
                    counterTo.PjiId = SelectedCounter.Identifier;
            }
            // Notifies the view of Counter, which may have been cleared to null above.
            RaisePropertyChanged(() => Counter);

            AddIsDirty();
            RaiseValueChanged();
        }

        private void OnCounterChanged()
        {
            var counterFrom = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => !x.IsCalendarBased && x.PjvId == null && !x.IsDeleted);
            // A null Counter leaves both records' IntervalValue untouched.
            if (counterFrom != null && Counter.HasValue)
                counterFrom.IntervalValue = Counter;

            var counterTo = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => !x.IsCalendarBased && x.PjvId != null && !x.IsDeleted);
            if (counterTo != null && Counter.HasValue)
                counterTo.IntervalValue = Counter;

            AddIsDirty();
            RaiseValueChanged();
        }

        private void OnCalendarChanged()
        {
            var calendarFrom = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.IsCalendarBased && x.PjvId == null && !x.IsDeleted);
            // A null Calendar leaves the records untouched. The interval type is still sent to the
            // component mapping tab, and the step is still marked dirty.
            if (calendarFrom != null && Calendar.HasValue)
                calendarFrom.IntervalValue = Calendar;

            var calendarTo = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.IsCalendarBased && x.PjvId != null && !x.IsDeleted);
            if (calendarTo != null && Calendar.HasValue)
                calendarTo.IntervalValue = Calendar;

            // To send selected interval type to Component mapping tab
            Messenger.Default.Send(SelectedJobIntervalType, Constant.ComponentMappingTabToken);

            AddIsDirty();
            RaiseValueChanged();
        }

        private void OnRunningHoursFromValueChanged()
        {
            // Running hours records are matched by a PjiId equal to the RunningHours key rather
            // than by IsCalendarBased. This handler and OnRunningHoursToValueChanged do not call
            // AddIsDirty or RaiseValueChanged.
            var runningHourFrom = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) && !x.IsDeleted && x.PjvId == null);
            if (runningHourFrom != null && RunningHoursFromValue.HasValue)
                runningHourFrom.IntervalValue = RunningHoursFromValue.Value;

            var runningHourTo = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) && !x.IsDeleted && x.PjvId != null);
            if (runningHourTo != null && RunningHoursFromValue.HasValue)
                runningHourTo.IntervalValue = RunningHoursFromValue.Value;
        }

        private void OnRunningHoursToValueChanged()
        {
            var runningHourFrom = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) && !x.IsDeleted && x.PjvId == null);
            // ToIntervalValue is written even when RunningHoursToValue is null.
            if (runningHourFrom != null)
                runningHourFrom.ToIntervalValue = RunningHoursToValue;

            var runningHourTo = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) && !x.IsDeleted && x.PjvId != null);
            if (runningHourTo != null)
                runningHourTo.ToIntervalValue = RunningHoursToValue;
        }

        private void OnRunningHoursValueChanged()
        {
            // Unlike OnRunningHoursFromValueChanged, this handler writes RunningHoursValue even
            // when it is null, and it marks the step dirty.
            var runningHourFrom = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) && !x.IsDeleted && x.PjvId == null);
            if (runningHourFrom != null)
                runningHourFrom.IntervalValue = RunningHoursValue;

            var runningHourTo = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) && !x.IsDeleted && x.PjvId != null);
            if (runningHourTo != null)
                runningHourTo.IntervalValue = RunningHoursValue;

            AddIsDirty();
            RaiseValueChanged();
        }

        private void OnRevolutionValueChanged()
        {
            // Revolution records are matched by the Revolution key. A null RevolutionValue is
            // written through to both records.
            var revFrom = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution) && !x.IsDeleted && x.PjvId == null);
            if (revFrom != null)
                revFrom.IntervalValue = RevolutionValue;

            var revTo = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution) && !x.IsDeleted && x.PjvId != null);
            if (revTo != null)
                revTo.IntervalValue = RevolutionValue;

            AddIsDirty();
            RaiseValueChanged();
        }

        private void OnEventsValueChanged()
        {
            // The description is visible only when the value is greater than zero. For example,
            // null or 0 hides it and 3 shows it.
            IsDecriptionOfEventVisible = EventsValue.HasValue && EventsValue.Value > 0;
            if (!IsDecriptionOfEventVisible)
            {
                // Both layout scope names switch together, so calendar and multiple-counter rows
                // share one sizing group. The group depends on whether the event description
                // column is shown.
                CalendarSharedScopeSizeName = Constant.CalendarAndMultipleCounterSharedScopeName;
                CalendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarAndMultipleCounterSharedScopeName;
            }
            else
            {
                CalendarSharedScopeSizeName = Constant.CalendarWithEventDescriptionSharedScopeName;
                CalendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarWithEventDescriptionSharedScopeName;
            }
            var eventsFrom = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events) && x.PjvId == null && !x.IsDeleted);
            if (eventsFrom != null)
                eventsFrom.IntervalValue = EventsValue;

            var eventsTo = SharedObject.Entity.JobIntervalValue.FirstOrDefault(x => x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events) && x.PjvId != null && !x.IsDeleted);
            if (eventsTo != null)
                eventsTo.IntervalValue = EventsValue;

            AddIsDirty();
            RaiseValueChanged();
        }

        /// <summary>
        /// Lets the wizard re-evaluate its commands after a value of this step has changed.
        /// </summary>
        private void RaiseValueChanged()
        {
            // Wraps RaiseCommandChanges so that every handler above refreshes commands through one
            // call.
            RaiseCommandChanges();
        }
        #endregion
    }
}
