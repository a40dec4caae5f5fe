/*
 * Wraps a PurchaseLedgerGroupInvoiceDetail so its fields can be read and edited through bindable
 * properties. Each property reads through to the wrapped Entity and falls back to null or the
 * type's default when no entity is held. Each setter writes to the entity only when the new value
 * differs, calls AddConditionalIsDirty after a real change, and then raises a change notification
 * whether or not anything changed. No state lives here beyond the Entity held by
 * BaseEntityWrapper, so the view model and the entity always agree on every value.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The wrapped entity type fixes the shape of every property below: each one maps to a member
    /// of PurchaseLedgerGroupInvoiceDetail with the same name and type.
    /// </summary>
    public class PurchaseLedgerGroupInvoiceDetailViewModel : BaseEntityWrapper<PurchaseLedgerGroupInvoiceDetail>
    {
        /// <summary>
        /// Leaves Entity to whatever the base default constructor sets; the null checks in every
        /// accessor keep reads and writes from failing if it is null.
        /// </summary>
        public PurchaseLedgerGroupInvoiceDetailViewModel()
        {
        }

        /// <summary>
        /// Hands entity and context to the two-argument base constructor unchanged, unlike the
        /// sibling view models in this folder, which pass extra flags.
        /// </summary>
        public PurchaseLedgerGroupInvoiceDetailViewModel(PurchaseLedgerGroupInvoiceDetail entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>
        /// Gets or sets the SupplierId
        /// </summary>
        public String SupplierId
        {
            // With no entity this returns null, so a bound field shows empty rather than throwing.
            get { return this.Entity != null ? this.Entity.SupplierId : null; }
            set
            {
                // A write made while no entity is held is dropped silently and raises no
                // notification.
                if (this.Entity != null)
                {
                    // For strings Object.Equals is an ordinal, case-sensitive comparison:
                    // replacing "abc" with "ABC" counts as a change and reaches
                    // AddConditionalIsDirty, while null and "" also count as different.
                    if (!Object.Equals(this.Entity.SupplierId, value))
                    {
                        this.Entity.SupplierId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was equal, so listeners hear about every
                    // assignment, not only real changes.
                    RaisePropertyChanged(() => this.SupplierId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the CoyName
        /// </summary>
        public String CoyName
        {
            get { return this.Entity != null ? this.Entity.CoyName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CoyName, value))
                    {
                        this.Entity.CoyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CoyName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the SupplierName
        /// </summary>
        public String SupplierName
        {
            get { return this.Entity != null ? this.Entity.SupplierName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.SupplierName, value))
                    {
                        this.Entity.SupplierName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.SupplierName);
                }
            }
        }
        /// <summary>
        /// Gets or sets the NoOfInvoices
        /// </summary>
        public Int32 NoOfInvoices
        {
            // Returns 0 both when no entity is held and when the entity holds 0; callers cannot
            // tell the two cases apart from this value.
            get { return this.Entity != null ? this.Entity.NoOfInvoices : default; }
            set
            {
                if (this.Entity != null)
                {
                    // Both ints are boxed and compared by value, so assigning the same count again
                    // leaves the dirty state untouched.
                    if (!Object.Equals(this.Entity.NoOfInvoices, value))
                    {
                        this.Entity.NoOfInvoices = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NoOfInvoices);
                }
            }
        }
        /// <summary>
        /// Gets or sets the Currency
        /// </summary>
        public String Currency
        {
            get { return this.Entity != null ? this.Entity.Currency : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Currency, value))
                    {
                        this.Entity.Currency = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Currency);
                }
            }
        }
        /// <summary>
        /// Gets or sets the TotalAmount
        /// </summary>
        public Decimal? TotalAmount
        {
            // Unlike the non-nullable properties, a missing entity yields null here, the same as a
            // stored null.
            get { return this.Entity != null ? this.Entity.TotalAmount : default(Decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    // Decimal equality ignores scale: if 1.0 is stored, assigning 1.00 compares
                    // equal, so the entity keeps 1.0 and nothing is marked dirty.
                    if (!Object.Equals(this.Entity.TotalAmount, value))
                    {
                        this.Entity.TotalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalAmount);
                }
            }
        }
        /// <summary>
        /// Gets or sets the TotalBaseAmount
        /// </summary>
        public Decimal? TotalBaseAmount
        {
            get { return this.Entity != null ? this.Entity.TotalBaseAmount : default(Decimal?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.TotalBaseAmount, value))
                    {
                        this.Entity.TotalBaseAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalBaseAmount);
                }
            }
        }
        /// <summary>
        /// Gets or sets the LastPaymentDate
        /// </summary>
        public DateTime? LastPaymentDate
        {
            get { return this.Entity != null ? this.Entity.LastPaymentDate : default(DateTime?); }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs from the
                    // stored one only in Kind counts as equal and the stored Kind is kept.
                    if (!Object.Equals(this.Entity.LastPaymentDate, value))
                    {
                        this.Entity.LastPaymentDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LastPaymentDate);
                }
            }
        }
    }
}
