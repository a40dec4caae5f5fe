/*
 * Three company categories tied by KeyValue to GLAS codes ending 57, 58 and 59, just after the 55
 * and 56 used by VATReportCompanyTypeEnum.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
	public enum VATReportCompanyCategoryEnum
	{
		[EnumValueDataAttribute(Name = "Intra Stat", KeyValue = "GLAS00000057")]
		IntraStat,
		[EnumValueDataAttribute(Name = "Intra Vat", KeyValue = "GLAS00000058")]
		IntraVat,
		[EnumValueDataAttribute(Name = "European Entity Vat", KeyValue = "GLAS00000059")]
		EuropeanEntityVat
	}
}
