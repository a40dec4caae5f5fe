/*
 * Budget actions whose KeyValue is the value plus one; for example, Clone is 1 with key "2".
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum BudgetActionType
	{
		[EnumValueData(Name = "New Budget", KeyValue = "1")]
		New,

		[EnumValueData(Name = "Clone Budget", KeyValue = "2")]
		Clone,

		[EnumValueData(Name = "Renew Budget", KeyValue = "3")]
		Renew,

		[EnumValueData(Name = "New Oppotunities", KeyValue = "4")]
		NewOpportunities,

		[EnumValueData(Name = "Edit Budget", KeyValue = "5")]
		EditBudget,
		
		[EnumValueData(Name = "New Budget From Wizard", KeyValue = "6")]
		NewBudgetFromWizard,
		/// <summary>
		/// ProjectionYearUpdate has no attribute, and its value 6 equals NewBudgetFromWizard's
		/// KeyValue digit while being a different member.
		/// </summary>
		ProjectionYearUpdate = 6,

	}

}
