/*
 * Wraps a ChangeEntityOrderCurrencyDetail entity for binding, exposing each field as a property
 * that reads through to the entity and writes back to it. Every setter does nothing when no entity
 * is wrapped. Otherwise it writes the value and calls AddConditionalIsDirty only when the value
 * differs by Object.Equals, then raises change notification for that property in either case.
 * Three total properties each add a goods amount and a freight amount, one for the order currency,
 * one for the base currency and one for the new currency. Each part is rounded to two places, and
 * a missing part counts as zero.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	using System;
	using System.Linq.Expressions;
	using EvraTo.Framework.Common.ViewModel;
	using EvraTo.DataServices.Shared.Contracts.Purchasing;

	public class ChangeEntityOrderCurrencyDetailViewModel : BaseEntityWrapper<ChangeEntityOrderCurrencyDetail>
	{
		public string OrderNumber
		{
			get => Entity?.OrderNumber;
			set
			{
				// Without a wrapped entity the assignment is dropped and no notification is
				// raised, and the getter above yields null.
				if (Entity == null) return;
				if (!Equals(Entity.OrderNumber, value))
				{
					Entity.OrderNumber = value;
					AddConditionalIsDirty();
				}
				// Notification fires even when the value was equal, so bound views refresh on
				// every assignment made while an entity is present.
				RaisePropertyChanged(() => OrderNumber);
			}
		}

		public string AccountingCompanyId
		{
			get => Entity?.AccountingCompanyId;
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.AccountingCompanyId, value))
				{
					Entity.AccountingCompanyId = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => AccountingCompanyId);
			}
		}

		public string OrderCurrency
		{
			get => Entity?.OrderCurrency;
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.OrderCurrency, value))
				{
					Entity.OrderCurrency = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => OrderCurrency);
			}
		}

		public string BaseCurrency
		{
			get => Entity?.BaseCurrency;
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.BaseCurrency, value))
				{
					Entity.BaseCurrency = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => BaseCurrency);
			}
		}

		public string NewCurrency
		{
			get => Entity?.NewCurrency;
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.NewCurrency, value))
				{
					Entity.NewCurrency = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => NewCurrency);
			}
		}

		public decimal? OutstandingGoodsAmount
		{
			get => Entity?.OutstandingGoodsAmount;
			set
			{
				if (Entity == null) return;
				// Object.Equals boxes both decimal? values: two nulls count as equal, and decimals
				// compare by numeric value. So assigning 1.00 over a stored 1.0 is no change, and
				// the entity keeps 1.0.
				if (!Equals(Entity.OutstandingGoodsAmount, value))
				{
					Entity.OutstandingGoodsAmount = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => OutstandingGoodsAmount);
			}
		}

		public decimal? OutstandingFreightAmount
		{
			get => Entity?.OutstandingFreightAmount;
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.OutstandingFreightAmount, value))
				{
					Entity.OutstandingFreightAmount = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => OutstandingFreightAmount);
			}
		}

		public decimal? OutstandingGoodsAmountInBaseCurrency
		{
			get => Entity?.OutstandingGoodsAmountInBaseCurrency;
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.OutstandingGoodsAmountInBaseCurrency, value))
				{
					Entity.OutstandingGoodsAmountInBaseCurrency = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => OutstandingGoodsAmountInBaseCurrency);
			}
		}

		public decimal? OutstandingFreightAmountInBaseCurrency
		{
			get => Entity?.OutstandingFreightAmountInBaseCurrency;
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.OutstandingFreightAmountInBaseCurrency, value))
				{
					Entity.OutstandingFreightAmountInBaseCurrency = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => OutstandingFreightAmountInBaseCurrency);
			}
		}

		public decimal? OutstandingGoodsAmountInNewCurrency
		{
			get => Entity?.OutstandingGoodsAmountInNewCurrency;
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.OutstandingGoodsAmountInNewCurrency, value))
				{
					Entity.OutstandingGoodsAmountInNewCurrency = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => OutstandingGoodsAmountInNewCurrency);
			}
		}

		public decimal? OutstandingFreightAmountInNewCurrency
		{
			get => Entity?.OutstandingFreightAmountInNewCurrency;
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.OutstandingFreightAmountInNewCurrency, value))
				{
					Entity.OutstandingFreightAmountInNewCurrency = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => OutstandingFreightAmountInNewCurrency);
			}
		}

		/// <summary>
		/// OrderDate is stored exactly as given, time of day and Kind included, with no
		/// normalization before the comparison.
		/// </summary>
		public DateTime? OrderDate
		{
			get => Entity?.OrderDate;
			set
			{
				if (Entity == null) return;
				if (!Equals(Entity.OrderDate, value))
				{
					Entity.OrderDate = value;
					AddConditionalIsDirty();
				}
				RaisePropertyChanged(() => OrderDate);
			}
		}

		private decimal _outstandingCurrentAmountTotal;
		public decimal OutstandingCurrentAmountTotal
		{
			// Computed on every read from the two order-currency amounts, and Math.Round on
			// decimal rounds half to even. Goods 10.005 and freight 2.345 give 10.00 + 2.34 =
			// 12.34, not the 12.35 that rounding the sum would give. Goods null with freight 5
			// gives 5.
			get => (OutstandingGoodsAmount.HasValue ? Math.Round(OutstandingGoodsAmount.Value, 2) : decimal.Zero) + (OutstandingFreightAmount.HasValue ? Math.Round(OutstandingFreightAmount.Value, 2) : decimal.Zero);
			set => Set(() => OutstandingCurrentAmountTotal, ref _outstandingCurrentAmountTotal, value);
		}

		private decimal _outstandingAmountInBaseCurrencyTotal;
		public decimal OutstandingAmountInBaseCurrencyTotal
		{
			// Same rule as the order-currency total, applied to the base-currency goods and
			// freight amounts: each part is rounded to two places half to even, and a null part
			// contributes zero.
			get => (OutstandingGoodsAmountInBaseCurrency.HasValue ? Math.Round(OutstandingGoodsAmountInBaseCurrency.Value, 2) : decimal.Zero) + (OutstandingFreightAmountInBaseCurrency.HasValue ? Math.Round(OutstandingFreightAmountInBaseCurrency.Value, 2) : decimal.Zero);
			set => Set(() => OutstandingAmountInBaseCurrencyTotal, ref _outstandingAmountInBaseCurrencyTotal, value);
		}

		private decimal _outstandingAmountInNewCurrencyTotal;
		public decimal OutstandingAmountInNewCurrencyTotal
		{
			// Same rule again for the new-currency amounts, so all three totals stay comparable
			// part by part after rounding.
			get => (OutstandingGoodsAmountInNewCurrency.HasValue ? Math.Round(OutstandingGoodsAmountInNewCurrency.Value, 2) : decimal.Zero) + (OutstandingFreightAmountInNewCurrency.HasValue ? Math.Round(OutstandingFreightAmountInNewCurrency.Value, 2) : decimal.Zero);
			set => Set(() => OutstandingAmountInNewCurrencyTotal, ref _outstandingAmountInNewCurrencyTotal, value);
		}
	}
}
