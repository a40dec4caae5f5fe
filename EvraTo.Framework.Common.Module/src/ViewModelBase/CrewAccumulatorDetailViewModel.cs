/*
 * Wraps a CrewAccumulatorDetail entity for binding, exposing payscale, transaction and cost values
 * that read through to the entity and write back to it. Each setter compares the values, calls
 * AddConditionalIsDirty only on a change, and raises a notification whenever an entity exists. No
 * validation rules are registered, and one read-only property reports whether the entity carries
 * any accumulator comments.
 */
using EvraTo.Framework.Common.Services;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class CrewAccumulatorDetailViewModel : BaseEntityWrapper<CrewAccumulatorDetail>
    {
        public string PayscaleId
        {
            get => Entity?.PayscaleId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PayscaleId, value))
                    {
                        Entity.PayscaleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PayscaleId);
                }
            }
        }

        public string TransactionName
        {
            get => Entity?.TransactionName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransactionName, value))
                    {
                        Entity.TransactionName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransactionName);
                }
            }
        }

        /// <summary>
        /// The float values are boxed and compared with Object.Equals, so 1.5f against 1.5f counts
        /// as unchanged and null against 0f counts as a change.
        /// </summary>
        public float? Cost
        {
            get => Entity?.Cost;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Cost, value))
                    {
                        Entity.Cost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Cost);
                }
            }
        }
        public float? RolloverCost
        {

            get => Entity?.RolloverCost;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RolloverCost, value))
                    {
                        Entity.RolloverCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RolloverCost);
                }
            }
        }

        /// <summary>
        /// TotalCost is stored exactly as given; nothing here derives it from Cost and
        /// RolloverCost, so it changes only through its own setter.
        /// </summary>
        public float? TotalCost
        {
            get => Entity?.TotalCost;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalCost, value))
                    {
                        Entity.TotalCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalCost);
                }
            }
        }

        /// <summary>
        /// True only when there is an entity, its comments collection is non-null and that
        /// collection holds at least one item. No setter in this class raises a change notification
        /// for this property.
        /// </summary>
        public bool AccumulatorCommentsExists
        {
            get => Entity != null && Entity.AccumulatorComments != null && Entity.AccumulatorComments.Any();
        }

        /// <summary>
        /// Passes false as the third base argument, unlike the two-argument constructor, and
        /// forwards isStartMarkingDirty to the base.
        /// </summary>
        public CrewAccumulatorDetailViewModel(CrewAccumulatorDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }


        public CrewAccumulatorDetailViewModel(CrewAccumulatorDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
