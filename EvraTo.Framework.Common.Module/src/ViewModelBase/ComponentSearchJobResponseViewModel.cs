/*
 * Wraps a planned-maintenance search job result for display and selection, with setters that write
 * back to the entity, mark the wrapper dirty and raise notifications. OnInitialised must run once
 * the entity is loaded. It builds the calendar counter text, sets the two range flags, rewrites
 * the running-hours counter into a range when needed, and then derives the interval-type flags
 * from the counters. The owner hears about selection and external changes through two public
 * delegate fields, which Cleanup clears before the base cleanup.
 */
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Command;
using EvraTo.DataServices.Shared.Enumerations.Common;
using Telerik.Windows.Controls;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    [ViewModel]
    public partial class ComponentSearchJobResponseViewModel : BaseEntityWrapper<SearchJobResponse>
    {
        /// <summary>
        /// Owner callback; it is invoked through RaiseSelectionChanged only when assigned, and
        /// Cleanup sets it to null.
        /// </summary>
        public Action SelectionChanged;
        public Action ExternalChanges;
        private string _calendarCounterValue;
        private bool _isCalendar, _isRunningHours, _isRevolution, _isEvents, _isSelected, _isJobSelectable, _isSelectedToAdd;
        private bool _isCalendarRange, _isRunningHrsRange;

        #region Properties
        [DependsOn(nameof(Entity) + "." + nameof(MappedComponentCount))]
        public int? MappedComponentCount
        {
            get { return Entity?.MappedComponentCount;}
            set
            {
                if (Entity != null)
                {
                    // The changing hook gets the value by reference and may alter it before the
                    // comparison, so the stored value is whatever the hook leaves.
                    OnMappedComponentCountChanging(ref value);                    
                    // Only a real change writes to the entity and marks the wrapper dirty, but the
                    // notification below is raised even when the values are equal. With no entity
                    // attached nothing happens at all.
                    if (!Equals(Entity.MappedComponentCount, value))
                    {
                        Entity.MappedComponentCount = value;
                        AddConditionalIsDirty();
                        OnMappedComponentCountChanged();
                    }

                    RaisePropertyChanged(() => MappedComponentCount);
                }
            }
        }

        [DependsOn(nameof(Entity) + "." + nameof(IsCritical))]
        public bool? IsCritical
        {
            get { return Entity?.IsCritical;}
            set
            {
                if (Entity != null)
                {
                    OnIsCriticalChanging(ref value);                    
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                        OnIsCriticalChanged();
                    }

                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        [DependsOn(nameof(Entity) + "." + nameof(UpdatedOn))]
        public DateTime? UpdatedOn
        {
            get { return Entity?.UpdatedOn;}
            set
            {
                if (Entity != null)
                {
                    OnUpdatedOnChanging(ref value);                    
                    if (!Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                        OnUpdatedOnChanged();
                    }

                    RaisePropertyChanged(() => UpdatedOn);
                }
            }
        }
        #endregion

        public void OnInitialised()
        {
            // Plain text comes first: counter "6" and type "Months" give "6 Months". It is
            // replaced below when the job is a calendar range.
            CalendarCounterValue = CalendarBasedCounter + " " + CalenderType; 
            // The flag is set through its field and raised by hand, so the range check just below
            // reads the new value.
            _isCalendarRange = JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Calendar_Range);
            RaisePropertyChanged(() => IsCalendarRange);
            if (IsCalendarRange)
            {
                 // With an upper range value of "9", the text becomes "6-9 Months".
                 CalendarCounterValue = CalendarBasedCounter + "-" + CalendarToRangeValue + " " + CalenderType;
            }

            _isRunningHrsRange = JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange);
            RaisePropertyChanged(() => IsRunningHrsRange);
            if (IsRunningHrsRange)
            {
                // Writes straight to the entity, bypassing any setter, so there is no dirty mark
                // or notification. Counter "500" and upper value "750" give "500-750".
                Entity.RunningHoursCounter = RunningHoursCounter + "-" + RunningHrsToRangeValue;
            }

            // Must run last, because it reads RunningHoursCounter after the range rewrite above.
            this.SetIntervalTypes();
        }

        private void SetIntervalTypes()
        {
            // Each flag is true when its counter holds non-blank text, so a job with several
            // counters sets several flags.
            this._isCalendar = !string.IsNullOrWhiteSpace(CalendarBasedCounter);
            this._isEvents = !string.IsNullOrWhiteSpace(EventCounter);
            this._isRevolution = !string.IsNullOrWhiteSpace(RevolutionCounter); 
            this._isRunningHours = !string.IsNullOrWhiteSpace(RunningHoursCounter);
        }

        void RaiseSelectionChanged()
        {            
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        void RaiseExternalChanges()
        {            
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// Drops both callbacks so this view model no longer keeps the subscribers' targets
        /// reachable, then lets the base class finish.
        /// </summary>
        public override void Cleanup()
        {
            if (ExternalChanges != null)
            {
                this.ExternalChanges = null;
            }

            if (SelectionChanged != null)
            {
                this.SelectionChanged = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// The setter raises a notification on every assignment, even when the value does not
        /// change.
        /// </summary>
        public bool IsCalendarRange
        {
            get { return _isCalendarRange; }
            set
            {
                _isCalendarRange = value;
                RaisePropertyChanged(() => IsCalendarRange);
            }
        }
    }
}
