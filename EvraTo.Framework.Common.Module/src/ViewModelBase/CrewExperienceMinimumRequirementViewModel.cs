/*
 * Wraps one CrewExperienceMinimumRequirement record so screens can bind to it. Each property reads
 * from Entity and writes back to it, ignoring writes while there is no entity. A write marks the
 * wrapper dirty only when the value really changes, and it raises a change notification for every
 * write made while an entity is present.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CrewExperienceMinimumRequirementViewModel : BaseEntityWrapper<CrewExperienceMinimumRequirement>
    {
        #region Public Properties        
        /// <summary>
        /// The getter is null when there is no entity. The setter returns early without notifying
        /// in that case, and compares values with object.Equals so null over null does not count as
        /// a change.
        /// </summary>
        public string OmrId
        {
            get => Entity?.OmrId;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.OmrId, value))
                {
                    Entity.OmrId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OmrId);
            }
        }

        public string RnkId
        {
            get => Entity?.RnkId;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.RnkId, value))
                {
                    Entity.RnkId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RnkId);
            }
        }

        /// <summary>
        /// The description is kept as its own field, next to RankShortCode, rather than being
        /// looked up from RnkId here.
        /// </summary>
        public string RankDescription
        {
            get => Entity?.RankDescription;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.RankDescription, value))
                {
                    Entity.RankDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RankDescription);
            }
        }

        public string RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.RankShortCode, value))
                {
                    Entity.RankShortCode = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RankShortCode);
            }
        }

        /// <summary>
        /// Nullable, so null covers both a requirement with no rank minimum and a wrapper without
        /// an entity. Decimal equality ignores scale, so setting 5.0m over 5m leaves the row clean.
        /// </summary>
        public decimal? OmmRankMinimum
        {
            get => Entity?.OmmRankMinimum;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.OmmRankMinimum, value))
                {
                    Entity.OmmRankMinimum = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OmmRankMinimum);
            }
        }

        /// <summary>
        /// Follows the same null and equality rules as OmmRankMinimum.
        /// </summary>
        public decimal? OmmVMSMinimum
        {
            get => Entity?.OmmVMSMinimum;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.OmmVMSMinimum, value))
                {
                    Entity.OmmVMSMinimum = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OmmVMSMinimum);
            }
        }

        public string OmrName
        {
            get => Entity?.OmrName;
            set
            {
                if (Entity == null) { return; }

                if (!Equals(Entity.OmrName, value))
                {
                    Entity.OmrName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OmrName);
            }
        }
        #endregion
    }
}
