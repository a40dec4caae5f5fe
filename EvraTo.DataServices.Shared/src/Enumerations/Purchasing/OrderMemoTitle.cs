/*
 * Lists order memo titles; the first nine, values 0 to 8, carry EnumValueData. Most tagged keys
 * equal their display names, but the two invoice titles hold a {0} placeholder in the name and
 * leave it out of the key.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum OrderMemoTitle
    {
        [EnumValueData(Name = "Accrual Modification", KeyValue = "Accrual Modification")]
        AccrualModification,

        [EnumValueData(Name = "Order Cancelled", KeyValue = "Order Cancelled")]
        OrderCancelled,

        /// <summary>
        /// If this Name is passed to string.Format, {0} needs one argument; with none, it throws
        /// FormatException.
        /// </summary>
        [EnumValueData(Name = "Dispute Invoice ({0})", KeyValue = "Dispute Invoice")]
        DisputeInvoice,

        [EnumValueData(Name = "Authorise Invoice ({0})", KeyValue = "Authorise Invoice")]
        AuthoriseInvoice,

        [EnumValueData(Name = "Issue Order", KeyValue = "Issue Order")]
        IssueOrder,

        [EnumValueData(Name = "Order Rollback", KeyValue = "Order Rollback")]
        OrderRollback,

        [EnumValueData(Name = "Order Authorisation Pending", KeyValue = "Order Authorisation Pending")]
        OrderAuthorisationPending,

        [EnumValueData(Name = "Change Order Status", KeyValue = "Change Order Status")]
        ChangeOrderStatus,

        [EnumValueData(Name = "Delete Invoice", KeyValue = "Delete Invoice")]
        DeleteInvoice,
        /// <summary>
        /// From DeleteInvoiceFromAccounts on, values run 9 to 16 in member order, with no display
        /// name or key attribute.
        /// </summary>
        DeleteInvoiceFromAccounts = 9,
        InvoiceAuthorisedAndReceived = 10,
        InvoiceDeleted = 11,
        InvoiceIsMatched = 12,
        InvoiceIsNotMatched = 13,
        InvoiceNotAuthorisedAndNotReceived = 14,
        ProposedAccruals = 15,
        PurchaseOrderSent = 16,
    }
}
