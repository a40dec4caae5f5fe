/*
 * Payscale codes for gross payroll; members number from 0, ZENNOZA_BASIC first, to 12 for
 * OvertimeHours.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    public enum PayrollPayscaleCodes
    {
        ZENNOZA_BASIC,
        BP,
        ContractualBasicPay,
        DR,
        Daily,
        OB,
        OB_Days,
        OT,
        OvertimeSailorsOnly,
        Rest,
        TD,
        Travel_Days,
        OvertimeHours,
    }
}
