using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one sales invoice line so the screen can bind to it. Every property reads through to
    /// the wrapped entity and returns the type's default when there is no entity. Writes made while
    /// there is no entity are silently dropped.
    /// </summary>
    public class EntitySalesInvoiceDetailViewModel : BaseEntityWrapper<EntitySalesInvoiceDetail>
    {
        public EntitySalesInvoiceDetailViewModel()
        {
        }

        public EntitySalesInvoiceDetailViewModel(EntitySalesInvoiceDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

		/// <summary>
		/// Gets or sets the Date property.
		/// </summary>
		public DateTime Date
		{
			// With no entity this returns new DateTime(), which is DateTime.MinValue and not null,
			// so a binding cannot tell a missing line from a real date.
			get => Entity?.Date ?? new DateTime();
			set
			{
				if (Entity != null)
				{
					// Equals boxes both values. A Decimal? and a Double? compare by value, and two
					// nulls compare as equal, so assigning the same value again never marks the
					// record dirty.
					if (!Equals(Entity.Date, value))
					{
						Entity.Date = value;
						// Only a real change marks the record dirty. This relies on the comparison
						// above, so a dirty mark means the entity value actually changed.
						AddConditionalIsDirty();
					}
					// The notification is raised even when the value did not change. A control
					// that pushes back a rejected or unchanged value still gets the stored value
					// re-read.
					RaisePropertyChanged(() => Date);
				}
			}
		}
		/// <summary>
		/// Gets or sets the LineNumber property.
		/// </summary>
		public Int32 LineNumber
		{
			get => Entity?.LineNumber ?? default(Int32);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.LineNumber, value))
					{
						Entity.LineNumber = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => LineNumber);
				}
			}
		}
		/// <summary>
		/// Gets or sets the AccountId property.
		/// </summary>
		public String AccountId
		{
			get => Entity?.AccountId ?? default(String);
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
		/// <summary>
		/// Gets or sets the Amount property.
		/// </summary>
		public Decimal? Amount
		{
			// Null stays null, so a binding can tell an empty amount from zero. This applies to
			// every nullable numeric property in this class.
			get => Entity?.Amount ?? default(Decimal?);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Amount, value))
					{
						Entity.Amount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Amount);
				}
			}
		}
		/// <summary>
		/// Gets or sets the Currency property.
		/// </summary>
		public String Currency
		{
			get => Entity?.Currency ?? default(String);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Currency, value))
					{
						Entity.Currency = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Currency);
				}
			}
		}
		/// <summary>
		/// Gets or sets the Description property.
		/// </summary>
		public String Description
		{
			get => Entity?.Description ?? default(String);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Description, value))
					{
						Entity.Description = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Description);
				}
			}
		}
		/// <summary>
		/// Gets or sets the Reference property.
		/// </summary>
		public String Reference
		{
			get => Entity?.Reference ?? default(String);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Reference, value))
					{
						Entity.Reference = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Reference);
				}
			}
		}
		/// <summary>
		/// Gets or sets the Quantity property.
		/// </summary>
		public Double? Quantity
		{
			get => Entity?.Quantity ?? default(Double?);
			set
			{
				if (Entity != null)
				{
					// Double equality is exact. A value that differs only by rounding, such as 0.1
					// + 0.2 compared with 0.3, counts as a change and marks the record dirty.
					if (!Equals(Entity.Quantity, value))
					{
						Entity.Quantity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Quantity);
				}
			}
		}
		/// <summary>
		/// Gets or sets the Rate property.
		/// </summary>
		public Decimal? Rate
		{
			get => Entity?.Rate ?? default(Decimal?);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Rate, value))
					{
						Entity.Rate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Rate);
				}
			}
		}
		/// <summary>
		/// Gets or sets the UnitOfMeasure property.
		/// </summary>
		public String UnitOfMeasure
		{
			get => Entity?.UnitOfMeasure ?? default(String);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.UnitOfMeasure, value))
					{
						Entity.UnitOfMeasure = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UnitOfMeasure);
				}
			}
		}
		/// <summary>
		/// Gets or sets the MultipliedBy property.
		/// </summary>
		public Decimal? MultipliedBy
		{
			get => Entity?.MultipliedBy ?? default(Decimal?);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.MultipliedBy, value))
					{
						Entity.MultipliedBy = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => MultipliedBy);
				}
			}
		}
		/// <summary>
		/// Gets or sets the DiscountAmount property.
		/// </summary>
		public Decimal? DiscountAmount
		{
			get => Entity?.DiscountAmount ?? default(Decimal?);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.DiscountAmount, value))
					{
						Entity.DiscountAmount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DiscountAmount);
				}
			}
		}
		/// <summary>
		/// Gets or sets the DiscountPercent property.
		/// </summary>
		public Decimal? DiscountPercent
		{
			get => Entity?.DiscountPercent ?? default(Decimal?);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.DiscountPercent, value))
					{
						Entity.DiscountPercent = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DiscountPercent);
				}
			}
		}
		/// <summary>
		/// Gets or sets the TaxAmount property.
		/// </summary>
		public Decimal? TaxAmount
		{
			get => Entity?.TaxAmount ?? default(Decimal?);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.TaxAmount, value))
					{
						Entity.TaxAmount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TaxAmount);
				}
			}
		}
		/// <summary>
		/// Gets or sets the TaxCode property.
		/// </summary>
		public String TaxCode
		{
			get => Entity?.TaxCode ?? default(String);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.TaxCode, value))
					{
						Entity.TaxCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TaxCode);
				}
			}
		}
		/// <summary>
		/// Gets or sets the AuxCount property.
		/// </summary>
		public Int32 AuxCount
		{
			get => Entity?.AuxCount ?? default(Int32);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AuxCount, value))
					{
						Entity.AuxCount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AuxCount);
				}
			}
		}
		/// <summary>
		/// Gets or sets the AuxMissing property.
		/// </summary>
		public Boolean AuxMissing
		{
			get => Entity?.AuxMissing ?? default(Boolean);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AuxMissing, value))
					{
						Entity.AuxMissing = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AuxMissing);
				}
			}
		}
		/// <summary>
		/// Gets or sets the IsTaxLine property.
		/// </summary>
		public Boolean IsTaxLine
		{
			get => Entity?.IsTaxLine ?? default(Boolean);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.IsTaxLine, value))
					{
						Entity.IsTaxLine = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsTaxLine);
				}
			}
		}
		/// <summary>
		/// Gets or sets the DetailStatusAttribute property.
		/// </summary>
		public Int32 DetailStatusAttribute
		{
			get => Entity?.DetailStatusAttribute ?? default(Int32);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.DetailStatusAttribute, value))
					{
						Entity.DetailStatusAttribute = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DetailStatusAttribute);
				}
			}
		}
		/// <summary>
		/// Gets or sets the BaseAmount property.
		/// </summary>
		public Decimal? BaseAmount
		{
			get => Entity?.BaseAmount ?? default(Decimal?);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.BaseAmount, value))
					{
						Entity.BaseAmount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => BaseAmount);
				}
			}
		}
		/// <summary>
		/// Gets or sets the TaxLine property.
		/// </summary>
		public Boolean TaxLine
		{
			get => Entity?.TaxLine ?? default(Boolean);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.TaxLine, value))
					{
						Entity.TaxLine = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TaxLine);
				}
			}
		}
		/// <summary>
		/// Gets or sets the RowGUID property.
		/// </summary>
		public System.Guid RowGUID
		{
			// With no entity this returns Guid.Empty, which can look like an unassigned row
			// identifier.
			get => Entity?.RowGUID ?? default(System.Guid);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.RowGUID, value))
					{
						Entity.RowGUID = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RowGUID);
				}
			}
		}
		/// <summary>
		/// Gets or sets the AccountDescription property.
		/// </summary>
		public String AccountDescription
		{
			get => Entity?.AccountDescription ?? default(String);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.AccountDescription, value))
					{
						Entity.AccountDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AccountDescription);
				}
			}
		}
		/// <summary>
		/// Gets or sets the TaxShortCode property.
		/// </summary>
		public String TaxShortCode
		{
			get => Entity?.TaxShortCode ?? default(String);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.TaxShortCode, value))
					{
						Entity.TaxShortCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TaxShortCode);
				}
			}
		}
		/// <summary>
		/// Gets or sets the TaxDescription property.
		/// </summary>
		public String TaxDescription
		{
			get => Entity?.TaxDescription ?? default(String);
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.TaxDescription, value))
					{
						Entity.TaxDescription = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => TaxDescription);
				}
			}
		}
    }
}
