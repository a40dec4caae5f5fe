/*
 * Payroll transaction states, numbered from zero in declared order, so Cashed is 0.
 */
namespace EvraTo.Framework.Common.Model.GrossPayroll
{
    public enum TransactionPayrollStatus
    {
        Cashed,
        Initial,
        ProcessCompleted,
        ProcessInProgress,
        Settled,
        Transferred,
    }
}
