/*
 * Presents a JobDescriptionResponse to the screen as bindable properties. Each string property
 * reads and writes the matching entity field directly. The interval flags and counters are kept in
 * private fields, so they are never stored on the entity. The constructors that take an
 * INavigationContext pass the entity to the base class and then call OnInitialised. OnInitialised
 * fills those flags and counters from the entity's interval values, using the setters in this
 * file. The base constructor's third argument is true only when the wrapper creates its own empty
 * JobDescriptionResponse.
 */
using System;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a JobDescriptionResponse for the screen. The interval display values (Calendar, the
    /// type flags, the counters and MaxIntervalValue) are derived once from
    /// Entity.JobIntervalValues when the wrapper is built. They are never written back to the
    /// entity.
    /// </summary>
    public partial class JobDescriptionResponseViewModel : BaseEntityWrapper<JobDescriptionResponse>
    {

        /// <summary>
        /// Defaults isStartMarkingDirty to true and then runs the same setup as the three-argument
        /// overload.
        /// </summary>
        public JobDescriptionResponseViewModel(JobDescriptionResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// OnInitialised reads Entity, so it runs in the body, after the base constructor has
        /// finished.
        /// </summary>
        public JobDescriptionResponseViewModel(JobDescriptionResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty,true)
        {
            // Setting the interval flags through their setters raises change notifications during
            // construction. This call can also rewrite Entity.JobDescription into HTML without
            // marking the record dirty.
            OnInitialised();
        }

        public JobDescriptionResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// If the freshly created entity carries no interval values, the flags keep false and the
        /// counters keep null after OnInitialised.
        /// </summary>
        public JobDescriptionResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new JobDescriptionResponse(), context, true, isStartMarkingDirty,true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised, so every interval field keeps its default value.
        /// </summary>
        public JobDescriptionResponseViewModel()
        {
        }

        #region ViewModel Code

        #endregion

        #region Properties

        /// <summary>
        /// Rule for every entity-backed setter below: with a null Entity the assignment does
        /// nothing. Dirty is marked only when the value differs, but PropertyChanged is raised on
        /// every assignment.
        /// </summary>
        public string JobId
        {
            get { return Entity?.JobId; }
            set
            {
                if (Entity != null)
                {
                    // Equals here is the static object.Equals, so two null strings count as equal
                    // and a non-null string is compared by its characters. Assigning the same text
                    // again therefore leaves the dirty state alone.
                    if (!Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        public string JobName
        {
            get { return Entity?.JobName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        public string JobDescriptionId
        {
            get { return Entity?.JobDescriptionId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobDescriptionId, value))
                    {
                        Entity.JobDescriptionId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobDescriptionId);
                }
            }
        }

        /// <summary>
        /// OnInitialised wraps the description in HTML only once, at construction; text assigned
        /// here later is stored exactly as given.
        /// </summary>
        public string JobDescription
        {
            get { return Entity?.JobDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobDescription, value))
                    {
                        Entity.JobDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobDescription);
                }
            }
        }

        public string JobType
        {
            get { return Entity?.JobType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobType);
                }
            }
        }

        public string JobGuidelineTemplateId
        {
            get { return Entity?.JobGuidelineTemplateId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobGuidelineTemplateId, value))
                    {
                        Entity.JobGuidelineTemplateId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobGuidelineTemplateId);
                }
            }
        }

        public string JobGuidelineTemplateText
        {
            get { return Entity?.JobGuidelineTemplateText; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobGuidelineTemplateText, value))
                    {
                        Entity.JobGuidelineTemplateText = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobGuidelineTemplateText);
                }
            }
        }

        /// <summary>
        /// Changing the interval type here does not rerun OnInitialised, so IsCalendar,
        /// IsRunningHours and the counters do not follow this value.
        /// </summary>
        public string JobIntervalTypeId
        {
            get { return Entity?.JobIntervalTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobIntervalTypeId, value))
                    {
                        Entity.JobIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }

        public string JobIntervalType
        {
            get { return Entity?.JobIntervalType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobIntervalType, value))
                    {
                        Entity.JobIntervalType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobIntervalType);
                }
            }
        }

        /// <summary>
        /// OnInitialised only ever sets these flags to true and never back to false. A false flag
        /// after construction means no interval of that kind was found.
        /// </summary>
        public bool IsCalendar
        {
            get { return _isCalendar; }
            // Set works on the private field only and leaves Entity untouched, so editing a flag
            // does not change the entity.
            set { Set(() => IsCalendar, ref _isCalendar, value); }
        }

        public bool IsRunningHours
        {
            get { return _isRunningHours; }
            set { Set(() => IsRunningHours, ref _isRunningHours, value); }
        }

        public bool IsRevolution
        {
            get { return _isRevolution; }
            set { Set(() => IsRevolution, ref _isRevolution, value); }
        }

        public bool IsEvents
        {
            get { return _isEvents; }
            set { Set(() => IsEvents, ref _isEvents, value); }
        }

        /// <summary>
        /// Filled from the running-hours interval: this one from IntervalValue and RunningHoursTo
        /// from ToIntervalValue. If several running-hours entries exist, the last one in the list
        /// wins because the loop overwrites earlier values. Either property stays null when its
        /// source value is null.
        /// </summary>
        public int? RunningHoursForm
        {
            get { return _runningHoursForm; }
            set { Set(() => RunningHoursForm, ref _runningHoursForm, value); }
        }

        public int? RunningHoursTo
        {
            get { return _runningHoursTo; }
            set { Set(() => RunningHoursTo, ref _runningHoursTo, value); }
        }

        /// <summary>
        /// Revolution and Events each take only IntervalValue from their interval; the entry's
        /// ToIntervalValue is ignored for both.
        /// </summary>
        public int? Revolution
        {
            get { return _revolution; }
            set { Set(() => Revolution, ref _revolution, value); }
        }

        public int? Events
        {
            get { return _events; }
            set { Set(() => Events, ref _events, value); }
        }

        #endregion
        #region Custom Methods
        #endregion
        #region Cleanup
        #endregion
    }
}
