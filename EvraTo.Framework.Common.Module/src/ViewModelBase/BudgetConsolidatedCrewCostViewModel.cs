/*
 * Wraps one consolidated crew cost record for binding and, while IsRequiredCostChanges is on,
 * keeps Cost in step with Rate and reports cost edits to an external callback. Setting Rate to a
 * new value calls OnRateChanged, which recomputes Cost as crew times days times rate. The Cost
 * setter then calls OnCostChanged, which passes this wrapper to OnCostPropertyChanged. Both steps
 * are skipped while IsRequiredCostChanges is false, and Cleanup drops the callback before the base
 * cleanup runs.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BudgetConsolidatedCrewCostViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.Budget.BudgetConsolidatedCrewCost>
    {
        /// <summary>
        /// This flag gates both the Rate-to-Cost recalculation and the Cost callback. It is a plain
        /// field, so changing it does not reach AddConditionalIsDirty.
        /// </summary>
        private Boolean _isRequiredCostChanges;

        /// <summary>
        /// This is a public delegate field rather than an event, so assigning it replaces any
        /// previous handler. It receives this wrapper after a Cost change while
        /// IsRequiredCostChanges is true.
        /// </summary>
        public Action<BudgetConsolidatedCrewCostViewModel> OnCostPropertyChanged;
        /// <summary>
        /// Clears the callback so this wrapper no longer holds a reference to its subscriber, then
        /// lets the base class run its own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (OnCostPropertyChanged != null)
            {
                OnCostPropertyChanged = null;
            }

            base.Cleanup();
        }
        
        /// <summary>
        /// Entity-backed setters skip the write and AddConditionalIsDirty when the value is equal,
        /// but still raise notification whenever an entity is present. With no entity they do
        /// nothing.
        /// </summary>
        public String ConsolidatedCrewCostId
        {
            get { return this.Entity?.ConsolidatedCrewCostId; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ConsolidatedCrewCostId, value))
                    {
                        this.Entity.ConsolidatedCrewCostId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ConsolidatedCrewCostId);
                }
            }
        }

        /// <summary>
        /// On a real change, AddConditionalIsDirty runs before OnRateChanged. Any Cost
        /// recalculation, its dirty call and its callback therefore all happen before the Rate
        /// notification is raised.
        /// </summary>
        public Decimal? Rate
        {
            get { return this.Entity?.Rate; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Rate, value))
                    {
                        this.Entity.Rate = value;
                        AddConditionalIsDirty();
                        OnRateChanged();
                    }

                    RaisePropertyChanged(() => Rate);
                }
            }
        }

        /// <summary>
        /// Changing NumberOfCrew or NumberOfDays does not recompute Cost. Only a Rate change
        /// triggers the calculation, so Cost keeps its previous figure until Rate is set to a
        /// different value.
        /// </summary>
        public Int32? NumberOfCrew
        {
            get { return this.Entity?.NumberOfCrew; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.NumberOfCrew, value))
                    {
                        this.Entity.NumberOfCrew = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NumberOfCrew);
                }
            }
        }

        public String Remark
        {
            get { return this.Entity?.Remark; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Remark, value))
                    {
                        this.Entity.Remark = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Remark);
                }
            }
        }

        public String ViewId
        {
            get { return this.Entity?.ViewId; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ViewId, value))
                    {
                        this.Entity.ViewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ViewId);
                }
            }
        }

        public String AccountId
        {
            get { return this.Entity?.AccountId; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AccountId, value))
                    {
                        this.Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountId);
                }
            }
        }

        public Int32? NumberOfDays
        {
            get { return this.Entity?.NumberOfDays; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.NumberOfDays, value))
                    {
                        this.Entity.NumberOfDays = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => NumberOfDays);
                }
            }
        }

        public String BudgetOptionId
        {
            get { return this.Entity?.BudgetOptionId; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.BudgetOptionId, value))
                    {
                        this.Entity.BudgetOptionId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetOptionId);
                }
            }
        }

        /// <summary>
        /// Without an entity, BudgetYear reads as 0, and IsAssumption and IsCostDifferent read as
        /// false.
        /// </summary>
        public Int32 BudgetYear
        {
            get { return this.Entity?.BudgetYear ?? 0; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.BudgetYear, value))
                    {
                        this.Entity.BudgetYear = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BudgetYear);
                }
            }
        }

        public Boolean IsAssumption
        {
            get { return this.Entity?.IsAssumption ?? false; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsAssumption, value))
                    {
                        this.Entity.IsAssumption = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsAssumption);
                }
            }
        }

        public Boolean IsCostDifferent
        {
            get { return this.Entity?.IsCostDifferent ?? false; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IsCostDifferent, value))
                    {
                        this.Entity.IsCostDifferent = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCostDifferent);
                }
            }
        }

        /// <summary>
        /// Cost is reached both from direct edits and from OnRateChanged. An unchanged value,
        /// including a recalculated cost equal to the current one, makes no dirty call and no
        /// callback.
        /// </summary>
        public Decimal? Cost
        {
            get { return this.Entity?.Cost; }

            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Cost, value))
                    {
                        this.Entity.Cost = value;
                        AddConditionalIsDirty();
                        OnCostChanged();
                    }

                    RaisePropertyChanged(() => Cost);
                }
            }
        }

        /// <summary>
        /// A null crew count, day count or rate each counts as 0, so any missing factor yields a
        /// Cost of 0. For example, 3 crew for 10 days at rate 150 gives 3 * 10 * 150 = 4500.
        /// </summary>
        private void OnRateChanged()
        {
            if (IsRequiredCostChanges)
            {
                Cost = (NumberOfCrew.GetValueOrDefault() * NumberOfDays.GetValueOrDefault() * Rate.GetValueOrDefault());
            }
        }

        /// <summary>
        /// The callback fires only when a handler is set and IsRequiredCostChanges is true. A cost
        /// change with the flag off is stored on the entity but not reported.
        /// </summary>
        private void OnCostChanged()
        {
            if (OnCostPropertyChanged != null && IsRequiredCostChanges)
            {
                OnCostPropertyChanged(this);
            }
        }

        /// <summary>
        /// Setting this flag does not recompute Cost by itself. The new setting takes effect from
        /// the next Rate or Cost change.
        /// </summary>
        public Boolean IsRequiredCostChanges
        {
            get { return _isRequiredCostChanges; }
            set
            {
                _isRequiredCostChanges = value;
                RaisePropertyChanged(() => IsRequiredCostChanges);
            }
        }
    }
}
