/*
 * Wraps one RechargeRecoveryInvoiceDetail line in bindable properties that read and write straight
 * through to the held Entity. Getters return null or the type's default when no entity is held;
 * setters then do nothing. A setter writes only when Object.Equals finds the value changed, calls
 * AddConditionalIsDirty after such a write, and raises a notification on every assignment. The
 * constructors funnel into two base calls: one wraps a supplied entity, the other creates a new
 * RechargeRecoveryInvoiceDetail, and both default isStartMarkingDirty to true when the caller does
 * not give it.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Value-type properties here (Int32, Decimal, DateTime) are not nullable, so a missing entity
    /// and an entity holding the default read the same.
    /// </summary>
    public class RechargeRecoveryInvoiceDetailViewModel : BaseEntityWrapper<RechargeRecoveryInvoiceDetail>
    {
        /// <summary>
        /// Gets or sets the InvoiceVoucherNumber
        /// </summary>
        public String InvoiceVoucherNumber
        {
            // Returns null with no entity, so a blank voucher number may mean either case.
            get { return this.Entity != null ? this.Entity.InvoiceVoucherNumber : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.InvoiceVoucherNumber, value))
                    {
                        this.Entity.InvoiceVoucherNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceVoucherNumber);
                }
            }
        }
        /// <summary>
        /// Gets or sets the InvoiceDetailRecordNumber
        /// </summary>
        public Int32 InvoiceDetailRecordNumber
        {
            // Reads 0 when no entity is held, the same as a stored record number of 0.
            get { return this.Entity != null ? this.Entity.InvoiceDetailRecordNumber : default; }
            set
            {
                if (this.Entity != null)
                {
                    // Boxed ints compare by value, so rewriting the same record number skips
                    // AddConditionalIsDirty.
                    if (!Object.Equals(this.Entity.InvoiceDetailRecordNumber, value))
                    {
                        this.Entity.InvoiceDetailRecordNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceDetailRecordNumber);
                }
            }
        }
        /// <summary>
        /// Gets or sets the AccountCode
        /// </summary>
        public String AccountCode
        {
            get { return this.Entity != null ? this.Entity.AccountCode : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.AccountCode, value))
                    {
                        this.Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountCode);
                }
            }
        }
        /// <summary>
        /// Gets or sets the DetailCurrencyId
        /// </summary>
        public String DetailCurrencyId
        {
            get { return this.Entity != null ? this.Entity.DetailCurrencyId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DetailCurrencyId, value))
                    {
                        this.Entity.DetailCurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DetailCurrencyId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the DetailCurrencyAmount
        /// </summary>
        public Decimal DetailCurrencyAmount
        {
            // With no entity this reads 0, which a screen cannot tell from a real zero amount.
            get { return this.Entity != null ? this.Entity.DetailCurrencyAmount : default; }
            set
            {
                if (this.Entity != null)
                {
                    // Decimal equality ignores trailing zeros: with 25.5 stored, assigning 25.50
                    // is equal, so the entity keeps 25.5 and nothing is marked dirty.
                    if (!Object.Equals(this.Entity.DetailCurrencyAmount, value))
                    {
                        this.Entity.DetailCurrencyAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DetailCurrencyAmount);
                }
            }
        }
        /// <summary>
        /// Gets or sets the DetailCurrencyBaseAmount
        /// </summary>
        public Decimal DetailCurrencyBaseAmount
        {
            get { return this.Entity != null ? this.Entity.DetailCurrencyBaseAmount : default; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DetailCurrencyBaseAmount, value))
                    {
                        this.Entity.DetailCurrencyBaseAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DetailCurrencyBaseAmount);
                }
            }
        }
        /// <summary>
        /// Gets or sets the DetailLineDescription
        /// </summary>
        public String DetailLineDescription
        {
            get { return this.Entity != null ? this.Entity.DetailLineDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.DetailLineDescription, value))
                    {
                        this.Entity.DetailLineDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DetailLineDescription);
                }
            }
        }
        /// <summary>
        /// Gets or sets the DateEntered
        /// </summary>
        public DateTime DateEntered
        {
            // Reads DateTime.MinValue when no entity is held.
            get { return this.Entity != null ? this.Entity.DateEntered : default; }
            set
            {
                if (this.Entity != null)
                {
                    // Equality compares ticks and ignores Kind, so a value differing only in Kind
                    // is not written and the stored Kind stays.
                    if (!Object.Equals(this.Entity.DateEntered, value))
                    {
                        this.Entity.DateEntered = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DateEntered);
                }
            }
        }
        /// <summary>
        /// Gets or sets the InvoiceDetailRechargeId
        /// </summary>
        public String InvoiceDetailRechargeId
        {
            // Ids here are compared ordinally and case-sensitively by the setter below.
            get { return this.Entity != null ? this.Entity.InvoiceDetailRechargeId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.InvoiceDetailRechargeId, value))
                    {
                        this.Entity.InvoiceDetailRechargeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InvoiceDetailRechargeId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the GeneralLedgerTransactionId
        /// </summary>
        public String GeneralLedgerTransactionId
        {
            get { return this.Entity != null ? this.Entity.GeneralLedgerTransactionId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.GeneralLedgerTransactionId, value))
                    {
                        this.Entity.GeneralLedgerTransactionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GeneralLedgerTransactionId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the GLTransactionRecoveryDetailId
        /// </summary>
        public String GLTransactionRecoveryDetailId
        {
            get { return this.Entity != null ? this.Entity.GLTransactionRecoveryDetailId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.GLTransactionRecoveryDetailId, value))
                    {
                        this.Entity.GLTransactionRecoveryDetailId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GLTransactionRecoveryDetailId);
                }
            }
        }

        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true, so
        /// wrapping an existing entity without saying otherwise uses true.
        /// </summary>
        public RechargeRecoveryInvoiceDetailViewModel(RechargeRecoveryInvoiceDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the caller's entity and passes false as the third base argument; only the
        /// constructor that creates a new entity passes true there.
        /// </summary>
        public RechargeRecoveryInvoiceDetailViewModel(RechargeRecoveryInvoiceDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains with isStartMarkingDirty true to the constructor that builds a fresh
        /// RechargeRecoveryInvoiceDetail, so each call gets its own new entity instance.
        /// </summary>
        public RechargeRecoveryInvoiceDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new RechargeRecoveryInvoiceDetail.
        /// </summary>
        public RechargeRecoveryInvoiceDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RechargeRecoveryInvoiceDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public RechargeRecoveryInvoiceDetailViewModel()
        {
        }
    }
}
