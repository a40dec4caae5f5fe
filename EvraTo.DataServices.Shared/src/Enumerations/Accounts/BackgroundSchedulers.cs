/*
 * Members pair a display Name with a GLAS-prefixed KeyValue, and the same key strings recur in
 * other enums here, so a key identifies a member only within this type.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum BackgroundSchedulers
	{
		[EnumValueData(Name = "Import SF Bid Request", KeyValue = "GLAS00000001")]
		ImportSFBidRequest,

		[EnumValueData(Name = "Import SF Budget Opt Appr Status", KeyValue = "GLAS00000002")]
		ImportSFBudgetOptApprStatus,

		[EnumValueData(Name = "Import SF Budget Opportunity", KeyValue = "GLAS00000003")]
		ImportSFOpportunity,
	}
}
