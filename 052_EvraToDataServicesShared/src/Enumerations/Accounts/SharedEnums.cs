using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    /// <summary>
    /// KeyValue is the one-letter stored code for the payment method; codes must stay unique within
    /// this enum, and "X" stands for manual rather than the first letter of the name.
    /// </summary>
    public enum InvoicePaymentTypeEnum
    {
        [EnumValueData(Name = "Manual", KeyValue = ("X"))]
        Manual,
        [EnumValueData(Name = "Electronic Transfer", KeyValue = ("E"))]
        ElectronicTransfer,
        [EnumValueData(Name = "Offset", KeyValue = ("O"))]
        Offset,
        [EnumValueData(Name = "Letter Of Instruction", KeyValue = ("L"))]
        LetterOfInstruction,
        [EnumValueData(Name = "Telegraphic Transfer", KeyValue = ("T"))]
        TelegraphicTransfer,
        [EnumValueData(Name = "Cheque", KeyValue = ("C"))]
        Cheque,
    }
    /// <summary>
    /// KeyValue holds the report file name to load, so renaming a member is harmless but changing a
    /// KeyValue must match a report file of that exact name, extension included.
    /// </summary>
    public enum InvoiceReportMaster
    {
        [EnumValueData(Name = "Finance Sales Invoice Report", KeyValue = ("FinanceSalesInvoiceReport.rpt"))]
        FinanceSalesInvoiceReport,

        [EnumValueData(Name = "Purchase Register Report", KeyValue = ("Finance_Entity_PurchaseInvoiceRegisterReport.rpt"))]
        FinanceEntityPurchaseInvoiceRegisterReport,

        [EnumValueData(Name = "Sales Register Report", KeyValue = ("Finance_Entity_SalesInvoiceRegisterReport.rpt"))]
        FinanceEntitySalesInvoiceRegisterReport,

        [EnumValueData(Name = "Journal Listing Report", KeyValue = ("Finance_Entity_JournalListingExcelReport.rpt"))]
        FinanceEntityJournalListingExcelReport,

        /// <summary>
        /// The leading space is part of the display text and shows wherever the Name is displayed.
        /// </summary>
        [EnumValueData(Name = " Cash Receipt Report", KeyValue = "FN_ENT_GetCashReceiptExl.rpt")]
        FNENTGetCashReceiptExl,

        [EnumValueData(Name = "Journal Listing Report", KeyValue = "FN_JournalListingExl.rpt")]
        FNJournalListingExlRpt,

        [EnumValueData(Name = "Journal Listing By Aux Excel Report", KeyValue = ("FN_ENT_JournalListingAuxExl.rpt"))]
        FinanceEntityJournalListingByAuxExcelReport,
    }
    /// <summary>
    /// These members carry no EnumValueData, so only the name or the integer value (0 to 3 in
    /// declaration order) can identify them; inserting a member in the middle shifts the values of
    /// those after it.
    /// </summary>
    public enum InvoiceSchdeuleTimingAttribute
    {
        Active,

        IsShared,

        NotUserEditable,

        InActive,

    };
    /// <summary>
    /// No stored codes are attached, so the declaration order fixes the integer values from 0 for
    /// ServiceType to 7 for Year.
    /// </summary>
    public enum InvoiceScheduleRateDetailDescriptionAttribute
    {
        ServiceType,

        RankCat,

        NoOfDays,

        VesselName,

        Nationality,

        ADHocDesc,

        Month,

        Year

    }
    /// <summary>
    /// KeyValue repeats the member name; UseStatedRate, UseFixedRate, UseRateMultiplier and
    /// DontRecharge describe how a rate is charged, while Active is a separate on/off flag.
    /// </summary>
    public enum InvoiceScheduleRateDetailsAttribute
    {
        [EnumValueData(Name = "Is Active", KeyValue = ("Active"))]
        Active,
        [EnumValueData(Name="Use rate as stated", KeyValue = ("UseStatedRate"))]
        UseStatedRate,
        [EnumValueData(Name= "Use fixed rate", KeyValue = ("UseFixedRate"))]
        UseFixedRate,
        [EnumValueData(Name= "Use a rate multiplier", KeyValue= "UseRateMultiplier")]
        UseRateMultiplier,
        [EnumValueData(Name= "Do not recharge", KeyValue= "DontRecharge")]
        DontRecharge
    }
    /// <summary>
    /// Status codes are numeric strings with gaps, running from "5" up to "99", and they rise
    /// roughly as an invoice moves from commitment through posting to payment. Treat them as text
    /// codes: they are not the enum's integer values, which run from 0 in declaration order.
    /// </summary>
    public enum InvoiceStatus
    {
        [EnumValueData(Name = "Accruable Non-P/O Invoice", KeyValue = ("5"))]
        AccruableNonPOInvoice,

        [EnumValueData(Name = "Dispute Invoice", KeyValue = ("6"))]
        DisputeInvoice,

        [EnumValueData(Name="Invoice Available for posting",KeyValue= ("10"))]
        InvoiceAvailableforPosting,

        [EnumValueData(Name= "Dispute Price",KeyValue= ("11"))]
        DisputePrice,

        [EnumValueData(Name="Dispute Delivery", KeyValue= ("12"))]
        DisputeDelivery,

        [EnumValueData(Name="Await Superintendent Authorisation", KeyValue= ("13"))]
        AwaitSuperintendentAuthorisation,

        [EnumValueData(Name="Proforma Paid", KeyValue= ("15"))]
        ProformaPaid,

        [EnumValueData(Name="Invoice Posted", KeyValue= ("20"))]
        InvoicePosted,

        [EnumValueData(Name="Payment On Hold", KeyValue= ("24"))]
        PaymentOnHold,

        [EnumValueData(Name="Selected for Pay", KeyValue= ("25"))]
        SelectedforPay,

        [EnumValueData(Name="Pay run Made", KeyValue= ("26"))]
        PayRunMade,

        [EnumValueData(Name="Invoice Partial Payment", KeyValue= ("27"))]
        PartialPayment,

        [EnumValueData(Name="Invoice Paid", KeyValue= ("30"))]
        InvoicePaid,

        [EnumValueData(Name="Invoice transfer from AS400", KeyValue= ("40"))]
        InvoiceTransferfromAS400,

        [EnumValueData(Name="Transfer to Navision", KeyValue= ("50"))]
        TransfertoNavision,

        [EnumValueData(Name="Matched", KeyValue= ("98"))]
        Matched,

        [EnumValueData(Name="Invoice deleted", KeyValue= ("99"))]
        InvoiceDeleted,
    }
    /// <summary>
    /// Each category pairs a grouping label in KeyValue with a LiveKeyValue that matches a KeyValue
    /// in InvoiceStatus, for example Posted carries "20" like InvoicePosted. Adding a status here
    /// means reusing the code from InvoiceStatus rather than inventing a new one.
    /// </summary>
    public enum InvoiceStatusCategory
    {
        [EnumValueData(Name="Commitments", KeyValue="Commitments", LiveKeyValue="5")]
        Committments,

        [EnumValueData(Name="Dispute Invoice", KeyValue="Commitments & Disputed", LiveKeyValue="6")]
        CommitmentsDisputed,

        [EnumValueData(Name="Approved", KeyValue="Approved", LiveKeyValue="10")]
        Approved,

        [EnumValueData(Name="Disputed", KeyValue="Disputed", LiveKeyValue="11")]
        Disputed,

        [EnumValueData(Name    = "Proforma", KeyValue = ("Proforma"), LiveKeyValue = ("15"))]
        Proforma,

        [EnumValueData(Name="Posted", KeyValue="Posted", LiveKeyValue="20")]
        Posted,

        [EnumValueData(Name="Selected for Pay", KeyValue="Pay Select", LiveKeyValue="25")]
        PaySelect,

        [EnumValueData(Name="Pay run Made", KeyValue="Pay Confirmed", LiveKeyValue="26")]
        PayConfirm,

        [EnumValueData(Name="Matched", KeyValue="Matched", LiveKeyValue="98")]
        Matched,

        [EnumValueData(Name="Deleted", KeyValue="Deleted", LiveKeyValue="99")]
        Deleted,

        [EnumValueData(Name    = "Paid", KeyValue = ("Paid"), LiveKeyValue = ("30"))]
        Paid,

        [EnumValueData(Name="Payment On Hold", KeyValue="Pay On Hold", LiveKeyValue="24")]
        PaymentOnHold,

        [EnumValueData(Name="Partial Payment", KeyValue="Part Payment", LiveKeyValue="27")]
        PartialPayment,
    }
    /// <summary>
    /// These are view filters rather than statuses. KeyValue repeats the member name, so renaming a
    /// member without its KeyValue leaves the two out of step.
    /// </summary>
    public enum InvoiceStatusViewCategory
    {
        [EnumValueData(Name="All By Invoice Date", KeyValue="AllByInvoiceDate")]
        AllByInvoiceDate,

        [EnumValueData(Name="All By Recorded Date", KeyValue="AllByRecordedDate")]
        AllByRecordedDate,

        [EnumValueData(Name = "Commitments", KeyValue = ("Commitments"))]
        Commitments,

        [EnumValueData(Name = "Disputed", KeyValue = ("Disputed"))]
        Disputed,

        [EnumValueData(Name = "Paid", KeyValue = ("Paid"))]
        Paid,

        [EnumValueData(Name="Posted And Paid", KeyValue="PostedAndPaid")]
        PostedAndPaid,

        [EnumValueData(Name="Posted And Payment In Progress", KeyValue="PostedAndPaymentInProgress")]
        PostedAndPaymentInProgress,

        [EnumValueData(Name = "Posted", KeyValue = ("Posted"))]
        Posted,

        [EnumValueData(Name="Purchasing Comparator", KeyValue="PurchasingComparator")]
        PurchasingComparator,

        [EnumValueData(Name = "Unpaid", KeyValue = ("Unpaid"))]
        Unpaid,

        [EnumValueData(Name = "Unposted", KeyValue = ("Unposted"))]
        Unposted,

        [EnumValueData(Name="Matched", KeyValue="Matched")]
        Matched,

        [EnumValueData(Name="All By Post Date", KeyValue="AllByPostDate")]
        AllByPostDate
    }
    /// <summary>
    /// Without attributes, each flag is known only by its name and position, so new flags belong at
    /// the end to keep the earlier values unchanged.
    /// </summary>
    public enum InvoiceSupportingDocumentAttribute
    {
        Active,

        IncludeOnInvoice,

        UserAdded
    }
    /// <summary>
    /// Members are numbered explicitly from 1 and each KeyValue repeats that number as text, so the
    /// integer value and the stored code stay the same; a new position needs both set to the same
    /// next number, and no member has the value zero.
    /// </summary>
    public enum InvoiceTemplateLogoPositionEnum
    {
        [EnumValueData(Name="Top, Left", KeyValue="1")]
        TopLeft = 1,
        [EnumValueData(Name="Top, Center", KeyValue="2")]
        TopCenter = 2,
        [EnumValueData(Name="Top, Right", KeyValue="3")]
        TopRight = 3,
        [EnumValueData(Name="Bottom, Left", KeyValue="4")]
        BottomLeft = 4,
        [EnumValueData(Name="Bottom, Center", KeyValue="5")]
        BottomCenter = 5,
        [EnumValueData(Name="Bottom, Right", KeyValue="6")]
        BottomRight = 6
    };
    /// <summary>
    /// KeyValue is the template identifier stored with an invoice; display names can change freely,
    /// but existing keys should not.
    /// </summary>
    public enum InvoiceTemplateTypes
    {
        [EnumValueData(Name = "Bold Invoice", KeyValue = ("Bold"))]
        Bold,

        [EnumValueData(Name = "Plain Invoice", KeyValue = ("Plain"))]
        Plain,

        [EnumValueData(Name = "Simple Invoice", KeyValue = ("Simple"))]
        Simple,

        [EnumValueData(Name = "VAT Invoice", KeyValue = ("Vat"))]
        Vat
    }
    /// <summary>
    /// Outcome codes are fixed stored strings, not the member order; a new outcome should take the
    /// next unused code rather than renumbering, and existing codes should stay as they are.
    /// </summary>
    public enum IssueBatchStatusMaster
    {
        [EnumValueData(Name="In Progress", KeyValue="GLAS00000001")]
        InProgress,

        [EnumValueData(Name="Successful", KeyValue="GLAS00000002")]
        Successful,

        [EnumValueData(Name="Failed", KeyValue="GLAS00000003")]
        Fail,

        [EnumValueData(Name="Error", KeyValue="GLAS00000004")]
        Error,

        [EnumValueData(Name="Complete", KeyValue="GLAS00000005")]
        Complete,

        [EnumValueData(Name="Successful with warnings", KeyValue="GLAS00000006")]
        SuccessfulWithWarnings,
    }

    /// <summary>
    /// KeyValue is the two-character journal type code that gets stored, and it is what must stay
    /// stable; members can be reordered only if nothing persists the integer value. "XX" covers all
    /// journal types, so it works as a filter value rather than the type of a single journal.
    /// </summary>
    public enum JournalType
    {
        [EnumValueData(Name = "Purchase Order Accrual", KeyValue = ("A1"))]
        PurchaseOrderAccrual,
        [EnumValueData(Name = "Purchase Invoice Accrual", KeyValue = ("A2"))]
        PurchaseInvoiceAccrual,
        [EnumValueData(Name = "Disbursement Accrual", KeyValue = ("A3"))]
        DisbursementAccrual,
        [EnumValueData(Name = "Crew Travel Accrual", KeyValue = ("A4"))]
        CrewTravelAccrual,
        [EnumValueData(Name = "Crew Wages Accrual", KeyValue = ("A5"))]
        CrewWagesAccrual,
        [EnumValueData(Name = "Vessel Cash Accrual", KeyValue = ("A6"))]
        VesselCashAccrual,
        [EnumValueData(Name = "Sundry Commitments Accrual", KeyValue = ("A7"))]
        SundryCommitmentsAccrual,
        [EnumValueData(Name = "Dataloy Accrual", KeyValue = ("A8"))]
        DataloyAccrual,
        [EnumValueData(Name = "Previous Year Journal Voucher (Reversing)-AP", KeyValue = ("AP"))]
        PrevYearJournalVoucherReversingAP,
        [EnumValueData(Name = "Journal Voucher (Reversing)-AV", KeyValue = ("AV"))]
        JournalVoucherReversingAV,
        [EnumValueData(Name = "Balance of Advance", KeyValue = ("B1"))]
        BalanceofAdvance,
        [EnumValueData(Name = "Balance of Advance - Settled", KeyValue = ("B2"))]
        BalanceofAdvanceSettled,
        [EnumValueData(Name = "Bank Voucher", KeyValue = ("BV"))]
        BankVoucher,
        [EnumValueData(Name = "Cross Company Transaction", KeyValue = ("CC"))]
        CrossCompanyTransaction,
        [EnumValueData(Name = "Cash Voucher", KeyValue = ("CV"))]
        CashVoucher,
        [EnumValueData(Name = "Agents Disbursement Transaction", KeyValue = ("DV"))]
        AgentsDisbursementTransaction,
        [EnumValueData(Name = "Exchange Revaluation", KeyValue = ("ER"))]
        ExchangeRevaluation,
        [EnumValueData(Name = "Post Fixture Invoice", KeyValue = ("FI"))]
        PostFixtureInvoice,
        [EnumValueData(Name = "Crew Transaction", KeyValue = ("J1"))]
        CrewTransaction,
        [EnumValueData(Name = "Adjustment Journal", KeyValue = ("J2"))]
        AdjustmentJournal,
        [EnumValueData(Name = "Charterers Transaction", KeyValue = ("J3"))]
        CharterersTransaction,
        [EnumValueData(Name = "Freight/Hire Transaction", KeyValue = ("J4"))]
        FreightHireTransaction,
        [EnumValueData(Name = "Inter-Company Transaction", KeyValue = ("J5"))]
        InterCompanyTransaction,
        [EnumValueData(Name = "Consumables", KeyValue = ("J6"))]
        Consumables,
        [EnumValueData(Name = "Purchase Invoice Journal (SUN transfer)", KeyValue = ("JI"))]
        PurchaseInvoiceJournalSUNtransfer,
        [EnumValueData(Name = "Previous Year Journal Voucher", KeyValue = ("JP"))]
        PrevYearJournalVoucher,
        [EnumValueData(Name = "Journal Voucher", KeyValue = ("JV"))]
        JournalVoucher,
        [EnumValueData(Name = "Purchase Credit Note", KeyValue = ("MC"))]
        PurchaseCreditNote,
        [EnumValueData(Name = "Purchase Invoice", KeyValue = ("MI"))]
        PurchaseInvoice,
        [EnumValueData(Name = "Agents Matching Transaction", KeyValue = ("MT"))]
        AgentsMatchingTransaction,
        [EnumValueData(Name = "Opening Balance", KeyValue = ("OB"))]
        OpeningBalance,
        [EnumValueData(Name = "Opening Balance Transfer", KeyValue = ("OJ"))]
        OpeningBalanceTransfer,
        [EnumValueData(Name = "Purchase Invoice Payment (Finalised Adjustment)", KeyValue = ("PA"))]
        PurchaseInvoicePaymentFinalisedAdjustment,
        [EnumValueData(Name = "Purchase Credit Note (P/O System)", KeyValue = ("PC"))]
        PurchaseCreditNotePOSystem,
        [EnumValueData(Name = "Purchase Invoice Payment (Finalised)", KeyValue = ("PF"))]
        PurchaseInvoicePaymentFinalised,
        [EnumValueData(Name = "Purchase Invoice (P/O System)", KeyValue = ("PI"))]
        PurchaseInvoicePOSystem,
        [EnumValueData(Name = "Purchase Invoice Payment", KeyValue = ("PP"))]
        PurchaseInvoicePayment,
        [EnumValueData(Name = "Purchase Order Reversal", KeyValue = ("R1"))]
        PurchaseOrderReversal,
        [EnumValueData(Name = "Purchase Invoice Reversal", KeyValue = ("R2"))]
        PurchaseInvoiceReversal,
        [EnumValueData(Name = "Disbursement Reversal", KeyValue = ("R3"))]
        DisbursementReversal,
        [EnumValueData(Name = "Crew Travel Reversal", KeyValue = ("R4"))]
        CrewTravelReversal,
        [EnumValueData(Name = "Crew Wages Reversal", KeyValue = ("R5"))]
        CrewWagesReversal,
        [EnumValueData(Name = "Vessel Cash Reversal", KeyValue = ("R6"))]
        VesselCashReversal,
        [EnumValueData(Name = "Sundry Commitments Reversal", KeyValue = ("R7"))]
        SundryCommitmentsReversal,
        [EnumValueData(Name = "Dataloy Reversal", KeyValue = ("R8"))]
        DataloyReversal,
        [EnumValueData(Name = "Recurring Journal", KeyValue = ("RJ"))]
        RecurringJournal,
        [EnumValueData(Name = "Previous Year Journal Voucher (Reversing)-RJ", KeyValue = ("RP"))]
        PrevYearJournalVoucherReversingRP,
        [EnumValueData(Name = "Journal Voucher (Reversing)-RV", KeyValue = ("RV"))]
        JournalVoucherReversingRV,
        [EnumValueData(Name = "Sales Credit Note", KeyValue = ("SC"))]
        SalesCreditNote,
        [EnumValueData(Name = "Sales Invoice", KeyValue = ("SI"))]
        SalesInvoice,
        [EnumValueData(Name = "Sales Receipt", KeyValue = ("SR"))]
        SalesReceipt,
        [EnumValueData(Name = "Agents Advance Payment", KeyValue = ("V1"))]
        AgentsAdvancePayment,
        [EnumValueData(Name = "Agents Advance Payment (Finalised)", KeyValue = ("V2"))]
        AgentsAdvancePaymentFinalised,
        [EnumValueData(Name = "Agents Advance Payment - Invoiced", KeyValue = ("V3"))]
        AgentsAdvancePaymentInvoiced,
        [EnumValueData(Name = "Altered by ISD not PF", KeyValue = ("XP"))]
        AlteredbyISDnotPF,
        [EnumValueData(Name = "All Journal Types", KeyValue = ("XX"))]
        AllJournalTypes,
        [EnumValueData(Name = "Agents Disbursement Advance", KeyValue = ("DA"))]
        AgentsDisbursementAdvance,
        [EnumValueData(Name = "Agents Disbursement Invoice", KeyValue = ("DI"))]
        AgentsDisbursementInvoice,
        [EnumValueData(Name = "Goods Received Not Invoiced", KeyValue = ("GR"))]
        GoodsReceivedNotInvoiced,
        [EnumValueData(Name = "Goods Received Not Invoiced (Reversing)", KeyValue = ("RG"))]
        GoodsReceivedNotInvoicedReversal,
        [EnumValueData(Name = "Goods Received Not Credited (Reversing)", KeyValue = ("GN"))]
        GoodsReceivedNotInvoicedCreditedReversal,
        [EnumValueData(Name = "Fund Request", KeyValue = ("FR"))]
        FundRequest,
        [EnumValueData(Name = "Inter Vessel", KeyValue = ("IV"))]
        InterVessel,
        [EnumValueData(Name = "Interco Voucher", KeyValue = ("IC"))]
        IntercoVoucher,
        [EnumValueData(Name = "Interco Voucher (Reversing)", KeyValue = ("IR"))]
        IntVoucherReversing,
        [EnumValueData(Name = "Interco Voucher (Reversing)", KeyValue = ("IA"))]
        IntercoAccruals
    }
    /// <summary>
    /// Single-letter codes for the two ledgers; any new ledger needs a letter not already used
    /// here.
    /// </summary>
    public enum LedgerType
    {
        [EnumValueData(Name = "General Ledger", KeyValue = ("G"))]
        General,
        [EnumValueData(Name = "Purchase Ledger", KeyValue = ("P"))]
        Purchase
    }
    /// <summary>
    /// KeyValue codes here share the "GLAS" prefix with other lookups in this file, so a code only
    /// has meaning together with the enum it comes from.
    /// </summary>
    public enum ManagementType
    {
        [EnumValueData(Name="Full Technical Management", KeyValue="GLAS00000007")]
        FullManagement,
        [EnumValueData(Name="Crew Management", KeyValue="GLAS00000002")]
        CrewManagement,
        [EnumValueData(Name="Technical Management", KeyValue="GLAS00000003")]
        TechnicalManagement
    }
    /// <summary>
    /// Short codes reuse the KeyValue of the matching ManagementType member, for example
    /// "GLAS00000002" for crew management, so a code found through either enum points to the same
    /// stored record. Technical management has no short code here.
    /// </summary>
    public enum ManagementTypeShortCode
    {
        [EnumValueData(Name="CrwMgmt", KeyValue = "GLAS00000002")]
        CrewManagement,

        [EnumValueData(Name="FullMgmt", KeyValue="GLAS00000007")]
        FullManagement,
    }
    /// <summary>
    /// Event codes are kept in the audit log, so existing codes must stay unchanged once written;
    /// new events take the next unused number.
    /// </summary>
    public enum MasterChartAuditLogEventType
    {
        [EnumValueData(Name="Master Chart Created", KeyValue="GLAS00000001")]
        MasterChartCreated,

        [EnumValueData(Name="Master Chart Detail Updated", KeyValue="GLAS00000002")]
        MasterChartDetailUpdated,

        [EnumValueData(Name="Account Added", KeyValue="GLAS00000003")]
        AccountAdded,

        [EnumValueData(Name="Account Updated", KeyValue="GLAS00000004")]
        AccountUpdated,

        [EnumValueData(Name="Account Deleted", KeyValue="GLAS00000005")]
        AccountDeleted
    }
    /// <summary>
    /// Three-letter KeyValue codes name the mapping table, while Name keeps the short internal
    /// label rather than a readable caption.
    /// </summary>
    public enum MasterMappingTablesEnum
    {
        [EnumValueData(Name="VesType", KeyValue="VTY")]
        VesType,

        [EnumValueData(Name="Nationality", KeyValue="NAT")]
        Nationality,

        [EnumValueData(Name="CRWRanks", KeyValue="RNK")]
        CRWRanks,

        [EnumValueData(Name="CRWRankCategory", KeyValue="CCA")]
        CRWRankCategory,

        [EnumValueData(Name="VesselGroup", KeyValue="VGG")]
        VesselGroup
    }
    /// <summary>
    /// Codes are stored against each memo, so existing ones should not be renumbered; the enum
    /// order only sets the integer values.
    /// </summary>
    public enum MemoNoteTypeEnum
    {
        [EnumValueData(Name="For Information Only", KeyValue="GLAS00000001")]
        ForInformationOnly,

        [EnumValueData(Name="Reply Requested", KeyValue="GLAS00000002")]
        ReplyRequested,

        [EnumValueData(Name="Replied", KeyValue="GLAS00000003")]
        Replied

    }
}
