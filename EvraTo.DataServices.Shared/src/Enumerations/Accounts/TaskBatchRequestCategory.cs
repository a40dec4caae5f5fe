/*
 * Holds one batch request category, whose KeyValue repeats its member name and whose Name spaces
 * it out.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	public enum TaskBatchRequestCategory
	{
		[EnumValueDataAttribute(Name = "Issue Sales Invoice", KeyValue = "IssueSalesInvoice")]
		IssueSalesInvoice
	}
}
