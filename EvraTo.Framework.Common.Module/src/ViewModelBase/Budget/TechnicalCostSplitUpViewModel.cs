/*
 * Exposes a split-up record's cost amounts as non-nullable values for binding and adds
 * cross-property notifications. Getters return 0 when no Entity is wrapped, so a missing record
 * reads like a zero amount. Setters write through only on a real change and call
 * AddConditionalIsDirty. For UnitCost, PreviousBudgetCost and ActualsAmount they also run a change
 * hook before raising their own notification. OnInitialised turns a blank DescriptionDetails into
 * null.
 */
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Budget
{
    public partial class TechnicalCostSplitUpViewModel : BaseEntityWrapper<TechnicalCostSplitUp>
    {
        public decimal OperationalCost
        {
            // Returns 0 instead of null because the type is plain decimal. With no Entity, writes
            // are discarded, so the value read back stays 0.
            get { return Entity != null ? Entity.OperationalCost : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OperationalCost, value))
                    {
                        Entity.OperationalCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OperationalCost);
                }
            }
        }

        public decimal Cost
        {
            get { return Entity != null ? Entity.Cost : 0; }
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

        public decimal UnitCost
        {
            get { return Entity != null ? Entity.UnitCost : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnitCost, value))
                    {
                        Entity.UnitCost = value;
                        AddConditionalIsDirty();
                        // Runs after the entity is updated and AddConditionalIsDirty is called,
                        // but before UnitCost's own notification. Quantity's notification
                        // therefore goes out first, with the entity already holding the new value.
                        OnUnitCostChanged();
                    }
                    RaisePropertyChanged(() => UnitCost);
                }
            }
        }

        public decimal PreviousBudgetCost
        {
            get { return Entity != null ? Entity.PreviousBudgetCost : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PreviousBudgetCost, value))
                    {
                        Entity.PreviousBudgetCost = value;
                        AddConditionalIsDirty();
                        // The hook runs only when the value actually changed. Re-entering the same
                        // PreviousBudgetCost raises the notification but skips the hook.
                        OnPreviousBudgetCostChanged();
                    }
                    RaisePropertyChanged(() => PreviousBudgetCost);
                }
            }
        }

        /// <summary>
        /// This double is compared through Equals, so 0.0 and -0.0 count as equal, as does NaN
        /// against a stored NaN. Neither case triggers a write.
        /// </summary>
        public double TemplateLevel
        {
            get { return Entity != null ? Entity.TemplateLevel : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TemplateLevel, value))
                    {
                        Entity.TemplateLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateLevel);
                }
            }
        }

        public decimal BudgetSummaryCost
        {
            get { return Entity != null ? Entity.BudgetSummaryCost : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.BudgetSummaryCost, value))
                    {
                        Entity.BudgetSummaryCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BudgetSummaryCost);
                }
            }
        }

        public decimal ActualsAmount
        {
            get { return Entity != null ? Entity.ActualsAmount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ActualsAmount, value))
                    {
                        Entity.ActualsAmount = value;
                        AddConditionalIsDirty();
                        OnActualsAmountChanged();
                    }
                    RaisePropertyChanged(() => ActualsAmount);
                }
            }
        }
        private void OnInitialised()
        {
            if (Entity != null)
            {
                // Both empty and whitespace-only text, for example three spaces, become null.
                // Non-blank text is kept as is, including its surrounding spaces.
                if (string.IsNullOrWhiteSpace(Entity.DescriptionDetails))
                {
                    Entity.DescriptionDetails = null;
                }
            }
        }

        /// <summary>
        /// OnQuantityChanged and OnUnitCostChanged only raise notifications for each other's
        /// property and assign nothing. A change to one therefore refreshes both bindings without
        /// looping back into a setter.
        /// </summary>
        private void OnQuantityChanged()
        {
            RaisePropertyChanged(() => UnitCost);
            OnPropertyChanged();
        }

        private void OnUnitCostChanged()
        {
            RaisePropertyChanged(() => Quantity);
            OnPropertyChanged();
        }
    }
}
