/*
 * Wraps one temporary vessel invoice detail entity so that a bound view can read and edit its
 * fields. Each getter reads from Entity and falls back to null or 0 when there is none. Each
 * setter does nothing without an entity. Otherwise it writes only a value that really differs,
 * then calls AddConditionalIsDirty and, for some fields, a change hook, and always raises
 * PropertyChanged. A quantity change rounds the stored quantity and recomputes the total as rate
 * times quantity through the LineItemTotal setter, so the total gets the same dirty and notify
 * handling, and then calls the virtual AfterQtyOrRateChanged.
 */
#region Usings

using Microsoft.Practices.Prism.Regions;
using CommonServiceLocator;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using EvraTo.Contracts.DtoClasses.VessInvoiceHeaderTemporaryMainTypes;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VessInvoiceDetailTemporaryViewModel : BaseEntityWrapper<VessInvoiceDetailTemporary>
    {
        #region PublicFields

        /// <summary>
        /// Sets the pattern every property below repeats: with no Entity the getter yields null,
        /// and the setter drops the value without raising PropertyChanged, so the view keeps
        /// showing null. object.Equals treats two nulls as equal and does not throw when either
        /// side is null.
        /// </summary>
        public string AccountId
        {
            get
            {
                return Entity == null ? null : Entity.AccountId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        // Reached only when the stored value actually changed, so reassigning the
                        // same text leaves dirty state alone.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so a binding that pushed an equal
                    // value still re-reads the property.
                    RaisePropertyChanged(() => AccountId);
                }
            }
        }

        /// <summary>
        /// With no Entity this reads 0, which a caller cannot tell apart from a stored 0.
        /// </summary>
        public int Attribute
        {
            get
            {
                return Entity == null ? 0 : Entity.Attribute;
            }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed ints here, so the comparison is by value, not by
                    // reference.
                    if (!object.Equals(Entity.Attribute, value))
                    {
                        Entity.Attribute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Attribute);
                }
            }
        }

        public string CurrencyId
        {
            get
            {
                return Entity == null ? null : Entity.CurrencyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                        // The hook runs after the entity holds the new code and after dirty
                        // marking, and only on a real change. If no part of the class implements
                        // it, the call does nothing.
                        OnCurrencyIdChanged();
                    }
                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        /// <summary>
        /// Unlike most nullable fields here, this setter never stores null, but the getter can
        /// still return null if the entity already held null before any set.
        /// </summary>
        public decimal? DiscountAmount
        {
            get
            {
                return Entity == null ? null : Entity.DiscountAmount;
            }
            set
            {
                if (Entity != null)
                {
                    // Clearing the field stores zero. Because the coerced value is what gets
                    // compared, setting null while the entity already holds 0 counts as no change:
                    // decimal equality is by numeric value, so 0m equals 0.00m, and no dirty
                    // marking or hook follows.
                    if (!value.HasValue)
                    {
                        value = 0.00m;
                    }
                    if (!object.Equals(Entity.DiscountAmount, value))
                    {
                        Entity.DiscountAmount = value;
                        AddConditionalIsDirty();
                        // Called after the amount is written, so the hook reads the new value
                        // through the property.
                        OnDiscountAmountChanged();
                    }
                    RaisePropertyChanged(() => DiscountAmount);
                }
            }
        }

        /// <summary>
        /// Follows the same rule as DiscountAmount: null becomes 0.00m before the comparison.
        /// </summary>
        public decimal? DiscountPercentage
        {
            get
            {
                return Entity == null ? null : Entity.DiscountPercentage;
            }
            set
            {
                if (Entity != null)
                {
                    if (!value.HasValue)
                    {
                        value = 0.00m;
                    }
                    if (!object.Equals(Entity.DiscountPercentage, value))
                    {
                        Entity.DiscountPercentage = value;
                        AddConditionalIsDirty();
                        // Fires only on a real change. A null written over a stored zero therefore
                        // triggers nothing.
                        OnDiscountPercentageChanged();
                    }
                    RaisePropertyChanged(() => DiscountPercentage);
                }
            }
        }

        /// <summary>
        /// Like the other plain text fields, null is stored as given, and the setter runs no hook.
        /// </summary>
        public string IndAuxGen1
        {
            get
            {
                return Entity == null ? null : Entity.IndAuxGen1;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IndAuxGen1, value))
                    {
                        Entity.IndAuxGen1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IndAuxGen1);
                }
            }
        }

        public string IndAuxGen3
        {
            get
            {
                return Entity == null ? null : Entity.IndAuxGen3;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IndAuxGen3, value))
                    {
                        Entity.IndAuxGen3 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IndAuxGen3);
                }
            }
        }

        public string IndAuxVessel
        {
            get
            {
                return Entity == null ? null : Entity.IndAuxVessel;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IndAuxVessel, value))
                    {
                        Entity.IndAuxVessel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IndAuxVessel);
                }
            }
        }

        public string IndClaims
        {
            get
            {
                return Entity == null ? null : Entity.IndClaims;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IndClaims, value))
                    {
                        Entity.IndClaims = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IndClaims);
                }
            }
        }

        /// <summary>
        /// A plain pass-through. A change here touches no other field and runs no hook.
        /// </summary>
        public string IndId
        {
            get
            {
                return Entity == null ? null : Entity.IndId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IndId, value))
                    {
                        Entity.IndId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IndId);
                }
            }
        }

        public string IndNationality
        {
            get
            {
                return Entity == null ? null : Entity.IndNationality;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IndNationality, value))
                    {
                        Entity.IndNationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IndNationality);
                }
            }
        }

        public string IndRank
        {
            get
            {
                return Entity == null ? null : Entity.IndRank;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IndRank, value))
                    {
                        Entity.IndRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IndRank);
                }
            }
        }

        public string IndSeasonal
        {
            get
            {
                return Entity == null ? null : Entity.IndSeasonal;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IndSeasonal, value))
                    {
                        Entity.IndSeasonal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IndSeasonal);
                }
            }
        }

        /// <summary>
        /// A plain pass-through like IndId. Changing it updates nothing else in this class.
        /// </summary>
        public string InvId
        {
            get
            {
                return Entity == null ? null : Entity.InvId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InvId, value))
                    {
                        Entity.InvId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvId);
                }
            }
        }

        /// <summary>
        /// Returns 0 without an entity, like Attribute.
        /// </summary>
        public int Invline
        {
            get
            {
                return Entity == null ? 0 : Entity.Invline;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Invline, value))
                    {
                        Entity.Invline = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Invline);
                }
            }
        }

        /// <summary>
        /// A null assigned here is stored as null. Only the discount and tax amounts turn null into
        /// zero.
        /// </summary>
        public decimal? LineItemBase
        {
            get
            {
                return Entity == null ? null : Entity.LineItemBase;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineItemBase, value))
                    {
                        Entity.LineItemBase = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineItemBase);
                }
            }
        }

        public DateTime? LineItemDate
        {
            get
            {
                return Entity == null ? null : Entity.LineItemDate;
            }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so two values with the same ticks but
                    // a different Kind count as equal and are not written.
                    if (!object.Equals(Entity.LineItemDate, value))
                    {
                        Entity.LineItemDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineItemDate);
                }
            }
        }

        public string LineItemDesc
        {
            get
            {
                return Entity == null ? null : Entity.LineItemDesc;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineItemDesc, value))
                    {
                        Entity.LineItemDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineItemDesc);
                }
            }
        }

        /// <summary>
        /// Not touched by CalculateTotal. Only LineItemTotal is derived in this class.
        /// </summary>
        public decimal? LineItemEur
        {
            get
            {
                return Entity == null ? null : Entity.LineItemEur;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineItemEur, value))
                    {
                        Entity.LineItemEur = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineItemEur);
                }
            }
        }

        public decimal? LineItemHcur
        {
            get
            {
                return Entity == null ? null : Entity.LineItemHcur;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineItemHcur, value))
                    {
                        Entity.LineItemHcur = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineItemHcur);
                }
            }
        }

        public decimal? LineItemLocal
        {
            get
            {
                return Entity == null ? null : Entity.LineItemLocal;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineItemLocal, value))
                    {
                        Entity.LineItemLocal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineItemLocal);
                }
            }
        }


        /// <summary>
        /// The only property whose change handler is implemented in this file rather than left as a
        /// partial hook.
        /// </summary>
        public double? LineItemQty
        {
            get
            {
                return Entity == null ? null : Entity.LineItemQty;
            }
            set
            {
                if (Entity != null)
                {
                    // Compares the incoming value before any rounding, so the rounded value is not
                    // what decides whether the field counts as changed.
                    if (!object.Equals(Entity.LineItemQty, value))
                    {
                        // The unrounded quantity is stored first. OnLineItemQtyChanged then
                        // replaces it with the rounded one before PropertyChanged is raised.
                        Entity.LineItemQty = value;
                        AddConditionalIsDirty();
                        // Recomputes the total from the new quantity and the current rate, then
                        // calls AfterQtyOrRateChanged.
                        OnLineItemQtyChanged();
                    }
                    RaisePropertyChanged(() => LineItemQty);
                }
            }
        }

        /// <summary>
        /// A rate change here reaches only the partial OnLineItemRateChanged hook. In this file the
        /// total is recomputed only from the quantity path.
        /// </summary>
        public decimal? LineItemRate
        {
            get
            {
                return Entity == null ? null : Entity.LineItemRate;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineItemRate, value))
                    {
                        Entity.LineItemRate = value;
                        AddConditionalIsDirty();
                        OnLineItemRateChanged();
                    }
                    RaisePropertyChanged(() => LineItemRate);
                }
            }
        }

        public string LineItemRef
        {
            get
            {
                return Entity == null ? null : Entity.LineItemRef;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineItemRef, value))
                    {
                        Entity.LineItemRef = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineItemRef);
                }
            }
        }

        /// <summary>
        /// Also assigned by CalculateTotal, so a recalculation that changes the total marks the
        /// entity dirty and fires OnLineItemTotalChanged like a user edit.
        /// </summary>
        public decimal? LineItemTotal
        {
            get
            {
                return Entity == null ? null : Entity.LineItemTotal;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineItemTotal, value))
                    {
                        Entity.LineItemTotal = value;
                        AddConditionalIsDirty();
                        // Fires whether the total was typed in or derived from quantity and rate,
                        // so the hook cannot tell which.
                        OnLineItemTotalChanged();
                    }
                    RaisePropertyChanged(() => LineItemTotal);
                }
            }
        }

        public string LineItemUom
        {
            get
            {
                return Entity == null ? null : Entity.LineItemUom;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineItemUom, value))
                    {
                        Entity.LineItemUom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineItemUom);
                }
            }
        }

        public decimal? LineItemUsd
        {
            get
            {
                return Entity == null ? null : Entity.LineItemUsd;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LineItemUsd, value))
                    {
                        Entity.LineItemUsd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineItemUsd);
                }
            }
        }

        /// <summary>
        /// Takes no part in CalculateTotal: the total is rate times quantity only.
        /// </summary>
        public decimal? MultipliedBy
        {
            get
            {
                return Entity == null ? null : Entity.MultipliedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MultipliedBy, value))
                    {
                        Entity.MultipliedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MultipliedBy);
                }
            }
        }

        /// <summary>
        /// Same coercion as the discount fields. Clearing the tax amount stores zero.
        /// </summary>
        public decimal? TaxAmount
        {
            get
            {
                return Entity == null ? null : Entity.TaxAmount;
            }
            set
            {
                if (Entity != null)
                {
                    if (!value.HasValue)
                    {
                        value = 0.00m;
                    }
                    if (!object.Equals(Entity.TaxAmount, value))
                    {
                        Entity.TaxAmount = value;
                        AddConditionalIsDirty();
                        // Runs after the new amount is stored and marked dirty, and only when it
                        // differs from the old value.
                        OnTaxAmountChanged();
                    }
                    RaisePropertyChanged(() => TaxAmount);
                }
            }
        }

        public string TaxCode
        {
            get
            {
                return Entity == null ? null : Entity.TaxCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TaxCode, value))
                    {
                        Entity.TaxCode = value;
                        AddConditionalIsDirty();
                        // Like the other hooks, it is reached only on a real change and does
                        // nothing if no part of the class implements it.
                        OnTaxCodeChanged();
                    }
                    RaisePropertyChanged(() => TaxCode);
                }
            }
        }

        #endregion

        #region Fields

        private bool _isTaxLine;

        private decimal? _taxPercentage;

        private decimal? _maxDiscountAmount;

        #endregion
        #region Private Methods

        /// <summary>
        /// Only runs from the LineItemQty setter after a real change, with Entity known to be
        /// non-null. The order matters: rounding first means the total is built from the rounded
        /// quantity, and the virtual hook comes last so that overrides see the final total.
        /// Example: quantity 3.14159 with rate 10 is stored as 3.14, and the total becomes 31.40.
        /// </summary>
        private void OnLineItemQtyChanged()
        {
            // A cleared quantity skips rounding but still recomputes the total.
            if (LineItemQty.HasValue)
            {
                // Writes to Entity directly instead of through the property. This avoids
                // re-entering the setter, which would call dirty marking and this method a second
                // time. The ?? 0 can never apply because HasValue was just checked.
                Entity.LineItemQty = Math.Round(LineItemQty ?? 0, 2);
            }
            CalculateTotal();
            AfterQtyOrRateChanged();
        }

        #endregion

        #region Private


        private bool _isLineTotalNeg;
        /// <summary>
        /// Called after the quantity or the rate changed and the total was worked out again; a derived line
        /// reacts to it, for example by recalculating its tax.
        /// </summary>
        protected virtual void AfterQtyOrRateChanged()
        {
        }

        /// <summary>
        /// Needs a non-null Entity, since the LineItemTotal setter it goes through silently ignores
        /// the assignment without one.
        /// </summary>
        private void CalculateTotal()
        {
            // A null quantity becomes 0 here, while a NaN or infinite quantity, or one outside the
            // decimal range, makes the conversion throw OverflowException.
            decimal qty = Convert.ToDecimal(LineItemQty);

            // Uses the lifted nullable multiply. A null rate gives a null total even when the
            // quantity is set, while a null quantity with rate 12.5 gives 0. Assigning through the
            // property, not the entity, is what makes the total go through dirty marking and the
            // total hook.
            LineItemTotal = LineItemRate * qty;

        }


        #endregion

        /// <summary>
        /// These hooks are declared without bodies here. Any other part of this partial class may
        /// supply them, and if none does, their calls do nothing.
        /// </summary>
        partial void OnCurrencyIdChanged();
        partial void OnDiscountAmountChanged();
        partial void OnDiscountPercentageChanged();
        partial void OnLineItemRateChanged();
        partial void OnLineItemTotalChanged();
        partial void OnTaxAmountChanged();
        partial void OnTaxCodeChanged();

        /// <summary>
        /// Wraps an existing entity with dirty tracking started by default. It differs from the
        /// new-entity constructors only in the third base argument, which is false here and true
        /// there.
        /// </summary>
        public VessInvoiceDetailTemporaryViewModel(VessInvoiceDetailTemporary entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passing false for isStartMarkingDirty hands that choice to the base class, for example
        /// when a loaded entity should not start out tracked.
        /// </summary>
        public VessInvoiceDetailTemporaryViewModel(VessInvoiceDetailTemporary entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Creates a fresh entity through the overload below, with isStartMarkingDirty defaulting
        /// to true.
        /// </summary>
        public VessInvoiceDetailTemporaryViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a new VessInvoiceDetailTemporary.
        /// </summary>
        public VessInvoiceDetailTemporaryViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VessInvoiceDetailTemporary(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public VessInvoiceDetailTemporaryViewModel()
        {
        }
    }
}
