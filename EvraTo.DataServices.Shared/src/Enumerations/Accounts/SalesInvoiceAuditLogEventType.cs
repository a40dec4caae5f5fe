/*
 * Sales invoice audit event kinds, InvoiceApproved (0) through ServicePeriodUpdated (35), with
 * values set only by declaration order. Each member's EnumValueData sets only KeyValue, a sentence
 * ending in a full stop, and leaves Name unset. Adding a member anywhere but the end renumbers
 * every member after it.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum SalesInvoiceAuditLogEventType
    {
        [EnumValueData(KeyValue = "Invoice Approved.")]
        InvoiceApproved,
        [EnumValueData(KeyValue = "Invoice Created.")]
        InvoiceCreated,
        [EnumValueData(KeyValue = "Invoice Currency Overridden.")]
        InvoiceCurrencyOverridden,
        [EnumValueData(KeyValue = "Invoice Currency Updated.")]
        InvoiceCurrencyUpdated,
        [EnumValueData(KeyValue = "Invoice Customer Updated.")]
        InvoiceCustomerUpdated,
        [EnumValueData(KeyValue = "Invoice Date Updated.")]
        InvoiceDateUpdated,
        [EnumValueData(KeyValue = "Invoice Description Updated.")]
        InvoiceDescriptionUpdated,
        [EnumValueData(KeyValue = "Invoice Rejected.")]
        InvoiceRejected,
        [EnumValueData(KeyValue = "Invoice Issued.")]
        InvoiceIssued,
        /// <summary>
        /// Line-level events run from InvoiceLineAccountCodeUpdated (9) to
        /// InvoiceLineUnitOfMeasureUpdated (20). They sit between the header events above and the
        /// later invoice events below.
        /// </summary>
        [EnumValueData(KeyValue = "Invoice Line Account Code Updated.")]
        InvoiceLineAccountCodeUpdated,
        [EnumValueData(KeyValue = "Invoice Line Copied.")]
        InvoiceLineCopied,
        /// <summary>
        /// The key text reads Line(s), so one event covers one or several lines; InvoiceLineDeleted
        /// (14) uses the same wording.
        /// </summary>
        [EnumValueData(KeyValue = "Invoice Line(s) Added.")]
        InvoiceLineAdded,
        [EnumValueData(KeyValue = "Invoice Line Currency Updated.")]
        InvoiceLineCurrencyUpdated,
        [EnumValueData(KeyValue = "Invoice Line Date Updated.")]
        InvoiceLineDateUpdated,
        [EnumValueData(KeyValue = "Invoice Line(s) Deleted.")]
        InvoiceLineDeleted,
        [EnumValueData(KeyValue = "Invoice Line Description Updated.")]
        InvoiceLineDescriptionUpdated,
        [EnumValueData(KeyValue = "Invoice Line Edited.")]
        InvoiceLineEdited,
        [EnumValueData(KeyValue = "Invoice Line Multiplied By Updated.")]
        InvoiceLineMultipliedByUpdated,
        [EnumValueData(KeyValue = "Invoice Line Quantity Updated.")]
        InvoiceLineQuantityUpdated,
        [EnumValueData(KeyValue = "Invoice Line Rate Updated.")]
        InvoiceLineRateUpdated,
        [EnumValueData(KeyValue = "Invoice Line Unit Of Measure Updated.")]
        InvoiceLineUnitOfMeasureUpdated,
        [EnumValueData(KeyValue = "Invoice Payment Terms Updated.")]
        InvoicePaymentTermsUpdated,
        /// <summary>
        /// The member name omits Number, but the key text reads Invoice Purchase Order Number
        /// Updated., so text written from this key differs from the member name.
        /// </summary>
        [EnumValueData(KeyValue = "Invoice Purchase Order Number Updated.")]
        InvoicePurchaseOrderUpdated,
        [EnumValueData(KeyValue = "Invoice Routing Updated.")]
        InvoiceRoutingUpdated,
        [EnumValueData(KeyValue = "Invoice Template Updated.")]
        InvoiceTemplateUpdated,
        [EnumValueData(KeyValue = "Invoice Voided.")]
        InvoiceVoided,
        [EnumValueData(KeyValue = "Invoice Removed From Group.")]
        InvoiceRemovedFromGroup,
        /// <summary>
        /// InvoiceUpdated (27) has the general key Invoice Updated. and sits among specific events
        /// such as InvoiceVoided (25) and InvoiceRequestedForApproval (28).
        /// </summary>
        [EnumValueData(KeyValue = "Invoice Updated.")]
        InvoiceUpdated,
        [EnumValueData(KeyValue = "Invoice Requested For Approval.")]
        InvoiceRequestedForApproval,
        [EnumValueData(KeyValue = "Invoice Bank Updated.")]
        InvoiceBankUpdated,
        [EnumValueData(KeyValue = "Invoice Line Auxiliary Updated.")]
        InvoiceLineAuxiliaryUpdated,
        [EnumValueData(KeyValue = "Invoice Attribute Updated.")]
        InvoiceAttributeUpdated,
        /// <summary>
        /// MemoCreated (32) and the last two entries have keys that do not start with Invoice, for
        /// example Attachment Updated. and Service Period Updated.
        /// </summary>
        [EnumValueData(KeyValue = "Memo Created.")]
        MemoCreated,
        [EnumValueData(KeyValue = "Invoice Reversed.")]
        InvoiceReversed,
        [EnumValueData(KeyValue = "Attachment Updated.")]
        AttachmentUpdated,
        [EnumValueData(KeyValue = "Service Period Updated.")]
        ServicePeriodUpdated
    }
}
