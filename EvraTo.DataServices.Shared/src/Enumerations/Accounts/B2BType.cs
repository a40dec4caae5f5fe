/*
 * Two B2B kinds whose EnumValueData Name and KeyValue both repeat the member name exactly.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	using global::EvraTo.DataServices.Shared.DataAttributes;

	public enum B2BType
	{
		[EnumValueData(Name = "InvoiceComparator", KeyValue = "InvoiceComparator")]
		InvoiceComparator,

		[EnumValueData(Name = "InvoiceHeader", KeyValue = "InvoiceHeader")]
		InvoiceHeader,
	}
}
