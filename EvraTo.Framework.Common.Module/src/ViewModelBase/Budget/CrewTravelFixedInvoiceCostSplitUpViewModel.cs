/*
 * Wraps one crew travel cost split-up row for a grid and lets owners react to its changes through
 * events. The Cost setter writes the value to the entity, marks the row dirty and raises
 * CostChanged with this instance before the usual property notification. The other properties
 * forward to the entity with dirty tracking only. Cleanup detaches every subscriber from both
 * events before the base cleanup runs, so the row no longer holds references to its listeners.
 */
using System;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Budget
{
    public partial class CrewTravelFixedInvoiceCostSplitUpViewModel : BaseEntityWrapper<CrewTravelFixedInvoiceCostSplitUp>, IColumnCell
    {
        #region Public Event
        /// <summary>
        /// Raised with the changed row itself, so a single handler shared by many rows can tell
        /// which one changed.
        /// </summary>
        public event Action<CrewTravelFixedInvoiceCostSplitUpViewModel> CostChanged;

        public event Action<CrewTravelFixedInvoiceCostSplitUpViewModel> SummaryTotalAnnualChanged;


        #endregion

        #region Private Variable

        private decimal _total;
        private decimal _montlytotal;
        private bool _isDeleted;

        #endregion

        #region Properties
        /// <summary>
        /// Budget Crew List Rank Mapping.
        /// </summary>
        public int? RankSortOrder
        {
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
                    // CostChanged fires only on a real change, not when the same cost is assigned
                    // again.
                    if (!Equals(Entity.Cost, value))
                    {
                        Entity.Cost = value;
                        AddConditionalIsDirty();
                        // Raised after the entity and dirty flag are updated, so handlers that
                        // read this row see the new cost.
                        OnCostChanged();
                    }

                    RaisePropertyChanged(() => Cost);
                }
            }
        }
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
                    if (!Equals(Entity.PercentageChange, value))
                    {
                        Entity.PercentageChange = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PercentageChange);
                }
            }
        }


        public decimal CtsSortOrder
        {
            get => Entity != null ? Entity.CtsSortOrder : default(decimal);
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CtsSortOrder, value))
                    {
                        Entity.CtsSortOrder = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CtsSortOrder);
                }
            }
        }
        #endregion



        #region  Event
        private void OnCostChanged()
        {
            // Skipped when no handler is attached, which avoids invoking a null delegate.
            if (CostChanged != null)
            {
                CostChanged(this);
            }
        }

        private void OnSummaryTotalAnnualChanged()
        {
            if (SummaryTotalAnnualChanged != null)
            {
                SummaryTotalAnnualChanged(this);
            }
        }

        #endregion


        #region Cleanup
        public override void Cleanup()
        {
            if (CostChanged != null)
            {
                // GetInvocationList returns a snapshot array, so removing handlers inside the loop
                // does not disturb the iteration.
                foreach (Action<CrewTravelFixedInvoiceCostSplitUpViewModel> Delegate in CostChanged.GetInvocationList())
                {
                    CostChanged -= Delegate;
                }
                CostChanged = null;
            }

            if (SummaryTotalAnnualChanged != null)
            {
                foreach (Action<CrewTravelFixedInvoiceCostSplitUpViewModel> Delegate in SummaryTotalAnnualChanged.GetInvocationList())
                {
                    SummaryTotalAnnualChanged -= Delegate;
                }
                SummaryTotalAnnualChanged = null;
            }

            // Runs last, after both events have been emptied.
            base.Cleanup();
        }
        #endregion
    }
}
