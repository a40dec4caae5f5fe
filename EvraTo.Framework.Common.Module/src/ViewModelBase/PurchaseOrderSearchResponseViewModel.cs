/*
 * Wraps one PurchaseOrderSearchResponse so a view can bind to it, reading each property through
 * the wrapped Entity and writing edits back to it. Each setter writes only when the new value
 * differs from the stored one, then calls AddConditionalIsDirty, and raises change notification
 * whether or not anything was written. When Entity is null, getters return null (or 0) and setters
 * return at once, without writing or notifying. Read-only members below the entity properties
 * derive filter keys, display text and limit or completeness flags from the same entity values,
 * and they raise no notifications of their own.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
namespace EvraTo.Framework.Common.Module.ViewModelBase 
{
	/// <summary>
	/// The base wrapper owns Entity and the dirty tracking reached through AddConditionalIsDirty;
	/// the constructors pass it the entity, the navigation context, two fixed flags and the
	/// caller's dirty-marking choice.
	/// </summary>
	public class PurchaseOrderSearchResponseViewModel : BaseEntityWrapper<PurchaseOrderSearchResponse> 
    { 
		/// <summary>
		/// Forwards isStartMarkingDirty to the base between a fixed false and a fixed true; what
		/// those flags switch is decided by BaseEntityWrapper.
		/// </summary>
		public PurchaseOrderSearchResponseViewModel(PurchaseOrderSearchResponse entity, Services.INavigationContext context, bool isStartMarkingDirty)
			: base(entity, context, false, isStartMarkingDirty, true)
		{
		}

		/// <summary>
		/// Shorthand for the main constructor that always passes true for isStartMarkingDirty.
		/// </summary>
		public PurchaseOrderSearchResponseViewModel(PurchaseOrderSearchResponse entity, Services.INavigationContext context)
			: this(entity, context, true)
		{
		}

	    #region Entity properties
        /// <summary>
        /// Base-currency order total; IsOfficeLimit and IsVesselLimit compare their limits against
        /// this value, not against OrderTotalAmount or OrderAmountInUSD.
        /// </summary>
        public decimal? OrderTotalAmountBase
        {
            get { return this.Entity?.OrderTotalAmountBase; }
            set
            {
                // With no entity the edit is dropped: nothing is stored, nothing is marked dirty
                // and no PropertyChanged is raised.
                if (this.Entity == null) return;
                // The static object.Equals boxes both nullables and accepts null on either side,
                // so null to null counts as unchanged; decimal equality ignores scale, so
                // replacing 1.0 with 1.00 writes nothing and does not mark the wrapper dirty.
                if (!Equals(this.Entity.OrderTotalAmountBase, value))
                {
	                this.Entity.OrderTotalAmountBase = value;
	                AddConditionalIsDirty();
                }
                // Raised even when the value was equal and nothing was stored, so bindings refresh
                // on every assignment.
                RaisePropertyChanged(() => OrderTotalAmountBase);
            }
        }        
        public string VesselId
        {
            get { return this.Entity?.VesselId; }
            set
            {
                if (this.Entity == null) return;
                // Strings compare ordinally and case-sensitively here, so changing "abc" to "ABC"
                // counts as a change and marks the wrapper dirty.
                if (!Equals(this.Entity.VesselId, value))
                {
	                this.Entity.VesselId = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselId);
            }
        }        
        public string VesselImo
        {
            get { return this.Entity?.VesselImo; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.VesselImo, value))
                {
	                this.Entity.VesselImo = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselImo);
            }
        }        
        public string VesselName
        {
            get { return this.Entity?.VesselName; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.VesselName, value))
                {
	                this.Entity.VesselName = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselName);
            }
        }        
        /// <summary>
        /// RequisitionDateFilter is derived from this value, but this setter raises notification
        /// only for RequisitionDate itself.
        /// </summary>
        public DateTime? RequisitionDate
        {
            get { return this.Entity?.RequisitionDate; }
            set
            {
                if (this.Entity == null) return;
                // DateTime equality compares ticks only, so two values with the same ticks but a
                // different Kind count as equal and leave the entity untouched.
                if (!Equals(this.Entity.RequisitionDate, value))
                {
	                this.Entity.RequisitionDate = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => RequisitionDate);
            }
        }        
        public DateTime? PurchaseOrderDate
        {
            get { return this.Entity?.PurchaseOrderDate; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.PurchaseOrderDate, value))
                {
	                this.Entity.PurchaseOrderDate = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PurchaseOrderDate);
            }
        }        
        /// <summary>
        /// CoyIdAndOrderNumber is built from this and OrderNumber; this setter notifies only CoyId,
        /// so the combined text is re-read only when something else asks for it.
        /// </summary>
        public string CoyId
        {
            get { return this.Entity?.CoyId; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.CoyId, value))
                {
	                this.Entity.CoyId = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CoyId);
            }
        }        
        public string OrderNumber
        {
            get { return this.Entity?.OrderNumber; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.OrderNumber, value))
                {
	                this.Entity.OrderNumber = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OrderNumber);
            }
        }        
        public string OrderTitle
        {
            get { return this.Entity?.OrderTitle; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.OrderTitle, value))
                {
	                this.Entity.OrderTitle = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OrderTitle);
            }
        }        
        public string AccountCodeId
        {
            get { return this.Entity?.AccountCodeId; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.AccountCodeId, value))
                {
	                this.Entity.AccountCodeId = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AccountCodeId);
            }
        }        
        public string AccountCodeDescription
        {
            get { return this.Entity?.AccountCodeDescription; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.AccountCodeDescription, value))
                {
	                this.Entity.AccountCodeDescription = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AccountCodeDescription);
            }
        }        
        /// <summary>
        /// One of the four values IsRequiredOrderDetailsNull checks; setting it to null makes that
        /// flag true.
        /// </summary>
        public PurchaseOrderStage? OrderStage
        {
            get { return this.Entity?.OrderStage; }
            set
            {
                if (this.Entity == null) return;
                // Boxed enum equality needs the same enum type and the same underlying value, so
                // storing the same stage again is a no-op apart from the notification.
                if (!Equals(this.Entity.OrderStage, value))
                {
	                this.Entity.OrderStage = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OrderStage);
            }
        }        
        public PurchaseOrderStatus? OrderStatus
        {
            get { return this.Entity?.OrderStatus; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.OrderStatus, value))
                {
	                this.Entity.OrderStatus = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OrderStatus);
            }
        }        
        public PurchaseOrderType? OrderType
        {
            get { return this.Entity?.OrderType; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.OrderType, value))
                {
	                this.Entity.OrderType = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OrderType);
            }
        }        
        public PurchaseOrderPriority? OrderPriority
        {
            get { return this.Entity?.OrderPriority; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.OrderPriority, value))
                {
	                this.Entity.OrderPriority = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OrderPriority);
            }
        }        
        public string SupplierName
        {
            get { return this.Entity?.SupplierName; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.SupplierName, value))
                {
	                this.Entity.SupplierName = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SupplierName);
            }
        }        
        public DateTime? ConfiremedDate
        {
            get { return this.Entity?.ConfiremedDate; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.ConfiremedDate, value))
                {
	                this.Entity.ConfiremedDate = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ConfiremedDate);
            }
        }        
        public DateTime? ExpectedDate
        {
            get { return this.Entity?.ExpectedDate; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.ExpectedDate, value))
                {
	                this.Entity.ExpectedDate = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ExpectedDate);
            }
        }        
        /// <summary>
        /// Stored and compared as a nullable int; nothing in this class reads it to choose between
        /// the numbered AuthLevel limits.
        /// </summary>
        public int? AuthLevel
        {
            get { return this.Entity?.AuthLevel; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.AuthLevel, value))
                {
	                this.Entity.AuthLevel = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AuthLevel);
            }
        }        
        public string ExpectedPort
        {
            get { return this.Entity?.ExpectedPort; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.ExpectedPort, value))
                {
	                this.Entity.ExpectedPort = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ExpectedPort);
            }
        }        
        public string OrderReceiver
        {
            get { return this.Entity?.OrderReceiver; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.OrderReceiver, value))
                {
	                this.Entity.OrderReceiver = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OrderReceiver);
            }
        }        
        public CompanyTypeEnum? OrderReceiverType
        {
            get { return this.Entity?.OrderReceiverType; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.OrderReceiverType, value))
                {
	                this.Entity.OrderReceiverType = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OrderReceiverType);
            }
        }        
        public decimal? OrderAmountInUSD
        {
            get { return this.Entity?.OrderAmountInUSD; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.OrderAmountInUSD, value))
                {
	                this.Entity.OrderAmountInUSD = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OrderAmountInUSD);
            }
        }        
        /// <summary>
        /// Feeds IsVesselLimit, which treats null, zero or negative values as "no vessel limit".
        /// </summary>
        public decimal? VesselLimit
        {
            get { return this.Entity?.VesselLimit; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.VesselLimit, value))
                {
	                this.Entity.VesselLimit = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselLimit);
            }
        }        
        /// <summary>
        /// Feeds IsOfficeLimit, which treats null, zero or negative values as "no office limit".
        /// </summary>
        public decimal? OfficeLimit
        {
            get { return this.Entity?.OfficeLimit; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.OfficeLimit, value))
                {
	                this.Entity.OfficeLimit = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OfficeLimit);
            }
        }        
        public decimal? AuthLevel1Limit
        {
            get { return this.Entity?.AuthLevel1Limit; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.AuthLevel1Limit, value))
                {
	                this.Entity.AuthLevel1Limit = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AuthLevel1Limit);
            }
        }        
        public decimal? ClientLimit
        {
            get { return this.Entity?.ClientLimit; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.ClientLimit, value))
                {
	                this.Entity.ClientLimit = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ClientLimit);
            }
        }        
        /// <summary>
        /// Unlike the other properties this one is not nullable: with no entity the getter falls
        /// back to 0 through the null-coalescing operator.
        /// </summary>
        public byte OwnerAuthorise
        {
            get { return this.Entity?.OwnerAuthorise ?? 0; }
            set
            {
                if (this.Entity == null) return;
                // Both sides are boxed before comparing, so the check only writes and marks dirty
                // when the stored value actually differs.
                if (!Equals(this.Entity.OwnerAuthorise, value))
                {
	                this.Entity.OwnerAuthorise = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OwnerAuthorise);
            }
        }        
        public bool? ProformaAuthReqd
        {
            get { return this.Entity?.ProformaAuthReqd; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.ProformaAuthReqd, value))
                {
	                this.Entity.ProformaAuthReqd = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ProformaAuthReqd);
            }
        }        
        /// <summary>
        /// Order total held next to the base-currency total; the limit flags below do not read it.
        /// </summary>
        public decimal? OrderTotalAmount
        {
            get { return this.Entity?.OrderTotalAmount; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.OrderTotalAmount, value))
                {
	                this.Entity.OrderTotalAmount = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OrderTotalAmount);
            }
        }        
        public string OrderCurId
        {
            get { return this.Entity?.OrderCurId; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.OrderCurId, value))
                {
	                this.Entity.OrderCurId = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OrderCurId);
            }
        }        
        public string CurrencyId
        {
            get { return this.Entity?.CurrencyId; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.CurrencyId, value))
                {
	                this.Entity.CurrencyId = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CurrencyId);
            }
        }        
        public decimal? OrderCost
        {
            get { return this.Entity?.OrderCost; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.OrderCost, value))
                {
	                this.Entity.OrderCost = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OrderCost);
            }
        }        
        public decimal? OrderBalance
        {
            get { return this.Entity?.OrderBalance; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.OrderBalance, value))
                {
	                this.Entity.OrderBalance = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OrderBalance);
            }
        }        
        public string TrackingComment
        {
            get { return this.Entity?.TrackingComment; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.TrackingComment, value))
                {
	                this.Entity.TrackingComment = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TrackingComment);
            }
        }        
        public string OrderProjectDescription
        {
            get { return this.Entity?.OrderProjectDescription; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.OrderProjectDescription, value))
                {
	                this.Entity.OrderProjectDescription = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OrderProjectDescription);
            }
        }        
        public DateTime? OrdDeliveryDate
        {
            get { return this.Entity?.OrdDeliveryDate; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.OrdDeliveryDate, value))
                {
	                this.Entity.OrdDeliveryDate = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => OrdDeliveryDate);
            }
        }        
        public decimal? AuthLevel2Limit
        {
            get { return this.Entity?.AuthLevel2Limit; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.AuthLevel2Limit, value))
                {
	                this.Entity.AuthLevel2Limit = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AuthLevel2Limit);
            }
        }        
        public decimal? AuthLevel3Limit
        {
            get { return this.Entity?.AuthLevel3Limit; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.AuthLevel3Limit, value))
                {
	                this.Entity.AuthLevel3Limit = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AuthLevel3Limit);
            }
        }        
        /// <summary>
        /// IsDryDockBoolToString turns this nullable flag into display text, mapping both null and
        /// false to "No".
        /// </summary>
        public bool? DryDock
        {
            get { return this.Entity?.DryDock; }
            set
            {
                if (this.Entity == null) return;
                if (!Equals(this.Entity.DryDock, value))
                {
	                this.Entity.DryDock = value;
	                AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => DryDock);
            }
        }
	    #endregion
	    
	    #region ViewModel-only properities used for filtering
        /// <summary>
        /// Dropping the time of day lets filters match by calendar day: a requisition at 14:30 on a
        /// given day yields midnight of that day, and a null date or null entity yields null.
        /// </summary>
        public DateTime? RequisitionDateFilter
        {
            get { return this.Entity?.RequisitionDate?.Date; }
        }         
        /// <summary>
        /// Same day-only truncation as RequisitionDateFilter, applied to PurchaseOrderDate.
        /// </summary>
        public DateTime? PurchaseOrderDateFilter
        {
            get { return this.Entity?.PurchaseOrderDate?.Date; }
        }         
        /// <summary>
        /// Same day-only truncation, applied to OrdDeliveryDate.
        /// </summary>
        public DateTime? OrdDeliveryDateFilter
        {
            get { return this.Entity?.OrdDeliveryDate?.Date; }
        }         
        public string IsDryDockBoolToString
        {
            // Three outcomes: no entity gives null, DryDock true gives "Yes", and DryDock false or
            // null both give "No", so a filter on this text cannot tell false from unset.
            get { return this.Entity == null ? null : (this.Entity.DryDock == true ? "Yes" : "No"); }
        }        
	    public string CoyIdAndOrderNumber
        {
            // Null parts concatenate as empty text, so CoyId "A1" with no order number gives "A1 -
            // ", and a missing entity gives " - ".
            get {return CoyId + " - " + OrderNumber; }
        }
	    #endregion
	    
	    /// <summary>
	    /// True when any one of stage, status, priority or type is missing.
	    /// </summary>
	    public bool IsRequiredOrderDetailsNull
	    {
		    // Reads through the wrapper properties, so a null entity makes all four null and the
		    // result true.
		    get { return OrderStage == null || OrderStatus == null || OrderPriority == null || OrderType == null; }
	    }
	    
	    /// <summary>
	    /// Marks orders whose catalog source matches the key recorded for
	    /// CatalogSource.VesselKeeper.
	    /// </summary>
	    public bool IsMarketPlaceOrder
	    {
		    get
		    {
			    // A null entity, or a null or blank source, gives false before the comparison;
			    // otherwise the source must match the key string from EnumsHelper.GetKeyValue
			    // exactly, case included.
			    return Entity != null && 
			           !string.IsNullOrWhiteSpace(Entity.VLKCatalogSource) 
			           && Entity.VLKCatalogSource == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(CatalogSource.VesselKeeper);
		    }
	    }
	    
	    /// <summary>
	    /// True only when a positive office limit is below the base-currency total.
	    /// </summary>
	    public bool IsOfficeLimit
	    {
		    // A limit of 5000 against a base total of 7500 gives true; a total of exactly 5000
		    // gives false because the comparison is strict; a zero or null limit, a null total or
		    // no entity all give false.
		    get { return Entity != null && Entity.OfficeLimit != null && Entity.OfficeLimit > 0 && Entity.OrderTotalAmountBase != null && Entity.OfficeLimit < Entity.OrderTotalAmountBase; }
	    }
	    
	    /// <summary>
	    /// Same rule as IsOfficeLimit, applied to the vessel limit.
	    /// </summary>
	    public bool IsVesselLimit
	    {
		    // A vessel limit of 2000 against a base total of 2500 gives true; a limit of 3000
		    // gives false, and so does a null or zero limit or a null total.
		    get { return Entity != null && Entity.VesselLimit != null && Entity.VesselLimit > 0 && Entity.OrderTotalAmountBase != null && Entity.VesselLimit < Entity.OrderTotalAmountBase; }
	    }
    }
}
