/*
 * Budget maintainer kinds for other crew cost and fixed invoices, each keyed by its own member
 * name.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum BudgetMaintainerType
	{
		[EnumValueData(Name = "Other Crew Cost Maintainer", KeyValue = "OtherCrewCostMaintainer")]
		OtherCrewCostMaintainer,

		[EnumValueData(Name = "Fixed Invoice Maintainer", KeyValue = "FixedInvoiceMaintainer")]
		FixedInvoiceMaintainer

	}
}
