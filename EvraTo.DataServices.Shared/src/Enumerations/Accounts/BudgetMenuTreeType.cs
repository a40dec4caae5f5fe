/*
 * Two budget menu tree kinds; KeyValue is the value plus one.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum BudgetMenuTreeType
	{
		[EnumValueData(Name = "Budget Option Menu", KeyValue = "1")]
		BudgetOptionMenu,

		[EnumValueData(Name = "Copy Budget Menu", KeyValue = "2")]
		CopyBudgetMenu
		
	}
}
