/*
 * Filter levels for the bid request menu, each with a short KeyValue code; implicit numbering runs
 * from Year (0) to BudgetOption (4), so inserting a member shifts every value after it.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum BidRequestFilterMenuItemType
	{
		[EnumValueData(Name = "Year", KeyValue = "YR")]
		Year,

		[EnumValueData(Name = "Vessel Type", KeyValue = "VT")]
		VesselType,

		[EnumValueData(Name = "Vessel Sub Type", KeyValue = "VST")]
		VesselSubType,

		[EnumValueData(Name = "Bid Request", KeyValue = "BR")]
		BidRequest,

		[EnumValueData(Name = "Budget Option", KeyValue = "BO")]
		BudgetOption
		
	}
}
