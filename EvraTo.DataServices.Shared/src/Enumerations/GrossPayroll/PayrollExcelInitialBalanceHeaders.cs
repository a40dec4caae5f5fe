/*
 * Initial-balance column headers for a payroll spreadsheet: RollOverBalance uses its display text
 * as key, KPIBonus and LeavePay use key codes, and the last four members have no attribute.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum PayrollExcelInitialBalanceHeaders
    {
        [EnumValueData(Name = "RollOver Balance", KeyValue = "RollOver Balance")]
        RollOverBalance = 0,
        [EnumValueData(Name = "KPI Bonus", KeyValue = "GLAT00000003")]
        KPIBonus = 1,
        [EnumValueData(Name = "Leave Pay", KeyValue = "VSHP00000008")]
        LeavePay = 2,
        CrewName = 3,
        Empty = 4,
        OutstandingBalanceDays = 5,
        RolloverBalanceDays = 6,
    }
}
