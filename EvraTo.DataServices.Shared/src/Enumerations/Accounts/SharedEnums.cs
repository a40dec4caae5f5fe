/*
 * Declares the lookup enumerations for accounts work: invoice payment types, report files, invoice
 * statuses and their groupings, view filters, invoice templates, batch outcomes, journal and
 * ledger types, management types, audit events, mapping tables and memo types. In most of these
 * enums the leading members carry an EnumValueData attribute that pairs a display Name with a
 * stored KeyValue code, and in one enum also a LiveKeyValue. These attributed members take
 * implicit integer values counting up from 0. Later members mostly have explicit numbers and no
 * attribute, and a few are aliases that reuse an earlier member's value. The file holds
 * declarations only, and the attribute data can be read from the enum fields by reflection. The
 * integer value and the KeyValue of a member usually differ, so before reordering or renumbering a
 * maintainer must know which of the two is persisted.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    /// <summary>
    /// KeyValue is the one-letter stored code for the payment method; codes must stay unique within
    /// this enum, and "X" stands for manual rather than the first letter of the name.
    /// </summary>
    public enum InvoicePaymentTypeEnum
    {
        /// <summary>
        /// Manual takes the implicit value 0, so a field of this enum type that was never set reads
        /// as Manual.
        /// </summary>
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
        /// <summary>
        /// Explicit numbering picks up at 6 right after Cheque, which is 5 (Manual 0,
        /// ElectronicTransfer 1, Offset 2, LetterOfInstruction 3, TelegraphicTransfer 4, Cheque 5),
        /// so the enum runs from 0 to 11 without gaps. From here on members have no EnumValueData,
        /// so they have no one-letter code and can only be stored by name or number.
        /// </summary>
        ALL = 6,
        AllPaymentType = 7,
        DirectDebit = 8,
        Electronic = 9,
        Electronic_Payment = 10,
        REM = 11,
    }
    /// <summary>
    /// KeyValue holds the report file name to load, so renaming a member is harmless but changing a
    /// KeyValue must match a report file of that exact name, extension included.
    /// </summary>
    public enum InvoiceReportMaster
    {
        /// <summary>
        /// FinanceSalesInvoiceReport is the first member and has the value 0, which is also the
        /// default of an unset field of this type.
        /// </summary>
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

        /// <summary>
        /// This member shares the display Name "Journal Listing Report" with
        /// FinanceEntityJournalListingExcelReport but points to a different file, so a lookup by
        /// display text alone cannot tell the two apart. Only KeyValue or the member separates
        /// them.
        /// </summary>
        [EnumValueData(Name = "Journal Listing Report", KeyValue = "FN_JournalListingExl.rpt")]
        FNJournalListingExlRpt,

        /// <summary>
        /// This is the last member and takes the implicit value 6, after FNJournalListingExlRpt at
        /// 5.
        /// </summary>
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
        /// <summary>
        /// Active is 0, so an unset field of this type reads as Active rather than as any other
        /// state.
        /// </summary>
        Active,

        IsShared,

        NotUserEditable,

        InActive,
        /// <summary>
        /// Deleted = 4 continues directly after InActive at 3, so the enum covers 0 to 7 with no
        /// gaps. Explicit values stay fixed when members are moved, unlike the four implicit ones
        /// above them.
        /// </summary>
        Deleted = 4,
        Normal = 5,
        System = 6,
        SystemNoEdit = 7,

    };
    /// <summary>
    /// No stored codes are attached, so the declaration order fixes the integer values from 0 for
    /// ServiceType to 7 for Year.
    /// </summary>
    public enum InvoiceScheduleRateDetailDescriptionAttribute
    {
        /// <summary>
        /// ServiceType takes 0 and is therefore the default value of an unset field of this type.
        /// </summary>
        ServiceType,

        RankCat,

        NoOfDays,

        VesselName,

        Nationality,

        ADHocDesc,

        Month,

        /// <summary>
        /// Year is the last member and has no trailing comma, so a new member after it needs a
        /// comma added here.
        /// </summary>
        Year

    }
    /// <summary>
    /// KeyValue repeats the member name; UseStatedRate, UseFixedRate, UseRateMultiplier and
    /// DontRecharge describe how a rate is charged, while Active is a separate on/off flag.
    /// </summary>
    public enum InvoiceScheduleRateDetailsAttribute
    {
        /// <summary>
        /// The five attributed members count 0 to 4 (Active 0, UseStatedRate 1, UseFixedRate 2,
        /// UseRateMultiplier 3, DontRecharge 4), so an unset field reads as Active rather than as a
        /// charging rule.
        /// </summary>
        [EnumValueData(Name = "Is Active", KeyValue = ("Active"))]
        Active,
        [EnumValueData(Name="Use rate as stated", KeyValue = ("UseStatedRate"))]
        UseStatedRate,
        [EnumValueData(Name= "Use fixed rate", KeyValue = ("UseFixedRate"))]
        UseFixedRate,
        [EnumValueData(Name= "Use a rate multiplier", KeyValue= "UseRateMultiplier")]
        UseRateMultiplier,
        [EnumValueData(Name= "Do not recharge", KeyValue= "DontRecharge")]
        DontRecharge,
        /// <summary>
        /// DaysInTransits = 5 joins the implicit run without a gap. Members from here on carry no
        /// EnumValueData, so they have no KeyValue and are known only by name or number.
        /// </summary>
        DaysInTransits = 5,
        Description = 6,
        DisInFreeTime = 7,
        Earnings = 8,
        Empty = 9,
        FullContainerizedSailing = 10,
        IncFrt = 11,
        IsMardusSpecific = 12,
        IsPDAIssued = 13,
        Nationality = 14,
        Precoding = 15,
        Rate = 16,
        Recoverable = 17,
        Service = 18,
        Uom = 19,
        VatCalc = 20,
        /// <summary>
        /// HiredMachineryC3 has no explicit value, so it takes 21, one more than VatCalc = 20, and
        /// Multiplier then takes 22. Moving either one elsewhere changes its number. For example,
        /// placing Multiplier right after Active would make it 1, the same value as UseStatedRate.
        /// </summary>
        HiredMachineryC3,
        Multiplier
    }
    /// <summary>
    /// Status codes are numeric strings with gaps, running from "5" up to "99", and they rise
    /// roughly as an invoice moves from commitment through posting to payment. Treat them as text
    /// codes: they are not the enum's integer values, which run from 0 in declaration order.
    /// The members after InvoiceDeleted carry the code of the status they name (Approved,
    /// Authorised and FinalApproved "10", Dispute "6", Disputed "11", Posted and AvailableForPayment
    /// "20", Confirmed "26", Paid and Cleared "30", Delete "99", ...); the others carry their own
    /// number, which no code above uses, shared by the member that names the same state (New and
    /// PendingInvoice "45", Finalized and FinalisePayment "39", Complete and Completed "54").
    /// </summary>
    public enum InvoiceStatus
    {
        /// <summary>
        /// AccruableNonPOInvoice has the integer 0, not 5. The seventeen attributed members at the
        /// top count 0 to 16 in order, so InvoicePosted is 7 even though its code is "20".
        /// </summary>
        [EnumValueData(Name = "Accruable Non-P/O Invoice", KeyValue = ("5"))]
        AccruableNonPOInvoice,

        [EnumValueData(Name = "Dispute Invoice", KeyValue = ("6"))]
        DisputeInvoice,

        /// <summary>
        /// Code "10" also belongs to ApprovalAuthorised, Approved, Authorised, AvailableForPosting
        /// and FinalApproved. Going from a member to its code always gives one answer, but going
        /// from code "10" back to a member matches six.
        /// </summary>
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

        /// <summary>
        /// InvoicePaid is integer 12, and INVOICE_PAID further down is an alias for this same
        /// value.
        /// </summary>
        [EnumValueData(Name="Invoice Paid", KeyValue= ("30"))]
        InvoicePaid,

        [EnumValueData(Name="Invoice transfer from AS400", KeyValue= ("40"))]
        InvoiceTransferfromAS400,

        [EnumValueData(Name="Transfer to Navision", KeyValue= ("50"))]
        TransfertoNavision,

        [EnumValueData(Name="Matched", KeyValue= ("98"))]
        Matched,

        /// <summary>
        /// InvoiceDeleted is 16 and Allocated is set to 17, so the implicit and explicit ranges
        /// meet exactly. Inserting a member anywhere above this line would push InvoiceDeleted to
        /// 17, the same value as Allocated.
        /// </summary>
        [EnumValueData(Name="Invoice deleted", KeyValue= ("99"))]
        InvoiceDeleted,
        /// <summary>
        /// From here each member has an explicit integer. That integer is not the KeyValue, even
        /// where the two look alike, so Allocated stores "17" while Approved stores "10".
        /// </summary>
        [EnumValueData(KeyValue = "17")]
        Allocated = 17,
        [EnumValueData(KeyValue = "18")]
        AllowModification = 18,
        [EnumValueData(KeyValue = "10")]
        ApprovalAuthorised = 19,
        /// <summary>
        /// Approved has the integer 20, which equals the code "20" of InvoicePosted and Posted.
        /// Reading the integer as a code would therefore turn an approved invoice into a posted
        /// one.
        /// </summary>
        [EnumValueData(Name = "Approved", KeyValue = "10")]
        Approved = 20,
        [EnumValueData(KeyValue = "10")]
        Authorised = 21,
        [EnumValueData(KeyValue = "20")]
        AvailableForPayment = 22,
        [EnumValueData(Name = "AvailableForPosting", KeyValue = "10")]
        AvailableForPosting = 23,
        [EnumValueData(KeyValue = "30")]
        Cleared = 24,
        /// <summary>
        /// Complete is integer 25 but stores "54". Code "25" belongs to SelectedforPay, so mixing
        /// up integer and code here lands on a pay-selection status.
        /// </summary>
        [EnumValueData(KeyValue = "54")]
        Complete = 25,
        [EnumValueData(KeyValue = "54")]
        Completed = 26,
        [EnumValueData(KeyValue = "26")]
        ConfirmPayment = 27,
        [EnumValueData(KeyValue = "26")]
        Confirmed = 28,
        [EnumValueData(KeyValue = "6")]
        DISPUTE = 29,
        [EnumValueData(KeyValue = "99")]
        Delete = 30,
        [EnumValueData(Name = "Deleted", KeyValue = "99")]
        Deleted = 31,
        [EnumValueData(KeyValue = "32")]
        Discounted = 32,
        /// <summary>
        /// DiscountedInvoice is integer 33 but stores "32", the same code as Discounted. Both
        /// therefore save and reload as one status.
        /// </summary>
        [EnumValueData(KeyValue = "32")]
        DiscountedInvoice = 33,
        [EnumValueData(KeyValue = "6")]
        Dispute = 34,
        [EnumValueData(KeyValue = "35")]
        DisputeResolved = 35,
        [EnumValueData(KeyValue = "11")]
        Disputed = 36,
        [EnumValueData(KeyValue = "37")]
        Draft = 37,
        [EnumValueData(KeyValue = "10")]
        FinalApproved = 38,
        [EnumValueData(KeyValue = "39")]
        FinalisePayment = 39,
        [EnumValueData(KeyValue = "39")]
        Finalized = 40,
        [EnumValueData(KeyValue = "41")]
        ForApproval = 41,
        /// <summary>
        /// INVOICE_PAID is an alias for the value 12 and repeats InvoicePaid's attribute, so
        /// whichever of the two names comes back when 12 is turned into a name, the same Name and
        /// code are read. Because it reuses 12, no member takes the integer 42, and ForApproval at
        /// 41 is followed by InApproval at 43.
        /// </summary>
        [EnumValueData(Name="Invoice Paid", KeyValue= ("30"))]
        INVOICE_PAID = InvoicePaid,
        [EnumValueData(KeyValue = "43")]
        InApproval = 43,
        [EnumValueData(KeyValue = "44")]
        In_PostProcessingQueue = 44,
        [EnumValueData(KeyValue = "45")]
        New = 45,
        [EnumValueData(KeyValue = "46")]
        OnHold = 46,
        [EnumValueData(KeyValue = "24")]
        OnHoldPayment = 47,
        /// <summary>
        /// Open stores "30", the same code as InvoicePaid, INVOICE_PAID, Cleared and Paid. Once
        /// saved, an open invoice and a paid one cannot be told apart by code.
        /// </summary>
        [EnumValueData(Name = "Open", KeyValue = "30")]
        Open = 48,
        [EnumValueData(KeyValue = "49")]
        Overdue = 49,
        [EnumValueData(Name = "Paid", KeyValue = "30")]
        Paid = 50,
        [EnumValueData(Name = "PaidPartial", KeyValue = "27")]
        PaidPartial = 51,
        [EnumValueData(KeyValue = "52")]
        PartiallyCompleted = 52,
        [EnumValueData(Name = "PartiallyPaid", KeyValue = "27")]
        PartiallyPaid = 53,
        /// <summary>
        /// PaymentCompleted is 54 and stores "54", so here integer and code agree. Complete and
        /// Completed store the same code with the integers 25 and 26.
        /// </summary>
        [EnumValueData(KeyValue = "54")]
        PaymentCompleted = 54,
        [EnumValueData(KeyValue = "55")]
        PaymentPending = 55,
        [EnumValueData(KeyValue = "56")]
        Pending = 56,
        /// <summary>
        /// PendingInvoice is integer 57 but stores "45", which is both the integer and the code of
        /// New.
        /// </summary>
        [EnumValueData(KeyValue = "45")]
        PendingInvoice = 57,
        [EnumValueData(KeyValue = "58")]
        PostPartial = 58,
        [EnumValueData(Name = "Posted", KeyValue = "20")]
        Posted = 59,
        [EnumValueData(KeyValue = "60")]
        QuarantineHold = 60,
        [EnumValueData(KeyValue = "61")]
        Query = 61,
        [EnumValueData(KeyValue = "62")]
        ReDisputed = 62,
        [EnumValueData(KeyValue = "63")]
        Recorded = 63,
        [EnumValueData(KeyValue = "64")]
        Requested = 64,
        [EnumValueData(KeyValue = "65")]
        RequestedForApproval = 65,
        [EnumValueData(KeyValue = "66")]
        RequestedForDelete = 66,
        [EnumValueData(KeyValue = "67")]
        RequestedForMatch = 67,
        [EnumValueData(KeyValue = "68")]
        Settled = 68,
        [EnumValueData(KeyValue = "69")]
        Unapproved = 69,
        [EnumValueData(KeyValue = "70")]
        WaitingApproval = 70,
        /// <summary>
        /// WaitingForApproval is 71 but stores "70", the code of WaitingApproval, so the two share
        /// one stored status.
        /// </summary>
        [EnumValueData(KeyValue = "70")]
        WaitingForApproval = 71,
        /// <summary>
        /// ReceivedInvoice at 72 is the highest value in the enum. A new member with an explicit
        /// number above 72 will not clash with an existing one.
        /// </summary>
        [EnumValueData(KeyValue = "72")]
        ReceivedInvoice = 72,
    }
    /// <summary>
    /// Each category pairs a grouping label in KeyValue with a LiveKeyValue that matches a KeyValue
    /// in InvoiceStatus, for example Posted carries "20" like InvoicePosted. Adding a status here
    /// means reusing the code from InvoiceStatus rather than inventing a new one.
    /// </summary>
    public enum InvoiceStatusCategory
    {
        /// <summary>
        /// The member is spelled Committments while its KeyValue is "Commitments". Parsing the
        /// stored KeyValue text as a member name will therefore not find this member. Its integer
        /// value is 0.
        /// </summary>
        [EnumValueData(Name="Commitments", KeyValue="Commitments", LiveKeyValue="5")]
        Committments,

        /// <summary>
        /// The Name "Dispute Invoice" is the same caption as InvoiceStatus.DisputeInvoice, while
        /// the KeyValue label "Commitments &amp; Disputed" differs from it. Caption and grouping
        /// label are kept apart.
        /// </summary>
        [EnumValueData(Name="Dispute Invoice", KeyValue="Commitments & Disputed", LiveKeyValue="6")]
        CommitmentsDisputed,

        /// <summary>
        /// LiveKeyValue "10" matches six InvoiceStatus members, so this category covers several
        /// statuses and cannot be mapped back to just one.
        /// </summary>
        [EnumValueData(Name="Approved", KeyValue="Approved", LiveKeyValue="10")]
        Approved,

        [EnumValueData(Name="Disputed", KeyValue="Disputed", LiveKeyValue="11")]
        Disputed,

        /// <summary>
        /// Proforma's LiveKeyValue "15" is the code of InvoiceStatus.ProformaPaid and of no other
        /// status.
        /// </summary>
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

        /// <summary>
        /// PartialPayment closes the implicit run at 12 (Committments 0 through PartialPayment 12).
        /// </summary>
        [EnumValueData(Name="Partial Payment", KeyValue="Part Payment", LiveKeyValue="27")]
        PartialPayment,
        /// <summary>
        /// APPROVED is an alias for Approved, value 2, and repeats its attribute so both names give
        /// the same codes. Because of the alias no member takes 13, and AUTHORISED starts the
        /// explicit range at 14.
        /// </summary>
        [EnumValueData(Name="Approved", KeyValue="Approved", LiveKeyValue="10")]
        APPROVED = Approved,
        /// <summary>
        /// From AUTHORISED on, members carry no EnumValueData and so have neither a grouping label
        /// nor a LiveKeyValue, except the three aliases, which take theirs from the member they
        /// copy.
        /// </summary>
        AUTHORISED = 14,
        Allocated = 15,
        ApprovedDeferred = 16,
        BATCH = 17,
        Cancelled = 18,
        Claim = 19,
        CreditNote = 20,
        CreditNoteToClaim = 21,
        Estimate = 22,
        FullyPaidVarianceApproved = 23,
        FullyPaidVarianceNotApproved = 24,
        HOLD = 25,
        Invoice = 26,
        InvoiceApproved = 27,
        MasterDebit = 28,
        MasterInvoice = 29,
        OnHold = 30,
        Outstanding = 31,
        /// <summary>
        /// PAID is an alias for Paid, value 10, so the explicit numbering skips 32 between
        /// Outstanding at 31 and PARTLY_PAID at 33.
        /// </summary>
        [EnumValueData(Name    = "Paid", KeyValue = ("Paid"), LiveKeyValue = ("30"))]
        PAID = Paid,
        PARTLY_PAID = 33,
        PAYMENT_HELD = 34,
        PENDING = 35,
        /// <summary>
        /// POSTED is an alias for Posted, value 5, so 36 is skipped between PENDING at 35 and
        /// PartPaid at 37.
        /// </summary>
        [EnumValueData(Name="Posted", KeyValue="Posted", LiveKeyValue="20")]
        POSTED = Posted,
        PartPaid = 37,
        PartialPaidVarianceApproved = 38,
        PartialPaidVarianceNotApproved = 39,
        PaymentPosted = 40,
        PostedCostUnInvoiced = 41,
        PrePaid = 42,
        PreviousAllocatedCost = 43,
        PreviousOutstanding = 44,
        REJECTED = 45,
        REQUEST_FOR_DELETION = 46,
        Receipt = 47,
        Registered = 48,
        ReserveReleased = 49,
        SalesCreditNote = 50,
        SalesInvoice = 51,
        /// <summary>
        /// VarianceApproved at 52 is the highest value, and the unused slots are 13, 32 and 36.
        /// </summary>
        VarianceApproved = 52,
    }
    /// <summary>
    /// These are view filters rather than statuses. KeyValue repeats the member name, so renaming a
    /// member without its KeyValue leaves the two out of step.
    /// </summary>
    public enum InvoiceStatusViewCategory
    {
        /// <summary>
        /// AllByInvoiceDate takes 0, so an unset view filter reads as all invoices by invoice date.
        /// </summary>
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

        /// <summary>
        /// AllByPostDate takes the implicit 12, and ALL = 13 carries the numbering on without a
        /// gap.
        /// </summary>
        [EnumValueData(Name="All By Post Date", KeyValue="AllByPostDate")]
        AllByPostDate,
        /// <summary>
        /// ALL (13) and All (16) are separate members whose names differ only in case, and so are
        /// PAID (46) and Paid (4), PENDING (49) and Pending (53). A case-sensitive match picks the
        /// exact one, but a case-insensitive match on "all" fits two members.
        /// </summary>
        ALL = 13,
        APPROVED_INVOICES = 14,
        AccountCode = 15,
        All = 16,
        AllAboveVarianceOrPositiveInvoices = 17,
        AllAndNoBalance = 18,
        AmountByDueDate = 19,
        AmountByPayDate = 20,
        AmountByPostDate = 21,
        AsAtDate = 22,
        AsAtDateAmount = 23,
        AssociatedPONo = 24,
        BATCH = 25,
        Balance = 26,
        BalanceBroughtForward = 27,
        BatchVouchers = 28,
        CONSOLIDATED_INVOICE = 29,
        /// <summary>
        /// Canceled (30) and Cancelled (31) are two distinct values. Text in one spelling will not
        /// match the other member.
        /// </summary>
        Canceled = 30,
        Cancelled = 31,
        ConsNonPaidFromDate = 32,
        ConsNonPaidToDate = 33,
        Deleted = 34,
        Draft = 35,
        FILTER_TYPE = 36,
        HELD_BATCH = 37,
        InvoiceDate = 38,
        InvoiceStatusForReview = 39,
        Invoiced = 40,
        LastPayment = 41,
        Locked = 42,
        OnHold = 43,
        OpenStatus = 44,
        Outstanding = 45,
        PAID = 46,
        PAYMENT_BATCH = 47,
        PAYMENT_HELD = 48,
        PENDING = 49,
        POSTED_INVOICES = 50,
        PaidVouchers = 51,
        PartialAccruals = 52,
        Pending = 53,
        PendingComparator = 54,
        PostedVoucher = 55,
        PostingDate = 56,
        PrePayment = 57,
        REJECTED = 58,
        REQUEST_FOR_DELETION = 59,
        Registered = 60,
        SOACode = 61,
        SupplierCreditNote = 62,
        TotalAccruals = 63,
        Upload = 64,
        Variance = 65,
        VoucherCompleted = 66,
        /// <summary>
        /// Zero is the name of the value 67. The value 0 is AllByInvoiceDate, so a default field
        /// never reads as Zero.
        /// </summary>
        Zero = 67,
    }
    /// <summary>
    /// Without attributes, each flag is known only by its name and position, so new flags belong at
    /// the end to keep the earlier values unchanged.
    /// </summary>
    public enum InvoiceSupportingDocumentAttribute
    {
        /// <summary>
        /// The values are 0, 1 and 2, not separate bits, so a combination such as IncludeOnInvoice
        /// | UserAdded gives 3, which names no member.
        /// </summary>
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
        /// <summary>
        /// TopLeft starts at 1, so a field left at its default holds 0 and matches none of the
        /// positions.
        /// </summary>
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
        BottomRight = 6,
        /// <summary>
        /// These six reuse the position words with a prefix but take new integers 7 to 12 and have
        /// no code. LogoPosTopLeft is 11 while TopLeft is 1, so comparing one against the other by
        /// value never matches.
        /// </summary>
        LogoPosBottomCenter = 7,
        LogoPosBottomLeft = 8,
        LogoPosBottomRight = 9,
        LogoPosTopCenter = 10,
        LogoPosTopLeft = 11,
        LogoPosTopRight = 12,
    };
    /// <summary>
    /// KeyValue is the template identifier stored with an invoice; display names can change freely,
    /// but existing keys should not.
    /// </summary>
    public enum InvoiceTemplateTypes
    {
        /// <summary>
        /// Bold is 0 and so is the template a field holds when it is never set.
        /// </summary>
        [EnumValueData(Name = "Bold Invoice", KeyValue = ("Bold"))]
        Bold,

        [EnumValueData(Name = "Plain Invoice", KeyValue = ("Plain"))]
        Plain,

        [EnumValueData(Name = "Simple Invoice", KeyValue = ("Simple"))]
        Simple,

        /// <summary>
        /// The stored key is "Vat" in mixed case, while the caption writes "VAT". A case-sensitive
        /// comparison with the caption's spelling will not match the key.
        /// </summary>
        [EnumValueData(Name = "VAT Invoice", KeyValue = ("Vat"))]
        Vat,
        /// <summary>
        /// Custom = 4 follows Vat at 3, so the enum runs 0 to 7 without gaps. Members from here
        /// have no template key.
        /// </summary>
        Custom = 4,
        Default = 5,
        ESM = 6,
        TYPE1 = 7,
    }
    /// <summary>
    /// Outcome codes are fixed stored strings, not the member order; a new outcome should take the
    /// next unused code rather than renumbering, and existing codes should stay as they are.
    /// </summary>
    public enum IssueBatchStatusMaster
    {
        /// <summary>
        /// The six attributed members count 0 to 5, so InProgress is 0, and the number part of each
        /// code is one more than the integer in declaration order.
        /// </summary>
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
        /// <summary>
        /// Completed is an alias for Complete, value 4, and repeats its attribute so both names
        /// read the same Name and code. This matters because turning 4 back into a name may give
        /// either of them. Failed, Inprogress and Sucess follow the same pattern for 2, 0 and 1.
        /// </summary>
        [EnumValueData(Name="Complete", KeyValue="GLAS00000005")]
        Completed = Complete,
        [EnumValueData(Name="Failed", KeyValue="GLAS00000003")]
        Failed = Fail,
        /// <summary>
        /// Fatal = 8 leaves 6 and 7 unused after SuccessfulWithWarnings at 5. OK = 10 then leaves 9
        /// unused, and Fatal has no code.
        /// </summary>
        Fatal = 8,
        [EnumValueData(Name="In Progress", KeyValue="GLAS00000001")]
        Inprogress = InProgress,
        OK = 10,
        Pending = 11,
        Posted = 12,
        Progress = 13,
        [EnumValueData(Name="Successful", KeyValue="GLAS00000002")]
        Sucess = Successful,
    }

    /// <summary>
    /// KeyValue is the two-character journal type code that gets stored, and it is what must stay
    /// stable; members can be reordered only if nothing persists the integer value. "XX" covers all
    /// journal types, so it works as a filter value rather than the type of a single journal.
    /// </summary>
    public enum JournalType
    {
        /// <summary>
        /// The sixty-six attributed members from here to IntercoAccruals take the implicit values 0
        /// to 65 in declaration order. Inserting one anywhere in this block renumbers every coded
        /// member after it.
        /// </summary>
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
        /// <summary>
        /// The code "AP" is also the name of a separate member, AP = 69, which has no code. Parsing
        /// "AP" as a member name and looking it up as a KeyValue give different members.
        /// </summary>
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
        /// <summary>
        /// PurchaseCreditNotePOSystem is 33 with code "PC", while the member named PC is 275. The
        /// same clash occurs for JI, PP, RP, SC, SR, IV, IC and FR, so a two-letter string must be
        /// resolved through KeyValue rather than member name.
        /// </summary>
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
        /// <summary>
        /// AllJournalTypes sits at integer 55. Its code "XX" selects every type, so it appears in
        /// the middle of the coded block rather than at either end.
        /// </summary>
        [EnumValueData(Name = "All Journal Types", KeyValue = ("XX"))]
        AllJournalTypes,
        /// <summary>
        /// The coded members from here to IntercoAccruals are 56 to 65. Their codes do not follow
        /// alphabetical order, so a code's position says nothing about its integer.
        /// </summary>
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
        [EnumValueData(Name = "Interco Accruals", KeyValue = ("IA"))]
        IntercoAccruals,
        /// <summary>
        /// AC = 66 continues straight after IntercoAccruals at 65. From here members have no
        /// EnumValueData and therefore no two-character code.
        /// </summary>
        AC = 66,
        ADJ = 67,
        AO = 68,
        AP = 69,
        APCNAdhocCharges = 70,
        APCreditNote = 71,
        APInvoice = 72,
        APInvoices = 73,
        APPR = 74,
        APSBankFile = 75,
        AP_Payment = 76,
        AR = 77,
        ARDNEntity = 78,
        ARInvoice = 79,
        ARInvoiceAdhocCharges = 80,
        ARInvoiceCN = 81,
        ARPayment = 82,
        AR_Refund = 83,
        AU = 84,
        AccountPayableCreditNotes = 85,
        AccountPayableInvoice = 86,
        AccountSet = 87,
        AccountsPAO = 88,
        AccountsPayrollAllotment = 89,
        AccountsPetty = 90,
        Accrual = 91,
        AccrualReversal = 92,
        AccrualsCreditNote = 93,
        AddvancePayment = 94,
        AdvanceInvoice = 95,
        Agent = 96,
        AgentInvoice = 97,
        AllocatedBilled = 98,
        AssetEntity = 99,
        AutoTransferFlows = 100,
        Automatic = 101,
        B = 102,
        BA = 103,
        BC = 104,
        BP = 105,
        BalanceCarried = 106,
        BalanceForwardSummaryLine = 107,
        Bank = 108,
        BankEntry = 109,
        BankPayment = 110,
        BankReceipt = 111,
        BankReceiptJournal = 112,
        BankTransferFlows = 113,
        BankTransferJournal = 114,
        BulkPayment = 115,
        BulkVesselInvoiceCashPayment = 116,
        CIND = 117,
        CN = 118,
        COMMMITTED = 119,
        CP = 120,
        CR = 121,
        CRLN = 122,
        Cash = 123,
        CashAdvance = 124,
        CashBankSummary = 125,
        CashDistribution = 126,
        CashDistributionReversal = 127,
        CashPayment = 128,
        CashReceipt = 129,
        CashReceiptReversal = 130,
        CashReceipts = 131,
        ChargeToOwner_Adjustment = 132,
        ChequeAndCashEntity = 133,
        CommercialInvoice = 134,
        Compound = 135,
        ContraReceipt = 136,
        CreateAutoReversingEntry = 137,
        CreatePreviousYearJournal = 138,
        CreatePreviousYearReversal = 139,
        CreateReversingEntry = 140,
        CreditCardPayment = 141,
        CreditCardReceipt = 142,
        CreditNote = 143,
        CreditNoteInv = 144,
        CreditNoteReversals = 145,
        CreditNoteVoucher = 146,
        CreditNotes = 147,
        CreditedGroupInvoice = 148,
        CreditedInvoice = 149,
        CrewAccountsPayable = 150,
        CrewClaimsSettlement = 151,
        CurrencyGLUnrealisedSummaryLine = 152,
        CurrentToPreviousYearJournal = 153,
        CustomerInvoice = 154,
        CustomerInvoiceVoucher = 155,
        DAOffsetEntry = 156,
        DIST = 157,
        DNOF = 158,
        DebitNote = 159,
        Deposit = 160,
        DirectCashVoucher = 161,
        DirectPaymentVoucher = 162,
        DirectReceiptJournal = 163,
        DirectTransferJournal = 164,
        Disbursement = 165,
        DraftJournals = 166,
        EnteredRetainedEarnings = 167,
        Entity = 168,
        EntityCreditNote = 169,
        EntityDirectInvoice = 170,
        EntityInvoice = 171,
        EntryCreditNote = 172,
        EntryInvoice = 173,
        EntryPaymentCreditNote = 174,
        EntryPaymentInvoice = 175,
        EquipmentTrasnferJournal = 176,
        EstimationEntity = 177,
        ExpenseClaim = 178,
        ExpenseInvoice = 179,
        Experimental = 180,
        FA = 181,
        FADISP = 182,
        FAIND = 183,
        FATRF = 184,
        FC = 185,
        FQ = 186,
        FR = 187,
        FUND_TRANSFER = 188,
        FromRev = 189,
        FundRecharge = 190,
        FundTransfer = 191,
        Funding = 192,
        GB = 193,
        GCR = 194,
        GEJournals = 195,
        GRNI = 196,
        GRNIRevJournal = 197,
        GTR = 198,
        General = 199,
        GeneralElimination = 200,
        GeneralJournalVoucher = 201,
        GenralReversal = 202,
        GroupInvoice = 203,
        GuaranteedHoldingsSPA = 204,
        H = 205,
        IC = 206,
        INTER_VESSEL = 207,
        INV = 208,
        INVIND = 209,
        IV = 210,
        ImportJournal = 211,
        InterAccount = 212,
        InterCoReversing = 213,
        InterCompany = 214,
        InterCompanyCashReceipts = 215,
        InterCompanyJournal = 216,
        InterCompanyJournalCounterPart = 217,
        InterCompanyJournalToEntity = 218,
        InterCompanyJournalToVessel = 219,
        InterCompanyMulti = 220,
        InterCompanySingle = 221,
        InterPaymentelse = 222,
        InterVesselCoy = 223,
        InterVesselCoyVoucher = 224,
        InterVesselJournal = 225,
        InterVesselJournalVoucher = 226,
        InterVesselReciept = 227,
        InterVesselTransfer = 228,
        InterVesselVoucher = 229,
        Interco = 230,
        IntercoReversal = 231,
        IntercompanyMiscellaneousFlows = 232,
        IntercompanyTransferConsol = 233,
        IntercompanyTransferFinance = 234,
        IntervesselJournal = 235,
        Invoice = 236,
        InvoiceCreditNoteEntity = 237,
        InvoiceNonPo = 238,
        InvoiceSupplier = 239,
        InvoiceVoucher = 240,
        J = 241,
        JI = 242,
        JPS = 243,
        Journal = 244,
        JournalAccrualAuto = 245,
        JournalEntry = 246,
        JournalPurchases = 247,
        JournalReversalAuto = 248,
        JrnCategory = 249,
        Ledger = 250,
        LoanInterest = 251,
        MP = 252,
        ManNonInvWIPCreditNote = 253,
        ManNonInvWIPDebitNote = 254,
        ManagementCreditNote = 255,
        ManagementDebitNote = 256,
        ManualEntity = 257,
        MarineInvoice = 258,
        MasterVoucherAllocation = 259,
        Miscades = 260,
        MobileAdvanceClaimReversal = 261,
        MobileVesselReceipt = 262,
        MobileVesselReceiptReversal = 263,
        MonthEndAccrualManualEntity = 264,
        NA = 265,
        NewPurchaseInvoice = 266,
        NonComMgmtRcpt = 267,
        NonComMgmtRcptRev = 268,
        NonCommercialBulkPayment = 269,
        NonCommercialBulkReceipt = 270,
        NonPOInvoice = 271,
        OE = 272,
        OPR = 273,
        OvertimeAccrual = 274,
        PC = 275,
        PCLOS = 276,
        PCN_Purchase_Credit_NotePO = 277,
        PIND = 278,
        PO = 279,
        POA = 280,
        POAIND = 281,
        POL = 282,
        POLIND = 283,
        POTAB = 284,
        PP = 285,
        PR = 286,
        PRV = 287,
        PV = 288,
        PayableInvoice = 289,
        Payment = 290,
        PaymentEntryBank = 291,
        PaymentJournal = 292,
        PaymentRemittance = 293,
        PaymentState = 294,
        PaymentsMovement = 295,
        Payroll = 296,
        PayrollPerDiemAccrual = 297,
        PrePaidPayableVoucher = 298,
        PrePaidPayments = 299,
        PrePaidReceivableVoucher = 300,
        PrePayment = 301,
        PreviousToCurrentYearJournal = 302,
        PreviousYearJournal = 303,
        PreviousYearRetainedEarnings = 304,
        PreviousYearReversal = 305,
        PreviousYearReversalJournal = 306,
        ProvisionCreditNote = 307,
        ProvisionInvoice = 308,
        PurchaseAdjustmentFlows = 309,
        PurchasedVesselOpeningBalance = 310,
        RA = 311,
        RECIND = 312,
        RGRNI = 313,
        RLS = 314,
        RP = 315,
        RebillingEntry = 316,
        Receipt = 317,
        ReceiptJournal = 318,
        ReceiptState = 319,
        Recharge = 320,
        RecurrentManualEntity = 321,
        RecurringPurchases = 322,
        Refund = 323,
        RepairNotification = 324,
        RepairWorkOrderJournalVoucher = 325,
        Required = 326,
        Reversal = 327,
        ReversingEntry = 328,
        ReversingJournal = 329,
        SAB = 330,
        SABIND = 331,
        SAL = 332,
        SALIND = 333,
        SC = 334,
        SEXP = 335,
        SFIX = 336,
        SGAB = 337,
        SGABIND = 338,
        SGAL = 339,
        SGALIND = 340,
        SINV = 341,
        SP = 342,
        SPRReceipt = 343,
        SPRReceiptReversal = 344,
        SR = 345,
        SRD = 346,
        SalesAdjustmentFlows = 347,
        SplitType = 348,
        Stock = 349,
        StockJournalVoucher = 350,
        StockReceiptVoucher = 351,
        SupplierInvoice = 352,
        SupplierInvoiceVoucher = 353,
        ToRev = 354,
        TransactionAdjusment = 355,
        TransactionSheet = 356,
        UnInvoicedRevenue = 357,
        UploadedCashVoucher = 358,
        VCDEND = 359,
        VCDIST = 360,
        VCEXP = 361,
        VCIRS = 362,
        VCODVC = 363,
        VCOSVC = 364,
        VCS = 365,
        VCSC = 366,
        VES = 367,
        VMCONSLDINV = 368,
        VMCONSLDPAY = 369,
        VMINVC = 370,
        VRBReceiptReversal = 371,
        VendorBill = 372,
        VesselAccountPayableLedger = 373,
        VesselAccountsReceivable = 374,
        VesselAuditCreditNote = 375,
        VesselAuditDebitNote = 376,
        VesselCreditNote = 377,
        VesselDebitNote = 378,
        VesselFundAppAppConfBudgetRevisionReversal = 379,
        VesselFundApplication = 380,
        VesselFundApplicationAppropiationConfReversal = 381,
        VesselInvoiceJournal = 382,
        VesselRelatedCommercialCoreInvoice = 383,
        VesselRelatedCommercialCoreInvoiceReversal = 384,
        VesselRelatedPurchaseManageInvoiceReversal = 385,
        VesselReversal = 386,
        Vvjv = 387,
        WIPProvision = 388,
        WIPReversal = 389,
        WireTransferJournal = 390,
        WorkOnboard = 391,
        NonPOCostAccrualJournal = 392,
        BunkerFuelCostAccrualJournal = 393,
        /// <summary>
        /// SupplierDisbursement is 394 and SupplierDisburskement is 395. Child and
        /// ConsolidatedVoucher below reuse exactly these two values.
        /// </summary>
        SupplierDisbursement = 394,
        SupplierDisburskement = 395,
        AccountReceivable_CreditNote = 396,
        CashAppCreditNote = 397,
        BoiDebit = 398,
        BoiCredit = 399,
        /// <summary>
        /// DisbursementNegative at 400 is the highest value. The two members after it are numbered
        /// lower despite coming later.
        /// </summary>
        DisbursementNegative = 400,
        /// <summary>
        /// Child shares 394 with SupplierDisbursement and ConsolidatedVoucher shares 395 with
        /// SupplierDisburskement. The two names in each pair compare equal, and turning 394 or 395
        /// back into a name may give either of them.
        /// </summary>
        Child = 394,
        ConsolidatedVoucher = 395,
    }
    /// <summary>
    /// Single-letter codes for the two ledgers; any new ledger needs a letter not already used
    /// here.
    /// </summary>
    public enum LedgerType
    {
        /// <summary>
        /// General is 0, so an unset ledger field reads as the general ledger.
        /// </summary>
        [EnumValueData(Name = "General Ledger", KeyValue = ("G"))]
        General,
        /// <summary>
        /// Purchase is the last member with no trailing comma, so a new ledger needs a comma added
        /// here.
        /// </summary>
        [EnumValueData(Name = "Purchase Ledger", KeyValue = ("P"))]
        Purchase
    }
    /// <summary>
    /// KeyValue codes here share the "GLAS" prefix with other lookups in this file, so a code only
    /// has meaning together with the enum it comes from.
    /// </summary>
    public enum ManagementType
    {
        /// <summary>
        /// FullManagement is 0 but stores the code ending 07, while the other two end 02 and 03.
        /// The code therefore cannot be worked out from the integer or the order.
        /// </summary>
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
        /// <summary>
        /// CrewManagement is 0 here but 1 in ManagementType, and FullManagement is 1 here but 0
        /// there. Casting an integer from one enum to the other swaps them, so the two should be
        /// linked through KeyValue.
        /// </summary>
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
        /// <summary>
        /// Codes run from 01 to 05 in declaration order while the integers run from 0 to 4, so each
        /// code's number is the integer plus one. This holds only while the order stays as it is.
        /// </summary>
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
        /// <summary>
        /// VesType is 0. The three-letter codes are not derived from the names or the order, so
        /// each must be looked up from its attribute.
        /// </summary>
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
        /// <summary>
        /// The three coded members take 0 to 2, and their codes end 01 to 03 in the same order.
        /// </summary>
        [EnumValueData(Name="For Information Only", KeyValue="GLAS00000001")]
        ForInformationOnly,

        [EnumValueData(Name="Reply Requested", KeyValue="GLAS00000002")]
        ReplyRequested,

        [EnumValueData(Name="Replied", KeyValue="GLAS00000003")]
        Replied,
        /// <summary>
        /// General = 3 continues straight after Replied at 2. Members from here have no code, so
        /// only the first three have a stored memo code.
        /// </summary>
        General = 3,
        Important = 4,
        Invoice = 5,
        MinorIssue = 6,
        Normal = 7,
        Reply = 8,
        ReplyMemo = 9,
        Resolved = 10,
        /// <summary>
        /// Urgent at 11 is the highest value, and the enum covers 0 to 11 without gaps.
        /// </summary>
        Urgent = 11,

    }
}
