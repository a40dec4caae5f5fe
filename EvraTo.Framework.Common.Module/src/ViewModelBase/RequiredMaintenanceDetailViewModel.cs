/*
 * Holds the backing fields for the interval texts, the last-completion and next-due values of a
 * ComponentScheduleTask, and the routine that turns its TaskIntervalValue list into display text.
 * The typed setters here call AddIsDirty, while the TaskIntervalValue setter calls
 * AddConditionalIsDirty. SetIntervalTypeValues matches each interval's PjiId against the keys
 * EnumsHelper returns for calendar and counter types. It writes through the text properties rather
 * than the fields, so bound views are notified. Assigning TaskIntervalValue does not run it.
 */
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RequiredMaintenanceDetailViewModel : BaseEntityWrapper<ComponentScheduleTask>
    {
        /// <summary>
        /// These start null, and a field whose interval type has no entry in the list stays null
        /// after the first build.
        /// </summary>
        string _calendar;
        string _runningHoursValue;
        string _revolutionsValue;
        string _eventsValue;

        /// <summary>
        /// A null entity or LastCompleteDate reads as DateTime.MinValue, which the view sees as a
        /// real date.
        /// </summary>
        public System.DateTime CompletedDate
        {
            get => Entity?.LastCompleteDate ?? default(System.DateTime);
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both DateTimes and compares ticks only, so a date with
                    // the same ticks but a different Kind counts as unchanged and is not stored.
                    if (!object.Equals(Entity.LastCompleteDate, value))
                    {
                        Entity.LastCompleteDate = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => CompletedDate);
                }
            }
        }

        public int? RunningHours
        {
            // Null means either no Entity or no recorded reading; the getter cannot tell them
            // apart.
            get => Entity?.LastRunningHours;
            set
            {
                if (Entity != null)
                {
                    // For int? values, object.Equals treats null against null and 5 against 5 as
                    // equal, but null against 0 is a change and marks dirty.
                    if (!object.Equals(Entity.LastRunningHours, value))
                    {
                        Entity.LastRunningHours = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => RunningHours);
                }
            }
        }

        public int? Revolutions
        {
            get => Entity?.LastRevolution;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastRevolution, value))
                    {
                        Entity.LastRevolution = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => Revolutions);
                }
            }
        }

        public int? Events
        {
            get => Entity?.LastEvent;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LastEvent, value))
                    {
                        Entity.LastEvent = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => Events);
                }
            }
        }

        /// <summary>
        /// Stored exactly as given; nothing here recomputes it from CompletedDate or the intervals.
        /// </summary>
        public System.DateTime? NextDueDate
        {
            get => Entity?.NextDueDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NextDueDate, value))
                    {
                        Entity.NextDueDate = value;
                        AddIsDirty();
                    }
                    RaisePropertyChanged(() => NextDueDate);
                }
            }
        }

        /// <summary>
        /// Builds the display text for each interval type. When several calendar intervals are
        /// present, the last one in the list wins, because each one overwrites Calendar.
        /// </summary>
        public void SetIntervalTypeValues()
        {
            // A null or empty list skips the loop without clearing any text, so texts from an
            // earlier call remain.
            if (Entity != null && Entity.TaskIntervalValue != null && Entity.TaskIntervalValue.Any())
            {
                foreach (TaskIntervalValue retVal in Entity.TaskIntervalValue)
                {

                    // Types that match none of the keys are ignored, so their fields keep any
                    // earlier text.
                    if (retVal.PjiId.Equals(EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month)))
                    {
                        // Example: a Month entry with IntervalValue 3 gives "3 Month(s)". A later
                        // Week entry of 2 in the same list then replaces it with "2 Week(s)".
                        this.Calendar = retVal.IntervalValue.ToString() + " Month(s)";
                    }
                    else if (retVal.PjiId.Equals(EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week)))
                    {
                        this.Calendar = retVal.IntervalValue.ToString() + " Week(s)";
                    }
                    else if (retVal.PjiId.Equals(EnumsHelper.GetKeyValue(CalendarIntervalTypes.Year)))
                    {
                        this.Calendar = retVal.IntervalValue.ToString() + " Year(s)";
                    }
                    else if (retVal.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours)))
                    {
                        // An open-ended interval shows only its start, for example "500". A
                        // bounded one shows a range, for example "500-750".
                        this.RunningHoursValue = !retVal.IntervalToValue.HasValue ? retVal.IntervalValue.ToString() : retVal.IntervalValue.ToString() + "-" + retVal.IntervalToValue;
                    }
                    else if (retVal.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution)))
                    {
                        // Revolutions and events show only the start value; any IntervalToValue on
                        // these entries is ignored.
                        this.RevolutionsValue = retVal.IntervalValue.ToString();
                    }
                    else if (retVal.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.Events)))
                    {
                        this.EventsValue = retVal.IntervalValue.ToString();
                    }

                }
            }
        }


        /// <summary>
        /// List does not override Equals, so only a different list object counts as a change.
        /// Adding items to the current list never passes through this setter and marks nothing.
        /// </summary>
        public List<TaskIntervalValue> TaskIntervalValue
        {
            get { return Entity != null ? Entity.TaskIntervalValue : default(List<TaskIntervalValue>); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TaskIntervalValue, value))
                    {
                        Entity.TaskIntervalValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TaskIntervalValue);
                }
            }
        }
    }
}
