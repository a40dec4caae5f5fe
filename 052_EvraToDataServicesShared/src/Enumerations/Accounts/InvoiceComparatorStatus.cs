namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum InvoiceComparatorStatus
    {
        Approved,
        Authorized,
        AwaitingInvoiceAuthorisation,
        BeingComparated,
        CreditChargeAssigned,
        Disputed,
        DisputedInvoice,
        Exported,
        Final,
        FinalInvoiceReceived,
        Initiated,
        Pending,
        ReadyForProcessing,
        Review,
        Submitted,
        ToBeCorrected,
        VoucherExported,
        Warning
    }
}
