/*
 * Summary fields for payroll spreadsheet output, numbered 0 to 13: the first ten carry a display
 * name and a key, and the last four carry neither.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum PayrollExcelSummationFields
    {
        /// <summary>
        /// Display name and key differ here: the name says Total Additional Earnings but the key is
        /// Total Earnings, so code matching on one will not match the other.
        /// </summary>
        [EnumValueData(Name = "Total Additional Earnings", KeyValue = "Total Earnings")]
        TotalEarnings = 0,
        /// <summary>
        /// From here through OtherDeductionPayComments the key is the same text as the display
        /// name.
        /// </summary>
        [EnumValueData(Name = "Total Deduction", KeyValue = "Total Deduction")]
        TotalDeduction = 1,
        [EnumValueData(Name = "Total Expenses", KeyValue = "Total Expenses")]
        TotalExpenses = 2,
        [EnumValueData(Name = "Comments", KeyValue = "Comments")]
        Comments = 3,
        [EnumValueData(Name = "Est. Contractual Earnings", KeyValue = "Est. Contractual Earnings")]
        EstContractualEarnings = 4,
        [EnumValueData(Name = "Accumulative Balance", KeyValue = "Accumulative Balance")]
        AccumulativeBalance = 5,
        [EnumValueData(Name = "Balance", KeyValue = "Balance")]
        Balance = 6,
        [EnumValueData(Name = "Final Balance", KeyValue = "Final Balance")]
        FinalBalance = 7,
        [EnumValueData(Name = "Other Earning Pay Comments", KeyValue = "Other Earning Pay Comments")]
        OtherEarningPayComments = 8,
        [EnumValueData(Name = "Other Deduction Pay Comments", KeyValue = "Other Deduction Pay Comments")]
        OtherDeductionPayComments = 9,
        OverTime = 10,
        OverTimeInUSD = 11,
        SignOffDateComment = 12,
        SignOnDateComment = 13,
    }
}
