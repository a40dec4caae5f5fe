/*
 * Defines one invoice header attribute, whose only member has value zero.
 */
namespace EvraTo.Contracts.Custom.Accounts
{
    public enum InvoiceHeaderAttribute
    {
        CreatedInInvoiceApproval,
    }
}
