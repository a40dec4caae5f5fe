/*
 * Wraps a FundDetAnalysisRes entity so its requested, received and remaining amounts and its
 * closed percentage can be bound and edited, and derives a pending percentage from two of those
 * amounts. Each editable property reads straight from the entity and writes back to it. A setter
 * does nothing at all when no entity is wrapped. Otherwise it stores the value and calls
 * AddConditionalIsDirty only when the value differs, and it raises a change notification on every
 * assignment, including one that repeats the current value.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    using System;
    using System.Linq.Expressions;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.ViewModel;
    public class FundDetAnalysisResViewModel : BaseEntityWrapper<FundDetAnalysisRes>
    {
        private decimal? _pendingPercentage;

        public decimal? RequestedAmt
        {
            get
            {
                return this.Entity?.RequestedAmt;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals on boxed decimals compares numeric value and ignores scale, so
                    // assigning 5.00 over a stored 5.0 counts as unchanged and is not written.
                    // Assigning null over null is also treated as no change.
                    if (!System.Object.Equals(this.Entity.RequestedAmt, value))
                    {
                        this.Entity.RequestedAmt = value;
                        this.AddConditionalIsDirty();
                    }

                    // The notification sits outside the equality check, so bound views are
                    // refreshed even when nothing changed.
                    RaisePropertyChanged<decimal?>(() => this.RequestedAmt);
                }
            }
        }

        public decimal? ReceivedAmt
        {
            get
            {
                return this.Entity?.ReceivedAmt;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.ReceivedAmt, value))
                    {
                        this.Entity.ReceivedAmt = value;
                        this.AddConditionalIsDirty();
                    }

                    // Like the other amounts, ReceivedAmt is not used in PendingPercentage, so
                    // changing it leaves that percentage as it was.
                    RaisePropertyChanged<decimal?>(() => this.ReceivedAmt);
                }
            }
        }

        public decimal? RemainingAmt
        {
            get
            {
                return this.Entity?.RemainingAmt;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.RemainingAmt, value))
                    {
                        this.Entity.RemainingAmt = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<decimal?>(() => this.RemainingAmt);
                }
            }
        }

        /// <summary>
        /// Derived from the entity, not stored: the setter only keeps a private field and never
        /// changes what is read back.
        /// </summary>
        public decimal? PendingPercentage
        {
            get
            {
                var hundible = 100;
                // The zero check stops the decimal division below from throwing
                // DivideByZeroException.
                if (this.Entity != null && this.Entity.RequestedAmt != null && this.Entity.RequestedAmt != 0)
                {
                    // Remaining over requested, times 100; for example 250 remaining of 1000
                    // requested gives 25. A null remaining gives null, and a zero requested amount
                    // gives null as well.
                    var value = this.Entity.RemainingAmt / this.Entity.RequestedAmt;
                    // Nothing clamps the result, so 1500 remaining of 1000 requested gives 150,
                    // and a negative remaining amount gives a negative percentage.
                    return value * hundible;
                }
                else
                {
                    return null;
                }
            }
            set { this._pendingPercentage = value; }
        }

        public decimal? FRClosedPercentage
        {
            get
            {
                return this.Entity?.FRClosedPercentage;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.FRClosedPercentage, value))
                    {
                        this.Entity.FRClosedPercentage = value;
                        // FRClosedPercentage is stored on the entity as given, unlike
                        // PendingPercentage, which is computed.
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<decimal?>(() => this.FRClosedPercentage);
                }
            }
        }
    }
}
