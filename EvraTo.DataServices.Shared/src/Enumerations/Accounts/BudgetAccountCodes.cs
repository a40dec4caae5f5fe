/*
 * Seven-digit budget account codes as KeyValue strings, whose leading three digits match the
 * BudgetMenuItemType keys 507, 506 and 509.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum BudgetAccountCodes
	{
		[EnumValueData(Name = "Direct Employment", KeyValue = "5070100")]
		DirectEmployment,

		[EnumValueData(Name = "Other Crew Cost", KeyValue = "5060900")]
		OtherCrewCost,

		[EnumValueData(Name = "Victualiing Account Code", KeyValue = "5090100")]
		VictuallingAccountCode

	}
}
