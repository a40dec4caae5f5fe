/*
 * Names the status views for agent advances and agent invoices. Members 0 to 22 take implicit
 * positions, and each carries a display name and a key that equals the member name. Through
 * position 19 an advances view at an even value is followed by its agent-invoice view at the next
 * odd value. From According (23) on, members are numbered explicitly and carry neither a display
 * name nor a key.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    /// <summary>
    /// Entries come in pairs, an advances view followed by an agent-invoice view; the KeyValue is
    /// the member name.
    /// </summary>
    public enum AgentInvoiceStatusViewCategory
    {
        /// <summary>
        /// Because pairs start at 0, parity follows the kind of view: PaidAdvances is 8 and
        /// PaidAgentInvoices is 9. Inserting a single member shifts every later value and swaps
        /// that parity.
        /// </summary>
        [EnumValueData(Name = "All Advances By Invoice Date", KeyValue = "AllAdvancesByInvoiceDate")]
        AllAdvancesByInvoiceDate,
        [EnumValueData(Name = "All Agent Invoices By Invoice Date", KeyValue = "AllAgentInvoicesByInvoiceDate")]
        AllAgentInvoicesByInvoiceDate,
        [EnumValueData(Name = "All Advances By Recorded Date", KeyValue = "AllAdvancesByRecordedDate")]
        AllAdvancesByRecordedDate,
        /// <summary>
        /// The Name ends with trailing spaces; comparisons on display text must trim them or they
        /// will not match.
        /// </summary>
        [EnumValueData(Name = "All Agent Invoices By Recorded Date  ", KeyValue = "AllAgentInvoicesByRecordedDate")]
        AllAgentInvoicesByRecordedDate,
        [EnumValueData(Name = "Cost Approval Advances", KeyValue = "CostApprovalAdvances")]
        CostApprovalAdvances,
        [EnumValueData(Name = "Cost Approval Agent Invoices", KeyValue = "CostApprovalAgentInvoices")]
        CostApprovalAgentInvoices,
        [EnumValueData(Name = "Disputed Advances", KeyValue = "DisputedAdvances")]
        DisputedAdvances,
        [EnumValueData(Name = "Disputed Agent Invoices", KeyValue = "DisputedAgentInvoices")]
        DisputedAgentInvoices,
        [EnumValueData(Name = "Paid Advances", KeyValue = "PaidAdvances")]
        PaidAdvances,
        [EnumValueData(Name = "Paid Agent Invoices", KeyValue = "PaidAgentInvoices")]
        PaidAgentInvoices,
        [EnumValueData(Name = "Advances Posted And Paid", KeyValue = "AdvancesPostedAndPaid")]
        AdvancesPostedAndPaid,
        [EnumValueData(Name = "Agent Invoices Posted And Paid", KeyValue = "AgentInvoicesPostedAndPaid")]
        AgentInvoicesPostedAndPaid,
        [EnumValueData(Name = "Advances Posted And Payment In Progress", KeyValue = "AdvancesPostedAndPaymentInProgress")]
        AdvancesPostedAndPaymentInProgress,
        [EnumValueData(Name = "Agent Invoices Posted And Payment In Progress", KeyValue = "AgentInvoicesPostedAndPaymentInProgress")]
        AgentInvoicesPostedAndPaymentInProgress,
        [EnumValueData(Name = "Advances Posted", KeyValue = "AdvancesPosted")]
        AdvancesPosted,
        [EnumValueData(Name = "Agent Invoices Posted", KeyValue = "AgentInvoicesPosted")]
        AgentInvoicesPosted,
        [EnumValueData(Name = "Unpaid Advances", KeyValue = "UnpaidAdvances")]
        UnpaidAdvances,
        [EnumValueData(Name = "Unpaid Agent Invoices", KeyValue = "UnpaidAgentInvoices")]
        UnpaidAgentInvoices,
        [EnumValueData(Name = "Unposted Advances", KeyValue = "UnpostedAdvances")]
        UnpostedAdvances,
        [EnumValueData(Name = "Unposted Agent Invoices", KeyValue = "UnpostedAgentInvoices")]
        UnpostedAgentInvoices,
        /// <summary>
        /// The pairing ends here. These last three attributed members, at values 20 to 22, are
        /// single views, not advance and agent-invoice twins.
        /// </summary>
        [EnumValueData(Name = "Advances Matched With Invoice", KeyValue = "AdvancesMatchedWithInvoice")]
        AdvancesMatchedWithInvoice,
        [EnumValueData(Name = "Open Advances Awaiting Final Invoice", KeyValue = "OpenAdvancesAwaitingFinalInvoice")]
        OpenAdvancesAwaitingFinalInvoice,
        [EnumValueData(Name = "Agent Invoices With Linked Advances", KeyValue = "AgentInvoicesWithLinkedAdvances")]
        AgentInvoicesWithLinkedAdvances,
        /// <summary>
        /// According continues at 23, after AgentInvoicesWithLinkedAdvances' implicit 22. No member
        /// from here on has a display name or key.
        /// </summary>
        According = 23,
        AccruedByDate = 24,
        AdvancePayments = 25,
        AdvanceRecoveries = 26,
        All = 27,
        AllPostedCost = 28,
        AppovedDaForeca = 29,
        ApprovedAdvance = 30,
        DraftAdvance = 31,
        EstimateCost = 32,
        EstimateCostByDate = 33,
        ForecastedInvoice = 34,
        InvoiceAdvance = 35,
        LinkedAdvance = 36,
        Outstanding = 37,
        OutstandingPaid = 38,
        OutstandingPaidByDate = 39,
        /// <summary>
        /// PaidAdvance (40) and PaidInvoice (41) are separate values from the attributed
        /// PaidAdvances (8) and PaidAgentInvoices (9). Only the attributed ones carry a key.
        /// </summary>
        PaidAdvance = 40,
        PaidInvoice = 41,
        PartiallyLinkedAdvance = 42,
        PartiallyPaid = 43,
        PartiallyPaidAdvance = 44,
        PostedAdvance = 45,
        PostedCost = 46,
        PostedCostByDate = 47,
        PostedCostUnInvoiced = 48,
        PostedInvoice = 49,
        PrePayment = 50,
        RejectedAdvance = 51,
        ReserveReleasePayments = 52,
        ReserveReleaseReceipts = 53,
        SupplierAdvanceReceived = 54,
        SupplierCreditNote = 55,
        SupplierInvoice = 56,
        TotalInvoiced = 57,
        TotalInvoicedByDate = 58,
        UnAllocatedByDate = 59,
        /// <summary>
        /// UnallocatedPayments closes the explicit run at 60, and the values from 23 have no gaps.
        /// </summary>
        UnallocatedPayments = 60,
    }
}
