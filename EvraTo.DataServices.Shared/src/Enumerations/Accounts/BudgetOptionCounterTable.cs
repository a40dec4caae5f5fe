/*
 * A single member with value 0, whose KeyValue "BUDGET_BudgetOptions" omits the Counter suffix of
 * the member name.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum BudgetOptionCounterTable
	{
		[EnumValueData(Name = "Budget Options Counter Table", KeyValue = "BUDGET_BudgetOptions")]
		BUDGET_BudgetOptionsCounter

	}
}
