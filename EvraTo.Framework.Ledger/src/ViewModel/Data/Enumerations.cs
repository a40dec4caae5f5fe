/*
 * Defines the fixed option sets the ledger view model uses: journal types, menu commands, report
 * and filter categories, optional grid columns, split and calculation methods, and supplier types.
 * Each enum is nested inside one container class and most members carry an EnumValueData attribute
 * pairing a display Name with a KeyValue string. The KeyValue is often different from the Name, so
 * code that matches on text has to pick the right one of the two. Most enums take their integer
 * values from declaration order, so the position of a member is part of its value.
 */
namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    using EvraTo.DataServices.Shared.DataAttributes;

    /// <summary>
    /// Has no members of its own and only groups the nested enums, which are reached through the
    /// class name, e.g. Enumerations.SplitType.Monthly.
    /// </summary>
    public class Enumerations
    {
        /// <summary>
        /// Numbered implicitly from zero, so JV is 0, RV is 1 and CR is 2. Here Name and KeyValue
        /// are the same full phrase, unlike most menu entries below.
        /// </summary>
        public enum JournalTypeEnum
        {
            [EnumValueData(Name = "Journal Voucher", KeyValue = "Journal Voucher")]
            JV,
            [EnumValueData(Name = "Journal Reversal Voucher", KeyValue = "Journal Reversal Voucher")]
            RV,
            [EnumValueData(Name = "Cross Company Transaction", KeyValue = "Cross Company Transaction")]
            CR
        }

        /// <summary>
        /// Thirty-six members numbered implicitly from CreateJournalEntry at 0 up to
        /// GeneralLedgerAdd at 35. Inserting a member anywhere shifts the value of every member
        /// after it. Name holds the short label, while KeyValue usually holds a longer command
        /// phrase, e.g. Name "Journal" against KeyValue "Create Journal Entry".
        /// </summary>
        public enum MainGridMenu
        {
            [EnumValueData(Name = "Journal", KeyValue = "Create Journal Entry")]
            CreateJournalEntry,
            [EnumValueData(Name = "Recurring Journal", KeyValue = "Create Recurring Journal")]
            CreateRecurringJournal,
            [EnumValueData(Name = "Cross Company", KeyValue = "Create Cross Company Transaction")]
            CreateCrossCompanyTransaction,
            [EnumValueData(Name = "Undo", KeyValue = "Undo Journal Entry")]
            UndoJournalEntry,
            [EnumValueData(Name = "Maintain Open Items", KeyValue = "Maintain Open Items")]
            MaintainOpenItems,
            /// <summary>
            /// KeyValue ends in "Reversal", while CreateReversingVoucherEntry further down ends in
            /// "Reversing". The two differ only in that last word, so a text match on KeyValue must
            /// use the whole string.
            /// </summary>
            [EnumValueData(Name = "Reversal Journal", KeyValue = "Create Journal Voucher Reversal")]
            CreateReversingEntry,
            [EnumValueData(Name = "Print", KeyValue = "Print")]
            Print,
            [EnumValueData(Name = "Export", KeyValue = "Export")]
            Export,
            [EnumValueData(Name = "Copy", KeyValue = "Copy")]
            CopyVoucher,
            [EnumValueData(Name = "Edit", KeyValue = "Edit")]
            EditVoucher,
            [EnumValueData(Name = "Search", KeyValue = "Search for Voucher")]
            SearchForVoucher,
            [EnumValueData(Name = "Draft Vouchers", KeyValue = "Retrieve Draft Vouchers")]
            RetrieveDraftVouchers,
            [EnumValueData(Name = "Awaiting Approval", KeyValue = "Retrieve Pending Approval Vouchers")]
            RetrievePendingApprovalVouchers,
            [EnumValueData(Name = "Reports", KeyValue = "Reports")]
            Reports,
            [EnumValueData(Name = "View", KeyValue = "View")]
            ViewVoucher,
            [EnumValueData(Name = "View Undo Voucher", KeyValue = "View Undo Voucher")]
            ViewVoucherForUndo,
            /// <summary>
            /// Name and KeyValue differ here: the label reads "Rejected Vouchers" and the key is
            /// just "Rejected".
            /// </summary>
            [EnumValueData(Name = "Rejected Vouchers", KeyValue = "Rejected")]
            RejectedVoucher,
            [EnumValueData(Name = "Recent Vouchers", KeyValue = "Recent Vouchers")]
            RecentVouchers,
            [EnumValueData(Name = "Previous Year Journal", KeyValue = "Create Previous Year Journal Entry")]
            CreatePreviousYearJournalEntry,
            [EnumValueData(Name = "Previous Year Reversal", KeyValue = "Create Previous Year Reversal Entry")]
            CreatePreviousYearReversalEntry,
            [EnumValueData(Name = "Bank", KeyValue = "Create Bank Entry")]
            CreateBankEntry,
            [EnumValueData(Name = "Prepayments", KeyValue = "Process Prepayments")]
            Prepayments,
            [EnumValueData(Name = "Reverse", KeyValue = "Reverse Journal Entry")]
            ReverseJournalEntry,
            [EnumValueData(Name = "Reversing Journal", KeyValue = "Create Journal Voucher Reversing")]
            CreateReversingVoucherEntry,
            [EnumValueData(Name = "Inter Vessel", KeyValue = "Create Inter Vessel Journal")]
            CreateInterVesselJournal,
            [EnumValueData(Name = "Inter Company", KeyValue = "Create Inter Company Journal")]
            IntercoVoucher,
            [EnumValueData(Name = "Interco Voucher (Reversing)", KeyValue = "Create Interco Voucher (Reversing)")]
            IntVoucherReversing,
            [EnumValueData(Name = "Interco Voucher (Reversing)", KeyValue = "Create Interco Voucher (Reversing)")]
            IntercoAccruals,
            /// <summary>
            /// JournalWithRecovery is the last member with an attribute; it has the value 28.
            /// </summary>
            [EnumValueData(Name = "Journal with R/R", KeyValue = "Journal with R/R")]
            JournalWithRecovery,
            /// <summary>
            /// The members from here to the end carry no EnumValueData, so they have no Name or
            /// KeyValue to look up. They still take values in order, CostApproval being 29.
            /// </summary>
            CostApproval,
            SrMgmtLanding,
            AddGeneralLedgerTransactions,
            CopyTransactionDuplication,
            EditDate,
            EditDateTransaction,
            GeneralLedgerAdd
        }

        /// <summary>
        /// Values are written out, so moving members does not change their numbers. Each KeyValue
        /// is the Name with its spaces removed, e.g. "Paid Advances" gives "PaidAdvances".
        /// </summary>
        public enum AgentsStatusViewCategory
        {
            [EnumValueData(Name = "All Advances by Invoice Date", KeyValue = "AllAdvancesbyInvoiceDate")]
            AllAdvancesByInvoiceDate = 0,
            [EnumValueData(Name = "All Agent Invoices by Invoice Date", KeyValue = "AllAgentInvoicesbyInvoiceDate")]
            AllAgentInvoicesByInvoiceDate = 1,
            [EnumValueData(Name = "All Advances by Recorded Date", KeyValue = "AllAdvancesbyRecordedDate")]
            AllAdvancesByRecordedDate = 2,
            [EnumValueData(Name = "All Agent Invoices by Recorded Date  ", KeyValue = "AllAgentInvoicesbyRecordedDate")]
            AllAgentInvoicesByRecordedDate = 3,
            [EnumValueData(Name = "Disputed Advances", KeyValue = "DisputedAdvances")]
            DisputedAdvances = 4,
            [EnumValueData(Name = "Disputed Agent Invoices", KeyValue = "DisputedAgentInvoices")]
            DisputedAgentInvoices = 5,
            [EnumValueData(Name = "Paid Advances", KeyValue = "PaidAdvances")]
            PaidAdvances = 6,
            [EnumValueData(Name = "Paid Agent Invoices", KeyValue = "PaidAgentInvoices")]
            PaidAgentInvoices = 7,
            [EnumValueData(Name = "Advances posted and paid", KeyValue = "Advancespostedandpaid")]
            AdvancesPostedAndPaid = 8,
            [EnumValueData(Name = "Agent invoices posted and paid", KeyValue = "Agentinvoicespostedandpaid")]
            AgentInvoicesPostedAndPaid = 9,
            [EnumValueData(Name = "Unpaid Advances", KeyValue = "UnpaidAdvances")]
            UnpaidAdvances = 10,
            [EnumValueData(Name = "Unpaid Agent Invoices", KeyValue = "UnpaidAgentInvoices")]
            UnpaidAgentInvoices = 11,
            [EnumValueData(Name = "Unposted Advances", KeyValue = "UnpostedAdvances")]
            UnpostedAdvances = 12,
            [EnumValueData(Name = "Unposted Agent Invoices", KeyValue = "UnpostedAgentInvoices")]
            UnpostedAgentInvoices = 14,
            [EnumValueData(Name = "Advances matched with Invoice", KeyValue = "AdvancesmatchedwithInvoice")]
            AdvancesMatchedWithInvoice = 15,
            [EnumValueData(Name = "Open Advances awaiting final invoice", KeyValue = "OpenAdvancesawaitingfinalinvoice")]
            OpenAdvancesAwaitingFinalInvoice = 16
        }

        /// <summary>
        /// Account is 0 through Port at 3. Keys are the labels without spaces, e.g. "Voyage No"
        /// gives "VoyageNo".
        /// </summary>
        public enum AgentLedgerListAdditionalColumnsEnum
        {
            [EnumValueData(Name = "Account", KeyValue = "Account")]
            Account,
            [EnumValueData(Name = "Description", KeyValue = "Description")]
            Description,
            [EnumValueData(Name = "Voyage No", KeyValue = "VoyageNo")]
            VoyageNo,
            [EnumValueData(Name = "Port", KeyValue = "Port")]
            Port
        }

        /// <summary>
        /// The explicit values 0 to 2 equal what declaration order would give. ManagementOffice is
        /// 0 here but 2 in EntitySalesLedgerListAdditionalColumnsEnum, so these column enums cannot
        /// be converted into each other through their integers.
        /// </summary>
        public enum EntitySalesLedgerGroupedAdditionalColumnsEnum
        {
            [EnumValueData(Name = "Management Office", KeyValue = "ManagementOffice")]
            ManagementOffice = 0,
            [EnumValueData(Name = "Owner", KeyValue = "Owner")]
            Owner = 1,
            [EnumValueData(Name = "Effective Group Client", KeyValue = "EffectiveGroupClient")]
            EffectiveGroupClient = 2
        }

        /// <summary>
        /// Unlike the other enums, KeyValue is a message code rather than text, and Name is the
        /// readable description that goes with it.
        /// </summary>
        public enum BankFileMessage
        {
            [EnumValueData(Name = "GL Account Code Missing", KeyValue = "SYST00000335")]
            GLAccountCodeMissing,
            [EnumValueData(Name = "Ledger Cut off Date Exceed", KeyValue = "SYST00000336")]
            LedgerCutoffDateExceed,
            [EnumValueData(Name = "No Error", KeyValue = "SYST00000334")]
            NoError
        }

        /// <summary>
        /// Shares several entries with GLTransactionMenu and ReversalOrPreviousYearTransactionMenu
        /// under the same KeyValue text, but the integers differ. LineDuplication is 0 here, 4 in
        /// GLTransactionMenu and 2 in the reversal menu.
        /// </summary>
        public enum BankVoucherMenu
        {
            [EnumValueData(Name = "Line Duplication", KeyValue = "Line Duplication")]
            LineDuplication,
            [EnumValueData(Name = "Remove", KeyValue = "Remove")]
            Remove,
            [EnumValueData(Name = "Edit Date", KeyValue = "Edit Date")]
            EditDate,
            [EnumValueData(Name = "Recharge", KeyValue = "Recharge")]
            Recharge,
            [EnumValueData(Name = "Recovery", KeyValue = "Recovery")]
            Recovery
        }

        /// <summary>
        /// DailyRate is 0 and EqualSplit is 1. Keys are the Names without spaces.
        /// </summary>
        public enum CalculationMethod
        {
            [EnumValueData(Name = "Daily Rate", KeyValue = "DailyRate")]
            DailyRate,
            [EnumValueData(Name = "Equal Split", KeyValue = "EqualSplit")]
            EqualSplit
        }

        /// <summary>
        /// Ten statuses from Commitments at 0 to All at 9. Name and KeyValue are identical,
        /// including the "+" and "/" characters in the combined statuses.
        /// </summary>
        public enum ClientInvoiceStatus
        {
            [EnumValueData(Name = "Commitments", KeyValue = "Commitments")]
            Commitments,
            [EnumValueData(Name = "Disputed", KeyValue = "Disputed")]
            Disputed,
            [EnumValueData(Name = "Unposted", KeyValue = "Unposted")]
            Unposted,
            [EnumValueData(Name = "Posted", KeyValue = "Posted")]
            Posted,
            [EnumValueData(Name = "Posted + Payment I/P", KeyValue = "Posted + Payment I/P")]
            PostedPaymentIP,
            [EnumValueData(Name = "Unpaid", KeyValue = "Unpaid")]
            Unpaid,
            [EnumValueData(Name = "Paid", KeyValue = "Paid")]
            Paid,
            [EnumValueData(Name = "Posted + Paid", KeyValue = "Posted + Paid")]
            PostedPaid,
            [EnumValueData(Name = "Purchase Comparator", KeyValue = "Purchase Comparator")]
            PurchaseComparator,
            [EnumValueData(Name = "All", KeyValue = "All")]
            All
        }

        /// <summary>
        /// Keeps the first four members of SalesLedgerListAdditionalColumnsEnum in the same order
        /// with the same keys and adds EffectiveGroupClient as 4. A value from 0 to 3 therefore
        /// names the same column in both enums.
        /// </summary>
        public enum EntitySalesLedgerListAdditionalColumnsEnum
        {
            [EnumValueData(Name = "Account", KeyValue = "Account")]
            Account,
            [EnumValueData(Name = "Description", KeyValue = "Description")]
            Description,
            [EnumValueData(Name = "Management Office", KeyValue = "ManagementOffice")]
            ManagementOffice,
            [EnumValueData(Name = "Owner", KeyValue = "Owner")]
            Owner,
            [EnumValueData(Name = "Effective Group Client", KeyValue = "EffectiveGroupClient")]
            EffectiveGroupClient
        }

        /// <summary>
        /// Eight row actions, AlternativeRates at 0 through Split at 7. Remove is 1 here, as it is
        /// in the other two transaction menus.
        /// </summary>
        public enum GLTransactionMenu
        {
            [EnumValueData(Name = "Alternative Rates", KeyValue = "Alternative Rates")]
            AlternativeRates,
            [EnumValueData(Name = "Remove", KeyValue = "Remove")]
            Remove,
            [EnumValueData(Name = "Edit Date", KeyValue = "Edit Date")]
            EditDate,
            [EnumValueData(Name = "Edit Split", KeyValue = "Edit Split")]
            EditSplit,
            [EnumValueData(Name = "Line Duplication", KeyValue = "Line Duplication")]
            LineDuplication,
            [EnumValueData(Name = "Recharge", KeyValue = "Recharge")]
            Recharge,
            [EnumValueData(Name = "Recovery", KeyValue = "Recovery")]
            Recovery,
            [EnumValueData(Name = "Split", KeyValue = "Split")]
            Split
        }

        /// <summary>
        /// AccurableNonPOInvoice is 0 and DisputeInvoice is 1. Name and KeyValue are the same.
        /// </summary>
        public enum InvoiceStatus
        {
            [EnumValueData(Name = "Accurable Non/PO Invoice", KeyValue = "Accurable Non/PO Invoice")]
            AccurableNonPOInvoice,
            [EnumValueData(Name = "Dispute Invoice", KeyValue = "Dispute Invoice")]
            DisputeInvoice
        }

        /// <summary>
        /// Keys keep their spaces, e.g. "Group Reporting Balance". Other column enums use keys
        /// without spaces, so a key from one enum is not a key of another.
        /// </summary>
        public enum LedgerListAdditionalColumnsEnum
        {
            [EnumValueData(Name = "Group Reporting Balance", KeyValue = "Group Reporting Balance")]
            GroupReportingBalance,
            [EnumValueData(Name = "Budget", KeyValue = "Budget")]
            Budget,
            [EnumValueData(Name = "Local Balance", KeyValue = "Local Balance")]
            LocalBalance,
            [EnumValueData(Name = "Running Balance", KeyValue = "Running Balance")]
            RunningBalance,
            [EnumValueData(Name = "HFM Account", KeyValue = "HFM Account")]
            HFMAccount,
            [EnumValueData(Name = "Invoice Number", KeyValue = "Invoice Number")]
            InvoiceNumber,
            [EnumValueData(Name = "Tax Code", KeyValue = "Tax Code")]
            TaxCode
        }

        /// <summary>
        /// Keys are the Names without spaces, from FleetManager at 0 to CrewingContact at 3.
        /// </summary>
        public enum LedgerReceipients
        {
            [EnumValueData(Name = "Fleet Manager", KeyValue = "FleetManager")]
            FleetManager,
            [EnumValueData(Name = "Technical Controller", KeyValue = "TechnicalController")]
            TechnicalController,
            [EnumValueData(Name = "Purchasing Contact", KeyValue = "PurchasingContact")]
            PurchasingContact,
            [EnumValueData(Name = "Crewing Contact", KeyValue = "CrewingContact")]
            CrewingContact
        }

        /// <summary>
        /// GeneralLedgerReport is 0 and NRSGeneralLedgerReport is 1. Name and KeyValue are
        /// identical.
        /// </summary>
        public enum LedgerReport
        {
            [EnumValueData(Name = "General Ledger Report", KeyValue = "General Ledger Report")]
            GeneralLedgerReport,
            [EnumValueData(Name = "NRS General Ledger Report", KeyValue = "NRS General Ledger Report")]
            NRSGeneralLedgerReport
        }

        /// <summary>
        /// Fleet is 0, Vessel 1 and Company 2.
        /// </summary>
        public enum NRSLedgerReportEnum
        {
            [EnumValueData(Name = "Fleet", KeyValue = "Fleet")]
            Fleet,
            [EnumValueData(Name = "Vessel", KeyValue = "Vessel")]
            Vessel,
            [EnumValueData(Name = "Company", KeyValue = "Company")]
            Company
        }

        /// <summary>
        /// ApprovedDate and ManagementOffice keep their spaces in KeyValue, unlike the same columns
        /// in the sales enums. None has value 4 and no attribute, so it has no Name or KeyValue.
        /// </summary>
        public enum PurchaseLedgerListAdditionalColumnsEnum
        {
            [EnumValueData(Name = "Account", KeyValue = "Account")]
            Account,
            [EnumValueData(Name = "Description", KeyValue = "Description")]
            Description,
            [EnumValueData(Name = "Approved Date", KeyValue = "Approved Date")]
            ApprovedDate,
            [EnumValueData(Name = "Management Office", KeyValue = "Management Office")]
            ManagementOffice,
            None
        }

        /// <summary>
        /// A subset of the GL transaction actions, with the same KeyValue text but its own
        /// numbering. AlternativeRates is 0, Remove 1 and LineDuplication 2.
        /// </summary>
        public enum ReversalOrPreviousYearTransactionMenu
        {
            [EnumValueData(Name = "Alternative Rates", KeyValue = "Alternative Rates")]
            AlternativeRates,
            [EnumValueData(Name = "Remove", KeyValue = "Remove")]
            Remove,
            [EnumValueData(Name = "Line Duplication", KeyValue = "Line Duplication")]
            LineDuplication
        }

        /// <summary>
        /// Account 0, Description 1, ManagementOffice 2, Owner 3. These values match the first four
        /// members of EntitySalesLedgerListAdditionalColumnsEnum.
        /// </summary>
        public enum SalesLedgerListAdditionalColumnsEnum
        {
            [EnumValueData(Name = "Account", KeyValue = "Account")]
            Account,
            [EnumValueData(Name = "Description", KeyValue = "Description")]
            Description,
            [EnumValueData(Name = "Management Office", KeyValue = "ManagementOffice")]
            ManagementOffice,
            [EnumValueData(Name = "Owner", KeyValue = "Owner")]
            Owner
        }

        /// <summary>
        /// Monthly is 0 and Custom is 1, with identical Name and KeyValue.
        /// </summary>
        public enum SplitType
        {
            [EnumValueData(Name = "Monthly", KeyValue = "Monthly")]
            Monthly,
            [EnumValueData(Name = "Custom", KeyValue = "Custom")]
            Custom
        }

        /// <summary>
        /// Keys are the Names without spaces, e.g. "Base Balance" gives "BaseBalance". AccountCode
        /// is 0 through Description at 3.
        /// </summary>
        public enum AccountBalanceSortGroup
        {
            [EnumValueData(Name = "Account Code", KeyValue = "AccountCode")]
            AccountCode,
            [EnumValueData(Name = "Base Balance", KeyValue = "BaseBalance")]
            BaseBalance,
            [EnumValueData(Name = "Chart", KeyValue = "Chart")]
            Chart,
            [EnumValueData(Name = "Description", KeyValue = "Description")]
            Description
        }

        /// <summary>
        /// All is 0, Belvito 1 and GroupCompany 2. The KeyValue "Group Company" keeps its space.
        /// </summary>
        public enum SupplierType
        {
            [EnumValueData(Name = "All", KeyValue = "All")]
            All,
            [EnumValueData(Name = "Belvito", KeyValue = "Belvito")]
            Belvito,
            [EnumValueData(Name = "Group Company", KeyValue = "Group Company")]
            GroupCompany
        }
    }
}
