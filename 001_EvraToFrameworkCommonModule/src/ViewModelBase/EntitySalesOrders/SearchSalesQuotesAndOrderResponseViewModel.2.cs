using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model.SalesOrder;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
	/// <summary>
	/// Wraps one quote or order search result. Besides the editable fields it exposes read-only
	/// values derived for display and for date filtering. These derived values raise no
	/// notifications of their own.
	/// </summary>
	public class SearchSalesQuotesAndOrderResponseViewModel : BaseEntityWrapper<SearchSalesQuotesAndOrderResponse>
	{
		public System.String CustomerPoNumber
		{
			get
			{	
				// The combined reference appears only when CustomerCoyId has non-blank text. A
				// blank or whitespace id yields null even if CustomerOrderNo is set.
				if (Entity != null && !string.IsNullOrWhiteSpace(Entity.CustomerCoyId))
				{
					// Example: "C01" and "PO-7" give "C01 - PO-7". A null CustomerOrderNo gives
					// "C01 - ", since string concatenation treats null as empty.
					return Entity?.CustomerCoyId + " - " + Entity?.CustomerOrderNo;
				}
				return default(System.String);
			}
		}
		
		/// <summary>
		/// Drops the time of day so filters compare calendar days only. 14:30 on a day becomes
		/// 00:00 of the same day, with Kind kept. Returns null only when no entity is wrapped.
		/// </summary>
		public Nullable<System.DateTime> QuoteCreationDateForFilter
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.QuoteCreationDate.Date;
				}
				return default(System.Nullable<System.DateTime>);
			}
		}
		
		public Nullable<System.DateTime> ReqDeliveryDateForFilter
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.ReqDeliveryDate.Date;
				}
				return default(System.Nullable<System.DateTime>);
			}
		}
		
		public Nullable<System.DateTime> OrderDateForFilter
		{
			get
			{	
				// Null when no entity is wrapped or OrderDate is null. Otherwise the date is
				// truncated to midnight like the other filter values.
				if (Entity?.OrderDate != null)
				{
					return Entity?.OrderDate?.Date;
				}
				return default(System.Nullable<System.DateTime>);
			}
		}
		
		public Nullable<System.DateTime> ExpirationDateForFilter
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.ExpirationDate.Date;
				}
				return default(System.Nullable<System.DateTime>);
			}
		}
		
		public System.String CoyId
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.CoyId;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.CoyId, value))
					{
						Entity.CoyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CoyId);
				}
			}
		}
		
		public System.String OrderNo
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.OrderNo;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.OrderNo, value))
					{
						Entity.OrderNo = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OrderNo);
				}
			}
		}
		
		public System.String QuotationName
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.QuotationName;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.QuotationName, value))
					{
						Entity.QuotationName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => QuotationName);
				}
			}
		}
		
		public System.String StageName
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.StageName;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.StageName, value))
					{
						Entity.StageName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StageName);
				}
			}
		}
		
		public System.String StageDescription
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.StageDescription;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.StageDescription, value))
					{
						Entity.StageDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StageDescription);
				}
			}
		}
		
		public System.String StatusName
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.StatusName;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.StatusName, value))
					{
						Entity.StatusName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StatusName);
				}
			}
		}
		
		public System.String StatusDescription
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.StatusDescription;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.StatusDescription, value))
					{
						Entity.StatusDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => StatusDescription);
				}
			}
		}
		
		/// <summary>
		/// Unlike the filter values, this returns DateTime.MinValue rather than null when no entity
		/// is wrapped.
		/// </summary>
		public System.DateTime QuoteCreationDate
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.QuoteCreationDate;
				}
				return default(System.DateTime);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.QuoteCreationDate, value))
					{
						Entity.QuoteCreationDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => QuoteCreationDate);
				}
			}
		}
		
		public System.String CustomerName
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.CustomerName;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.CustomerName, value))
					{
						Entity.CustomerName = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CustomerName);
				}
			}
		}
		
		public System.String CustomerReference
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.CustomerReference;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.CustomerReference, value))
					{
						Entity.CustomerReference = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CustomerReference);
				}
			}
		}
		
		public System.String CustomerCoyId
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.CustomerCoyId;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.CustomerCoyId, value))
					{
						Entity.CustomerCoyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CustomerCoyId);
				}
			}
		}
		
		public System.String CustomerOrderNo
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.CustomerOrderNo;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.CustomerOrderNo, value))
					{
						Entity.CustomerOrderNo = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => CustomerOrderNo);
				}
			}
		}
		
		public System.String Currency
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.Currency;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.Currency, value))
					{
						Entity.Currency = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Currency);
				}
			}
		}
		
		public System.Nullable<System.Decimal> TotalAmount
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.TotalAmount;
				}
				return default(System.Nullable<System.Decimal>);
			}
			set
			{
				if (Entity != null)
				{
					// object.Equals on decimals ignores scale. Setting 1.00 over a stored 1.0
					// counts as no change, so 1.0 is kept and nothing is marked dirty.
					if(!object.Equals(Entity.TotalAmount, value))
					{
						Entity.TotalAmount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TotalAmount);
				}
			}
		}
		
		public System.Nullable<System.Decimal> BaseAmount
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.BaseAmount;
				}
				return default(System.Nullable<System.Decimal>);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.BaseAmount, value))
					{
						Entity.BaseAmount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => BaseAmount);
				}
			}
		}
		
		public System.String ProjectCode
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.ProjectCode;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.ProjectCode, value))
					{
						Entity.ProjectCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ProjectCode);
				}
			}
		}
		
		public System.String ProjectDescription
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.ProjectDescription;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.ProjectDescription, value))
					{
						Entity.ProjectDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ProjectDescription);
				}
			}
		}
		
		public System.String ReqDeliveryLocation
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.ReqDeliveryLocation;
				}
				return default(System.String);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.ReqDeliveryLocation, value))
					{
						Entity.ReqDeliveryLocation = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ReqDeliveryLocation);
				}
			}
		}
		
		public System.DateTime ReqDeliveryDate
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.ReqDeliveryDate;
				}
				return default(System.DateTime);
			}
			set
			{
				if (Entity != null)
				{
					// Equality is by ticks, ignoring Kind. A UTC value with the same ticks as a
					// stored local value leaves the stored value and its Kind untouched.
					if(!object.Equals(Entity.ReqDeliveryDate, value))
					{
						Entity.ReqDeliveryDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ReqDeliveryDate);
				}
			}
		}
		
		public System.DateTime ReqShipDate
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.ReqShipDate;
				}
				return default(System.DateTime);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.ReqShipDate, value))
					{
						Entity.ReqShipDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ReqShipDate);
				}
			}
		}
		
		public System.DateTime ExpirationDate
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.ExpirationDate;
				}
				return default(System.DateTime);
			}
			set
			{
				if (Entity != null)
				{
					if(!object.Equals(Entity.ExpirationDate, value))
					{
						Entity.ExpirationDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ExpirationDate);
				}
			}
		}
		
		public System.Nullable<System.DateTime> OrderDate
		{
			get
			{	
				if (Entity != null)
				{
					return Entity.OrderDate;
				}
				return default(System.Nullable<System.DateTime>);
			}
			set
			{
				if (Entity != null)
				{
					// Equal values, including two nulls, skip the dirty mark. The notification is
					// still raised.
					if(!object.Equals(Entity.OrderDate, value))
					{
						Entity.OrderDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => OrderDate);
				}
			}
		}
		

		/// <summary>
		/// Defaults isStartMarkingDirty to true.
		/// </summary>
		public SearchSalesQuotesAndOrderResponseViewModel(SearchSalesQuotesAndOrderResponse entity,
            INavigationContext context)
            : this(entity, context, true)
        {
		}
		
		/// <summary>
		/// A supplied entity passes false as the base's third argument. The fresh-entity
		/// constructor passes true.
		/// </summary>
		public SearchSalesQuotesAndOrderResponseViewModel(SearchSalesQuotesAndOrderResponse entity,
            INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
		}
		
		public SearchSalesQuotesAndOrderResponseViewModel(INavigationContext context) :
			this(context, true)
        {
		}
		
		public SearchSalesQuotesAndOrderResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new SearchSalesQuotesAndOrderResponse(), context, true, isStartMarkingDirty, true)
        {
		}
		
		/// <summary>
		/// Supplies no entity. Getters then return defaults and setters are ignored.
		/// </summary>
		public SearchSalesQuotesAndOrderResponseViewModel() : base()
		{
		}
	}
}
