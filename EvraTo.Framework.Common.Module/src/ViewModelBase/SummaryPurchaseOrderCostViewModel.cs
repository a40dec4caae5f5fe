/*
 * Wraps a purchase-order cost summary entity so a view can bind its supplier reference, currency,
 * currency-change log and a set of nullable decimal amounts. Every property forwards to Entity.
 * The getter returns the stored value, or null when there is no Entity. The setter writes only
 * when the value differs, then calls AddConditionalIsDirty and raises the change notification. No
 * amount is computed or cross-checked here: totals and outstanding figures are stored as given, so
 * setting one amount does not update any total.
 */
using System;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class SummaryPurchaseOrderCostViewModel : BaseEntityWrapper<SummaryPurchaseOrderCost>
	{
		#region Properties

		/// <summary>
		/// A null Entity makes this setter a no-op with no notification, so values assigned before
		/// an entity is present are lost.
		/// </summary>
		public string SupplierReference
		{
			get
			{
				return Entity != null ? Entity.SupplierReference : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.SupplierReference, value))
					{
						Entity.SupplierReference = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => SupplierReference);
				}
			}
		}

		public string Currency
		{
			get
			{
				return Entity != null ? Entity.Currency : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.Currency, value))
					{
						Entity.Currency = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => Currency);
				}
			}
		}

		public decimal? DeliveryAmount
		{
			get
			{
				// Returns null rather than zero when no Entity is wrapped, so a view sees a
				// missing amount, not a zero one.
				return Entity != null ? Entity.DeliveryAmount : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					// Object.Equals on boxed decimals compares numerically, so assigning 10.00
					// over a stored 10.0 counts as equal. Nothing is written, the stored scale
					// stays 10.0 and dirty is not flagged, though the notification below still
					// fires.
					if (!Object.Equals(Entity.DeliveryAmount, value))
					{
						Entity.DeliveryAmount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<decimal?>(() => DeliveryAmount);
				}
			}
		}

		public decimal? GoodsServiceAmount
		{
			get
			{
				return Entity != null ? Entity.GoodsServiceAmount : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					// A nullable decimal with no value boxes to a null reference, so null over
					// null is equal and skipped, while null over a stored 0 is a change and marks
					// dirty.
					if (!Object.Equals(Entity.GoodsServiceAmount, value))
					{
						Entity.GoodsServiceAmount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<decimal?>(() => GoodsServiceAmount);
				}
			}
		}

		public decimal? ProposedDeliveryAmount
		{
			get
			{
				return Entity != null ? Entity.ProposedDeliveryAmount : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.ProposedDeliveryAmount, value))
					{
						Entity.ProposedDeliveryAmount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<decimal?>(() => ProposedDeliveryAmount);
				}
			}
		}

		public decimal? ProposedGoodsServiceAmount
		{
			get
			{
				return Entity != null ? Entity.ProposedGoodsServiceAmount : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.ProposedGoodsServiceAmount, value))
					{
						Entity.ProposedGoodsServiceAmount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<decimal?>(() => ProposedGoodsServiceAmount);
				}
			}
		}

		public decimal? OutstandingGoodsServicesAmount
		{
			get
			{
				return Entity != null ? Entity.OutstandingGoodsServicesAmount : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.OutstandingGoodsServicesAmount, value))
					{
						Entity.OutstandingGoodsServicesAmount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<decimal?>(() => OutstandingGoodsServicesAmount);
				}
			}
		}

		public decimal? OutstandingDeliveryAmount
		{
			get
			{
				return Entity != null ? Entity.OutstandingDeliveryAmount : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.OutstandingDeliveryAmount, value))
					{
						Entity.OutstandingDeliveryAmount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<decimal?>(() => OutstandingDeliveryAmount);
				}
			}
		}

		/// <summary>
		/// Stored independently of the delivery, goods/service and packaging amounts; setting those
		/// leaves this total unchanged.
		/// </summary>
		public decimal? TotalOrderAmount
		{
			get
			{
				return Entity != null ? Entity.TotalOrderAmount : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.TotalOrderAmount, value))
					{
						Entity.TotalOrderAmount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<decimal?>(() => TotalOrderAmount);
				}
			}
		}

		public decimal? TotalOutstandingAmount
		{
			get
			{
				return Entity != null ? Entity.TotalOutstandingAmount : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.TotalOutstandingAmount, value))
					{
						Entity.TotalOutstandingAmount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<decimal?>(() => TotalOutstandingAmount);
				}
			}
		}

		public decimal? TotalProposedAmount
		{
			get
			{
				return Entity != null ? Entity.TotalProposedAmount : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.TotalProposedAmount, value))
					{
						Entity.TotalProposedAmount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<decimal?>(() => TotalProposedAmount);
				}
			}
		}

		/// <summary>
		/// Treated as plain text like the other strings: compared ordinally and stored exactly as
		/// given.
		/// </summary>
		public string LastPOCurrencyChangeLog
		{
			get
			{
				return Entity != null ? Entity.LastPOCurrencyChangeLog : null;
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.LastPOCurrencyChangeLog, value))
					{
						Entity.LastPOCurrencyChangeLog = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<string>(() => LastPOCurrencyChangeLog);
				}
			}
		}

		public decimal? PackagingAmount
		{
			get
			{
				return Entity != null ? Entity.PackagingAmount : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.PackagingAmount, value))
					{
						Entity.PackagingAmount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<decimal?>(() => PackagingAmount);
				}
			}
		}

		public decimal? OutstandingPackagingAmount
		{
			get
			{
				return Entity != null ? Entity.OutstandingPackagingAmount : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(Entity.OutstandingPackagingAmount, value))
					{
						Entity.OutstandingPackagingAmount = value;
						AddConditionalIsDirty();
					}
					// The property is passed as a lambda expression rather than a string literal,
					// so renaming it in code carries over to this call.
					RaisePropertyChanged<decimal?>(() => OutstandingPackagingAmount);
				}
			}
		}

		public decimal? ProposedPackagingAmount
		{
			get
			{
				return Entity != null ? Entity.ProposedPackagingAmount : default(decimal?);
			}
			set
			{
				if (Entity != null)
				{
					// Proposed, outstanding and actual packaging amounts are three separate entity
					// fields; this view model keeps no link between them.
					if (!Object.Equals(Entity.ProposedPackagingAmount, value))
					{
						Entity.ProposedPackagingAmount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged<decimal?>(() => ProposedPackagingAmount);
				}
			}
		}

		#endregion

	}
}
