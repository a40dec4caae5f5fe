/*
 * Wraps a bank file detail entity, exposing Amount and GeneratedOn as bindable properties that
 * forward to Entity. Each setter runs its changing hook and compares values. On a real change it
 * writes the value, marks the wrapper dirty and calls its changed hook, then it raises
 * PropertyChanged. With no Entity, a set is ignored.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll
{
    public partial class BankFileDetailViewModel : BaseEntityWrapper<BankFileDetail>
    {
        /// <summary>
        /// Get and set Amount.
        /// </summary>
        public decimal Amount
        {
            get
            {
                // A missing Entity reads as 0 because Amount is non-nullable.
                return this.Entity?.Amount ?? decimal.Zero;
            }

            set
            {
                if (this.Entity != null)
                {
                    OnAmountChanging(ref value);
                    // Setting the current value again skips the write, the dirty flag and
                    // OnAmountChanged, but PropertyChanged below still fires.
                    if (!object.Equals(this.Entity.Amount, value))
                    {
                        this.Entity.Amount = value;
                        AddConditionalIsDirty();
                        OnAmountChanged();
                    }
                    RaisePropertyChanged(() => this.Amount);
                }
            }

        }

        /// <summary>
        /// Get and set GeneratedOn.
        /// </summary>
        public DateTime? GeneratedOn
        {
            get
            {
                // Null when either Entity or its GeneratedOn is null.
                return this.Entity?.GeneratedOn;
            }

            set
            {
                if (this.Entity != null)
                {
                    OnGeneratedOnChanging(ref value);
                    if (!object.Equals(this.Entity.GeneratedOn, value))
                    {
                        this.Entity.GeneratedOn = value;
                        AddConditionalIsDirty();
                        OnGeneratedOnChanged();
                    }
                    RaisePropertyChanged(() => this.GeneratedOn);
                }
            }

        }

    }
}
