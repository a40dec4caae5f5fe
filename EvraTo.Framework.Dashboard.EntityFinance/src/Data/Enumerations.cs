namespace EvraTo.Framework.Dashboard.EntityFinance.Data
{
    /// <summary>
    /// The enumerations of the entity finance dashboard and their mapping information.
    /// </summary>
    public static class Enumerations
    {
        /// <summary>
        /// Various periodend process Enumerations.
        /// </summary>
        public enum PeriodEndProcessOverviewEnum
        {
            /// <summary>
            /// No Date Set
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "No Date Set", KeyValue = "ControllerNoDate")]
            ControllerNoDate = 0,

            /// <summary>
            /// Six Months
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "6 Months", KeyValue = "ControllerSixMonths")]
            ControllerSixMonths = 1,

            /// <summary>
            /// Three Months
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "3 Months", KeyValue = "ControllerThreeMonths")]
            ControllerThreeMonths = 2,

            /// <summary>
            /// One Month
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "1 Month", KeyValue = "Controller1Month")]
            ControllerOneMonth = 3,

            /// <summary>
            /// Twelve Months
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "12 Months", KeyValue = "RollAndClearTwelveMonths")]
            RollAndClearTwelveMonths = 4,

            /// <summary>
            /// Six Months
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "6 Months", KeyValue = "RollAndClearSixMonths")]
            RollAndClearSixMonths = 5,

            /// <summary>
            /// Three Months
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "3 Months", KeyValue = "RollAndClearThreeMonths")]
            RollAndClearThreeMonths = 6,

            /// <summary>
            /// One Month
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "1 Month", KeyValue = "RollAndClearOneMonth")]
            RollAndClearOneMonth = 7,

            /// <summary>
            /// No Date Set
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "No Date Set", KeyValue = "ExchangeRevalNoDate")]
            ExchangeRevalNoDate = 8,

            /// <summary>
            /// Six Months
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "6 Months", KeyValue = "ExchangeRevalSixMonths")]
            ExchangeRevalSixMonths = 9,

            /// <summary>
            /// Three Months
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "3 Months", KeyValue = "ExchangeRevalThreeMonths")]
            ExchangeRevalThreeMonths = 10,

            /// <summary>
            /// One Month
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "1 Month", KeyValue = "ExchangeReval1Month")]
            ExchangeRevalOneMonth = 11,

            /// <summary>
            /// PO Accruals
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "PO Accruals", KeyValue = "POAccruals")]
            POAccruals = 12,

            /// <summary>
            /// Invoice Order Accruals
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Invoice Order Accruals", KeyValue = "InvoiceOrderAccruals")]
            InvoiceOrderAccruals = 13,

            /// <summary>
            /// Other Accruals
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Other Accruals", KeyValue = "OtherAccruals")]
            OtherAccruals = 14,

            /// <summary>
            /// No Date Set
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "No Date Set", KeyValue = "FixedAssetDepreciationNoDate")]
            FixedAssetDepreciationNoDate = 15,

            /// <summary>
            /// Six Months
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "6 Months", KeyValue = "FixedAssetDepreciationSixMonths")]
            FixedAssetDepreciationSixMonths = 16,

            /// <summary>
            /// Three Months
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "3 Months", KeyValue = "FixedAssetDepreciationThreeMonths")]
            FixedAssetDepreciationThreeMonths = 17,

            /// <summary>
            /// One Month
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "1 Month", KeyValue = "FixedAssetDepreciation1Month")]
            FixedAssetDepreciation1Month = 18,

            /// <summary>
            /// Acc Comp AR Posted
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "AccCompARPosted", KeyValue = "AccCompARPosted")]
            AccCompARPosted = 19,

            /// <summary>
            /// Acc Comp AP Unposted
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "AccCompAPUnposted", KeyValue = "AccCompAPUnposted")]
            AccCompAPUnposted = 20,

            /// <summary>
            /// Acc Comp AP Posted
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "AccCompAPPosted", KeyValue = "AccCompAPPosted")]
            AccCompAPPosted = 21,

            /// <summary>
            /// Un Acc Comp AR Posted
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "UnAccCompARPosted", KeyValue = "UnAccCompARPosted")]
            UnAccCompARPosted = 22,

            /// <summary>
            /// Un Acc Comp AP Unposted
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "UnAccCompAPUnposted", KeyValue = "UnAccCompAPUnposted")]
            UnAccCompAPUnposted = 23,

            /// <summary>
            /// Un Acc Comp AP Posted
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "UnAccCompAPPosted", KeyValue = "UnAccCompAPPosted")]
            UnAccCompAPPosted = 24,

            /// <summary>
            /// Fixed Asset Unrecorded Invoice
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Unrecorded Assets Invoice", KeyValue = "FixedAssetUnrecordedInvoice")]
            FixedAssetUnrecordedInvoice = 25,

            /// <summary>
            /// Fixed Asset Unrecorded Ledger
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Unrecorded Assets Ledger", KeyValue = "FixedAssetUnrecordedLedger")]
            FixedAssetUnrecordedLedger = 26,

            /// <summary>
            /// Fixed Asset Purchase Order
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Purchase Order Assets", KeyValue = "FixedAssetPurchaseOrder")]
            FixedAssetPurchaseOrder = 27,

            /// <summary>
            /// Controller: the count with no date set (the name is the period its rows are asked for)
            /// </summary>
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "No Date Set", KeyValue = "UnclearedEntries")]
            Controller,
            GeneralLedgerClosingIssue,
            PurchaseLedgerClosingIssue,
            SalesLedgerClosingIssueCount,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "TotalLedgerClosingIssue", KeyValue = "")]
            TotalLedgerClosingIssue,
        }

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
}
