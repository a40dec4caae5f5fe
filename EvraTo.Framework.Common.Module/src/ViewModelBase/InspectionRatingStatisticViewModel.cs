/*
 * Makes the three integer counters of an InspectionRatingStatistic bindable through a
 * BaseEntityWrapper view model. Each getter returns the entity's count, or 0 when no entity is
 * held. Each setter writes through, calls AddConditionalIsDirty only when the count changes, and
 * then raises PropertyChanged. The constructors either wrap a provided statistic or create a new
 * one, handing the isStartMarkingDirty flag to the base.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class InspectionRatingStatisticViewModel : BaseEntityWrapper<InspectionRatingStatistic>
    {
        public int FindingsDueCount
        {
            get
            {
                // Returning 0 without an entity makes a missing statistic look the same as a real
                // zero count.
                return Entity != null ? Entity.FindingsDueCount : default(int);
            }
            set
            {
                // No range check is made, so negative counts are stored as given. With no entity
                // the write is discarded without notification.
                if (Entity != null)
                {
                    // The ints are boxed and compared by value: setting 3 when the count is
                    // already 3 skips AddConditionalIsDirty, but the notification below still
                    // fires.
                    if (!object.Equals(Entity.FindingsDueCount, value))
                    {
                        Entity.FindingsDueCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FindingsDueCount);
                }
            }
        }

        public int FindingsOverDueCount
        {
            get
            {
                return Entity != null ? Entity.FindingsOverDueCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FindingsOverDueCount, value))
                    {
                        Entity.FindingsOverDueCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FindingsOverDueCount);
                }
            }
        }

        public int FindingsWithPendingTechnicalDefectCount
        {
            get
            {
                return Entity != null ? Entity.FindingsWithPendingTechnicalDefectCount : default(int);
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FindingsWithPendingTechnicalDefectCount, value))
                    {
                        Entity.FindingsWithPendingTechnicalDefectCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FindingsWithPendingTechnicalDefectCount);
                }
            }
        }

        public InspectionRatingStatisticViewModel(InspectionRatingStatistic entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the caller's statistic, passing false as the base's third argument.
        /// </summary>
        public InspectionRatingStatisticViewModel(InspectionRatingStatistic entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public InspectionRatingStatisticViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Supplies a newly constructed statistic and true as the third argument, where the
        /// entity-taking form passes false.
        /// </summary>
        public InspectionRatingStatisticViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InspectionRatingStatistic(), context, true, isStartMarkingDirty, true)
        {
        }

        public InspectionRatingStatisticViewModel()
        {
        }
    }
}
