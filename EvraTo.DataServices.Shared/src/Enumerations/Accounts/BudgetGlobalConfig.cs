/*
 * Global budget settings keyed by short codes: the bid request tree's previous and next year, the
 * budget specification, and two bid request numbers.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum BudgetGlobalConfig
	{
		[EnumValueData(Name = "Bid Request Tree Previous Year", KeyValue = "BTPY")]
		BIDTreePrevYear,

		[EnumValueData(Name = "Bid Request Tree next Year", KeyValue = "BTNY")]
		BIDTreeNextYear,
		
		[EnumValueData(Name = "Budget Specification", KeyValue = "BUDSPEC")]
		BudgetSpecification,

		[EnumValueData(Name = "Bid Request Number", KeyValue = "SSBIDREQNO")]
		SSBIDRequestNumber,

		[EnumValueData(Name = "Budget 8 Bid Request Number", KeyValue = "BUD8BIDREQNO")]
		Bud8BIDRequestNumber
	}

}
