/*
 * Wraps a TechnicalCostSplitUp entity so its fields can be bound and edited, with every property
 * forwarding straight to the wrapped Entity. Getters fall back to the type's default when no
 * entity is attached, and setters then drop the value without notifying. When an entity is
 * present, a setter compares with Object.Equals, writes and calls AddConditionalIsDirty only on a
 * difference, and always raises PropertyChanged afterward. Values that look related, such as Cost
 * and UpdatedCost or the status code and the status enum, are stored independently. No setter
 * recalculates or copies another field.
 */
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Contracts.Custom.Budget;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	/// <summary>
	/// Keeps no values of its own, so two view models wrapping the same entity instance observe
	/// each other's writes.
	/// </summary>
	public class TechnicalCostSplitUpViewModel : BaseEntityWrapper<TechnicalCostSplitUp>
	{
		public string ChartTemplateId
		{
			get { return Entity != null ? this.Entity.ChartTemplateId : default(string); }
			set
			{
				// Both the write and the event are skipped when Entity is null, so a value
				// assigned before an entity is attached is lost rather than held.
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.ChartTemplateId, value))
					{
						this.Entity.ChartTemplateId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.ChartTemplateId);
				}
			}
		}

		public string CostSplitUpId
		{
			get { return Entity != null ? this.Entity.CostSplitUpId : default(string); }
			set
			{
				if (Entity != null)
				{
					// Ids are compared as ordinal, case-sensitive strings, so "a1" and "A1" count
					// as different.
					if (!Object.Equals(this.Entity.CostSplitUpId, value))
					{
						this.Entity.CostSplitUpId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.CostSplitUpId);
				}
			}
		}

		public string AccountCode
		{
			get { return Entity != null ? this.Entity.AccountCode : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.AccountCode, value))
					{
						this.Entity.AccountCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.AccountCode);
				}
			}
		}

		public string Description
		{
			// Returns null, not an empty string, when no entity is attached.
			get { return Entity != null ? this.Entity.Description : default(string); }
			set
			{
				if (Entity != null)
				{
					// A null and an empty description are unequal, so moving from one to the other
					// marks a change.
					if (!Object.Equals(this.Entity.Description, value))
					{
						this.Entity.Description = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Description);
				}
			}
		}

		public string DescriptionDetails
		{
			get { return Entity != null ? this.Entity.DescriptionDetails : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.DescriptionDetails, value))
					{
						this.Entity.DescriptionDetails = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.DescriptionDetails);
				}
			}
		}

		public decimal OperationalCost
		{
			get { return Entity != null ? this.Entity.OperationalCost : default(decimal); }
			set
			{
				if (Entity != null)
				{
					// Decimal comparison ignores trailing zeros: 100m and 100.00m are equal, so
					// the stored scale stays as first written.
					if (!Object.Equals(this.Entity.OperationalCost, value))
					{
						this.Entity.OperationalCost = value;
						AddConditionalIsDirty();
					}
					// Raised after the write, so listeners that read OperationalCost get the new
					// value.
					RaisePropertyChanged(() => this.OperationalCost);
				}
			}
		}

		public int Year
		{
			get { return Entity != null ? this.Entity.Year : default(int); }
			set
			{
				if (Entity != null)
				{
					// Year and YearId are separate fields; setting one leaves the other as it was.
					if (!Object.Equals(this.Entity.Year, value))
					{
						this.Entity.Year = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Year);
				}
			}
		}

		public int YearId
		{
			get { return Entity != null ? this.Entity.YearId : default(int); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.YearId, value))
					{
						this.Entity.YearId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.YearId);
				}
			}
		}

		public decimal Cost
		{
			get { return Entity != null ? this.Entity.Cost : default(decimal); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.Cost, value))
					{
						// Only this field changes; UpdatedCost, PreviousBudgetCost and
						// ActualsAmount are not derived from it here.
						this.Entity.Cost = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Cost);
				}
			}
		}

		public decimal PreviousBudgetCost
		{
			get { return Entity != null ? this.Entity.PreviousBudgetCost : default(decimal); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.PreviousBudgetCost, value))
					{
						this.Entity.PreviousBudgetCost = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.PreviousBudgetCost);
				}
			}
		}

		public string Remarks
		{
			get { return Entity != null ? this.Entity.Remarks : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.Remarks, value))
					{
						this.Entity.Remarks = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Remarks);
				}
			}
		}

		public bool IsPosting
		{
			// Reads false when no entity is attached.
			get { return Entity != null ? this.Entity.IsPosting : default(bool); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.IsPosting, value))
					{
						this.Entity.IsPosting = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.IsPosting);
				}
			}
		}

		public double TemplateLevel
		{
			// With no entity this yields 0.0.
			get { return Entity != null ? this.Entity.TemplateLevel : default(double); }
			set
			{
				if (Entity != null)
				{
					// Object.Equals on boxed doubles treats NaN as equal to NaN, unlike ==, and
					// treats 0.0 as equal to -0.0. Neither of those assignments is written.
					if (!Object.Equals(this.Entity.TemplateLevel, value))
					{
						this.Entity.TemplateLevel = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.TemplateLevel);
				}
			}
		}

		public string ParentChartTemplateId
		{
			get { return Entity != null ? this.Entity.ParentChartTemplateId : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.ParentChartTemplateId, value))
					{
						// Stored as given, with no comparison against ChartTemplateId or
						// TemplateLevel.
						this.Entity.ParentChartTemplateId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.ParentChartTemplateId);
				}
			}
		}

		public bool IsSplitUp
		{
			get { return Entity != null ? this.Entity.IsSplitUp : default(bool); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.IsSplitUp, value))
					{
						// Toggling this flag does not add or remove any child entries here.
						this.Entity.IsSplitUp = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.IsSplitUp);
				}
			}
		}

		public bool IsNewlyAdded
		{
			get { return Entity != null ? this.Entity.IsNewlyAdded : default(bool); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.IsNewlyAdded, value))
					{
						// Assigning this flag goes through AddConditionalIsDirty like any other
						// field.
						this.Entity.IsNewlyAdded = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.IsNewlyAdded);
				}
			}
		}

		public bool IsDeleted
		{
			get { return Entity != null ? this.Entity.IsDeleted : default(bool); }
			set
			{
				if (Entity != null)
				{
					// Only the entity's flag changes; nothing in this class removes or hides the
					// item.
					if (!Object.Equals(this.Entity.IsDeleted, value))
					{
						this.Entity.IsDeleted = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.IsDeleted);
				}
			}
		}

		public string BudgetSummaryId
		{
			get { return Entity != null ? this.Entity.BudgetSummaryId : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.BudgetSummaryId, value))
					{
						this.Entity.BudgetSummaryId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.BudgetSummaryId);
				}
			}
		}

		public string BudgetSummaryAccountCode
		{
			get { return Entity != null ? this.Entity.BudgetSummaryAccountCode : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.BudgetSummaryAccountCode, value))
					{
						this.Entity.BudgetSummaryAccountCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.BudgetSummaryAccountCode);
				}
			}
		}

		public decimal BudgetSummaryCost
		{
			get { return Entity != null ? this.Entity.BudgetSummaryCost : default(decimal); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.BudgetSummaryCost, value))
					{
						this.Entity.BudgetSummaryCost = value;
						// Kept apart from Cost; neither setter touches the other.
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.BudgetSummaryCost);
				}
			}
		}

		public string BudgetSummaryRemarks
		{
			get { return Entity != null ? this.Entity.BudgetSummaryRemarks : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.BudgetSummaryRemarks, value))
					{
						this.Entity.BudgetSummaryRemarks = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.BudgetSummaryRemarks);
				}
			}
		}

		public int SortOrder
		{
			get { return Entity != null ? this.Entity.SortOrder : default(int); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.SortOrder, value))
					{
						// Duplicate or negative sort orders are accepted, and nothing here
						// renumbers other items.
						this.Entity.SortOrder = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.SortOrder);
				}
			}
		}

		public decimal? IncrDecrPercentage
		{
			// Here the default is null, so with no entity this reads as no percentage rather than
			// 0.
			get { return Entity != null ? this.Entity.IncrDecrPercentage : default(decimal?); }
			set
			{
				if (Entity != null)
				{
					// Two nulls compare equal, but null against 0m does not, so clearing a stored
					// 0 is written and marks the entity dirty.
					if (!Object.Equals(this.Entity.IncrDecrPercentage, value))
					{
						this.Entity.IncrDecrPercentage = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.IncrDecrPercentage);
				}
			}
		}

		public decimal? UpdatedCost
		{
			// Changes only when assigned; no code here works it out from Cost and
			// IncrDecrPercentage.
			get { return Entity != null ? this.Entity.UpdatedCost : default(decimal?); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.UpdatedCost, value))
					{
						this.Entity.UpdatedCost = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.UpdatedCost);
				}
			}
		}

		public string Quantity
		{
			get { return Entity != null ? this.Entity.Quantity : default(string); }
			set
			{
				if (Entity != null)
				{
					// Held as text, so "2" and "2.0" are different quantities and no numeric check
					// applies.
					if (!Object.Equals(this.Entity.Quantity, value))
					{
						this.Entity.Quantity = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Quantity);
				}
			}
		}

		public decimal UnitCost
		{
			get { return Entity != null ? this.Entity.UnitCost : default(decimal); }
			set
			{
				if (Entity != null)
				{
					// Setting this does not recompute any total from Quantity.
					if (!Object.Equals(this.Entity.UnitCost, value))
					{
						this.Entity.UnitCost = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.UnitCost);
				}
			}
		}

		public string Size
		{
			get { return Entity != null ? this.Entity.Size : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.Size, value))
					{
						this.Entity.Size = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.Size);
				}
			}
		}

		public string DataSource
		{
			get { return Entity != null ? this.Entity.DataSource : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.DataSource, value))
					{
						// Free text; no allowed set of values is checked.
						this.Entity.DataSource = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.DataSource);
				}
			}
		}

		public decimal ActualsAmount
		{
			get { return Entity != null ? this.Entity.ActualsAmount : default(decimal); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.ActualsAmount, value))
					{
						this.Entity.ActualsAmount = value;
						// The dirty call follows the write, so if it reads the entity it already
						// sees the new amount.
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.ActualsAmount);
				}
			}
		}

		public string BudgetCompletionStatusCode
		{
			// This code string and the BudgetCompletionStatus enum below are kept apart; setting
			// one never updates the other.
			get { return Entity != null ? this.Entity.BudgetCompletionStatusCode : default(string); }
			set
			{
				if (Entity != null)
				{
					if (!Object.Equals(this.Entity.BudgetCompletionStatusCode, value))
					{
						this.Entity.BudgetCompletionStatusCode = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.BudgetCompletionStatusCode);
				}
			}
		}

		public EvraTo.DataServices.Shared.Enumerations.Accounts.BudgetCompletionStatus BudgetCompletionStatus
		{
			// With no entity this returns the enum's zero value, whether or not a named member has
			// that value.
			get { return Entity != null ? this.Entity.BudgetCompletionStatus : default(EvraTo.DataServices.Shared.Enumerations.Accounts.BudgetCompletionStatus); }
			set
			{
				if (Entity != null)
				{
					// Boxed enum values compare by type and underlying value, so reassigning the
					// current status only raises the notification.
					if (!Object.Equals(this.Entity.BudgetCompletionStatus, value))
					{
						this.Entity.BudgetCompletionStatus = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => this.BudgetCompletionStatus);
				}
			}
		}
	}
}
