/*
 * Declares the enumerations used for accounts and finance data: invoice approval and comparator
 * states, report, lookup and column selectors, authorisation levels, event types, payment banks
 * and methods, and fixed asset states. Most members carry an EnumValueData attribute that pairs a
 * stored KeyValue string with a display Name, and comparator statuses also carry a ShortCode. Code
 * that maps between stored data and these enums has to read the attribute, because a key is rarely
 * the same as the member's integer value. Members declared without the attribute have no KeyValue
 * or Name to match on. The same key strings recur in several enums, so a key only identifies a
 * member together with its enum type.
 */
using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    /// <summary>
    /// Stored keys run "1" to "5" while the enum ordinals run 0 to 4, so each key is one more than
    /// its ordinal. Persisted data should be matched on KeyValue, not on a cast of the enum. The
    /// members added after them follow the same rule, except those that name one of the five's
    /// states: AwaitingApproval is AwatingApproval, and AwaitingApprovalInvoice, Aged and
    /// AgedInvoice (old invoices), DisputedInvoice and All (total invoices) carry that state's key.
    /// </summary>
    public enum EntityInvoiceApprovalStatus
    {
        [EnumValueData(KeyValue = "1", Name = "Awaiting Approval")]
        AwatingApproval,
        [EnumValueData(KeyValue = "2", Name = "Old Invoices")]
        OldInvoices,
        [EnumValueData(KeyValue = "3", Name = "Pending")]
        Pending,
        [EnumValueData(KeyValue = "4", Name = "Disputed")]
        Disputed,
        [EnumValueData(KeyValue = "5", Name = "Total Invoices")]
        TotalInvoice,
        /// <summary>
        /// Values from here on are explicit, and Aged's 5 follows TotalInvoice's implicit 4. Key
        /// "2" is now held by OldInvoices, Aged and AgedInvoice, and key "5" by TotalInvoice and
        /// All, so turning a stored key back into a member cannot single one out without a rule for
        /// choosing.
        /// </summary>
        [EnumValueData(KeyValue = "2")]
        Aged = 5,
        [EnumValueData(KeyValue = "2")]
        AgedInvoice = 6,
        [EnumValueData(KeyValue = "5")]
        All = 7,
        /// <summary>
        /// This member is set to AwatingApproval, so both names hold value 0 and compare equal.
        /// ToString or Enum.GetName on that value may return either name, so code that needs a
        /// fixed label should read Name from the attribute rather than the member name.
        /// </summary>
        [EnumValueData(KeyValue = "1", Name = "Awaiting Approval")]
        AwaitingApproval = AwatingApproval,
        /// <summary>
        /// Value 8 is skipped between All and AwaitingApprovalInvoice. Casting 8 to this enum gives
        /// a value with no declared name and no attribute.
        /// </summary>
        [EnumValueData(KeyValue = "1")]
        AwaitingApprovalInvoice = 9,
        [EnumValueData(KeyValue = "4")]
        DisputedInvoice = 10,
        /// <summary>
        /// Worked key for the tail: InProcessRequestor is 11 and stores "12", and Undefined is 16
        /// and stores "17". No member stores keys "6" through "11", so casting a parsed key such as
        /// 12 would give NonCodedAccount while key "12" means InProcessRequestor.
        /// </summary>
        [EnumValueData(KeyValue = "12")]
        InProcessRequestor = 11,
        [EnumValueData(KeyValue = "13")]
        NonCodedAccount = 12,
        [EnumValueData(KeyValue = "14")]
        NonDraftInvoices = 13,
        [EnumValueData(KeyValue = "15")]
        NthApproval = 14,
        [EnumValueData(KeyValue = "16")]
        QueryReview = 15,
        [EnumValueData(KeyValue = "17")]
        Undefined = 16,
    }
    /// <summary>
    /// Each key's numeric suffix is the ordinal plus one: UnionData is 0 and stores VGRP00000001,
    /// and ClipperExtract is 5 and stores VGRP00000006. The ordinals are implicit, so inserting a
    /// member mid-list would shift every later ordinal while the stored keys stay the same.
    /// </summary>
    public enum ExtractReportType
    {
        /// <summary>
        /// Union Data
        /// </summary>
        [EnumValueData(KeyValue = "VGRP00000001", Name = "Union Data")]
        UnionData,
        /// <summary>
        /// North Sea
        /// </summary>
        [EnumValueData(KeyValue = "VGRP00000002", Name = "North Sea")]
        NorthSea,
        /// <summary>
        /// PelbeVel
        /// </summary>
        [EnumValueData(KeyValue = "VGRP00000003", Name = "PelbeVel")]
        PelbeVel,
        /// <summary>
        /// Garlevan Data
        /// </summary>
        [EnumValueData(KeyValue = "VGRP00000004", Name = "Garlevan Data")]
        GarlevanData,
        /// <summary>
        /// ELRENOR Data Extract
        /// </summary>
        [EnumValueData(KeyValue = "VGRP00000005", Name = "ELRENOR Data Extract")]
        ELRENORDataExtract,
        /// <summary>
        /// Clipper Data
        /// </summary>
        [EnumValueData(KeyValue = "VGRP00000006", Name = "Clipper Extract")]
        ClipperExtract,

        /// <summary>
        /// Eagle Extract
        /// </summary>
        [EnumValueData(KeyValue = "VGRP00000007", Name = "Eagle Extract")]
        EagleExtract,

        /// <summary>
        /// CALNEVIO Fleet Extract
        /// </summary>
        [EnumValueData(KeyValue = "VGRP00000008", Name = "CALNEVIO Fleet Extract")]
        CALNEVIOFleetExtract
    }
    /// <summary>
    /// Type of Entity Sic Code Auxilliary Code Type
    /// </summary>
    public enum EntityAuxCodeType
    {
        /// <summary>
        /// Ships
        /// </summary>
        [EnumValueData(KeyValue = "1", Name="Vessel")]
        Vessel,
        /// <summary>
        /// Department
        /// </summary>
        [EnumValueData(KeyValue = "2", Name="Department")]
        Department,
        /// <summary>
        /// Employees
        /// </summary>
        [EnumValueData(KeyValue = "3", Name="Employee")]
        Employee,
        /// <summary>
        /// Projects
        /// </summary>
        [EnumValueData(KeyValue = "4", Name="Project")]
        Project,
        /// <summary>
        /// Group
        /// </summary>
        [EnumValueData(KeyValue = "5", Name="Group")]
        Group,
        /// <summary>
        /// Expenses
        /// </summary>
        [EnumValueData(KeyValue = "6", Name="Expense")]
        Expense,
        /// <summary>
        /// Aux7
        /// </summary>
        [EnumValueData(KeyValue = "7", Name="Aux7")]
        Aux7,
        /// <summary>
        /// Aux8
        /// </summary>
        [EnumValueData(KeyValue = "8", Name="Aux8")]
        Aux8,
        /// <summary>
        /// Aux9
        /// </summary>
        [EnumValueData(KeyValue = "9", Name="Aux9")]
        Aux9,
        /// <summary>
        /// HFMC1
        /// </summary>
        [EnumValueData(KeyValue = "10", Name = "HFMC1")]
        HFMC1,
        /// <summary>
        /// HFMC3
        /// </summary>
        [EnumValueData(KeyValue = "11", Name = "HFMC3")]
        HFMC3
    }

    /// <summary>
    /// KeyValue and Name both equal the member name for the four attributed members, which hold
    /// implicit values 0 to 3.
    /// </summary>
    public enum EntityComparatorWarningPriority
    {
        [EnumValueData(KeyValue = "High", Name = "High")]
        High,
        [EnumValueData(KeyValue = "Medium", Name = "Medium")]
        Medium,
        [EnumValueData(KeyValue = "Low", Name = "Low")]
        Low,
        [EnumValueData(KeyValue = "None", Name = "None")]
        None,
        /// <summary>
        /// The members from here carry no EnumValueData. Their explicit values run from 4 to 13
        /// with no gaps and continue after None's 3, so adding an attributed member before them
        /// would not shift these values.
        /// </summary>
        ACommError = 4,
        APriceError = 5,
        Amber = 6,
        Declined = 7,
        Ready = 8,
        Red = 9,
        RedWarning = 10,
        Stop = 11,
        Warning = 12,
        YellowWarning = 13,
    }
    /// <summary>
    /// Every attributed member stores its own name as both KeyValue and Name. Their implicit values
    /// run from 0 (EntityFinanceAuthorisationLimit) to 12 (FRAsDate).
    /// </summary>
    public enum FinanceAttributeLookupCode
    {
        [EnumValueData(KeyValue = "EntityFinanceAuthorisationLimit", Name = "EntityFinanceAuthorisationLimit")]
        EntityFinanceAuthorisationLimit,
        [EnumValueData(KeyValue = "FinanceBudgetSplit", Name = "FinanceBudgetSplit")]
        FinanceBudgetSplit,
        [EnumValueData(KeyValue = "FundRequestStatus", Name = "FundRequestStatus")]
        FundRequestStatus,
        [EnumValueData(KeyValue = "FundRequestType", Name = "FundRequestType")]
        FundRequestType,
        [EnumValueData(KeyValue = "CrewSpecificAccountType" ,Name = "CrewSpecificAccountType")]
        CrewSpecificAccountType,
        [EnumValueData(KeyValue="FundRequestContactLevel" , Name = "FundRequestContactLevel")]
        FundRequestContactLevel,
        [EnumValueData(KeyValue="HOBLineType" , Name = "HOBLineType")]
        HOBLineType,
        [EnumValueData(KeyValue="HOBCalculateBy" , Name = "HOBCalculateBy")]
        HOBCalculateBy,
        [EnumValueData(KeyValue="HOBCalculationType" , Name = "HOBCalculationType")]
        HOBCalculationType,
        [EnumValueData(KeyValue="ScheduleRateType" , Name = "ScheduleRateType")]
        ScheduleRateType,
        [EnumValueData(KeyValue="FNOCRRecoveryAction" , Name = "FNOCRRecoveryAction")]
        FNOCRRecoveryAction,
        /// <summary>
        /// Fund Request Sent From
        /// </summary>
        [EnumValueData(KeyValue = "FundRequestSentFrom", Name = "FundRequestSentFrom")]
        FundRequestSentFrom,
        /// <summary>
        /// FRAs as of date
        /// </summary>
        [EnumValueData(KeyValue="FRAsDate", Name="FRAsDate")]
        FRAsDate,
        /// <summary>
        /// The unattributed members start at 13, directly after FRAsDate's implicit 12, and run to
        /// 20. Inserting an attributed member above would give it the value 13 and collide with
        /// AccountType.
        /// </summary>
        AccountType = 13,
        CALCULATIONGROUP = 14,
        CalculationType = 15,
        CrewServiceType = 16,
        CrewSpecific = 17,
        F0182 = 18,
        NonPoInvoiceReason = 19,
        SeafarerRecoveriesRecoveryAction = 20,
    }

    /// <summary>
    /// Values are explicit and start at 1, so no member has value 0 and
    /// default(EntLedgerAdditionalColumnsEnum) has no name. KeyValue repeats the member name, while
    /// Name may add spaces for display: PostCode stores "PostCode" and shows "Post Code".
    /// </summary>
    public enum EntLedgerAdditionalColumnsEnum
    {
        [EnumValueData(KeyValue= "Account" , Name="Account")]
        Account=1,
        [EnumValueData(KeyValue = "Description", Name = "Description")]
        Description=2,
        [EnumValueData(KeyValue = "ManagementOffice", Name = "Management Office")]
        ManagementOffice=3,
        [EnumValueData(KeyValue = "Owner", Name = "Owner")]
        Owner=4,
        [EnumValueData(KeyValue = "EffectiveGroupClient", Name = "Effective Group Client")]
        EffectiveGroupClient=5,
        [EnumValueData(KeyValue = "Address", Name = "Address")]
        Address=6,
        [EnumValueData(KeyValue = "Town", Name = "Town")]
        Town=7,
        [EnumValueData(KeyValue = "State", Name = "State")]
        State=8,
        [EnumValueData(KeyValue = "PostCode", Name = "Post Code")]
        PostCode=9,
        [EnumValueData(KeyValue = "Country", Name = "Country")]
        Country=10,
        [EnumValueData(KeyValue = "VatTaxNumber", Name = "Vat Tax Number")]
        VatTaxNumber=11,
        [EnumValueData(KeyValue = "AuxiliaryCode", Name = "Auxiliary Code")]
        AuxiliaryCode=12,
        [EnumValueData(KeyValue = "BusinessStream", Name = "Business Stream")]
        BusinessStream=13,
        [EnumValueData(KeyValue = "VesselType", Name = "Vessel Type")]
        VesselType=14,
        [EnumValueData(KeyValue = "CR1", Name = "CR1")]
        CR1=15,
        [EnumValueData(KeyValue = "CR2", Name = "CR2")]
        CR2=16,
        [EnumValueData(KeyValue = "CR3", Name = "CR3")]
        CR3=17,
        [EnumValueData(KeyValue = "CostCenter", Name = "Cost Center")]
        CostCenter = 18,
        /// <summary>
        /// The members from 19 to 36 carry no attribute. AUXILIARY_CODE (19) is a separate value
        /// from the attributed AuxiliaryCode (12), so the two names do not compare equal.
        /// </summary>
        AUXILIARY_CODE = 19,
        Age = 20,
        CardNumber = 21,
        ChartAccount = 22,
        DueDate = 23,
        EffectiveClient = 24,
        INV_CR_CUST_ADD1 = 25,
        INV_CR_CUST_ADD2 = 26,
        INV_CR_CUST_COUNTRY = 27,
        INV_CR_CUST_POSTAL_CODE = 28,
        INV_CR_CUST_STATE = 29,
        INV_CR_CUST_TAX_NUMBER = 30,
        InvoiceDescription = 31,
        PaymentTerms = 32,
        Reference1 = 33,
        Reference2 = 34,
        Reference3 = 35,
        StatementDate = 36,
    }
    /// <summary>
    /// Key and Name both repeat the member name, and implicit values run 0 to 3 in declared order,
    /// so reordering the members changes their integer values but not their keys.
    /// </summary>
    public enum ExistingBudgetsMenuHierarchyItemType
    {
        [EnumValueData(KeyValue = "Office", Name = "Office")]
        Office,
        [EnumValueData(KeyValue = "Fleet", Name = "Fleet")]
        Fleet,
        [EnumValueData(KeyValue = "Vessel", Name = "Vessel")]
        Vessel,
        [EnumValueData(KeyValue = "Budget", Name = "Budget")]
        Budget
    }
    /// <summary>
    /// Keys here are signed strings that do not follow the ordinals. ReadyForProcessing is ordinal
    /// 1 but stores "-1", and DisputePrice is ordinal 3 but stores "11". Because the explicit
    /// members below reuse 11 to 13 as values, parsing key "11" and casting it would give
    /// BlockedByAccountsAssessmentQueries instead of DisputePrice.
    /// </summary>
    public enum EntityInvoiceComparatorStatus
    {
        /// <summary>
        /// Default (value 0) stores key "0" but displays "Pending" with short code "P". The member
        /// named Pending is a separate value, 19, with no attribute, so the label "Pending" shown
        /// from Default does not map to that member.
        /// </summary>
        [EnumValueData(KeyValue = "0", Name = "Pending")]
        [ShortCode(ShortCode = "P")]
        Default,
        [EnumValueData(KeyValue = "-1", Name = "Ready For Processing")]
        [ShortCode(ShortCode = "R")]
        ReadyForProcessing,
        /// <summary>
        /// Authorized (value 2, key "1") displays "Authorised", and Authorised (value 9) is a
        /// distinct unattributed member, so the two spellings do not compare equal.
        /// </summary>
        [EnumValueData(KeyValue = "1", Name = "Authorised")]
        [ShortCode(ShortCode = "A")]
        Authorized,
        /// <summary>
        /// DisputePrice, DisputeDelivery and Disputed share the Name "Disputed" and the short code
        /// "D", and differ only in their keys "11", "12" and "13". Mapping a name or short code
        /// back to a member therefore cannot tell the three apart.
        /// </summary>
        [EnumValueData(KeyValue = "11", Name = "Disputed")]
        [ShortCode(ShortCode = "D")]
        DisputePrice,
        [EnumValueData(KeyValue = "12", Name = "Disputed")]
        [ShortCode(ShortCode = "D")]
        DisputeDelivery,
        [EnumValueData(KeyValue = "13",Name="Disputed")]
        [ShortCode(ShortCode = "D")]
        Disputed,
        /// <summary>
        /// The members from 6 to 26 carry no attribute and continue after Disputed's implicit 5
        /// with no gaps.
        /// </summary>
        Accepted = 6,
        Acknowledged = 7,
        AuthorisationPending = 8,
        Authorised = 9,
        AwaitingSupplier = 10,
        BlockedByAccountsAssessmentQueries = 11,
        BlockedByAccountsAssessmentYes = 12,
        BlockedByRuleFlag = 13,
        CommercialError = 14,
        CreditNote = 15,
        Match = 16,
        Memo = 17,
        PO_Not_Found = 18,
        Pending = 19,
        PendingForAuthorisation = 20,
        PriceError = 21,
        QueryIssuedToSuppier = 22,
        RecordNotFound = 23,
        RejectVoid = 24,
        Rejected = 25,
        Unmatched = 26,
    }
    /// <summary>
    /// KeyValue repeats the member name and Name adds a space for display. Implicit values are 0 to
    /// 2.
    /// </summary>
    public enum EntityInvoiceComparatorDynamicColumn
    {
        [EnumValueData(KeyValue = "POSupplier", Name = "PO Supplier")]
        POSupplier,
        [EnumValueData(KeyValue = "InvoiceSupplier", Name = "Invoice Supplier")]
        InvoiceSupplier,
        [EnumValueData(KeyValue = "JournalType", Name = "Journal Type")]
        JournalType
    }
    /// <summary>
    /// Key suffixes run from 1 to 26 in declared order, each one more than the ordinal. For
    /// example, SalesInvoiceAuthorisationLevel1 is ordinal 10 and stores GLAS00000011, and
    /// JournalAuthorisationLevel6 is ordinal 25 and stores GLAS00000026. Members come in blocks of
    /// five levels per document kind, so inserting one would shift the ordinals of every later
    /// block.
    /// </summary>
    public enum EntityFinanceAuthorisationLimit
    {
        [EnumValueData(KeyValue = "GLAS00000001", Name = "PurchaseInvoiceAuthorisationLevel1")]
        PurchaseInvoiceAuthorisationLevel1,
        [EnumValueData(KeyValue = "GLAS00000002", Name = "PurchaseInvoiceAuthorisationLevel2")]
        PurchaseInvoiceAuthorisationLevel2,
        [EnumValueData(KeyValue = "GLAS00000003", Name = "PurchaseInvoiceAuthorisationLevel3")]
        PurchaseInvoiceAuthorisationLevel3,
        [EnumValueData(KeyValue = "GLAS00000004", Name = "PurchaseInvoiceAuthorisationLevel4")]
        PurchaseInvoiceAuthorisationLevel4,
        [EnumValueData(KeyValue = "GLAS00000005", Name = "PurchaseInvoiceAuthorisationLevel5")]
        PurchaseInvoiceAuthorisationLevel5,
        [EnumValueData(KeyValue = "GLAS00000006", Name = "")]
        PurchaseInvoiceCreditNoteAuthorisationLevel1,
        [EnumValueData(KeyValue = "GLAS00000007", Name = "PurchaseInvoiceCreditNoteAuthorisationLevel2")]
        PurchaseInvoiceCreditNoteAuthorisationLevel2,
        [EnumValueData(KeyValue = "GLAS00000008", Name = "PurchaseInvoiceCreditNoteAuthorisationLevel3")]
        PurchaseInvoiceCreditNoteAuthorisationLevel3,
        [EnumValueData(KeyValue = "GLAS00000009", Name = "PurchaseInvoiceCreditNoteAuthorisationLevel4")]
        PurchaseInvoiceCreditNoteAuthorisationLevel4,
        [EnumValueData(KeyValue = "GLAS00000010", Name = "PurchaseInvoiceCreditNoteAuthorisationLevel5")]
        PurchaseInvoiceCreditNoteAuthorisationLevel5,
        [EnumValueData(KeyValue = "GLAS00000011", Name = "SalesInvoiceAuthorisationLevel1")]
        SalesInvoiceAuthorisationLevel1,
        [EnumValueData(KeyValue = "GLAS00000012", Name = "SalesInvoiceAuthorisationLevel2")]
        SalesInvoiceAuthorisationLevel2,
        [EnumValueData(KeyValue = "GLAS00000013", Name = "SalesInvoiceAuthorisationLevel3")]
        SalesInvoiceAuthorisationLevel3,
        [EnumValueData(KeyValue = "GLAS00000014", Name = "SalesInvoiceAuthorisationLevel4")]
        SalesInvoiceAuthorisationLevel4,
        [EnumValueData(KeyValue = "GLAS00000015", Name = "SalesInvoiceAuthorisationLevel5")]
        SalesInvoiceAuthorisationLevel5,
        [EnumValueData(KeyValue = "GLAS00000016", Name = "SalesInvoiceCreditNoteAuthorisationLevel1")]
        SalesInvoiceCreditNoteAuthorisationLevel1,
        [EnumValueData(KeyValue = "GLAS00000017", Name = "SalesInvoiceCreditNoteAuthorisationLevel2")]
        SalesInvoiceCreditNoteAuthorisationLevel2,
        [EnumValueData(KeyValue = "GLAS00000018", Name = "SalesInvoiceCreditNoteAuthorisationLevel3")]
        SalesInvoiceCreditNoteAuthorisationLevel3,
        [EnumValueData(KeyValue = "GLAS00000019", Name = "SalesInvoiceCreditNoteAuthorisationLevel4")]
        SalesInvoiceCreditNoteAuthorisationLevel4,
        [EnumValueData(KeyValue = "GLAS00000020", Name = "SalesInvoiceCreditNoteAuthorisationLevel5")]
        SalesInvoiceCreditNoteAuthorisationLevel5,
        [EnumValueData(KeyValue = "GLAS00000021", Name = "JournalAuthorisationLevel1")]
        JournalAuthorisationLevel1,
        [EnumValueData(KeyValue = "GLAS00000022", Name = "JournalAuthorisationLevel2")]
        JournalAuthorisationLevel2,
        [EnumValueData(KeyValue = "GLAS00000023", Name = "JournalAuthorisationLevel3")]
        JournalAuthorisationLevel3,
        [EnumValueData(KeyValue = "GLAS00000024", Name = "JournalAuthorisationLevel4")]
        JournalAuthorisationLevel4,
        [EnumValueData(KeyValue = "GLAS00000025", Name = "JournalAuthorisationLevel5")]
        JournalAuthorisationLevel5,
        [EnumValueData(KeyValue = "GLAS00000026", Name = "JournalAuthorisationLevel16")]
        JournalAuthorisationLevel6
    }

    /// <summary>
    /// No member carries EnumValueData. The first six take implicit values 0 to 5 and the rest are
    /// explicit from 6 to 10, so all eleven values are distinct.
    /// </summary>
    public enum FNHOBMasterInvTemplateEnum
    {
        CreateAPInvoice,
        ShowLineItemDate,
        ForceOwnerAddress,
        ShowZeroTtlLines,
        StripSupportingCovers,
        Goods,
        /// <summary>
        /// CreateAPInv (6) is not an alias of CreateAPInvoice (0), and neither ForceOwnerAdd (7)
        /// and ForceOwnerAddress (2) nor ShowLIDate (9) and ShowLineItemDate (1) share a value. The
        /// short and long names compare as different values.
        /// </summary>
        CreateAPInv = 6,
        ForceOwnerAdd = 7,
        RemoveExchRate = 8,
        ShowLIDate = 9,
        ShowZeroTotal = 10,
    }

    /// <summary>
    /// Keys start again at GLAS00000001 in this enum, as they do in the other event-type enums
    /// below and in EntityFinanceAuthorisationLimit. A stored key must therefore be decoded against
    /// the expected enum type.
    /// </summary>
    public enum FNAuxFlagMaintainanceEventType
    {
        [EnumValueData(KeyValue = "GLAS00000001", Name = "Flag Updated.")]
        FlagUpdated,
        [EnumValueData(KeyValue = "GLAS00000002", Name = "Service Updated")]
        ServiceUpdated
    }

    /// <summary>
    /// Key suffixes equal ordinal plus one, from ReportDefinitionAdded (0, GLAS00000001) to
    /// ReportDefinitionCopied (2, GLAS00000003).
    /// </summary>
    public enum FNGLReportDefinitionEventType
    {
        [EnumValueData(KeyValue = "GLAS00000001", Name = "Report Definition Added.")]
        ReportDefinitionAdded,
        [EnumValueData(KeyValue = "GLAS00000002", Name = "Report Definition Edited.")]
        ReportDefinitionEdited,
        [EnumValueData(KeyValue = "GLAS00000003", Name = "Report Definition Copied.")]
        ReportDefinitionCopied
    }

    /// <summary>
    /// Six event types with implicit values 0 to 5. Each key suffix is the ordinal plus one, and
    /// each Name ends with a full stop, so code that compares display text must include it.
    /// </summary>
    public enum FNFixedAssetEventType
    {
        [EnumValueData(KeyValue = "GLAS00000001", Name = "Add To Register.")]
        AddToRegister,
        [EnumValueData(KeyValue = "GLAS00000002", Name = "Edit Header Detail.")]
        EditHeaderDetail,
        [EnumValueData(KeyValue = "GLAS00000003", Name = "Edit Item Detail.")]
        EditItemDetail,
        [EnumValueData(KeyValue = "GLAS00000004", Name = "Add Usesful Life.")]
        AddUsefulLife,
        [EnumValueData(KeyValue = "GLAS00000005", Name = "Edit Usesful Life.")]
        EditUsefulLife,
        [EnumValueData(KeyValue = "GLAS00000006", Name = "Link To Credit Invoice.")]
        LinkToCreditInvoice,
    }
    
    /// <summary>
    /// The two attributed members take implicit values 0 and 1. BYVES and BYVOY are set explicitly
    /// to the next values, 2 and 3, and carry no attribute.
    /// </summary>
    public enum FNVesINVTemplateType : int
    {
        [EnumValueData(Name = "Issued on behalf of vessel company", KeyValue = "GLAS00000001")]
        IssuedOnBehalfOfVesselCompany,
        [EnumValueData(Name = "Issued directly by vessel company", KeyValue = "GLAS00000002")]
        IssuedDirectlyByVesselCompany,
        BYVES = 2,
        BYVOY = 3,
    }
    
    /// <summary>
    /// Keys are VGRP00000026, VGRP00000028 and VGRP00000046, which bear no relation to the implicit
    /// values 0 to 2. Lookups must go through KeyValue rather than arithmetic on the ordinal.
    /// </summary>
    public enum FNBankPaymentMethodType : int
    {
        /// <summary>
        /// HSBC India NEFT
        /// </summary>
        [DataAttributes.EnumValueData(Name = "HSBCIndiaNEFT", KeyValue = "VGRP00000026")]
        HSBCIndiaNEFT,
        /// <summary>
        /// HSBC India RTGS
        /// </summary>
        [DataAttributes.EnumValueData(Name = "HSBCIndiaRTGS", KeyValue = "VGRP00000028")]
        HSBCIndiaRTGS,
        /// <summary>
        /// CITI UK SEPA
        /// </summary>
        [DataAttributes.EnumValueData(Name = "CITIUKSEPA", KeyValue = "VGRP00000046")]
        CITIUKSEPA
    }
    
    /// <summary>
    /// The only member, Calculated, has value 0 and is therefore also the enum's default value. Its
    /// key ends in 2 rather than 1, so the ordinal-plus-one pattern of other GLAS enums does not
    /// hold here.
    /// </summary>
    public enum FNHobReportInvoiceStatus : int
    {
        /// <summary>
        /// Calculated
        /// </summary>
        [EnumValueData(Name="Calculated", KeyValue="GLAS00000002")]
        Calculated
    }
    
    /// <summary>
    /// Member names are two-letter codes, and the readable label lives only in Name. Each key
    /// suffix is the ordinal plus one, from CS (0) to AX (2).
    /// </summary>
    public enum EngineOilType : int
    {
        /// <summary>
        /// Crank Case Oil
        /// </summary>
        [EnumValueData(Name="Crank Case", KeyValue="GLAS00000001")]
        CS,
        /// <summary>
        /// Cylinder Oil
        /// </summary>
        [EnumValueData(Name="Cylinder", KeyValue="GLAS00000002")]
        CY,
        /// <summary>
        /// Auxiliaries Oil
        /// </summary>
        [EnumValueData(Name="Auxiliaries", KeyValue="GLAS00000003")]
        AX
    }
    
    /// <summary>
    /// Keys are letter codes of six or eight characters rather than numbered strings, and Name
    /// holds the readable label. The 23 members take implicit values 0 to 22 in declared order, so
    /// stored data should hold the key, not the integer.
    /// </summary>
    public enum ElectronicPaymentBank : int
    {
        /// <summary>
        /// Citibank GB
        /// </summary>
        [DataAttributes.EnumValueData(Name="Citibank GB", KeyValue="CITIGB")]
        CitibankGB,
        /// <summary>
        /// Citibank SG
        /// </summary>
        [DataAttributes.EnumValueData(Name="Citibank SG", KeyValue="CITISG")]
        CitibankSG,
        /// <summary>
        /// Danske - Denmark
        /// </summary>
        [DataAttributes.EnumValueData(Name="Danske - Denmark", KeyValue="DABADKKK")]
        DanskeDenmark,
        /// <summary>
        /// DNB Norway
        /// </summary>
        [DataAttributes.EnumValueData(Name="DNB Norway", KeyValue="DNBANOKK")]
        DNBNorway,
        /// <summary>
        /// Bremer Landesbank
        /// </summary>
        [DataAttributes.EnumValueData(Name="Bremer Landesbank", KeyValue="BRLADE22")]
        BremerLandesbank,
        /// <summary>
        /// Berenberg
        /// </summary>
        [DataAttributes.EnumValueData(Name="Berenberg", KeyValue="BEGODEHH")]
        Berenberg,
        /// <summary>
        /// Warburg Bank
        /// </summary>
        [DataAttributes.EnumValueData(Name="Warburg Bank", KeyValue="WBWCDEHH")]
        WarburgBank,
        /// <summary>
        /// Unicreditbank AG HypoVereinsbank
        /// </summary>
        [DataAttributes.EnumValueData(Name="Unicreditbank AG HypoVereinsbank", KeyValue="HYVEDEMM")]
        UnicreditbankAGHypoVereinsbank,
        /// <summary>
        /// Hamburg Commercial Bank
        /// </summary>
        [DataAttributes.EnumValueData(Name="Hamburg Commercial Bank", KeyValue="HSHNDEHH")]
        HamburgCommercialBank,
        /// <summary>
        /// Ostfriesische Volksbank Leer
        /// </summary>
        [DataAttributes.EnumValueData(Name="Ostfriesische Volksbank Leer", KeyValue="GENODEF1")]
        OstfriesischeVolksbankLeer,
        /// <summary>
        /// HSBC Asia
        /// </summary>
        [DataAttributes.EnumValueData(Name="HSBC Asia", KeyValue="HSBCPHMM")]
        HSBCAsia,
        /// <summary>
        /// BPI Bank
        /// </summary>
        [DataAttributes.EnumValueData(Name="BPI Bank", KeyValue="BOPIPHMM")]
        BPIBank,
        /// <summary>
        /// HSBC India
        /// </summary>
        [DataAttributes.EnumValueData(Name="HSBC India", KeyValue="HSBCINBB")]
        HSBCIndia,
        /// <summary>
        /// Citibank Turkey
        /// </summary>
        [DataAttributes.EnumValueData(Name="Citibank Turkey", KeyValue="CITITR")]
        CitibankTurkey,
        /// <summary>
        /// Citibank Romania
        /// </summary>
        [DataAttributes.EnumValueData(Name="Citibank Romania", KeyValue="CITIRO")]
        CitibankRomania,
        /// <summary>
        /// Citibank Denmark
        /// </summary>
        [DataAttributes.EnumValueData(Name="Citibank Denmark", KeyValue="CITIDK")]
        CitibankDenmark,
        /// <summary>
        /// HSBC France
        /// </summary>
        [DataAttributes.EnumValueData(Name="HSBC France", KeyValue="CCFRFRPP")]
        HSBCFrance,
        /// <summary>
        /// Citibank Norway
        /// </summary>
        [DataAttributes.EnumValueData(Name="Citibank Norway", KeyValue="CITINO")]
        CitibankNorway,
        /// <summary>
        /// Citibank Germany
        /// </summary>
        [DataAttributes.EnumValueData(Name="Citibank Germany", KeyValue="CITIDE")]
        CitibankGermany,
        /// <summary>
        /// Citibank Greece
        /// </summary>
        [DataAttributes.EnumValueData(Name="Citibank Greece", KeyValue="CITIGR")]
        CitibankGreece,
        /// <summary>
        /// HSBC UAE
        /// </summary>
        [DataAttributes.EnumValueData(Name="HSBC UAE", KeyValue="BBMEAEAD")]
        HSBCUAE,
        /// <summary>
        /// Citibank US
        /// </summary>
        [DataAttributes.EnumValueData(Name="Citibank US", KeyValue="CITIUS")]
        CitibankUS,
        /// <summary>
        /// Royal Bank Canada
        /// </summary>
        [DataAttributes.EnumValueData(Name="Royal Bank Canada", KeyValue="ROYCCAT2")]
        RoyalBankCanada
    }
    
    /// <summary>
    /// Four batch states with implicit values 0 to 3. Each key's numeric suffix is the ordinal plus
    /// one, and NA stores a key like the other states rather than being left without one.
    /// </summary>
    public enum EPaymentBatchProcessStatusCodes
    {
        [EnumValueData(KeyValue="GlAS00000001", Name="Merge Pending")]
        MergePending,
        [EnumValueData(KeyValue="GlAS00000002", Name="Merge Completed")]
        MergeCompleted,
        [EnumValueData(KeyValue="GlAS00000003", Name="NA")]
        NA,
        [EnumValueData(KeyValue="GlAS00000004", Name="Error")]
        Error
    }
    
    /// <summary>
    /// Key numbers do not follow declaration order. DnbCrossBorderBankIDEvrato is ordinal 0 with
    /// key 780, while DnbCrossBorderBankID is ordinal 2 with the smallest key, 500. Sorting by key
    /// and sorting by enum value give different orders.
    /// </summary>
    public enum FNMappedPaymentTag
    {
        /// <summary>
        /// DnB Cross Border BankID Evrato Tag
        /// </summary>
        [EnumValueData(KeyValue="VGRP00000780", Name="Dnb Cross Border BankID Evrato")]
        DnbCrossBorderBankIDEvrato,
        /// <summary>
        /// DnB Domestic BankID Evrato Tag
        /// </summary>
        [EnumValueData(KeyValue="VGRP00000784", Name="Dnb Domestic BankID Evrato")]
        DnbDomesticBankIDEvrato,
        /// <summary>
        /// DnB Cross Border BankID Tag
        /// </summary>
        [EnumValueData(KeyValue="VGRP00000500", Name="Dnb Cross Border BankID")]
        DnbCrossBorderBankID,
        /// <summary>
        /// DnB Domestic BankID Tag
        /// </summary>
        [EnumValueData(KeyValue="VGRP00000562", Name="Dnb Domestic BankID")]
        DnbDomesticBankID
    }

    
    
    /// <summary>
    /// Defines Fixed Asset Status Type.
    /// </summary>
    public enum FixedAssetStatus
    {
        /// <summary>
        /// Currently Depreciating
        /// </summary>
        [EnumValueData(Name = "Currently Depreciating", KeyValue = "DPR")]
        DPR,
        /// <summary>
        /// Fully Depreciated
        /// </summary>
        [EnumValueData(Name = "Fully Depreciated", KeyValue = "DPF")]
        DPF,
        /// <summary>
        /// Scrapped
        /// </summary>
        [EnumValueData(Name = "Scrapped", KeyValue = "SCR")]
        SCR,
        /// <summary>
        /// Sold
        /// </summary>
        [EnumValueData(Name = "Sold", KeyValue = "SLD")]
        SLD,
        /// <summary>
        /// Transferred
        /// </summary>
        [EnumValueData(Name = "Transferred", KeyValue = "TFR")]
        TFR,
        /// <summary>
        /// OpeningBalance and HasValue continue after TFR's implicit 4 and carry no attribute, so
        /// they have no key. The five attributed statuses store their own three-letter member name
        /// as KeyValue, so a key such as "SLD" can also be matched by enum name parsing.
        /// </summary>
        OpeningBalance = 5,
        HasValue = 6,
    }
    
    /// <summary>
    /// Defines Fixed Asset Type.
    /// </summary>
    public enum FixedAssetClass
    {
        /// <summary>
        /// Tangible - Physical Asset.
        /// </summary>
        [EnumValueData(KeyValue="GLAS00000001", Name="Tangible")]
        Tangible,
        /// <summary>
        /// Intangible - Non Physical Asset.
        /// </summary>
        [EnumValueData(KeyValue="GLAS00000002", Name="Intangible")]
        Intangible
    }
    
    
    /// <summary>
    /// Enums for fixed asset depreciation error message.
    /// </summary>
    public enum FixedAssetDepreciationErrorMessage
    {
        /// <summary>
        /// Fixed Asset cost is not provided.
        /// </summary>
        [EnumValueData(KeyValue = "Fixed asset item found with missing or negative purchase amount.", Name = "Missing or negative purchase amount")]
        MissingOrNegativePurchaseAmount,
        /// <summary>
        /// Useful life is not set for Fixed asset.
        /// </summary>
        [EnumValueData(KeyValue = "Invalid useful life.", Name = "Invalid useful life")]
        InvalidUsefulLife,
        /// <summary>
        /// Depreciation accumulation account for fixed asset is not set.
        /// </summary>
        [EnumValueData(KeyValue = "Depreciation accum account is not set.", Name = "Accum account  not set")]
        AccumAccountNotSet,
        /// <summary>
        /// Depreciation charge account for fixed asset is not set.
        /// </summary>
        [EnumValueData(KeyValue = "Depreciation charge account is not set.", Name = "Charge account is not set")]
        ChargeAccountNotSet,
        /// <summary>
        /// Depreciation accumulation account for fixed asset is not present in the chart.
        /// </summary>
        [EnumValueData(KeyValue = "Depreciation accum account is not in chart.", Name = "Accum account not in chart")]
        AccumAccountNotInChart,
        /// <summary>
        /// Depreciation Charge Account for fixed asset is not present in the chart.
        /// </summary>
        [EnumValueData(KeyValue = "Depreciation charge account is not in chart.", Name = "Charge account not in chart")]
        ChargeAccountNotInChart,
        /// <summary>
        /// Account is not fixed asset account.
        /// </summary>
        [EnumValueData(KeyValue = "Account is not fixed asset account.", Name = "Account not fixed asset account")]
        AccountIsNotFixedAssetAccount
    }
    
    /// <summary>
    /// Defines GL Program enumeration for running fund request report.
    /// </summary>
    public enum FundRequestReportType : int
    {
        /// <summary>
        /// Fund
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Fund", KeyValue = "F")]
        Fund,
        /// <summary>
        /// Agent
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Agent", KeyValue = "A")]
        Agent,
        /// <summary>
        /// NonAgent
        /// </summary>
        [DataAttributes.EnumValueData(Name = "NonAgent", KeyValue = "N")]
        NonAgent,
        /// <summary>
        /// Owners
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Owners", KeyValue = "O")]
        Owners,
        /// <summary>
        /// Intervessel
        /// </summary>
        [DataAttributes.EnumValueData(Name = "Intervessel", KeyValue = "I")]
        Intervessel
    }
}
