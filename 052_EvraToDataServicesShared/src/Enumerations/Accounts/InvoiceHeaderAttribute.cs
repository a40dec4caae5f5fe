namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum InvoiceHeaderAttribute
    {
        CreatedInInvoiceApproval,
    }
}
