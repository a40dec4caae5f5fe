/*
 * Wraps a fund request payment-detail entity for data binding by forwarding each property to the
 * wrapped Entity, rounding monetary amounts to two decimals and flagging changes through
 * AddConditionalIsDirty. While Entity is null, getters return null and setters do nothing. Any set
 * raises PropertyChanged, even when the value is unchanged. Validation rules for the date and the
 * amount are registered through AddPropertyValidation.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
public class FunReqDetRecPaymentDetailsViewModel : BaseEntityWrapper<FunReqDetRecPaymentDetails>
{
        #region Public Properties
        public decimal? Amount
        {
            get { return this.Entity == null ? null : this.Entity.Amount; }
            set
            {
                if (this.Entity != null)
                {
                    // The comparison uses the unrounded input, so setting 10.004 while 10.00 is
                    // stored marks the wrapper dirty even though the stored value stays 10.00.
                    if (!Object.Equals(this.Entity.Amount, value))
                    {
                        // Math.Round on a decimal uses banker's rounding by default, so 2.345 is
                        // stored as 2.34.
                        this.Entity.Amount = value.HasValue ? Math.Round(value.Value, 2) : null;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Amount);
                }
            }
        }
        public DateTime? ReceivedOn
        {
            get { return this.Entity == null ? null : this.Entity.ReceivedOn; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ReceivedOn, value))
                    {
                        this.Entity.ReceivedOn = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ReceivedOn);
                }
            }
        }
        public int? VoucherNumber
        {
            get { return this.Entity == null ? null : this.Entity.VoucherNumber; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VoucherNumber, value))
                    {
                        this.Entity.VoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VoucherNumber);
                }
            }
        }

        public decimal? AmountUSD
        {
            get { return this.Entity == null ? null : this.Entity.AmountUSD; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AmountUSD, value))
                    {
                        // Unlike Amount, a null input is stored as 0, so clearing AmountUSD leaves
                        // 0.00 rather than null.
                        this.Entity.AmountUSD = Math.Round(value ?? 0, 2);
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.AmountUSD);
                }
            }
        }

       
        #endregion
        #region Methods
        void AddValidationRule()
        {
            // Returning null signals that the date passes.
            this.AddPropertyValidation(() => this.ReceivedOn, () =>
            {
                return (this.ReceivedOn == null) ? "Date is missing." : null;
            });

            this.AddPropertyValidation(() => this.Amount, () =>
            {
                string errorMessage = string.Empty;
                if (this.Amount == null || this.Amount == null)
                {
                    errorMessage = "Amount is missing.";
                }
                // Lifted comparisons with null yield false, so a null Amount keeps the missing
                // message, while an amount of 0 or -5 replaces it with this one.
                if (this.Amount <= 0 || this.Amount < 0)
                {
                    errorMessage = "Amount cannot be less than or equal to 0.";
                }
                return errorMessage;
            });
        }
        #endregion
    }
}
