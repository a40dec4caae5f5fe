namespace EvraTo.Framework.Dashboard.EntityP2P.Data.Enumerations
{
    /// <summary>
    /// The overview enum
    /// </summary>
    public enum OverviewLandingPageEnum
    {
        /// <summary>
        /// The pending
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Pending", KeyValue = "Pending")]
        Pending = 0,

        /// <summary>
        /// The dispute invoice
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Dispute Invoice", KeyValue = "6")]
        DisputeInvoice = 1,

        /// <summary>
        /// The available for posting
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Available For Posting", KeyValue = "AvailableForPosting")]
        AvailableForPosting = 2,

        /// <summary>
        /// The select for payment
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Available For Payment", KeyValue = "SelectForPayment")]
        SelectForPayment = 3,

        /// <summary>
        /// The confirm payment
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Confirm Payment", KeyValue = "ConfirmPayment")]
        ConfirmPayment = 4,

        /// <summary>
        /// The finalize payment
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Finalise Payment", KeyValue = "FinalisePayment")]
        FinalisePayment = 5,

        /// <summary>
        /// The discounted invoices
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Discounted Invoices", KeyValue = "DiscountedInvoices")]
        DiscountedInvoices = 6,

        /// <summary>
        /// The awaiting approval
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Awaiting approval", KeyValue = "AwaitingApproval")]
        AwaitingApproval = 7,

         /// <summary>
        /// PO Awaiting approval
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "PO Awaiting approval", KeyValue = "POAwaitingApproval")]
        POAwaitingApproval = 8,

         /// <summary>
        /// PO Disputed
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "PO Disputed", KeyValue = "PODisputed")]
        PODisputed = 9,

        /// <summary>
        /// Non PO Awaiting approval
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Non PO Awaiting approval", KeyValue = "NonPOAwaitingApproval")]
        NonPOAwaitingApproval = 10,

         /// <summary>
        /// Non PO Disputed
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Non PO Disputed", KeyValue = "NonPODisputed")]
        NonPODisputed = 11,

        /// <summary>
        /// The purchase order awaiting approval
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "PurchaseOrderAwaitingApproval", KeyValue = "PurchaseOrderAwaitingApproval")]
        PurchaseOrderAwaitingApproval = 12,

        /// <summary>
        /// The journal awaiting approval
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "JournalAwaitingApproval", KeyValue = "JournalAwaitingApproval")]
        JournalAwaitingApproval = 13,

        /// <summary>
        /// The journal disputed
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "JournalDisputed", KeyValue = "JournalDisputed")]
        JournalDisputed = 14,

        /// <summary>
        /// The journal rejected
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "JournalRejected", KeyValue = "JournalRejected")]
        JournalRejected = 15,

        /// <summary>
        /// The sales Credit note awaiting approval
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Sales Credit Note Awaiting approval", KeyValue = "SalesCreditNoteAwaitingApproval")]
        SalesCreditNoteAwaitingApproval = 16,

         /// <summary>
        /// Non PO Credit note Awaiting approval
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Non PO Credit Note Awaiting approval", KeyValue = "NonPOCreditNoteAwaitingApproval")]
        NonPOCreditNoteAwaitingApproval = 17,

         /// <summary>
        /// PO Credit note Awaiting approval
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "PO Credit Note Awaiting approval", KeyValue = "POCreditNoteAwaitingApproval")]
        POCreditNoteAwaitingApproval = 18,

        /// <summary>
        /// Sales Credit Note Approved
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Sales Credit Note Approved", KeyValue = "SalesCreditNoteApproved")]
        SalesCreditNoteApproved = 19,

        /// <summary>
        /// Sales Invoice Approved
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Sales Invoice Approved", KeyValue = "SalesInvoiceApproved")]
        SalesInvoiceApproved = 20,

        /// <summary>
        /// Sales Invoice Awaiting approval
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Sales Invoice Awaiting approval", KeyValue = "SalesInvoiceAwaitingApproval")]
        SalesInvoiceAwaitingApproval = 21,

         /// <summary>
        /// Unallocated Payment
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Unallocated Payment", KeyValue = "UnallocatedPayment")]
        UnallocatedPayment = 22,

         /// <summary>
        /// Awaiting Approval Sales Invoices
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Awaiting Approval Sales Invoices", KeyValue = "AwaitingApprovalSalesInvoices")]
        AwaitingApprovalSalesInvoices = 23,

        /// <summary>
        /// Awaiting Approval Sales Order Invoices
        /// </summary>
        [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Awaiting Approval Sales Order Invoices", KeyValue = "AwaitingApprovalSalesOrderInvoices")]
        AwaitingApprovalSalesOrderInvoices = 24,
    }
}
