/*
 * ScheduleGroupType's three members carry only a Name; in ScheduleRateType, Standard and HOBRates
 * add a GLAS KeyValue code, while ARules, HOB and RateDetail (2 to 4) carry no EnumValueData.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{

	public enum ScheduleGroupType
	{
		[EnumValueDataAttribute(Name = "Copy Only")]
		CopyOnly,
		[EnumValueDataAttribute(Name = "Split Rates")]
		SplitRates,
		[EnumValueDataAttribute(Name = "Split Quantities")]
		SplitQuantities
	};

	public enum ScheduleRateType
	{
		[EnumValueDataAttribute(Name = "Standard", KeyValue = "GLAS00000088")]
		Standard,
		[EnumValueDataAttribute(Name = "HOB Rates", KeyValue = "GLAS00000089")]
		HOBRates,
		ARules = 2,
		HOB = 3,
		RateDetail = 4,
	}
}
