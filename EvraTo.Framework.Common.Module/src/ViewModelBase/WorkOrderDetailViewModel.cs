/*
 * Wraps a WorkOrderDetail entity for binding. Each nullable property reads through to the entity,
 * yields null when there is no entity, and in its setter writes and marks the model dirty only
 * when the value differs, raising PropertyChanged either way. OnInitialised derives the
 * interval-type flags from ScheduleJobIntervalTypeId and the CMT flag from CbtId, raising a
 * notification for each.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WorkOrderDetailViewModel : BaseEntityWrapper<WorkOrderDetail>
    {
        /// <summary>
        /// The first four flags are written straight to their fields by OnInitialised, which then
        /// raises the matching notification itself.
        /// </summary>
        private bool _isRunningHrsRangeWorkOrder;
        private bool _isCalendarRangeWorkOrder;
        private bool _isInRangeWorkOrder;
        private bool _isCounterBasedWorkOrder;
        private bool _isCmtWorkOrder;

        #region Properties
        /// <summary>
        /// The same pattern repeats for every property in this region: a setter call with no entity
        /// does nothing, not even a notification.
        /// </summary>
        public DateTime? DueDate
        {
            get { return Entity == null ? null : Entity.DueDate; }
            set
            {
                if (Entity != null)
                {
                    // On non-string values this comparer falls back to object.Equals, so a boxed
                    // DateTime compares by value and two nulls count as equal.
                    if (!StringComparer.OrdinalIgnoreCase.Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when nothing changed, so bindings refresh after a same-value
                    // assignment.
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }
        public bool? IsCriticalJob
        {
            get { return Entity == null ? null : Entity.IsCriticalJob; }
            set
            {
                if (Entity != null)
                {
                    // Assigning true when IsCriticalJob already holds true leaves the dirty flag
                    // untouched.
                    if (!StringComparer.OrdinalIgnoreCase.Equals(Entity.IsCriticalJob, value))
                    {
                        Entity.IsCriticalJob = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCriticalJob);
                }
            }
        }

        public Int32? FromIntervalValue
        {
            get { return Entity == null ? null : Entity.FromIntervalValue; }
            set
            {
                if (Entity != null)
                {
                    // Boxed Int32 values compare by value, so setting 5 over 5 is not a change,
                    // while setting null over 5 is.
                    if (!StringComparer.OrdinalIgnoreCase.Equals(Entity.FromIntervalValue, value))
                    {
                        Entity.FromIntervalValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FromIntervalValue);
                }
            }
        }
        public DateTime? FromDueDate
        {
            get { return Entity == null ? null : Entity.FromDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!StringComparer.OrdinalIgnoreCase.Equals(Entity.FromDueDate, value))
                    {
                        Entity.FromDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FromDueDate);
                }
            }
        }

        /// <summary>
        /// The reading and its date have separate setters; changing one does not update or validate
        /// the other.
        /// </summary>
        public int? LastCounterReading
        {
            get { return Entity == null ? null : Entity.LastCounterReading; }
            set
            {
                if (Entity != null)
                {
                    if (!StringComparer.OrdinalIgnoreCase.Equals(Entity.LastCounterReading, value))
                    {
                        Entity.LastCounterReading = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastCounterReading);
                }
            }
        }

        public DateTime? LastCounterReadingDate
        {
            get { return Entity == null ? null : Entity.LastCounterReadingDate; }
            set
            {
                if (Entity != null)
                {
                    if (!StringComparer.OrdinalIgnoreCase.Equals(Entity.LastCounterReadingDate, value))
                    {
                        Entity.LastCounterReadingDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => LastCounterReadingDate);
                }
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Order matters here: the in-range flag reads both range fields, so they must be assigned
        /// first.
        /// </summary>
        private void OnInitialised()
        {
            // A blank interval type id leaves every flag false.
            _isRunningHrsRangeWorkOrder = !string.IsNullOrWhiteSpace(ScheduleJobIntervalTypeId) && ScheduleJobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHrsRange);
            // Needed because writing the field bypasses any setter that would notify.
            RaisePropertyChanged(() => IsRunningHrsRangeWorkOrder);

            // For a RunningHrsRange interval type this is false while the running-hours flag above
            // is true.
            _isCalendarRangeWorkOrder = !string.IsNullOrWhiteSpace(ScheduleJobIntervalTypeId) && ScheduleJobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRange);
            RaisePropertyChanged(() => IsCalendarRangeWorkOrder);

            // Must run after both range flags are set, since it combines them.
            _isInRangeWorkOrder = _isCalendarRangeWorkOrder || _isRunningHrsRangeWorkOrder;
            // For example, a CalendarRange type gives true here but false for the counter-based
            // flag below.
            RaisePropertyChanged(() => IsInRangeWorkOrder);

            // RunningHrsRange is counted here as well, so a running-hours range order is both a
            // range order and counter based.
            _isCounterBasedWorkOrder = !string.IsNullOrWhiteSpace(ScheduleJobIntervalTypeId) &&
                                       (ScheduleJobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHrs) ||
                                       ScheduleJobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Distance) ||
                                       ScheduleJobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Cumulative) ||
                                       ScheduleJobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHrsRange));
            // Traced for RunningHrsRange: running-hours range true, calendar range false, in range
            // true, counter based true.
            RaisePropertyChanged(() => IsCounterBasedWorkOrder);

            // Set through the property rather than the field, so its setter and any notification
            // it raises run.
            IsCmtWorkOrder = !string.IsNullOrWhiteSpace(CbtId);
        }
        #endregion
    }
}
