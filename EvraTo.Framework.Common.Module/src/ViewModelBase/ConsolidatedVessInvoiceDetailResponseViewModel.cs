/*
 * Wraps one invoice detail response entity in a bindable view model, so each public property reads
 * from and writes through to the underlying entity. Every setter follows the same path: it does
 * nothing while no entity is present, and it writes and marks the wrapper dirty only when the
 * value actually differs. It raises change notification whenever an entity exists, even if the
 * value did not change. Some setters then call partial hooks. Quantity changes are handled here:
 * the quantity is rounded, the line total is rebuilt from quantity times rate, and a virtual hook
 * lets a derived line react afterwards.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ConsolidatedVessInvoiceDetailResponseViewModel : BaseEntityWrapper<ConsolidatedVessInvoiceDetailResponse>
    {
        private bool _isTaxLine = false;
        private decimal? _taxPercentage = null;
        private decimal? _maxDiscountAmount = 0;
        private bool _isLineTotalNeg = false;
        AccCompanyHierarchyResponse _selectedAccountingCompanyId = null;

        #region Properties

        /// <summary>
        /// String pass-through to the entity; the setter pattern here (entity guard, compare, write
        /// plus dirty mark, then notify) is repeated by every property below.
        /// </summary>
        public string AccountId
        {
            get => this.Entity?.AccountId;
            set
            {
                // With no entity attached the assignment is dropped silently and no notification
                // is raised, so bindings keep showing the getter's null or default.
                if (this.Entity != null)
                {
                    // object.Equals boxes both sides, so two null values count as equal, and so do
                    // equal strings. An unchanged value neither touches the entity nor marks the
                    // wrapper dirty.
                    if (!object.Equals(this.Entity.AccountId, value))
                    {
                        this.Entity.AccountId = value; this.AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so a binding that pushed an equal
                    // value still refreshes.
                    this.RaisePropertyChanged(() => this.AccountId);
                }
            }
        }

        public int Attribute
        {
            // Falls back to 0 when no entity is attached, because the entity's int cannot be read
            // through a null reference.
            get => this.Entity?.Attribute ?? default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Attribute, value))
                    {
                        this.Entity.Attribute = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Attribute);
                }
            }
        }

        public string CurrencyId
        {
            get => this.Entity?.CurrencyId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurrencyId, value))
                    {
                        this.Entity.CurrencyId = value; this.AddConditionalIsDirty();
                        // The partial hook runs only on a real change and only after the entity
                        // holds the new value, so any implementation reads the updated currency.
                        // It runs before the notification fires.
                        OnCurrencyIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.CurrencyId);
                }
            }
        }

        public decimal? DiscountAmount
        {
            get => this.Entity?.DiscountAmount;
            set
            {
                if (this.Entity != null)
                {
                    // Clearing the field is stored as zero, not null, so the entity never holds a
                    // null discount amount through this setter.
                    if (!value.HasValue)
                    {
                        value = 0.00M;
                    }

                    // Decimal equality ignores scale: with the entity at 0.00 and the value
                    // coerced from null to 0.00, the values compare equal, so nothing is marked
                    // dirty and the hook is not called.
                    if (!object.Equals(this.Entity.DiscountAmount, value))
                    {
                        this.Entity.DiscountAmount = value; this.AddConditionalIsDirty();
                        OnDiscountAmountChanged();
                    }
                    this.RaisePropertyChanged(() => this.DiscountAmount);
                }
            }
        }

        public decimal? DiscountPercentage
        {
            get => this.Entity?.DiscountPercentage;
            set
            {
                if (this.Entity != null)
                {
                    // Same null-to-zero coercion as the discount amount, keeping the percentage
                    // non-null once it is set through the view model.
                    if (!value.HasValue)
                    {
                        value = 0.00M;
                    }

                    if (!object.Equals(this.Entity.DiscountPercentage, value))
                    {
                        this.Entity.DiscountPercentage = value; this.AddConditionalIsDirty();
                        OnDiscountPercentageChanged();
                    }
                    this.RaisePropertyChanged(() => this.DiscountPercentage);
                }
            }
        }

        public string IndId
        {
            get => this.Entity?.IndId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IndId, value))
                    {
                        this.Entity.IndId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IndId);
                }
            }
        }

        public string InvId
        {
            get => this.Entity?.InvId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InvId, value))
                    {
                        this.Entity.InvId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.InvId);
                }
            }
        }

        public int Invline
        {
            // Like Attribute, an absent entity reads as 0 rather than null.
            get => this.Entity?.Invline ?? default;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Invline, value))
                    {
                        this.Entity.Invline = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Invline);
                }
            }
        }

        public decimal? LineItemBase
        {
            get => this.Entity?.LineItemBase;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LineItemBase, value))
                    {
                        this.Entity.LineItemBase = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LineItemBase);
                }
            }
        }

        public DateTime? LineItemDate
        {
            get => this.Entity?.LineItemDate;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LineItemDate, value))
                    {
                        this.Entity.LineItemDate = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LineItemDate);
                }
            }
        }

        public string LineItemDesc
        {
            get => this.Entity?.LineItemDesc;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LineItemDesc, value))
                    {
                        this.Entity.LineItemDesc = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LineItemDesc);
                }
            }
        }

        public decimal? LineItemEur
        {
            get => this.Entity?.LineItemEur;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LineItemEur, value))
                    {
                        this.Entity.LineItemEur = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LineItemEur);
                }
            }
        }

        public decimal? LineItemHcur
        {
            get => this.Entity?.LineItemHcur;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LineItemHcur, value))
                    {
                        this.Entity.LineItemHcur = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LineItemHcur);
                }
            }
        }

        public decimal? LineItemLocal
        {
            get => this.Entity?.LineItemLocal;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LineItemLocal, value))
                    {
                        this.Entity.LineItemLocal = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LineItemLocal);
                }
            }
        }

        public double? LineItemQty
        {
            get => this.Entity?.LineItemQty;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LineItemQty, value))
                    {
                        this.Entity.LineItemQty = value; this.AddConditionalIsDirty();
                        // Rounds the quantity, recomputes LineItemTotal and calls the derived-line
                        // hook, all before this setter raises its own notification. The binding
                        // therefore sees the rounded quantity.
                        OnLineItemQtyChanged();
                    }
                    this.RaisePropertyChanged(() => this.LineItemQty);
                }
            }
        }

        public decimal? LineItemRate
        {
            get => this.Entity?.LineItemRate;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LineItemRate, value))
                    {
                        this.Entity.LineItemRate = value; this.AddConditionalIsDirty();
                        // A rate change goes only to the partial hook; this setter does not call
                        // CalculateTotal itself.
                        OnLineItemRateChanged();
                    }
                    this.RaisePropertyChanged(() => this.LineItemRate);
                }
            }
        }

        public string LineItemRef
        {
            get => this.Entity?.LineItemRef;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LineItemRef, value))
                    {
                        this.Entity.LineItemRef = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LineItemRef);
                }
            }
        }

        public decimal? LineItemTotal
        {
            get => this.Entity?.LineItemTotal;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LineItemTotal, value))
                    {
                        this.Entity.LineItemTotal = value; this.AddConditionalIsDirty();
                        // Runs both for a total typed in directly and for one produced by
                        // CalculateTotal, because CalculateTotal assigns through this setter.
                        OnLineItemTotalChanged();
                    }
                    this.RaisePropertyChanged(() => this.LineItemTotal);
                }
            }
        }

        public string LineItemUom
        {
            get => this.Entity?.LineItemUom;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LineItemUom, value))
                    {
                        this.Entity.LineItemUom = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LineItemUom);
                }
            }
        }

        public decimal? LineItemUsd
        {
            get => this.Entity?.LineItemUsd;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.LineItemUsd, value))
                    {
                        this.Entity.LineItemUsd = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.LineItemUsd);
                }
            }
        }

        public decimal? MultipliedBy
        {
            get => this.Entity?.MultipliedBy;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MultipliedBy, value))
                    {
                        this.Entity.MultipliedBy = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.MultipliedBy);
                }
            }
        }

        public decimal? TaxAmount
        {
            get => this.Entity?.TaxAmount;
            set
            {
                if (this.Entity != null)
                {
                    // Tax amount gets the same null-to-zero treatment as the two discount fields.
                    if (!value.HasValue)
                    {
                        value = 0.00M;
                    }

                    if (!object.Equals(this.Entity.TaxAmount, value))
                    {
                        this.Entity.TaxAmount = value; this.AddConditionalIsDirty();
                        OnTaxAmountChanged();
                    }
                    this.RaisePropertyChanged(() => this.TaxAmount);
                }
            }
        }

        public string TaxCode
        {
            get => this.Entity?.TaxCode;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TaxCode, value))
                    {
                        this.Entity.TaxCode = value; this.AddConditionalIsDirty();
                        // A changed tax code is handed to the partial hook after the entity is
                        // updated and before the notification.
                        OnTaxCodeChanged();
                    }
                    this.RaisePropertyChanged(() => this.TaxCode);
                }
            }
        }

        public string IndCoyId
        {
            get => this.Entity?.IndCoyId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IndCoyId, value))
                    {
                        this.Entity.IndCoyId = value; this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IndCoyId);
                }
            }
        }

        #endregion

        #region "Private Methods"

        /// <summary>
        /// Called after the quantity or the rate changed and the total was worked out again; a derived line
        /// reacts to it, for example by recalculating its tax.
        /// </summary>
        protected virtual void AfterQtyOrRateChanged()
        {
        }

        /// <summary>
        /// Multiplies quantity by rate and assigns the result through the LineItemTotal setter, so
        /// a changed total is written, marked dirty and passed to its hook like any user edit.
        /// </summary>
        private void CalculateTotal()
        {
            // LineItemQty is a boxed nullable double here, so Convert.ToDecimal turns a null
            // quantity into 0. A null rate makes the whole product null. Example: quantity 1.5 and
            // rate 10 give a total of 15.0. Quantity null and rate 10 give 0. Rate null gives a
            // null total.
            LineItemTotal = Convert.ToDecimal(LineItemQty) * LineItemRate;
        }

        /// <summary>
        /// Runs only from the LineItemQty setter after a real change, so the entity already holds
        /// the unrounded value.
        /// </summary>
        private void OnLineItemQtyChanged()
        {
            // A null quantity is left as null rather than rounded, and the total is still
            // recomputed below.
            if (LineItemQty.HasValue)
            {
                // Writes the entity directly instead of going through the property. This keeps the
                // setter from being re-entered and from marking dirty a second time. Math.Round
                // with two places defaults to rounding halves to even.
                Entity.LineItemQty = Math.Round(LineItemQty.GetValueOrDefault(), 2);
            }
            // Must follow the rounding so the total is built from the stored two-decimal quantity,
            // not the raw input.
            CalculateTotal();
            // Called last, so an override sees both the rounded quantity and the new total.
            AfterQtyOrRateChanged();
        }

        #endregion
        /// <summary>
        /// Partial hooks: when no other part of the class implements one, the language removes its
        /// call, and the setter simply skips that step.
        /// </summary>
        partial void OnCurrencyIdChanged();
        partial void OnDiscountAmountChanged();
        partial void OnDiscountPercentageChanged();
        partial void OnLineItemRateChanged();
        partial void OnLineItemTotalChanged();
        partial void OnTaxAmountChanged();
        partial void OnTaxCodeChanged();

        /// <summary>
        /// Wraps an existing entity and starts dirty tracking immediately by chaining with true.
        /// </summary>
        public ConsolidatedVessInvoiceDetailResponseViewModel(ConsolidatedVessInvoiceDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument, where the new-entity constructor passes true;
        /// the rest of the arguments match.
        /// </summary>
        public ConsolidatedVessInvoiceDetailResponseViewModel(ConsolidatedVessInvoiceDetailResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Creates a fresh entity with dirty tracking enabled from the start, by chaining with
        /// true.
        /// </summary>
        public ConsolidatedVessInvoiceDetailResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new ConsolidatedVessInvoiceDetailResponse.
        /// </summary>
        public ConsolidatedVessInvoiceDetailResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ConsolidatedVessInvoiceDetailResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public ConsolidatedVessInvoiceDetailResponseViewModel()
        {
        }
    }
}
