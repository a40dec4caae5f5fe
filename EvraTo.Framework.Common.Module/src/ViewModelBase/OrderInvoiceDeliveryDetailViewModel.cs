/*
 * Exposes the fields of one wrapped OrderInvoiceDeliveryDetail as view-model properties covering
 * order stage, amounts, costs, currencies, identifiers, dates, freight measures and ports. Every
 * property reads straight from the base class's Entity and returns a fixed default when Entity is
 * null. Every setter follows the same three steps: it writes to Entity only when an entity exists,
 * calls AddConditionalIsDirty only when Equals reports a different value, and then calls
 * RaisePropertyChanged for that property even if the value was unchanged. No property reads,
 * derives or updates any other, so related amounts and dates must be kept consistent by whoever
 * sets them.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The class declares no fields, so all property state lives on the wrapped entity held by the
    /// base class.
    /// </summary>
    public class OrderInvoiceDeliveryDetailViewModel : BaseEntityWrapper<OrderInvoiceDeliveryDetail>
    {
        /// <summary>
        /// Passes nothing to the base class, so the Entity null checks in every getter and setter
        /// guard a wrapper built this way.
        /// </summary>
        public OrderInvoiceDeliveryDetailViewModel()
        {
        }

        /// <summary>
        /// Hands the entity and the navigation context to the base constructor; every property
        /// below reads and writes that entity.
        /// </summary>
        public OrderInvoiceDeliveryDetailViewModel(OrderInvoiceDeliveryDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        #region Properties

        ///<Summary>
        /// Get or Set OrderStage
        ///</Summary>
        public PurchaseOrderStage OrderStage
        {
            // Returns PurchaseOrderStage.NotSet when there is no entity, so a missing entity and
            // an entity whose stage really is NotSet look the same to callers.
            get { return Entity != null ? Entity.OrderStage : PurchaseOrderStage.NotSet; }
            set
            {
                // With no entity, the assignment is dropped with no AddConditionalIsDirty call and
                // no change notification, so a value bound before an entity exists is lost.
                if (Entity != null)
                {
                    // The static Equals boxes both enum values and compares them by type and
                    // value, so choosing the current stage again skips AddConditionalIsDirty.
                    if (!Equals(Entity.OrderStage, value))
                    {
                        // The entity is written before AddConditionalIsDirty and
                        // RaisePropertyChanged run, so anything those calls trigger that reads
                        // OrderStage sees the new value.
                        Entity.OrderStage = value;
                        AddConditionalIsDirty();
                    }
                    // This call sits outside the inequality check, so assigning the current stage
                    // still notifies listeners without calling AddConditionalIsDirty.
                    RaisePropertyChanged(() => OrderStage);
                }
            }
        }

        ///<Summary>
        /// Get or Set SupplierReferenceNumber
        ///</Summary>
        public string SupplierReferenceNumber
        {
            // Returns null both when there is no entity and when the entity holds null, so a null
            // result does not show whether an entity is present.
            get { return Entity != null ? Entity.SupplierReferenceNumber : null; }
            set
            {
                if (Entity != null)
                {
                    // String Equals is ordinal and case-sensitive, so changing "ab" to "AB" counts
                    // as a change; no trimming or normalising is applied.
                    if (!Equals(Entity.SupplierReferenceNumber, value))
                    {
                        Entity.SupplierReferenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierReferenceNumber);
                }
            }
        }

        ///<Summary>
        /// Get or Set OrderAmount
        ///</Summary>
        public decimal? OrderAmount
        {
            // A null result can mean either no entity or no amount on the entity.
            get { return Entity != null ? Entity.OrderAmount : null; }
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by numeric value and ignore scale, so setting 10.00
                    // over a stored 10.0 skips the write and the entity keeps 10.0.
                    if (!Equals(Entity.OrderAmount, value))
                    {
                        // Only OrderAmount changes here; OutstandingOrderAmount and
                        // OutstandingTotalAmount on the entity are left as they were.
                        Entity.OrderAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderAmount);
                }
            }
        }

        ///<Summary>
        /// Get or Set OutstandingOrderAmount
        ///</Summary>
        public decimal? OutstandingOrderAmount
        {
            get { return Entity != null ? Entity.OutstandingOrderAmount : null; }
            set
            {
                if (Entity != null)
                {
                    // Equals treats two nulls as equal but null and 0 as different, so clearing a
                    // 0 to null calls AddConditionalIsDirty.
                    if (!Equals(Entity.OutstandingOrderAmount, value))
                    {
                        Entity.OutstandingOrderAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OutstandingOrderAmount);
                }
            }
        }

		///<Summary>
        /// Get or Set DeliveryCost
        ///</Summary>
        public decimal? DeliveryCost
        {
            // DeliveryCost is stored separately from OutstandingDeliveryCost, and neither is
            // derived from the other.
            get { return Entity != null ? Entity.DeliveryCost : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeliveryCost, value))
                    {
                        Entity.DeliveryCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryCost);
                }
            }
        }
		
        ///<Summary>
        /// Get or Set OutstandingDeliveryCost
        ///</Summary>
        public decimal? OutstandingDeliveryCost
        {
            // No check ties this value to DeliveryCost, so it may exceed it.
            get { return Entity != null ? Entity.OutstandingDeliveryCost : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OutstandingDeliveryCost, value))
                    {
                        Entity.OutstandingDeliveryCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OutstandingDeliveryCost);
                }
            }
        }
		
        ///<Summary>
        /// Get or Set OutstandingTotalAmount
        ///</Summary>
        public decimal? OutstandingTotalAmount
        {
            // Stored as given rather than summed: setting OutstandingOrderAmount to 100 and
            // OutstandingDeliveryCost to 20 leaves this value unchanged, not 120.
            get { return Entity != null ? Entity.OutstandingTotalAmount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OutstandingTotalAmount, value))
                    {
                        Entity.OutstandingTotalAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OutstandingTotalAmount);
                }
            }
        }

        ///<Summary>
        /// Get or Set CurrencyId
        ///</Summary>
        public string CurrencyId
        {
            // CurrencyId and VesselCurrencyId are separate entity fields, and nothing here keeps
            // them in step.
            get { return Entity != null ? Entity.CurrencyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrencyId, value))
                    {
                        Entity.CurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrencyId);
                }
            }
        }

        ///<Summary>
        /// Get or Set OrderId
        ///</Summary>
        public string OrderId
        {
            // OrderId and OrderNumber are set independently, so changing one never updates the
            // other.
            get { return Entity != null ? Entity.OrderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderId);
                }
            }
        }

        ///<Summary>
        /// Get or Set AccountingCompanyId
        ///</Summary>
        public string AccountingCompanyId
        {
            // This value is compared with ordinal, case-sensitive string equality, like the other
            // string properties.
            get { return Entity != null ? Entity.AccountingCompanyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        ///<Summary>
        /// Get or Set AccountId
        ///</Summary>
        public string AccountId
        {
            // AccountCodeDescription is not refreshed when AccountId changes; each must be set on
            // its own.
            get { return Entity != null ? Entity.AccountId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountId);
                }
            }
        }
		
        ///<Summary>
        /// Get or Set OrderNumber
        ///</Summary>
        public string OrderNumber
        {
            // OrderNumber is a free string with no format or emptiness check.
            get { return Entity != null ? Entity.OrderNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }

        ///<Summary>
        /// Get or Set OrderDate
        ///</Summary>
        public DateTime? OrderDate
        {
            // DateTime equality compares ticks only and ignores Kind, so a UTC and a local value
            // with the same ticks count as equal and the stored Kind stays unchanged.
            get { return Entity != null ? Entity.OrderDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderDate, value))
                    {
                        // Only the date is written; DeliveryDate and the other dates keep their
                        // values.
                        Entity.OrderDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderDate);
                }
            }
        }

        ///<Summary>
        /// Get or Set BaseOrderAmount
        ///</Summary>
        public Decimal BaseOrderAmount
        {
            // Non-nullable, so the getter returns 0 when there is no entity, and that looks the
            // same as a real zero amount.
            get { return Entity != null ? Entity.BaseOrderAmount : 0; }
            set
            {
                if (Entity != null)
                {
                    // 0 and 0.00 compare equal, so replacing one with the other skips the write
                    // and the AddConditionalIsDirty call.
                    if (!Equals(Entity.BaseOrderAmount, value))
                    {
                        Entity.BaseOrderAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BaseOrderAmount);
                }
            }
        }

        ///<Summary>
        /// Get or Set TotalOrderBaseAmount
        ///</Summary>
        public Decimal TotalOrderBaseAmount
        {
            // Stored directly; it is not computed from BaseOrderAmount or any other amount.
            get { return Entity != null ? Entity.TotalOrderBaseAmount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalOrderBaseAmount, value))
                    {
                        Entity.TotalOrderBaseAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalOrderBaseAmount);
                }
            }
        }
        
        ///<Summary>
        /// Get or Set DeliveryDays
        ///</Summary>
        public int? DeliveryDays
        {
            // Nothing computes DeliveryDate from OrderDate plus DeliveryDays; the two are set
            // independently.
            get { return Entity != null ? Entity.DeliveryDays : null; }
            set
            {
                if (Entity != null)
                {
                    // Boxed int? values compare by value, so setting 5 over 5 skips
                    // AddConditionalIsDirty, while 5 to null does not.
                    if (!Equals(Entity.DeliveryDays, value))
                    {
                        Entity.DeliveryDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryDays);
                }
            }
        }
        
        ///<Summary>
        /// Get or Set DeliveryDate
        ///</Summary>
        public DateTime? DeliveryDate
        {
            // DeliveryDate and SupplierDeliveryDate are distinct entity fields, and neither is
            // copied into the other.
            get { return Entity != null ? Entity.DeliveryDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DeliveryDate, value))
                    {
                        Entity.DeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DeliveryDate);
                }
            }
        }
        
        public int? NumberOfPieces
        {
            // No range check, so zero or negative counts are written as given.
            get { return Entity != null ? Entity.NumberOfPieces : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberOfPieces, value))
                    {
                        Entity.NumberOfPieces = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberOfPieces);
                }
            }
        }

        public decimal? WeightInKG
        {
            // Any decimal is accepted, including negatives; the value is stored as passed, with no
            // unit conversion.
            get { return Entity != null ? Entity.WeightInKG : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WeightInKG, value))
                    {
                        Entity.WeightInKG = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WeightInKG);
                }
            }
        }

        public decimal? TotalCubicMeters
        {
            // Independent of WeightInKG and NumberOfPieces, and never derived from them.
            get { return Entity != null ? Entity.TotalCubicMeters : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalCubicMeters, value))
                    {
                        Entity.TotalCubicMeters = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalCubicMeters);
                }
            }
        }

        public DateTime? RequisitionDate
        {
            // The dates here are not checked against each other, so RequisitionDate may fall after
            // OrderAuthorisedDate.
            get { return Entity != null ? Entity.RequisitionDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequisitionDate, value))
                    {
                        Entity.RequisitionDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequisitionDate);
                }
            }
        }

        public DateTime? OrderAuthorisedDate
        {
            // Setting this date does not fill OrderAuthorisedBy, and the reverse is also true.
            get { return Entity != null ? Entity.OrderAuthorisedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderAuthorisedDate, value))
                    {
                        Entity.OrderAuthorisedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderAuthorisedDate);
                }
            }
        }

        public string OrderAuthorisedBy
        {
            // The returned string is exactly what was last set, with no lookup or formatting.
            get { return Entity != null ? Entity.OrderAuthorisedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderAuthorisedBy, value))
                    {
                        Entity.OrderAuthorisedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderAuthorisedBy);
                }
            }
        }
		
        public DateTime? OrderConfirmedDate
        {
            // Like the other nullable dates, this returns null when there is no entity.
            get { return Entity != null ? Entity.OrderConfirmedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderConfirmedDate, value))
                    {
                        Entity.OrderConfirmedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderConfirmedDate);
                }
            }
        }
		
        public DateTime? ExpectedDeliveryDate
        {
            // ExpectedDeliveryDate is not compared with OrderReceivedDate or SupplierDeliveryDate.
            get { return Entity != null ? Entity.ExpectedDeliveryDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpectedDeliveryDate, value))
                    {
                        Entity.ExpectedDeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpectedDeliveryDate);
                }
            }
        }
		
        public DateTime? OrderReceivedDate
        {
            // OrderReceivedDate and OrderReceivedOnPort are stored separately, so one can be set
            // without the other.
            get { return Entity != null ? Entity.OrderReceivedDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderReceivedDate, value))
                    {
                        Entity.OrderReceivedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderReceivedDate);
                }
            }
        }
		
        public string OrderExpectedOnPort
        {
            // Port values are plain strings compared case-sensitively, so "abc" over "ABC" counts
            // as a change.
            get { return Entity != null ? Entity.OrderExpectedOnPort : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderExpectedOnPort, value))
                    {
                        Entity.OrderExpectedOnPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderExpectedOnPort);
                }
            }
        }
		
        public string OrderReceivedOnPort
        {
            // Independent of OrderExpectedOnPort; no check requires the two to match.
            get { return Entity != null ? Entity.OrderReceivedOnPort : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OrderReceivedOnPort, value))
                    {
                        Entity.OrderReceivedOnPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderReceivedOnPort);
                }
            }
        }
		
        public string VesselCurrencyId
        {
            // Holds its own currency code with no link to CurrencyId.
            get { return Entity != null ? Entity.VesselCurrencyId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselCurrencyId, value))
                    {
                        Entity.VesselCurrencyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselCurrencyId);
                }
            }
        }

        ///<Summary>
        /// Get or Set SupplierDeliveryDate
        ///</Summary>
        public DateTime? SupplierDeliveryDate
        {
            // Same equality behaviour as the other dates: only the ticks are compared.
            get { return Entity != null ? Entity.SupplierDeliveryDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupplierDeliveryDate, value))
                    {
                        Entity.SupplierDeliveryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierDeliveryDate);
                }
            }
        }
		
        ///<Summary>
        /// Get or Set AccountCodeDescription
        ///</Summary>
        public string AccountCodeDescription
        {
            // This description is set directly and is not derived from AccountId.
            get { return Entity != null ? Entity.AccountCodeDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountCodeDescription, value))
                    {
                        Entity.AccountCodeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccountCodeDescription);
                }
            }
        }

        ///<Summary>
        /// Get or Set ProposedGoodsServiceAmount
        ///</Summary>
        public decimal? ProposedGoodsServiceAmount
        {
            // The proposed amounts are separate from OrderAmount, DeliveryCost and PackagingCost,
            // and nothing copies between them.
            get { return Entity != null ? Entity.ProposedGoodsServiceAmount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProposedGoodsServiceAmount, value))
                    {
                        Entity.ProposedGoodsServiceAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProposedGoodsServiceAmount);
                }
            }
        }
		
        ///<Summary>
        /// Get or Set ProposedDeliveryAmount
        ///</Summary>
        public decimal? ProposedDeliveryAmount
        {
            // A null result can mean either no entity or no proposed delivery amount.
            get { return Entity != null ? Entity.ProposedDeliveryAmount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProposedDeliveryAmount, value))
                    {
                        Entity.ProposedDeliveryAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProposedDeliveryAmount);
                }
            }
        }

        public bool IsMemoReplyPending
        {
            // Returns false when there is no entity, which cannot be told apart from an entity
            // whose flag is false.
            get { return Entity != null ? Entity.IsMemoReplyPending : false; }
            set
            {
                if (Entity != null)
                {
                    // Boxed bools compare by value, so setting true over true only calls
                    // RaisePropertyChanged.
                    if (!Equals(Entity.IsMemoReplyPending, value))
                    {
                        Entity.IsMemoReplyPending = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsMemoReplyPending);
                }
            }
        }

        public string TransportMode
        {
            // A free string; no set of allowed values is enforced here.
            get { return Entity != null ? Entity.TransportMode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TransportMode, value))
                    {
                        Entity.TransportMode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TransportMode);
                }
            }
        }

        ///<Summary>
        /// Get or Set ProposedPackagingAmount
        ///</Summary>
        public decimal? ProposedPackagingAmount
        {
            // The proposed packaging amount is independent of PackagingCost and
            // OutstandingPackagingCost.
            get { return Entity != null ? Entity.ProposedPackagingAmount : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ProposedPackagingAmount, value))
                    {
                        Entity.ProposedPackagingAmount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProposedPackagingAmount);
                }
            }
        }
		
        ///<Summary>
        /// Get or Set OutstandingPackagingCost
        ///</Summary>
        public decimal? OutstandingPackagingCost
        {
            // Not recalculated when PackagingCost changes, and not included in
            // OutstandingTotalAmount by this class.
            get { return Entity != null ? Entity.OutstandingPackagingCost : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OutstandingPackagingCost, value))
                    {
                        Entity.OutstandingPackagingCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OutstandingPackagingCost);
                }
            }
        }
		
        ///<Summary>
        /// Get or Set PackagingCost
        ///</Summary>
        public decimal? PackagingCost
        {
            // Scale is ignored on comparison, as with the other decimals, so 5.0 to 5.00 keeps the
            // stored 5.0.
            get { return Entity != null ? Entity.PackagingCost : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PackagingCost, value))
                    {
                        Entity.PackagingCost = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PackagingCost);
                }
            }
        }
		
        #endregion

    }
}
