/*
 * Exposes the fields of a purchase-order invoice delivery detail entity as bindable properties
 * that read from and write through to the wrapped Entity held by the BaseEntityWrapper base class.
 * Every property follows one pattern: the getter reads the matching entity member, falling back to
 * null, zero or false when no entity is wrapped. The setter writes only when an entity is present.
 * A write that changes the stored value calls AddConditionalIsDirty, and RaisePropertyChanged is
 * then called for that property whether or not anything changed. The class keeps no state of its
 * own besides the wrapped entity, so each read returns the entity's current value.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The generic argument fixes which entity type Entity holds; Entity, AddConditionalIsDirty and
    /// RaisePropertyChanged are inherited, and because no property caches a value, a change made to
    /// the entity elsewhere shows up on the next read.
    /// </summary>
    public class EntityPOInvoiceDeliveryDetailViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Purchasing.EntityPOInvoiceDeliveryDetail>
    {
        #region Properties

        /// <summary>
        /// EosId is passed through as is, with no trimming or validation, so whatever string the
        /// view supplies is what the entity stores.
        /// </summary>
        public string EosId
        {
            // The null-conditional read yields null both when no entity is wrapped and when the
            // entity's own EosId is null, so a caller cannot tell those two cases apart from this
            // value alone.
            get => this.Entity?.EosId;
            set
            {
                // With no entity wrapped the assignment is dropped silently: nothing is stored,
                // dirty state is untouched and no change notification is raised, so a bound
                // control keeps showing whatever it last displayed.
                if (this.Entity != null)
                {
                    // object.Equals on two strings compares their characters ordinally, so
                    // replacing "PO1" with "po1" counts as a change and is written, while
                    // assigning an identical string leaves the entity and dirty state alone.
                    if (!object.Equals(this.Entity.EosId, value))
                    {
                        this.Entity.EosId = value;
                        // Dirty marking sits inside the inequality check so that re-assigning the
                        // same value, for example a binding writing back what it just read, does
                        // not flag the record as modified.
                        AddConditionalIsDirty();
                    }
                    // The notification sits outside the equality check, so it is raised on every
                    // assignment while an entity is present, including ones that store nothing.
                    RaisePropertyChanged(() => EosId);
                }
            }
        }

        public string SupplierReferenceNumber
        {
            get => this.Entity?.SupplierReferenceNumber;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierReferenceNumber, value))
                    {
                        this.Entity.SupplierReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierReferenceNumber);
                }
            }
        }

        /// <summary>
        /// Being nullable, OrderAmount lets the view distinguish an amount that was never entered
        /// (null) from one entered as zero.
        /// </summary>
        public decimal? OrderAmount
        {
            get => this.Entity?.OrderAmount;
            set
            {
                if (this.Entity != null)
                {
                    // Both values are boxed for object.Equals; a null nullable boxes to null, so
                    // null against null compares equal, while null against 0 does not and the
                    // write goes through. Decimal equality is by numeric value, so assigning 1.00
                    // when the entity holds 1.0 is treated as unchanged and the stored 1.0 keeps
                    // its scale.
                    if (!object.Equals(this.Entity.OrderAmount, value))
                    {
                        this.Entity.OrderAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderAmount);
                }
            }
        }

        /// <summary>
        /// OutstandingOrderAmount is a plain stored value; nothing here recomputes it from
        /// OrderAmount, so keeping the two consistent is up to whoever sets them.
        /// </summary>
        public decimal? OutstandingOrderAmount
        {
            get => this.Entity?.OutstandingOrderAmount;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OutstandingOrderAmount, value))
                    {
                        this.Entity.OutstandingOrderAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OutstandingOrderAmount);
                }
            }
        }

        /// <summary>
        /// DeliveryCost has no effect on any other property here; changing it neither updates
        /// OutstandingDeliveryCost nor raises a notification for it.
        /// </summary>
        public decimal? DeliveryCost
        {
            get => this.Entity?.DeliveryCost;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DeliveryCost, value))
                    {
                        this.Entity.DeliveryCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryCost);
                }
            }
        }

        public decimal? OutstandingDeliveryCost
        {
            get => this.Entity?.OutstandingDeliveryCost;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OutstandingDeliveryCost, value))
                    {
                        this.Entity.OutstandingDeliveryCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OutstandingDeliveryCost);
                }
            }
        }

        /// <summary>
        /// OutstandingTotalAmount is not derived here from OutstandingOrderAmount and
        /// OutstandingDeliveryCost; setting either of those leaves this value and its notification
        /// untouched.
        /// </summary>
        public decimal? OutstandingTotalAmount
        {
            get => this.Entity?.OutstandingTotalAmount;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OutstandingTotalAmount, value))
                    {
                        this.Entity.OutstandingTotalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OutstandingTotalAmount);
                }
            }
        }

        /// <summary>
        /// CurrencyId is stored independently of CompanyCurrencyId, and no amount is converted when
        /// either changes.
        /// </summary>
        public string CurrencyId
        {
            get => this.Entity?.CurrencyId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CurrencyId, value))
                    {
                        this.Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        /// <summary>
        /// OrderId and OrderNumber are separate stored strings; setting one does not look up or
        /// change the other.
        /// </summary>
        public string OrderId
        {
            get => this.Entity?.OrderId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderId, value))
                    {
                        this.Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderId);
                }
            }
        }

        /// <summary>
        /// AccountingCompanyId is stored without any check against AccountId or CompanyCurrencyId.
        /// </summary>
        public string AccountingCompanyId
        {
            get => this.Entity?.AccountingCompanyId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountingCompanyId, value))
                    {
                        this.Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public string AccountId
        {
            get => this.Entity?.AccountId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountId, value))
                    {
                        this.Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountId);
                }
            }
        }

        public string OrderNumber
        {
            get => this.Entity?.OrderNumber;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderNumber, value))
                    {
                        this.Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        /// <summary>
        /// OrderDate is nullable, so clearing it stores null rather than a default date.
        /// </summary>
        public DateTime? OrderDate
        {
            get => this.Entity?.OrderDate;
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality compares ticks only and ignores Kind, so assigning a UTC
                    // value with the same ticks as a stored local value is treated as unchanged
                    // and the stored Kind is kept.
                    if (!object.Equals(this.Entity.OrderDate, value))
                    {
                        this.Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }

        /// <summary>
        /// Unlike most amounts here, BaseOrderAmount is a non-nullable decimal, so it cannot
        /// represent an unset amount.
        /// </summary>
        public decimal BaseOrderAmount
        {
            // With no entity wrapped the getter reports 0, so a read of 0 does not by itself show
            // that the entity holds 0.
            get => this.Entity != null ? this.Entity.BaseOrderAmount : 0;
            set
            {
                if (this.Entity != null)
                {
                    // Both sides box to decimals compared by value, so assigning 5.0 over a stored
                    // 5 is a no-op for the entity and the dirty flag, though the notification
                    // below still fires.
                    if (!object.Equals(this.Entity.BaseOrderAmount, value))
                    {
                        this.Entity.BaseOrderAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseOrderAmount);
                }
            }
        }

        /// <summary>
        /// TotalOrderBaseAmount is stored as given and is not computed from BaseOrderAmount or any
        /// other amount in this class.
        /// </summary>
        public decimal TotalOrderBaseAmount
        {
            get => this.Entity != null ? this.Entity.TotalOrderBaseAmount : 0;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TotalOrderBaseAmount, value))
                    {
                        this.Entity.TotalOrderBaseAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalOrderBaseAmount);
                }
            }
        }

        /// <summary>
        /// DeliveryDays is an optional whole number; no range check is applied, so zero or negative
        /// values are stored as supplied.
        /// </summary>
        public int? DeliveryDays
        {
            get => this.Entity?.DeliveryDays;
            set
            {
                if (this.Entity != null)
                {
                    // Boxed int? values compare by value, so null against 0 is a change and 3
                    // against 3 is not.
                    if (!object.Equals(this.Entity.DeliveryDays, value))
                    {
                        this.Entity.DeliveryDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryDays);
                }
            }
        }

        /// <summary>
        /// DeliveryDate is not calculated from OrderDate plus DeliveryDays here; each is set on its
        /// own.
        /// </summary>
        public DateTime? DeliveryDate
        {
            get => this.Entity?.DeliveryDate;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DeliveryDate, value))
                    {
                        this.Entity.DeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryDate);
                }
            }
        }

        /// <summary>
        /// NumberOfPieces accepts any int or null, with no lower bound enforced by this view model.
        /// </summary>
        public int? NumberOfPieces
        {
            get => this.Entity?.NumberOfPieces;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.NumberOfPieces, value))
                    {
                        this.Entity.NumberOfPieces = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberOfPieces);
                }
            }
        }

        /// <summary>
        /// WeightInKG is passed through unconverted, so callers must supply kilograms as the name
        /// states.
        /// </summary>
        public decimal? WeightInKG
        {
            get => this.Entity?.WeightInKG;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.WeightInKG, value))
                    {
                        this.Entity.WeightInKG = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WeightInKG);
                }
            }
        }

        /// <summary>
        /// TotalCubicMeters, like the weight, has no unit conversion or range check applied here.
        /// </summary>
        public decimal? TotalCubicMeters
        {
            get => this.Entity?.TotalCubicMeters;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TotalCubicMeters, value))
                    {
                        this.Entity.TotalCubicMeters = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalCubicMeters);
                }
            }
        }

        /// <summary>
        /// RequisitionDate is not checked for ordering against OrderDate or the other lifecycle
        /// dates.
        /// </summary>
        public DateTime? RequisitionDate
        {
            get => this.Entity?.RequisitionDate;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RequisitionDate, value))
                    {
                        this.Entity.RequisitionDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequisitionDate);
                }
            }
        }

        /// <summary>
        /// OrderAuthorisedDate and OrderAuthorisedBy are independent; setting one does not fill in
        /// or clear the other.
        /// </summary>
        public DateTime? OrderAuthorisedDate
        {
            get => this.Entity?.OrderAuthorisedDate;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderAuthorisedDate, value))
                    {
                        this.Entity.OrderAuthorisedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderAuthorisedDate);
                }
            }
        }

        /// <summary>
        /// OrderAuthorisedBy is stored as an arbitrary string with no lookup or validation.
        /// </summary>
        public string OrderAuthorisedBy
        {
            get => this.Entity?.OrderAuthorisedBy;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderAuthorisedBy, value))
                    {
                        this.Entity.OrderAuthorisedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderAuthorisedBy);
                }
            }
        }

        /// <summary>
        /// OrderConfirmedDate shares the tick-only equality of the other dates, so a Kind-only
        /// change is not written.
        /// </summary>
        public DateTime? OrderConfirmedDate
        {
            get => this.Entity?.OrderConfirmedDate;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderConfirmedDate, value))
                    {
                        this.Entity.OrderConfirmedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderConfirmedDate);
                }
            }
        }

        /// <summary>
        /// ExpectedDeliveryDate is not compared against OrderReceivedDate or SupplierDeliveryDate
        /// here; any combination of dates is accepted.
        /// </summary>
        public DateTime? ExpectedDeliveryDate
        {
            get => this.Entity?.ExpectedDeliveryDate;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ExpectedDeliveryDate, value))
                    {
                        this.Entity.ExpectedDeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpectedDeliveryDate);
                }
            }
        }

        public DateTime? OrderReceivedDate
        {
            get => this.Entity?.OrderReceivedDate;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderReceivedDate, value))
                    {
                        this.Entity.OrderReceivedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderReceivedDate);
                }
            }
        }

        /// <summary>
        /// CompanyCurrencyId sits alongside CurrencyId so both currencies can be shown; nothing
        /// here converts between them.
        /// </summary>
        public string CompanyCurrencyId
        {
            get => this.Entity?.CompanyCurrencyId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CompanyCurrencyId, value))
                    {
                        this.Entity.CompanyCurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyCurrencyId);
                }
            }
        }

        /// <summary>
        /// SupplierDeliveryDate is kept separately from DeliveryDate and ExpectedDeliveryDate, and
        /// none of the three updates the others.
        /// </summary>
        public DateTime? SupplierDeliveryDate
        {
            get => this.Entity?.SupplierDeliveryDate;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierDeliveryDate, value))
                    {
                        this.Entity.SupplierDeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierDeliveryDate);
                }
            }
        }

        /// <summary>
        /// AccountCodeDescription is stored on the entity, not looked up from AccountId, so
        /// changing AccountId leaves the description as it was.
        /// </summary>
        public string AccountCodeDescription
        {
            get => this.Entity?.AccountCodeDescription;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.AccountCodeDescription, value))
                    {
                        this.Entity.AccountCodeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCodeDescription);
                }
            }
        }

        /// <summary>
        /// ProposedGoodsServiceAmount and ProposedDeliveryAmount are independent values; no
        /// proposed total is derived from them in this class.
        /// </summary>
        public decimal? ProposedGoodsServiceAmount
        {
            get => this.Entity?.ProposedGoodsServiceAmount;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ProposedGoodsServiceAmount, value))
                    {
                        this.Entity.ProposedGoodsServiceAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProposedGoodsServiceAmount);
                }
            }
        }

        public decimal? ProposedDeliveryAmount
        {
            get => this.Entity?.ProposedDeliveryAmount;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ProposedDeliveryAmount, value))
                    {
                        this.Entity.ProposedDeliveryAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProposedDeliveryAmount);
                }
            }
        }

        /// <summary>
        /// IsMemoReplyPending is a non-nullable bool, so it has no unset state distinct from false.
        /// </summary>
        public bool IsMemoReplyPending
        {
            // With no entity wrapped the getter reports false, the same as an entity whose flag is
            // false.
            get => this.Entity != null ? this.Entity.IsMemoReplyPending : false;
            set
            {
                if (this.Entity != null)
                {
                    // Boxed bools compare by value, so assigning the current value again marks
                    // nothing dirty but still raises the notification.
                    if (!object.Equals(this.Entity.IsMemoReplyPending, value))
                    {
                        this.Entity.IsMemoReplyPending = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsMemoReplyPending);
                }
            }
        }

        /// <summary>
        /// TransportMode is free text with no list of allowed values enforced here.
        /// </summary>
        public string TransportMode
        {
            get => this.Entity?.TransportMode;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TransportMode, value))
                    {
                        this.Entity.TransportMode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransportMode);
                }
            }
        }

        /// <summary>
        /// TotalReceivedGoodsAmount is stored as supplied rather than summed from received lines by
        /// this view model.
        /// </summary>
        public decimal? TotalReceivedGoodsAmount
        {
            get => this.Entity?.TotalReceivedGoodsAmount;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TotalReceivedGoodsAmount, value))
                    {
                        this.Entity.TotalReceivedGoodsAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalReceivedGoodsAmount);
                }
            }
        }

        /// <summary>
        /// TotalReceivedDeliveryAmount is independent of DeliveryCost and OutstandingDeliveryCost;
        /// none of them recalculates the others.
        /// </summary>
        public decimal? TotalReceivedDeliveryAmount
        {
            get => this.Entity?.TotalReceivedDeliveryAmount;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TotalReceivedDeliveryAmount, value))
                    {
                        this.Entity.TotalReceivedDeliveryAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalReceivedDeliveryAmount);
                }
            }
        }

        /// <summary>
        /// TotalInvoicedGoodsAmount is stored as supplied, and changing it does not alter any
        /// outstanding amount here.
        /// </summary>
        public decimal? TotalInvoicedGoodsAmount
        {
            get => this.Entity?.TotalInvoicedGoodsAmount;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TotalInvoicedGoodsAmount, value))
                    {
                        this.Entity.TotalInvoicedGoodsAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalInvoicedGoodsAmount);
                }
            }
        }

        /// <summary>
        /// TotalInvoicedDeliveryAmount shares the nullable-decimal comparison rules above, so
        /// clearing it to null counts as a change.
        /// </summary>
        public decimal? TotalInvoicedDeliveryAmount
        {
            get => this.Entity?.TotalInvoicedDeliveryAmount;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TotalInvoicedDeliveryAmount, value))
                    {
                        this.Entity.TotalInvoicedDeliveryAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalInvoicedDeliveryAmount);
                }
            }
        }

        /// <summary>
        /// No invoiced total is formed here from the goods, delivery and tax amounts; each of the
        /// three is read and written on its own.
        /// </summary>
        public decimal? TotalInvoicedTaxAmount
        {
            get => this.Entity?.TotalInvoicedTaxAmount;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TotalInvoicedTaxAmount, value))
                    {
                        this.Entity.TotalInvoicedTaxAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalInvoicedTaxAmount);
                }
            }
        }

        #endregion
    }
}
