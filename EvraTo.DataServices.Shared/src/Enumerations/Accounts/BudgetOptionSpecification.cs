/*
 * Budget option kinds, old budget or single fixed-invoice account code, keyed "1" and "2" for
 * values 0 and 1.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum BudgetOptionSpecification
	{
		[EnumValueData(Name = "Old Budget", KeyValue = "1")]
		OldBudget,
		[EnumValueData(Name = "Single Fixed Invoice Account Code", KeyValue = "2")]
		SingleFixedInvoiceAccountCode
	}
}
