/*
 * Lists the allowance tracker kinds. Only values 0 to 2 carry a display name and key; the members
 * explicitly numbered 3 to 9 have no attribute to read.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum AllowanceTrackerType
    {
        [EnumValueData(Name = "Allowance", KeyValue = "Allowance")]
        Allowance,
        [EnumValueData(Name = "Earning and Deduction", KeyValue = "EarningDeduction")]
        EarningDeduction,
        [EnumValueData(Name = "Summary", KeyValue = "Summary")]
        Summary,
        Custom = 3,
        Default = 4,
        EarningAndDeduction = 5,
        EarningsAndDeductions = 6,
        Payscale = 7,
        Simple = 8,
        SummaryOfTrackers = 9,
    }
}
