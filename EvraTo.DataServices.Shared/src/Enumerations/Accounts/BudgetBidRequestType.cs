/*
 * Source of a new bid request, with Name as the source label and KeyValue as a short code such as
 * "Bud8".
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum BudgetBidRequestType
	{
		[EnumValueData(Name = "Salesforce", KeyValue = "SFNewOpp")]
		SalesforceNewOpp,

		[EnumValueData(Name = "Shipsure", KeyValue = "SSNewOpp")]
		ShipsureNewOpp,

		[EnumValueData(Name = "Budget 8", KeyValue = "Bud8")]
		Budget8,

	}
}
