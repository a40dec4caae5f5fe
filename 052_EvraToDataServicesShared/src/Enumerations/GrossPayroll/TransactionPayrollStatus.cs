namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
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
