/*
 * Exposes the integer appraisal counts of an AppraisalSummaryStats entity for binding. Each count
 * reads through to the entity and writes back with the same dirty-marking and notification pattern
 * as the other wrappers. This class defines no validations and no save override.
 */
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class AppraisalSummaryStatsViewModel : BaseEntityWrapper<AppraisalSummaryStats>
    {
        #region Properties
        public int OverDueCount
        {
            // Reads 0 when no entity is wrapped, so bindings show zero before an entity is set.
            // Every count below uses the same fallback.
            get => Entity?.OverDueCount ?? 0;
            set
            {
                // An assignment is dropped without an entity. An unchanged value skips dirty
                // marking but still raises notification.
                if (Entity != null)
                {
                    if (!Equals(Entity.OverDueCount, value))
                    {
                        Entity.OverDueCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverDueCount);
                }
            }
        }
        /// <summary>
        /// Stored exactly as given; this wrapper does not compute the value from any dates.
        /// </summary>
        public int DueIn30DaysCount
        {
            get => Entity?.DueIn30DaysCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueIn30DaysCount, value))
                    {
                        Entity.DueIn30DaysCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueIn30DaysCount);
                }
            }
        }

        public int DueCount
        {
            get => Entity?.DueCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueCount, value))
                    {
                        Entity.DueCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueCount);
                }
            }
        }

        public int CompletedCount
        {
            get => Entity?.CompletedCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompletedCount, value))
                    {
                        Entity.CompletedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletedCount);
                }
            }
        }

        /// <summary>
        /// TotalCount is stored as given and nothing here checks it against the other counts. For
        /// example, setting CompletedCount to 5 leaves TotalCount untouched.
        /// </summary>
        public int TotalCount
        {
            get => Entity?.TotalCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalCount, value))
                    {
                        Entity.TotalCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalCount);
                }
            }
        }

        /// <summary>
        /// The two awaiting counts follow the same pattern: zero when there is no entity, and dirty
        /// marking only when the stored value changes.
        /// </summary>
        public int AwaitingApprovalCount
        {
            get => Entity?.AwaitingApprovalCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AwaitingApprovalCount, value))
                    {
                        Entity.AwaitingApprovalCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AwaitingApprovalCount);
                }
            }
        }
        public int AwaitingSignOffCount
        {
            get => Entity?.AwaitingSignOffCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AwaitingSignOffCount, value))
                    {
                        Entity.AwaitingSignOffCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AwaitingSignOffCount);
                }
            }
        }

        #endregion
    }
}
