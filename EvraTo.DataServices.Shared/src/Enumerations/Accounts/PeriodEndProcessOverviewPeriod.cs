/*
 * Look-back periods, NoDateSet (0) through TwelveMonths (4). Each has a display Name, such as 3
 * Months, and a KeyValue that spells the member name. Because NoDateSet is 0, an unset field of
 * this type reads as NoDateSet.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum PeriodEndProcessOverviewPeriod
    {
        [EnumValueData(Name = "No Date Set", KeyValue = "NoDateSet")]
        NoDateSet,
        [EnumValueData(Name = "1 Month", KeyValue = "OneMonth")]
        OneMonth,
        [EnumValueData(Name = "3 Months", KeyValue = "ThreeMonths")]
        ThreeMonths,
        [EnumValueData(Name = "6 Months", KeyValue = "SixMonths")]
        SixMonths,
        [EnumValueData(Name = "12 Months", KeyValue = "TwelveMonths")]
        TwelveMonths
    }
}
