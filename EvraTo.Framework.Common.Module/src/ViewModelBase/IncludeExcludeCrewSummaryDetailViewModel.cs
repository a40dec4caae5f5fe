/*
 * Wraps an IncludeExcludeCrewSummaryDetail entity as five integer count properties for binding.
 * Each setter writes through to the entity, marks the wrapper dirty only when the value changes
 * and then raises a change notification, while reads fall back to 0 when there is no entity.
 */
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// No values are derived or cross-checked, so the counts appear exactly as the entity holds
    /// them; nothing keeps ExcludedCount within CrewOnboardCount, for example.
    /// </summary>
    public class IncludeExcludeCrewSummaryDetailViewModel : BaseEntityWrapper<IncludeExcludeCrewSummaryDetail>
    {
        #region Public Properties


        /// <summary>
        /// With Entity null the getter returns 0 and the setter drops the write without notifying,
        /// so a wrapper with no entity shows zeros that ignore edits.
        /// </summary>
        public int CrewOnboardCount
        {
            get => Entity?.CrewOnboardCount ?? 0;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CrewOnboardCount, value))
                {
                    Entity.CrewOnboardCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewOnboardCount);
            }
        }

        public int ActiveInPayrollCount
        {
            get => Entity?.ActiveInPayrollCount ?? 0;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ActiveInPayrollCount, value))
                {
                    Entity.ActiveInPayrollCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ActiveInPayrollCount);
            }
        }

        public int ExcludedCount
        {
            get => Entity?.ExcludedCount ?? 0;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ExcludedCount, value))
                {
                    Entity.ExcludedCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ExcludedCount);
            }
        }

        public int MismatchedCrewCount
        {
            get => Entity?.MismatchedCrewCount ?? 0;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.MismatchedCrewCount, value))
                {
                    Entity.MismatchedCrewCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MismatchedCrewCount);
            }
        }

        public int PendingOnboardSyncCount
        {
            get => Entity?.PendingOnboardSyncCount ?? 0;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PendingOnboardSyncCount, value))
                {
                    Entity.PendingOnboardSyncCount = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PendingOnboardSyncCount);
            }
        }


        #endregion


        /// <summary>
        /// Creates a fresh entity and chains to the three-argument constructor with isNew true, so
        /// the wrapper starts out flagged as new.
        /// </summary>
        public IncludeExcludeCrewSummaryDetailViewModel(INavigationContext context) : this(new IncludeExcludeCrewSummaryDetail(), context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity through the base two-argument constructor, which decides how
        /// the new flag is set.
        /// </summary>
        public IncludeExcludeCrewSummaryDetailViewModel(IncludeExcludeCrewSummaryDetail entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Lets the caller choose whether the given entity counts as new by passing isNew straight
        /// to the base class.
        /// </summary>
        public IncludeExcludeCrewSummaryDetailViewModel(IncludeExcludeCrewSummaryDetail entity, INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
        }
    }
}
