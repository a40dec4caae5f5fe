/*
 * Wraps a wages assumption detail so a screen can bind its rank, cost, wage scale and other ids.
 * Each property reads from and writes to the wrapped entity, yields null when no entity is
 * present, ignores assignments until one exists, and marks the entity dirty only when a value
 * really changes. PropertyChanged is raised on every assignment made while an entity exists, even
 * when the value is unchanged.
 */
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class WagesAssumptionDetailViewModel : BaseEntityWrapper<WagesAssumptionDetail>
    {
        public string RankId
        {
            // Null when no entity is wrapped, so bindings show empty instead of failing.
            get { return this.Entity is null ? null : this.Entity.RankId; }
            set
            {
                // Without an entity the assignment is dropped and no change event is raised.
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.RankId, value))
                    {
                        this.Entity.RankId = value;
                        // Reached only on a real change, so repeating the current id keeps the
                        // entity clean.
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal, so bound controls refresh either way.
                    RaisePropertyChanged(() => this.RankId);
                }
            }
        }


        public string CtsId
        {
            get { return this.Entity is null ? null : this.Entity.CtsId; }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.CtsId, value))
                    {
                        this.Entity.CtsId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CtsId);
                }
            }
        }

        /// <summary>
        /// The one numeric field; null means no cost has been entered.
        /// </summary>
        public decimal? Cost
        {
            get { return this.Entity is null ? null : this.Entity.Cost; }
            set
            {
                if (this.Entity is not null)
                {
                    // Decimal equality compares value, not scale: changing 1.0 to 1.00 counts as
                    // equal, so the entity is not marked dirty and keeps the old representation.
                    if (!Equals(this.Entity.Cost, value))
                    {
                        this.Entity.Cost = value;
                        this.AddConditionalIsDirty();
                    }
                    // A cost assigned before an entity exists is lost, since this whole block is
                    // skipped.
                    RaisePropertyChanged(() => this.Cost);
                }
            }
        }

        /// <summary>
        /// Same write-through pattern as the rank id.
        /// </summary>
        public string WageScaleDetailId
        {
            get { return this.Entity is null ? null : this.Entity.WageScaleDetailId; }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.WageScaleDetailId, value))
                    {
                        this.Entity.WageScaleDetailId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WageScaleDetailId);
                }
            }
        }

        /// <summary>
        /// Stored only as an id; nothing here checks it against the detail id.
        /// </summary>
        public string WageScaleCostId
        {
            get { return this.Entity is null ? null : this.Entity.WageScaleCostId; }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.WageScaleCostId, value))
                    {
                        this.Entity.WageScaleCostId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WageScaleCostId);
                }
            }
        }

        /// <summary>
        /// The last id follows the same dirty and notify rules as the rest.
        /// </summary>
        public string VmgId
        {
            get { return this.Entity is null ? null : this.Entity.VmgId; }
            set
            {
                if (this.Entity is not null)
                {
                    if (!Equals(this.Entity.VmgId, value))
                    {
                        this.Entity.VmgId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VmgId);
                }
            }
        }
    }
}
