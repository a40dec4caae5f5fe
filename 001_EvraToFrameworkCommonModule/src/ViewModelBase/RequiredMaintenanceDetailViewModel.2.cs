using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a ComponentScheduleTask under different member names, e.g. CompletedDate maps to
    /// LastCompleteDate and Type to JobTypeShortCode. Calendar, RunningHoursValue, RevolutionsValue
    /// and EventsValue are display text built from TaskIntervalValue and are never written back.
    /// </summary>
    public class RequiredMaintenanceDetailViewModel : BaseEntityWrapper<ComponentScheduleTask>
    {
        string _calendar;
        public string Calendar
        {
            get { return _calendar; }
            set
            {
                Set(() => Calendar, ref _calendar, value);
            }
        }

        string _runningHoursValue;
        public string RunningHoursValue
        {
            get { return _runningHoursValue; }
            set { Set(() => RunningHoursValue, ref _runningHoursValue, value); }
        }

        string _revolutionsValue;
        public string RevolutionsValue
        {
            get { return _revolutionsValue; }
            set { Set(() => RevolutionsValue, ref _revolutionsValue, value); }
        }

        string _eventsValue;
        public string EventsValue
        {
            get { return _eventsValue; }
            set { Set(() => EventsValue, ref _eventsValue, value); }
        }
        
        public String JobName
        {
            get
            {
                return Entity == null ? default(String) : Entity.JobName;
            }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.JobName, value))
                {
                    Entity.JobName = value;
                    AddIsDirty();
                }
                RaisePropertyChanged(() => JobName);
            }
        }


        public DateTime CompletedDate
        {
            get
            {
                return Entity == null ? default(DateTime) : Entity.LastCompleteDate;
            }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.LastCompleteDate, value))
                {
                    Entity.LastCompleteDate = value;
                    AddIsDirty();
                }
                RaisePropertyChanged(() => CompletedDate);
            }
        }

        public Int32? RunningHours
        {
            get
            {
                return Entity == null ? default(Int32?) : Entity.LastRunningHours;
            }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.LastRunningHours, value))
                {
                    Entity.LastRunningHours = value;
                    AddIsDirty();
                }
                RaisePropertyChanged(() => RunningHours);
            }
        }

        public Int32? Revolutions
        {
            get
            {
                return Entity == null ? default(Int32?) : Entity.LastRevolution;
            }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.LastRevolution, value))
                {
                    Entity.LastRevolution = value;
                    AddIsDirty();
                }
                RaisePropertyChanged(() => Revolutions);
            }
        }

        public Int32? Events
        {
            get
            {
                return Entity == null ? default(Int32?) : Entity.LastEvent;
            }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.LastEvent, value))
                {
                    Entity.LastEvent = value;
                    AddIsDirty();
                }
                RaisePropertyChanged(() => Events);
            }
        }

        public DateTime? NextDueDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.NextDueDate;
            }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.NextDueDate, value))
                {
                    Entity.NextDueDate = value;
                    AddIsDirty();
                }
                RaisePropertyChanged(() => NextDueDate);
            }
        }

        public String IntervalType
        {
            get
            {
                return Entity == null ? default(String) : Entity.JobIntervalType;
            }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.JobIntervalType, value))
                {
                    Entity.JobIntervalType = value;
                    AddIsDirty();
                }
                RaisePropertyChanged(() => IntervalType);
            }
        }

        public String Type
        {
            get
            {
                return Entity == null ? default(String) : Entity.JobTypeShortCode;
            }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.JobTypeShortCode, value))
                {
                    Entity.JobTypeShortCode = value;
                    AddIsDirty();
                }
                RaisePropertyChanged(() => Type);
            }
        }

        public String PstId
        {
            get
            {
                return Entity == null ? default(String) : Entity.PstId;
            }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.PstId, value))
                {
                    Entity.PstId = value;
                    AddIsDirty();
                }
                RaisePropertyChanged(() => PstId);
            }
        }

        public String PgrId
        {
            get
            {
                return Entity == null ? default(String) : Entity.PgrId;
            }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.PgrId, value))
                {
                    Entity.PgrId = value;
                    AddIsDirty();
                }
                RaisePropertyChanged(() => PgrId);
            }
        }

        public String PjbId
        {
            get
            {
                return Entity == null ? default(String) : Entity.PjbId;
            }
            set
            {
                if (Entity == null) return;
                if (!object.Equals(Entity.PjbId, value))
                {
                    Entity.PjbId = value;
                    AddIsDirty();
                }
                RaisePropertyChanged(() => PjbId);
            }
        }

        public RequiredMaintenanceDetailViewModel(ComponentScheduleTask entity, INavigationContext context)
            : base(entity, context, false, true)
        {
            OnInitialised();
        }

        public RequiredMaintenanceDetailViewModel(INavigationContext context)
            : base(new ComponentScheduleTask(), context, true, true)
        {
            OnInitialised();
        }

        public RequiredMaintenanceDetailViewModel()
        {
        }

        void OnInitialised()
        {   
            // Interval texts are built once here. Call SetIntervalTypeValues again after
            // TaskIntervalValue changes.
            SetIntervalTypeValues();
        }

        /// <summary>
        /// With no entity or an empty interval list, the four texts keep their earlier values and
        /// are not cleared. Each interval's PjiId must be non-null, because Equals is called on it.
        /// Intervals of any other type are ignored.
        /// </summary>
        public void SetIntervalTypeValues()
        {
            if (Entity != null && Entity.TaskIntervalValue != null && Entity.TaskIntervalValue.Any())
            {
                foreach (var interval in Entity.TaskIntervalValue)
                {
                    // Month, week and year all write to Calendar, so when several are present the
                    // last one in the list wins.
                    if (interval.PjiId.Equals(EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month)))
                    {
                        // For example, IntervalValue 6 gives "6 Month(s)".
                        Calendar = interval.IntervalValue.ToString() + " Month(s)";
                    }
                    else if (interval.PjiId.Equals(EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week)))
                    {
                        Calendar = interval.IntervalValue.ToString() + " Week(s)";
                    }
                    else if (interval.PjiId.Equals(EnumsHelper.GetKeyValue(CalendarIntervalTypes.Year)))
                    {
                        Calendar = interval.IntervalValue.ToString() + " Year(s)";
                    }
                    else if (interval.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours)))
                    {
                        // Only running hours show an upper bound. For example, 500 with
                        // IntervalToValue 1000 gives "500-1000", and 500 with no upper bound gives
                        // "500".
                        RunningHoursValue = interval.IntervalValue.ToString() + (interval.IntervalToValue.HasValue? "-" + interval.IntervalToValue.ToString() : string.Empty);
                    }
                    else if (interval.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution)))
                    {
                        // Any IntervalToValue on a revolution interval is not shown.
                        RevolutionsValue = interval.IntervalValue.ToString();
                    }
                    else if (interval.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.Events)))
                    {
                        EventsValue = interval.IntervalValue.ToString();
                    }
                }
            }
        }
    }
}
