/*
 * Sales and Purch carry GLAS codes ending 55 and 56; the member Purch has the Name Purchase.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	public enum VATReportCompanyTypeEnum
	{
		[EnumValueDataAttribute(Name = "Sales", KeyValue = "GLAS00000055")]
		Sales,
		[EnumValueDataAttribute(Name = "Purchase", KeyValue = "GLAS00000056")]
		Purch
	}
}
