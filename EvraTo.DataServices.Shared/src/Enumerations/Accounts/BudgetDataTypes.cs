/*
 * Input data types for budget fields with GLAS KeyValue codes. NationalityType (3) has no
 * EnumValueData.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;
	public enum BudgetDataTypes
	{
		[EnumValueData(Name = "Dropdown", KeyValue = "GLAS00000001")]
		Dropdown,

		[EnumValueData(Name = "Integer", KeyValue = "GLAS00000002")]
		Integer,

		[EnumValueData(Name = "Decimal", KeyValue = "GLAS00000003")]
		Decimal,
		NationalityType = 3,

	}
}
