/*
 * Maps each string field of a wrapped quote or order search result onto a bindable property that
 * reads from and writes to Entity. Every setter writes and marks the wrapper dirty only when
 * object.Equals reports a difference. While an entity is wrapped, it raises a change notification
 * after every assignment, and without one it does nothing. The date, amount and derived filter
 * values are kept in the other part of the class and read the same Entity. Two constructors take a
 * supplied result, two create an empty one, and the parameterless one wraps none.
 */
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
	public partial class SearchSalesQuotesAndOrderResponseViewModel : BaseEntityWrapper<SearchSalesQuotesAndOrderResponse>
	{
		
		public System.String CoyId
		{
			get
			{	
				// The getter checks Entity on each read, so a wrapper without an entity binds as
				// null rather than throwing.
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
					// Null over null and equal text count as unchanged, but an empty string over
					// null counts as a change and marks the wrapper dirty.
					if(!object.Equals(Entity.CoyId, value))
					{
						Entity.CoyId = value;
						AddConditionalIsDirty();
					}
					// Raised after every assignment, even an unchanged one, so bound views re-read
					// the value.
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
					// Order numbers are compared exactly, so a value that differs only in case or
					// trailing space is treated as a change.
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
				// Returns null without an entity, the same as a stored null, so the two cases look
				// alike to a binding.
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
				// StageName and StageDescription are set separately, and neither setter updates
				// the other.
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
					// CustomerPoNumber joins this value with CustomerOrderNo, so C01 and 5500 give
					// "C01 - 5500"; when this value is null or only whitespace, it yields null
					// whatever the order number.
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
					// Unlike the customer code, a null order number does not blank
					// CustomerPoNumber: C01 with a null order number gives "C01 - ".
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
					// Currency is stored as text beside TotalAmount and BaseAmount, and changing
					// it does not alter either amount.
					if(!object.Equals(Entity.Currency, value))
					{
						Entity.Currency = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Currency);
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
						// ProjectCode and ProjectDescription are independent, so setting a code
						// leaves the description unchanged.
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
					// Nothing here clears dirtiness, so writing the original location back after
					// an edit counts as a further change rather than an undo.
					if(!object.Equals(Entity.ReqDeliveryLocation, value))
					{
						Entity.ReqDeliveryLocation = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ReqDeliveryLocation);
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
		
		/// <summary>
		/// Chains to the overload that creates a fresh entity, with isStartMarkingDirty set to
		/// true.
		/// </summary>
		public SearchSalesQuotesAndOrderResponseViewModel(INavigationContext context) :
			this(context, true)
        {
		}
		
		/// <summary>
		/// A new empty result is created, and true is passed as the base's third argument, marking
		/// the entity as created here rather than supplied.
		/// </summary>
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
