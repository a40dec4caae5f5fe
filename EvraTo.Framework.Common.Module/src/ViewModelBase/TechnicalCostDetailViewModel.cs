/*
 * Exposes the fields of a TechnicalCostDetail entity as bindable properties, each reading from and
 * writing to the Entity held by BaseEntityWrapper. Getters return the type's default when no
 * entity is attached, and setters then discard the value without any notification. When an entity
 * is present, a setter writes only when Object.Equals reports a difference, then calls
 * AddConditionalIsDirty. It raises PropertyChanged whether or not anything changed. No property
 * reads or updates another, so the order in which they are set does not affect the stored result.
 */
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Contracts.Custom.Budget;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Keeps no values of its own, so swapping Entity changes what every property reports at once.
	/// </summary>
	public class TechnicalCostDetailViewModel : BaseEntityWrapper<TechnicalCostDetail>
	{
		public int ProjectionYear
		{
			// With no entity this yields 0, which reads the same as an entity whose year really is
			// 0.
			get { return Entity != null ? this.Entity.ProjectionYear : default(int); }
			set
			{
				if (Entity != null)
				{
					// Object.Equals compares the boxed ints by value. Assigning the current year
					// therefore skips the write and the dirty call but still reaches the
					// notification.
					if (!Object.Equals(this.Entity.ProjectionYear, value))
					{
						this.Entity.ProjectionYear = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.ProjectionYear);
				}
			}
		}

		public decimal ProjectionPercentage
		{
			get { return Entity != null ? this.Entity.ProjectionPercentage : default(decimal); }
			set
			{
				if (Entity != null)
				{
					// Decimal equality ignores scale: with 5.0m stored, assigning 5.00m counts as
					// equal, so the entity keeps 5.0m and nothing is marked dirty.
					if (!Object.Equals(this.Entity.ProjectionPercentage, value))
					{
						this.Entity.ProjectionPercentage = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.ProjectionPercentage);
				}
			}
		}

		public string BudgetOptionId
		{
			get { return Entity != null ? this.Entity.BudgetOptionId : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.BudgetOptionId, value))
					{
						this.Entity.BudgetOptionId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.BudgetOptionId);
				}
			}
		}

		public string CurrencyId
		{
			get { return Entity != null ? this.Entity.CurrencyId : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.CurrencyId, value))
					{
						this.Entity.CurrencyId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.CurrencyId);
				}
			}
		}

		public int? BidBudgetYear
		{
			// Here the default is null, so having no entity and having an unset year look alike.
			get { return Entity != null ? this.Entity.BidBudgetYear : default(int?); }
			set
			{
				if (Entity != null)
				{
					// Two nulls compare equal, so clearing an already empty year only raises the
					// notification.
					if (!Object.Equals(this.Entity.BidBudgetYear, value))
					{
						this.Entity.BidBudgetYear = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.BidBudgetYear);
				}
			}
		}

		public decimal BidBudgetMonths
		{
			get { return Entity != null ? this.Entity.BidBudgetMonths : default(decimal); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.BidBudgetMonths, value))
					{
						this.Entity.BidBudgetMonths = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.BidBudgetMonths);
				}
			}
		}

		public string ViewId
		{
			get { return Entity != null ? this.Entity.ViewId : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.ViewId, value))
					{
						this.Entity.ViewId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.ViewId);
				}
			}
		}

		public bool CopyFromPrevious
		{
			get { return Entity != null ? this.Entity.CopyFromPrevious : default(bool); }
			set
			{
				if (Entity != null)
				{
					// Nothing here ties this flag to CopyFromActual, so both can be true at once.
					if (!Object.Equals(this.Entity.CopyFromPrevious, value))
					{
						this.Entity.CopyFromPrevious = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.CopyFromPrevious);
				}
			}
		}

		public bool CopyFromActual
		{
			get { return Entity != null ? this.Entity.CopyFromActual : default(bool); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.CopyFromActual, value))
					{
						this.Entity.CopyFromActual = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.CopyFromActual);
				}
			}
		}

		public bool IsFromNewOpportunity
		{
			get { return Entity != null ? this.Entity.IsFromNewOpportunity : default(bool); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.IsFromNewOpportunity, value))
					{
						this.Entity.IsFromNewOpportunity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.IsFromNewOpportunity);
				}
			}
		}

		public string ChartOfAccountId
		{
			get { return Entity != null ? this.Entity.ChartOfAccountId : default(string); }
			set
			{
				if (Entity != null)
				{
					// String comparison is ordinal and case-sensitive, so changing only the letter
					// case of an id is written and marks the entity dirty.
					if (!Object.Equals(this.Entity.ChartOfAccountId, value))
					{
						this.Entity.ChartOfAccountId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.ChartOfAccountId);
				}
			}
		}

		public string PreviousBudOrCoaId
		{
			get { return Entity != null ? this.Entity.PreviousBudOrCoaId : default(string); }
			set
			{
				if (Entity != null)
				{
					// Null and an empty string are unequal here, so switching between them counts
					// as a change.
					if (!Object.Equals(this.Entity.PreviousBudOrCoaId, value))
					{
						this.Entity.PreviousBudOrCoaId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.PreviousBudOrCoaId);
				}
			}
		}

		public bool IsInsertNewCostSplitups
		{
			get { return Entity != null ? this.Entity.IsInsertNewCostSplitups : default(bool); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.IsInsertNewCostSplitups, value))
					{
						this.Entity.IsInsertNewCostSplitups = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.IsInsertNewCostSplitups);
				}
			}
		}

		public DateTime? PrevBudgetStartDate
		{
			get { return Entity != null ? this.Entity.PrevBudgetStartDate : default(DateTime?); }
			set
			{
				if (Entity != null)
				{
					// DateTime equality compares ticks only. A value that differs from the stored
					// one just in Kind is treated as equal and not written.
					if (!Object.Equals(this.Entity.PrevBudgetStartDate, value))
					{
						this.Entity.PrevBudgetStartDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.PrevBudgetStartDate);
				}
			}
		}

		public DateTime? PrevBudgetEndDate
		{
			get { return Entity != null ? this.Entity.PrevBudgetEndDate : default(DateTime?); }
			set
			{
				if (Entity != null)
				{
					// No check orders this against PrevBudgetStartDate; both dates are stored as
					// given.
					if (!Object.Equals(this.Entity.PrevBudgetEndDate, value))
					{
						this.Entity.PrevBudgetEndDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.PrevBudgetEndDate);
				}
			}
		}
	}
}
