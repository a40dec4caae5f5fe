/*
 * Exposes a ComponentScheduleTask's job fields to a view and seeds four interval text fields. Each
 * entity setter returns at once when Entity is null, before even PropertyChanged; otherwise it
 * writes the field, calls AddIsDirty only when object.Equals reports a difference, and then
 * notifies. The two constructors that take a context call OnInitialised after the base constructor
 * has stored the entity. OnInitialised fills the texts through SetIntervalTypeValues in the other
 * part of this class. The parameterless constructor skips that step, so its texts stay null.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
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
    public partial class RequiredMaintenanceDetailViewModel : BaseEntityWrapper<ComponentScheduleTask>
    {
        /// <summary>
        /// No dirty method is called from these four text properties, so changing a display text
        /// never marks the task unsaved. Calendar holds one calendar interval, for example "3
        /// Month(s)".
        /// </summary>
        public string Calendar
        {
            get { return _calendar; }
            set
            {
                Set(() => Calendar, ref _calendar, value);
            }
        }
        /// <summary>
        /// Unlike the revolutions and events texts, this one can hold a range as well as a single
        /// value.
        /// </summary>
        public string RunningHoursValue
        {
            get { return _runningHoursValue; }
            set { Set(() => RunningHoursValue, ref _runningHoursValue, value); }
        }
        public string RevolutionsValue
        {
            get { return _revolutionsValue; }
            set { Set(() => RevolutionsValue, ref _revolutionsValue, value); }
        }
        public string EventsValue
        {
            get { return _eventsValue; }
            set { Set(() => EventsValue, ref _eventsValue, value); }
        }
        
        /// <summary>
        /// With no Entity the setter returns before RaisePropertyChanged. A bound editor then gets
        /// no refresh and keeps what was typed, while the getter returns null.
        /// </summary>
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
                // This is raised even for an unchanged value, so writing the same job name back
                // refreshes bindings without calling AddIsDirty.
                RaisePropertyChanged(() => JobName);
            }
        }

        /// <summary>
        /// Only JobIntervalType is written. TaskIntervalValue is untouched, and Calendar and the
        /// counter texts are not rebuilt.
        /// </summary>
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

        /// <summary>
        /// PstId, PgrId and PjbId pass straight through to the entity fields of the same names and
        /// follow the JobName setter pattern.
        /// </summary>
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

        /// <summary>
        /// Wraps an existing task with false as the third base argument, unlike the context-only
        /// constructor, which creates its own task and passes true. OnInitialised runs after the
        /// base constructor so that Entity is already set.
        /// </summary>
        public RequiredMaintenanceDetailViewModel(ComponentScheduleTask entity, INavigationContext context)
            : base(entity, context, false, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts from a new ComponentScheduleTask. If that task's TaskIntervalValue is null or
        /// empty, SetIntervalTypeValues writes nothing and the texts stay null.
        /// </summary>
        public RequiredMaintenanceDetailViewModel(INavigationContext context)
            : base(new ComponentScheduleTask(), context, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Never calls OnInitialised, so the interval texts start null.
        /// </summary>
        public RequiredMaintenanceDetailViewModel()
        {
        }

        void OnInitialised()
        {   
            // Interval texts are built once here. Call SetIntervalTypeValues again after
            // TaskIntervalValue changes.
            SetIntervalTypeValues();
        }
    }
}
