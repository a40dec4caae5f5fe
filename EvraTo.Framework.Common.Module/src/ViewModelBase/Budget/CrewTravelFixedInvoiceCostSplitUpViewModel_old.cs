/*
 * Holds the cost side of the crew travel row: the Total backing field, pass-through properties for
 * rank order, cost, crew moves, original cost and percentage change, and the hook that derives
 * CrewMoves from the contract length. The ContractLength setter in the other part calls the hook.
 * The hook writes through the CrewMoves property, so that write is compared, marked dirty and
 * announced like any other entity change.
 */
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Budget
{
    public partial class CrewTravelFixedInvoiceCostSplitUpViewModel_old : BaseEntityWrapper<CrewTravelFixedInvoiceCostSplitUp>
    {
        #region Private Variable

        /// <summary>
        /// Backs Total in the other part and is never copied to or from the entity.
        /// </summary>
        private decimal _total;

        #endregion

        #region Properties
        public int? RankSortOrder
        {
            // Entity?. gives null both when there is no entity and when the entity holds no sort
            // order, so callers cannot tell the two apart.
            get => Entity?.RankSortOrder;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankSortOrder, value))
                    {
                        Entity.RankSortOrder = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankSortOrder);
                }
            }
        }

        public decimal Cost
        {
            get => Entity != null ? Entity.Cost : default(decimal);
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

        /// <summary>
        /// Besides direct writes, OnContractLengthChanging sets this whenever ContractLength is
        /// assigned a non-negative value.
        /// </summary>
        public decimal CrewMoves
        {
            get => Entity != null ? Entity.CrewMoves : default(decimal);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewMoves, value))
                    {
                        Entity.CrewMoves = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewMoves);
                }
            }
        }

        public decimal OriginalCost
        {
            get => Entity != null ? Entity.OriginalCost : default(decimal);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OriginalCost, value))
                    {
                        Entity.OriginalCost = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OriginalCost);
                }
            }
        }

        public decimal? PercentageChange
        {
            get => Entity?.PercentageChange;
            set
            {
                if (Entity != null)
                {
                    // Nullable decimals compare by value and null equals null, so clearing an
                    // already empty percentage does not mark the row dirty.
                    if (!Equals(Entity.PercentageChange, value))
                    {
                        Entity.PercentageChange = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PercentageChange);
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Derives crew moves per year as twice the number of contracts that fit into 12 months.
        /// For example, a 6-month contract gives 12 / 6 * 2 = 4 moves. The check uses the incoming
        /// value, but the formula reads the ContractLength property.
        /// </summary>
        private void OnContractLengthChanging(ref int value)
        {
            // A negative length skips the recalculation and leaves CrewMoves as it was, while the
            // ContractLength setter still stores that length.
            if (value >= 0)
            {
                // Decimal arithmetic keeps the fraction, so a 5-month length gives 12 / 5 * 2 =
                // 4.8 moves rather than a whole number.
                CrewMoves = 12m / ContractLength * 2m;
            }
        }

        #endregion
    }
}
