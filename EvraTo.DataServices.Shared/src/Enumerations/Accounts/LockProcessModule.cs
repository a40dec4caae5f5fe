namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    /// <summary>
    /// The accounting modules whose records can be locked while in process; the members follow the
    /// module counts of LockInProcessModuleCount.
    /// </summary>
    public enum LockProcessModule
    {
        GeneralLedger,
        AccountsPayable,
        SalesInvoice,
        AccountsReceivable,
        PoOrdersAndInvoiceAccruals,
        OtherInvoiceAccruals
    }
}
