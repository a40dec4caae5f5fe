/*
 * Invoice approval states, numbered implicitly 0 to 2 in declaration order.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum ApprovalInvoiceStatusEnum
    {
        PayableInvoiceAccepted,
        PaymentProcessed,
        WaitingFirstApproval,
    }
}
