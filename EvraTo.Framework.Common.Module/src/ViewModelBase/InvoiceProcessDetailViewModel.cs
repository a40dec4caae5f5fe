/*
 * Wraps one InvoiceProcessDetail so its fields can be bound and edited. Every property reads
 * straight through to the wrapped entity and keeps no copy of its own. When no entity is attached,
 * reads fall back to null, zero or false. Every setter works in the same order: it updates the
 * entity, then marks the wrapper dirty, then raises the change notification, so a listener
 * reacting to the notification already sees the new value and dirty state. No property reads or
 * writes another, so callers may set them in any order.
 */
using System;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Exposes the order amounts beside the invoice amounts for goods, freight and packaging, plus
    /// dispute and limit flags, so a view can compare an invoice with its purchase order.
    /// </summary>
    public class InvoiceProcessDetailViewModel : BaseEntityWrapper<InvoiceProcessDetail>
    {
        /// <summary>
        /// Wraps an existing entity. It differs from the other constructor only in passing false
        /// instead of true as the first of the three base flags; the other two flags are true in
        /// both.
        /// </summary>
        public InvoiceProcessDetailViewModel(InvoiceProcessDetail entity, EvraTo.Framework.Common.Services.INavigationContext context) : base(entity, context, false, true, true) { }

        /// <summary>
        /// Builds the wrapper around a new, empty InvoiceProcessDetail, so every string and
        /// nullable property starts null and every amount and flag starts at its type default.
        /// </summary>
        public InvoiceProcessDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context) : base(new InvoiceProcessDetail(), context, true, true, true) { }

        #region Properties

        /// <summary>
        /// Null and empty are different values here, so changing null to an empty string stores it
        /// and marks the wrapper dirty.
        /// </summary>
        public string AccountingCompanyId
        {
            get
            {
                return this.Entity?.AccountingCompanyId;
            }

            // A write to a wrapper with no entity is dropped without any signal: nothing is
            // stored, nothing is marked dirty, no notification is raised, and the getter keeps
            // returning null.
            set
            {
                if (this.Entity != null)
                {
                    // Strings compare by value through object.Equals, so setting an equal but
                    // separate string instance does not mark the wrapper dirty.
                    if (!object.Equals(this.Entity.AccountingCompanyId, value))
                    {
                        this.Entity.AccountingCompanyId = value;

                        this.AddConditionalIsDirty();
                    }

                    // This is raised even when the value was equal and nothing was marked dirty,
                    // so bound views refresh on every set while an entity is attached.
                    this.RaisePropertyChanged(() => this.AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// OrderNumber is stored as free text, with no format or length check in this class.
        /// </summary>
        public string OrderNumber
        {
            get
            {
                return this.Entity?.OrderNumber;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderNumber, value))
                    {
                        this.Entity.OrderNumber = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderNumber);
                }
            }
        }

        /// <summary>
        /// This is the order side of the goods comparison, and InvoiceGoodsAmount is the invoice
        /// side. The wrapper only stores both values and computes no difference between them.
        /// </summary>
        public decimal OrderGoodsAmount
        {
            get
            {
                // Each amount reads as 0 when no entity is attached, so a detached row shows zeros
                // instead of blanks.
                return this.Entity?.OrderGoodsAmount ?? 0;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Boxed decimals compare by value, so 1.0m and 1.00m count as equal and do not
                    // mark the wrapper dirty.
                    if (!object.Equals(this.Entity.OrderGoodsAmount, value))
                    {
                        this.Entity.OrderGoodsAmount = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderGoodsAmount);
                }
            }
        }

        /// <summary>
        /// Freight follows the same order and invoice pairing as goods, with a separate property on
        /// each side.
        /// </summary>
        public decimal OrderFreightAmount
        {
            get
            {
                return this.Entity?.OrderFreightAmount ?? 0;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderFreightAmount, value))
                    {
                        this.Entity.OrderFreightAmount = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderFreightAmount);
                }
            }
        }

        /// <summary>
        /// Packaging completes the three pairs. Each order amount is independent of its invoice
        /// counterpart, so editing one never changes the other.
        /// </summary>
        public decimal OrderPackagingAmount
        {
            get
            {
                return this.Entity?.OrderPackagingAmount ?? 0;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderPackagingAmount, value))
                    {
                        this.Entity.OrderPackagingAmount = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderPackagingAmount);
                }
            }
        }

        /// <summary>
        /// Invoice amounts are stored exactly as given. No sign, range or rounding check is made
        /// here, so a negative value, or one with more decimal places than the currency uses, is
        /// accepted.
        /// </summary>
        public decimal InvoiceGoodsAmount
        {
            get
            {
                return this.Entity?.InvoiceGoodsAmount ?? 0;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceGoodsAmount, value))
                    {
                        this.Entity.InvoiceGoodsAmount = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.InvoiceGoodsAmount);
                }
            }
        }

        public decimal InvoiceFreightAmount
        {
            get
            {
                return this.Entity?.InvoiceFreightAmount ?? 0;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoiceFreightAmount, value))
                    {
                        this.Entity.InvoiceFreightAmount = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.InvoiceFreightAmount);
                }
            }
        }

        public decimal InvoicePackagingAmount
        {
            get
            {
                return this.Entity?.InvoicePackagingAmount ?? 0;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvoicePackagingAmount, value))
                    {
                        this.Entity.InvoicePackagingAmount = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.InvoicePackagingAmount);
                }
            }
        }

        public bool IsDisputed
        {
            get
            {
                // Flags read as false with no entity attached, so a detached row looks undisputed.
                return this.Entity?.IsDisputed ?? false;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDisputed, value))
                    {
                        this.Entity.IsDisputed = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsDisputed);
                }
            }
        }

        /// <summary>
        /// This is a stored flag only. Nothing in this class derives it from the order and invoice
        /// amounts, so editing an amount does not update it.
        /// </summary>
        public bool IsComparatorLimitExceed
        {
            get
            {
                return this.Entity?.IsComparatorLimitExceed ?? false;
            }

            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsComparatorLimitExceed, value))
                    {
                        this.Entity.IsComparatorLimitExceed = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsComparatorLimitExceed);
                }
            }
        }

        public PurchaseOrderStage OrderStage
        {
            get
            {
                // With no entity the stage falls back to the enum's zero value, which need not be
                // a named member of PurchaseOrderStage.
                return this.Entity?.OrderStage ?? 0;
            }

            set
            {
                if (this.Entity != null)
                {
                    // The enum values are boxed and compared by value, so setting the current
                    // stage again leaves the dirty state alone but still raises the notification
                    // below.
                    if (!object.Equals(this.Entity.OrderStage, value))
                    {
                        this.Entity.OrderStage = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OrderStage);
                }
            }
        }

        public JournalType? JournalType
        {
            get
            {
                // Stays nullable so a row with no journal type shows as empty rather than as the
                // enum's zero value.
                return this.Entity?.JournalType;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Both sides are boxed nullable enums; two nulls compare equal, so clearing an
                    // already empty value changes nothing.
                    if (!object.Equals(this.Entity.JournalType, value))
                    {
                        this.Entity.JournalType = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.JournalType);
                }
            }
        }

        public DateTime? InvoiceDate
        {
            get
            {
                return this.Entity?.InvoiceDate;
            }

            set
            {
                if (this.Entity != null)
                {
                    // For boxed DateTime values, object.Equals compares ticks only. A date with
                    // the same ticks but a different DateTimeKind therefore counts as unchanged
                    // and is not stored. Two nulls also count as equal.
                    if (!object.Equals(this.Entity.InvoiceDate, value))
                    {
                        this.Entity.InvoiceDate = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.InvoiceDate);
                }
            }
        }

        /// <summary>
        /// IsFinalInvoice is independent like the other flags: setting it changes neither
        /// IsDisputed, OrderStage nor any amount.
        /// </summary>
        public bool IsFinalInvoice
        {
            get
            {
                return this.Entity?.IsFinalInvoice ?? false;
            }

            set
            {
                if (this.Entity != null)
                {
                    // Setting false on an entity that already holds false does nothing except
                    // raise the notification below.
                    if (!object.Equals(this.Entity.IsFinalInvoice, value))
                    {
                        this.Entity.IsFinalInvoice = value;

                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsFinalInvoice);
                }
            }
        }

        #endregion Properties
    }
}
