/*
 * Exposes the wrapped vessel budget line's nullable amount as a bindable property that writes
 * through to the entity and marks the wrapper dirty when the value changes.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
    using System;
    using System.Linq.Expressions;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Model.Finance;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    /// <summary>
    /// Wraps one vessel budget line; only the amount is editable here.
    /// </summary>
    public partial class FRVesBudgetDetailsViewModel : BaseEntityWrapper<FRVesBudgetDetails>
    {
        public decimal? Amount
        {
            get
            {
                // Reads as null when no entity is wrapped.
                return this.Entity?.Amount;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals treats two nulls as equal, so writing an unchanged value, null
                    // included, leaves the dirty state alone.
                    if (!System.Object.Equals(this.Entity.Amount, value))
                    {
                        this.Entity.Amount = value;
                        this.AddConditionalIsDirty();
                    }

                    // Notification fires even for an unchanged value, but a set with no entity
                    // does nothing at all.
                    RaisePropertyChanged<decimal?>(() => this.Amount);
                }
            }
        }
    }
}
