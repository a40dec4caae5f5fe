/*
 * Wraps a CrewTransactionResponse entity for binding, exposing its fields through properties that
 * read from and write to the entity. Each setter works the same way: with no entity it does
 * nothing, a value that differs is written and marks the wrapper dirty through
 * AddConditionalIsDirty, and a change notification is raised whether or not the value differed.
 * PayItemType is read-only and derived only from IsDeduction.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Contracts.Custom.GrossPayroll;
    using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
    using EvraTo.Framework.Common.ViewModel;
    public class CrewTransactionResponseViewModel : BaseEntityWrapper<CrewTransactionResponse>
    {
        #region Properties

        /// <summary>
        /// Gets or sets TransactionDate
        /// </summary>
        public DateTime? TransactionDate
        {
            // Returns null rather than throwing when no entity is wrapped, so bindings show an
            // empty value.
            get { return this.Entity != null ? this.Entity.TransactionDate : null; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares the nullable values, so setting the same date again
                    // skips the dirty mark; two nulls count as equal.
                    if (!object.Equals(this.Entity.TransactionDate, value))
                    {
                        this.Entity.TransactionDate = value;
                        this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so bound controls refresh; it is
                    // skipped only when there is no entity.
                    this.RaisePropertyChanged(() => this.TransactionDate);
                }
            }
        }
        /// <summary>
        /// Gets or sets PayScaleItemName
        /// </summary>
        public string PayScaleItemName
        {
            get { return this.Entity != null ? this.Entity.PayScaleItemName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PayScaleItemName, value))
                    {
                        this.Entity.PayScaleItemName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PayScaleItemName);
                }
            }
        }
        /// <summary>
        /// Gets or sets IsDeduction
        /// </summary>
        public int? IsDeduction
        {
            // Held as a nullable int rather than a bool; PayItemType treats only zero as an
            // earning.
            get { return this.Entity != null ? this.Entity.IsDeduction : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDeduction, value))
                    {
                        this.Entity.IsDeduction = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsDeduction);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets TransactionAmount
        /// </summary>
        public decimal? TransactionAmount
        {
            get { return this.Entity != null ? this.Entity.TransactionAmount : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TransactionAmount, value))
                    {
                        this.Entity.TransactionAmount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TransactionAmount);
                }
            }
        }
        /// <summary>
        /// Gets or sets Currency
        /// </summary>
        public string Currency
        {
            get { return this.Entity != null ? this.Entity.Currency : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Currency, value))
                    {
                        this.Entity.Currency = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Currency);
                }
            }
        }
        /// <summary>
        /// Gets or sets TransactionType
        /// </summary>
        public string TransactionType
        {
            get { return this.Entity != null ? this.Entity.TransactionType : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TransactionType, value))
                    {
                        this.Entity.TransactionType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TransactionType);
                }
            }
        }
    
        

        /// <summary>
        /// Only an IsDeduction of exactly zero maps to the Earning description; null, 1 or any
        /// other value maps to Deductions, because a null int? compared with 0 is false. For
        /// example IsDeduction = null gives the Deductions description, and IsDeduction = 0 gives
        /// Earning.
        /// </summary>
        public string PayItemType { get
            {
                return this.IsDeduction == 0 ? EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(PayScaleItemType.Earning) : EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(PayScaleItemType.Deductions);
            }
        
        }
        #endregion

        /// <summary>
        /// Passes the entity and context straight to the base wrapper; this type registers no
        /// validation rules.
        /// </summary>
        public CrewTransactionResponseViewModel(CrewTransactionResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
