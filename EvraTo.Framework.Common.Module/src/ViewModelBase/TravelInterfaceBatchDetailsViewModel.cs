/*
 * Wraps a TravelInterfaceBatchDetails record, exposing TravelVoucher, InhVoucher, InvoiceNo,
 * GltId, Currency, Account and two amounts as properties that read and write the inherited Entity.
 * Each setter writes and calls AddConditionalIsDirty only when object.Equals reports a change. It
 * raises a change notification whenever an entity is present. With no entity, getters return null
 * and setters are ignored.
 */
using System;

using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// No constructor is declared, so instances come only from the implicit parameterless one and
    /// depend on the base class for their entity.
    /// </summary>
    public class TravelInterfaceBatchDetailsViewModel : BaseEntityWrapper<TravelInterfaceBatchDetails>
    {
        /// <summary>
        /// Strings compare ordinally, so a trailing space or a change of letter case counts as a
        /// change and marks the wrapper dirty.
        /// </summary>
        public string TravelVoucher
        {
            get { return Entity == null ? null : Entity.TravelVoucher; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TravelVoucher, value))
                    {
                        Entity.TravelVoucher = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TravelVoucher);
                }
            }
        }

        public string InhVoucher
        {
            get { return Entity == null ? null : Entity.InhVoucher; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InhVoucher, value))
                    {
                        Entity.InhVoucher = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InhVoucher);
                }
            }
        }

        public string InvoiceNo
        {
            get { return Entity == null ? null : Entity.InvoiceNo; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvoiceNo, value))
                    {
                        Entity.InvoiceNo = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceNo);
                }
            }
        }

        public string GltId
        {
            get { return Entity == null ? null : Entity.GltId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GltId, value))
                    {
                        Entity.GltId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GltId);
                }
            }
        }

        /// <summary>
        /// Stored as given, with no trimming or case change; "usd" and "USD" are different values
        /// here.
        /// </summary>
        public string Currency
        {
            get { return Entity == null ? null : Entity.Currency; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }

        public string Account
        {
            get { return Entity == null ? null : Entity.Account; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Account, value))
                    {
                        Entity.Account = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Account);
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores trailing zeros, so writing 10.50 over a stored 10.5 is treated
        /// as no change and the entity keeps 10.5. Moving between null and a number always counts
        /// as a change.
        /// </summary>
        public decimal? Amount
        {
            get { return Entity == null ? default(decimal?) : Entity.Amount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised after the write, so a listener that reads Amount in its handler sees
                    // the new value.
                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        /// <summary>
        /// Set on its own, independently of Amount; this wrapper does not derive either amount from
        /// the other.
        /// </summary>
        public decimal? BaseAmountUsd
        {
            get { return Entity == null ? default(decimal?) : Entity.BaseAmountUsd; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BaseAmountUsd, value))
                    {
                        Entity.BaseAmountUsd = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseAmountUsd);
                }
            }
        }

    }
}
