/*
 * Defines fixed lists of choices for the invoicing model as enums nested in one static class, so
 * callers refer to them as Enumerations.X. Each member that has an EnumValueData attribute pairs a
 * display Name with a KeyValue string, so a choice can be shown by its label and stored or matched
 * by its key. The key conventions differ between enums. Some reuse the member name, one uses the
 * integer as text, and others use coded strings that have nothing to do with the member.
 */
using System;


namespace EvraTo.Framework.Invoicing.Model
{
    using EvraTo.DataServices.Shared.DataAttributes;

    /// <summary>
    /// Enumeration for all ListOfValuesLocal
    /// </summary>
    public static class Enumerations
    {
        /// <summary>
        /// Ten landing-page categories. Their KeyValue strings are shared with
        /// OverviewLandingPageEnum, but their integers are not: AgedInvoices is 2 here and 7 there.
        /// Casting AgedInvoices by number into OverviewLandingPageEnum therefore yields
        /// ComparatorAwaitingApproval, not AgedInvoices.
        /// </summary>
        public enum EntityOverviewLandingPageEnum
        {
            [EnumValueData(Name = "Total", KeyValue = "CostApprovalTotal")]
            CostApprovalTotal = 0,
            [EnumValueData(Name = "Disputed", KeyValue = "CostApprovalDisputed")]
            CostApprovalDisputed = 1,
            [EnumValueData(Name = "Aged Invoices", KeyValue = "AgedInvoices")]
            AgedInvoices = 2,
            [EnumValueData(Name = "Pending", KeyValue = "Pending")]
            Pending = 3,
            [EnumValueData(Name = "Awaiting Approval", KeyValue = "CostApprovalAwaitingApproval")]
            CostApprovalAwaitingApproval=4,
            [EnumValueData(Name = "Accounts", KeyValue = "Accounts")]
            Accounts = 5,
            [EnumValueData(Name = "Crew", KeyValue = "Crew")]
            Crew = 6,
            /// <summary>
            /// The display Name differs from both the member and its key, since ComparatorTotal is
            /// labelled Pending (PO). The text shown to users cannot be turned back into the key by
            /// matching names.
            /// </summary>
            [EnumValueData(Name = "Pending (PO)", KeyValue = "ComparatorTotal")]
            ComparatorTotal = 7,
            /// <summary>
            /// The label Disputed repeats the one on CostApprovalDisputed, so labels in this enum
            /// are not unique. Only the KeyValue or the integer tells the two members apart.
            /// </summary>
            [EnumValueData(Name = "Disputed", KeyValue = "ComparatorDisputed")]
            ComparatorDisputed = 8,
            [EnumValueData(Name = "Unmatched (PO)", KeyValue = "ComparatorUnmatched")]
            ComparatorUnmatched = 9
        }

        /// <summary>
        /// Members run from 0 to 28 with no gaps, and every value is written out explicitly. Adding
        /// or reordering members does not shift existing numbers, but any stored integer stays tied
        /// to its member only while these assignments are kept.
        /// </summary>
        public enum OverviewLandingPageEnum
        {
            [EnumValueData(Name = "Comparator Total", KeyValue = "ComparatorTotal")]
            ComparatorTotal = 0,
            [EnumValueData(Name = "Comparator Disputed", KeyValue = "ComparatorDisputed")]
            ComparatorDisputed = 1,
            [EnumValueData(Name = "Comparator Awaiting Approval", KeyValue = "ComparatorAwaitingApproval")]
            ComparatorAwaitingApproval=2,
            [EnumValueData(Name = "Total", KeyValue = "CostApprovalTotal")]
            CostApprovalTotal = 3,
            [EnumValueData(Name = "Disputed", KeyValue = "CostApprovalDisputed")]
            CostApprovalDisputed = 4,
            [EnumValueData(Name = "Outstanding", KeyValue = "Outstanding")]
            Outstanding = 5,
            [EnumValueData(Name = "Group", KeyValue = "Group")]
            Group = 6,
            [EnumValueData(Name = "Aged Invoices", KeyValue = "AgedInvoices")]
            AgedInvoices = 7,
            [EnumValueData(Name = "Pending", KeyValue = "Pending")]
            Pending = 8,
            [EnumValueData(Name = "Awaiting Approval", KeyValue = "CostApprovalAwaitingApproval")]
            CostApprovalAwaitingApproval = 9,
            [EnumValueData(Name = "Accounts", KeyValue = "Accounts")]
            Accounts=10,
            [EnumValueData(Name = "Crew", KeyValue = "Crew")]
            Crew=11,
            [EnumValueData(Name = "Quality Assurance", KeyValue = "QualityAssurance")]
            QualityAssurance = 12,
            [EnumValueData(Name = "Technical", KeyValue = "Technical")]
            Technical = 13,
            [EnumValueData(Name = "Commitment Total", KeyValue = "CommitmentTotal")]
            CommitmentTotal = 14,
            [EnumValueData(Name = "Commitment Disputed", KeyValue = "CommitmentDisputed")]
            CommitmentDisputed = 15,
            [EnumValueData(Name = "Commitment Pending", KeyValue = "CommitmentPending")]
            CommitmentPending = 16,
            [EnumValueData(Name = "Commitment Awaiting Approval", KeyValue = "CommitmentAwaitingApproval")]
            CommitmentAwaitingApproval = 17,
            [EnumValueData(Name = "Commitment Aged Invoices", KeyValue = "CommitmentAgedInvoices")]
            CommitmentAgedInvoices = 18,
                        [EnumValueData(Name = "Commitment Draft Invoice", KeyValue = "CommitmentDraft")]
            CommitmentDraft = 19,
            [EnumValueData(Name = "Agent Advances Total", KeyValue = "AgentAdvancesTotal")]
            AgentAdvancesTotal = 20,
            [EnumValueData(Name = "Agent Advances Disputed", KeyValue = "AgentAdvancesDisputed")]
            AgentAdvancesDisputed = 21,
            [EnumValueData(Name = "Agent Advances Pending", KeyValue = "AgentAdvancesPending")]
            AgentAdvancesPending = 22,
            [EnumValueData(Name = "Agent Advances Awaiting", KeyValue = "AgentAdvancesAwaiting")]
            AgentAdvancesAwaiting= 23,
            [EnumValueData(Name = "Agent Invoices Total", KeyValue = "AgentInvoicesTotal")]
            AgentInvoicesTotal = 24,
            [EnumValueData(Name = "Agent Invoices Disputed", KeyValue = "AgentInvoicesDisputed")]
            AgentInvoicesDisputed = 25,
            [EnumValueData(Name = "Agent Invoices Pending", KeyValue = "AgentInvoicesPending")]
            AgentInvoicesPending = 26,
            [EnumValueData(Name = "Agent Invoices Awaiting", KeyValue = "AgentInvoicesAwaiting")]
            AgentInvoicesAwaiting = 27,
            InvoicesTotal = 28
        }

        /// <summary>
        /// Here KeyValue is the member's integer written as text, from 0 for Company to 2 for
        /// Office. Parsing the key with int.Parse and casting the result gives back the same
        /// member.
        /// </summary>
        public enum PendingInvoiceReportEnum
        {
            [EnumValueData(Name = "Company", KeyValue = "0")]
            Company = 0,
            [EnumValueData(Name = "Fleet", KeyValue = "1")]
            Fleet = 1,
            [EnumValueData(Name = "Office", KeyValue = "2")]
            Office =2
        }

        /// <summary>
        /// The KeyValues are coded strings unrelated to the member names or integers. The link
        /// between AwaitingApproval (0) or Approved (1) and its code exists only in these
        /// attributes.
        /// </summary>
        public enum OnboardApprovalStatus
        {
            [EnumValueData(Name = "Awaiting Approval", KeyValue = "GLAS00000099")]
            AwaitingApproval = 0,
            [EnumValueData(Name = "Approved", KeyValue = "GLAS00000100")]
            Approved =1,
         }

        /// <summary>
        /// Five source types numbered 0 to 4, each paired with its own coded KeyValue. The integer
        /// and the key are independent of each other, so renumbering a member leaves its key
        /// unchanged, and the reverse holds too.
        /// </summary>
        public enum AccountsSourceTypeCommitment
        {
            [EnumValueData(Name = "Crew Wages", KeyValue = "GLAS00000007")]
            CrewWages = 0,
            [EnumValueData(Name = "Disbursements", KeyValue = "GLAS00000008")]
            Disbursements =1,
            [EnumValueData(Name = "Vessel Cash", KeyValue = "GLAS00000009")]
            VesselCash = 2,
            [EnumValueData(Name = "Sundry", KeyValue = "GLAS00000010")]
            Sundry =3,
            [EnumValueData(Name = "Crew Travel", KeyValue = "GLAS00000011")]
            CrewTravel =4

        }

        /// <summary>
        /// KeyValue repeats the member name, while Name appends the word Type for display. Calling
        /// ToString on a member therefore returns the same text as its KeyValue.
        /// </summary>
        public enum SelectedItemType
        {
            [EnumValueData(Name = "Entity Type", KeyValue = "Entity")]
            Entity = 0,
            [EnumValueData(Name = "Fleet Type", KeyValue = "Fleet")]
            Fleet = 1,
            [EnumValueData(Name = "Vessel Type", KeyValue = "Vessel")]
            Vessel = 2
        }
    }
}
