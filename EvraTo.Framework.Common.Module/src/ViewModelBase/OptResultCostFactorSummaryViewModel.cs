/*
 * Wraps one OptResultCostFactorSummary entity so that a view can bind to its two text fields, its
 * reliever count and its two cost totals. Each property reads through to the wrapped entity and
 * falls back to null or zero when there is none. Each setter writes to the entity, calls
 * AddConditionalIsDirty only when the value really differs, and then raises a change notification.
 * The constructors that take an entity pass false as the third base argument, while those that
 * build a new OptResultCostFactorSummary pass true. The two-argument forms chain to the
 * three-argument ones with isStartMarkingDirty set to true.
 */
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one cost-category summary row; reads fall back to null or 0 without an entity and
    /// writes are then ignored.
    /// </summary>
    public class OptResultCostFactorSummaryViewModel : BaseEntityWrapper<OptResultCostFactorSummary>
    {
        /// <summary>
        /// Supplies no entity or context of its own, so every property below checks Entity for null
        /// before using it.
        /// </summary>
        public OptResultCostFactorSummaryViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public OptResultCostFactorSummaryViewModel(OptResultCostFactorSummary entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public OptResultCostFactorSummaryViewModel(OptResultCostFactorSummary entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public OptResultCostFactorSummaryViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public OptResultCostFactorSummaryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new OptResultCostFactorSummary(), context, true, isStartMarkingDirty, true)
        {
        }

        public string CategoryShortCode
        {
            get
            {
                // Reading before an entity is attached gives null instead of throwing, which is
                // the same value an entity with an unset code would give.
                return Entity != null ? Entity.CategoryShortCode : null;
            }
            set
            {
                // With no entity the whole setter is skipped, including the notification, so no
                // binding is told about the discarded write.
                if (Entity != null)
                {
                    // An unchanged value keeps the wrapper clean but still refreshes bindings.
                    if (!Equals(Entity.CategoryShortCode, value))
                    {
                        Entity.CategoryShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryShortCode);
                }
            }
        }
        public string CategoryDescription
        {
            get
            {
                return Entity != null ? Entity.CategoryDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    // With two strings, Equals compares them ordinally and case-sensitively, so
                    // "Deck" replacing "deck" counts as a change and marks the wrapper dirty.
                    if (!Equals(Entity.CategoryDescription, value))
                    {
                        Entity.CategoryDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryDescription);
                }
            }
        }
        public int NoOfRelievers
        {
            get
            {
                return Entity != null ? Entity.NoOfRelievers : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed for Equals but still compared by value, so writing 3
                    // over a stored 3 changes nothing in the entity.
                    if (!Equals(Entity.NoOfRelievers, value))
                    {
                        Entity.NoOfRelievers = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NoOfRelievers);
                }
            }
        }
        /// <summary>
        /// Monetary totals default to decimal zero when no entity is wrapped.
        /// </summary>
        public decimal TotalWages
        {
            get
            {
                return Entity != null ? Entity.TotalWages : new decimal();
            }
            set
            {
                if (Entity != null)
                {
                    // Decimal equality ignores trailing zeros, so setting 100.00 when 100 is
                    // stored is not a change, and the entity keeps its original scale.
                    if (!Equals(Entity.TotalWages, value))
                    {
                        Entity.TotalWages = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalWages);
                }
            }
        }
        public decimal TotalTravelCost
        {
            get
            {
                return Entity != null ? Entity.TotalTravelCost : new decimal();
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalTravelCost, value))
                    {
                        Entity.TotalTravelCost = value;
                        // This is reached only after the entity already holds the new total, so
                        // the dirty check runs against the updated entity.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalTravelCost);
                }
            }
        }
    }
}
