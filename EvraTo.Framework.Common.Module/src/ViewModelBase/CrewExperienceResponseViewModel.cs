/*
 * Wraps one CrewExperienceResponse record, which holds an experience type, a subtype, a range text
 * and a month count. The record is supplied by the caller at construction. Each property reads
 * from Entity and writes back to it. A write marks the wrapper dirty only when the value differs,
 * and it raises a change notification for every write made while an entity is present.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewExperienceResponseViewModel : BaseEntityWrapper<CrewExperienceResponse>
    {
        #region Public Properties
        public string ExperienceType
        {
            get { return Entity?.ExperienceType; }
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.ExperienceType, value))
                {
                    Entity.ExperienceType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ExperienceType);
            }
        }

        public string ExperienceSubType
        {
            get { return Entity?.ExperienceSubType; }
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.ExperienceSubType, value))
                {
                    Entity.ExperienceSubType = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ExperienceSubType);
            }
        }

        public string ExperienceRange
        {
            get { return Entity?.ExperienceRange; }
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.ExperienceRange, value))
                {
                    Entity.ExperienceRange = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ExperienceRange);
            }
        }

        /// <summary>
        /// This reads 0 when there is no entity, so a bound view cannot tell a missing record from
        /// zero months. The setter compares the int values, so writing the same count again does
        /// not mark the row dirty.
        /// </summary>
        public int ExperienceMonths
        {
            get { return Entity?.ExperienceMonths ?? 0; }
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.ExperienceMonths, value))
                {
                    Entity.ExperienceMonths = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ExperienceMonths);
            }
        }
        #endregion
        /// <summary>
        /// The row takes the record it is given rather than building an empty one. Nothing here
        /// rounds or derives values after construction, so the properties show the record exactly
        /// as supplied.
        /// </summary>
        public CrewExperienceResponseViewModel(CrewExperienceResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
    }
}
