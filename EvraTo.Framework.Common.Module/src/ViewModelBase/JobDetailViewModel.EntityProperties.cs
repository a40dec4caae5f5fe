/*
 * Exposes the fields of a JobDetail entity as bindable view-model properties. Every property
 * follows the same pattern: the getter reads straight from Entity, and the setter writes back to
 * it. A setter marks the model dirty only when the value actually changes, but it raises a change
 * notification on every call while an entity exists. The constructors either wrap a given entity
 * or create a new JobDetail, and pass flags through to BaseEntityWrapper.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JobDetailViewModel : BaseEntityWrapper<JobDetail>
    {

        #region Properties

        public string JobId
        {
            // With no entity the getter returns null, so bindings show an empty value instead of
            // throwing.
            get { return Entity?.JobId; }
            set
            {
                // When Entity is null the setter does nothing: no write, no dirty mark and no
                // notification. Every property in this region follows this rule.
                if (Entity != null)
                {
                    if (!Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        // Dirty marking happens only on a real change. Setting JobId from "A" to
                        // "A" fails the Equals check, so the entity is not written and the model
                        // is not marked dirty.
                        AddConditionalIsDirty();
                    }

                    // The notification sits outside the change check, so it fires even for an
                    // unchanged value as long as an entity is present.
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

        public string JobGiudelineText
        {
            get { return Entity?.JobGiudelineText; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobGiudelineText, value))
                    {
                        Entity.JobGiudelineText = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobGiudelineText);
                }
            }
        }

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

        public string JobSchedule
        {
            get { return Entity?.JobSchedule; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobSchedule, value))
                    {
                        Entity.JobSchedule = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobSchedule);
                }
            }
        }

        public string JobScheduleBasedOn
        {
            get { return Entity?.JobScheduleBasedOn; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobScheduleBasedOn, value))
                    {
                        Entity.JobScheduleBasedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobScheduleBasedOn);
                }
            }
        }

        public bool IsJsaRequired
        {
            // Boolean getters return false when there is no entity, so false cannot tell an unset
            // flag apart from a missing entity.
            get { return Entity != null && Entity.IsJsaRequired; }
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both bools and compares their values, so re-assigning the same
                    // flag skips the write and the dirty mark.
                    if (!Equals(Entity.IsJsaRequired, value))
                    {
                        Entity.IsJsaRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsJsaRequired);
                }
            }
        }

        public bool IsJsaPermit
        {
            get { return Entity != null && Entity.IsJsaPermit; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsJsaPermit, value))
                    {
                        Entity.IsJsaPermit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsJsaPermit);
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public JobDetailViewModel(JobDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the supplied entity and passes false as the third base argument, where the
        /// constructors that create a new entity pass true.
        /// </summary>
        public JobDetailViewModel(JobDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty,true)
        {
        }

        public JobDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh JobDetail, so on this path Entity is set and the setters take effect
        /// right away.
        /// </summary>
        public JobDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new JobDetail(), context, true, isStartMarkingDirty,true)
        {
        }

        /// <summary>
        /// Calls the base parameterless constructor and supplies no entity here, so the setters
        /// work only if Entity is set some other way.
        /// </summary>
        public JobDetailViewModel()
        {
        }
        #endregion
    }
}
