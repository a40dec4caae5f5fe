/*
 * Copy modes for a budget: take costs from assumptions, clone using assumption cost for changed
 * CC, or clone using zero cost. KeyValue is the value plus one.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum BudgetCopyOption
	{
		[EnumValueData(Name = "From Assumption", KeyValue = "1")]
		CopyFromAssumption,

		[EnumValueData(Name = "Clone as it is (consider assumption cost for changed CC)", KeyValue = "2")]
		CopyFromPreviousBudget,

		[EnumValueData(Name = "Clone as it is (Consider zero cost for changed CC)", KeyValue = "3")]
		CopyFromPreviousBudgetWithoutAssumption
	}

}
