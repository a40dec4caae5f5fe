/*
 * Defines accounting source types and their short prefix codes. AccountsSourceType members 0 to 31
 * take implicit positions and carry GLAS-style keys, and some also carry a LiveKeyValue. Members
 * from ALA (32) on are numbered explicitly, and among them only PURCHASE_ORDERS carries attribute
 * data. AccountsSourceTypeAbbreviation pairs display text with a five-character prefix. The two
 * enums share no integer link; in this code their only tie is matching text.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    /// <summary>
    /// Keys run 1 to 30 (the member's number + 1), then 35 and 40; the gaps are not filled, so new
    /// keys must not reuse them by guesswork. PURCHASE_ORDERS takes its number + 1 (69). Only the
    /// entries with a LiveKeyValue have a second lookup key.
    /// </summary>
    public enum AccountsSourceType
    {
        /// <summary>
        /// These members get their integers from position. Inserting one here shifts every later
        /// integer up to ShipSureAccounts_MultiInvoice, while their keys stay put.
        /// </summary>
        [EnumValueData(Name = "Travel - Travel Invoice", KeyValue = "GLAS00000001")]
        Travel_TravelInvoice,
        /// <summary>
        /// The text after the dash, Purchase Invoice, is shared by Catering, ShipSure Purchasing,
        /// B2B and MTS entries, so all four match the single INV-P abbreviation by text.
        /// </summary>
        [EnumValueData(Name = "Catering - Purchase Invoice", KeyValue = "GLAS00000002")]
        Catering_PurchaseInvoice,
        [EnumValueData(Name = "ShipSure Purchasing - Purchase Invoice", KeyValue = "GLAS00000003")]
        ShipSurePurchasing_PurchaseInvoice,
        [EnumValueData(Name = "B2B - Purchase Invoice", KeyValue = "GLAS00000004")]
        B2B_PurchaseInvoice,
        /// <summary>
        /// PurchaseInvoice here has no space, so it does not equal the Purchase Invoice text that
        /// the INV-P abbreviation carries.
        /// </summary>
        [EnumValueData(Name = "PO Stock - PurchaseInvoice", KeyValue = "GLAS00000005")]
        POStock_PurchaseInvoice,
        [EnumValueData(Name = "ShipSure Accounts - Manual AP Invoice", KeyValue = "GLAS00000006")]
        ShipSureAccounts_ManualAPInvoice,
        /// <summary>
        /// The LiveKeyValue strings are the same as the Name values in
        /// AccountsSourceTypeAbbreviation, so both sides must stay the same text.
        /// </summary>
        [EnumValueData(Name = "ShipSure Accounts - Crew Wages", KeyValue = "GLAS00000007",LiveKeyValue = "Crew Wages")]
        ShipSureAccounts_CrewWages,
        /// <summary>
        /// Disbursements matches DisbursementsInvoice in the abbreviation enum, whose prefix is
        /// COM-D.
        /// </summary>
        [EnumValueData(Name = "ShipSure Accounts - Disbursements", KeyValue = "GLAS00000008",LiveKeyValue = "Disbursements")]
        ShipSureAccounts_Disbursements,
        [EnumValueData(Name = "ShipSure Accounts - Vessel Cash", KeyValue = "GLAS00000009",LiveKeyValue = "Vessel Cash")]
        ShipSureAccounts_VesselCash,
        [EnumValueData(Name = "ShipSure Accounts - Sundry", KeyValue = "GLAS00000010",LiveKeyValue = "Sundry")]
        ShipSureAccounts_Sundry,
        [EnumValueData(Name = "ShipSure Accounts - Crew Travel", KeyValue = "GLAS00000011",LiveKeyValue = "Crew Travel")]
        ShipSureAccounts_CrewTravel,
        /// <summary>
        /// No AccountsSourceTypeAbbreviation member has the Name Catering Invoice, so matching this
        /// LiveKeyValue by text finds no prefix.
        /// </summary>
        [EnumValueData(Name = "ShipSure Accounts - Catering Invoice", KeyValue = "GLAS00000012",LiveKeyValue = "Catering Invoice")]
        ShipSureAccounts_CateringInvoice,
        /// <summary>
        /// From here, no member carries a LiveKeyValue until PURCHASE_ORDERS.
        /// </summary>
        [EnumValueData(Name = "ShipSure Accounts - Sales Invoice", KeyValue = "GLAS00000013")]
        ShipSureAccounts_SalesInvoice,
        [EnumValueData(Name = "MTS - Sales Invoice", KeyValue = "GLAS00000014")]
        MTS_SalesInvoice,
        [EnumValueData(Name = "Travel - Sales Invoice", KeyValue = "GLAS00000015")]
        Travel_SalesInvoice,
        [EnumValueData(Name = "MTS - Purchase Invoice", KeyValue = "GLAS00000016")]
        MTS_PurchaseInvoice,
        [EnumValueData(Name = "Catering - Sales Invoice", KeyValue = "GLAS00000017")]
        Catering_SalesInvoice,
        /// <summary>
        /// There is no LiveKeyValue here. Only the text after the dash, Agents Advance, matches the
        /// abbreviation AgentsAdvance, giving prefix AGN-A.
        /// </summary>
        [EnumValueData(Name = "ShipSure Accounts - Agents Advance", KeyValue = "GLAS00000018")]
        ShipSureAccounts_AgentsAdvance,
        [EnumValueData(Name = "ShipSure Accounts - Agents Invoice", KeyValue = "GLAS00000019")]
        ShipSureAccounts_AgentsInvoice,

        [EnumValueData(Name = "ShipSure Accounts - Vessel Sales Invoicing", KeyValue = "GLAS00000020")]
        ShipSureAccounts_VesselSalesInvoicing,
        /// <summary>
        /// These Names have no dash, so no text after a dash can be taken from them. For example,
        /// Entity Purchase Invoice does not split to Purchase Invoice.
        /// </summary>
        [EnumValueData(Name = "Crew Allotment", KeyValue = "GLAS00000021")]
        Crew_Allotment,
        [EnumValueData(Name = "Crew Payroll", KeyValue = "GLAS00000022")]
        Crew_Payroll,
        /// <summary>
        /// The Name is just Crew, which does not follow the member name, so display text cannot be
        /// used to find this member.
        /// </summary>
        [EnumValueData(Name = "Crew", KeyValue = "GLAS00000023")]
        Crew_Fund_Request,
        [EnumValueData(Name = "Entity Purchase Invoice", KeyValue = "GLAS00000024")]
        Entity_Purchase_Invoice,
        /// <summary>
        /// All six Post Fixture entries (positions 24 to 29) end in the same text after the dash,
        /// so only the part before the dash tells them apart.
        /// </summary>
        [EnumValueData(Name = "Disb. - Post Fixture Accounts", KeyValue = "GLAS00000025")]
        Disb_Post_Fixture_Accounts,
        [EnumValueData(Name = "BrComm. - Post Fixture Accounts", KeyValue = "GLAS00000026")]
        BrComm_Post_Fixture_Accounts,
        [EnumValueData(Name = "BkrPrch - Post Fixture Accounts", KeyValue = "GLAS00000027")]
        BkrPrch_Post_Fixture_Accounts,
        [EnumValueData(Name = "Various - Post Fixture Accounts", KeyValue = "GLAS00000028")]
        Various_Post_Fixture_Accounts,
        [EnumValueData(Name = "BunkerUsage - Post Fixture Accounts", KeyValue = "GLAS00000029")]
        BunkerUsage_Post_Fixture_Accounts,
        [EnumValueData(Name = "Balance - Post Fixture Accounts", KeyValue = "GLAS00000030")]
        Balance_Post_Fixture_Accounts,
        [EnumValueData(Name = "Onboard Payroll - Vessel Cash Account", KeyValue = "GLAS00000035")]
        Onboard_Payroll_Vessel_Cash_Account,
        [EnumValueData(Name = "ShipSure Accounts - Multi Invoice", KeyValue = "GLAS00000040")]
        ShipSureAccounts_MultiInvoice,
        /// <summary>
        /// ALA continues at 32, after ShipSureAccounts_MultiInvoice's implicit 31. These members
        /// have no attribute and therefore no key.
        /// </summary>
        ALA = 32,
        AP = 33,
        AP3 = 34,
        APD = 35,
        APR = 36,
        AR = 37,
        AR3 = 38,
        ARD = 39,
        ARR = 40,
        AZP = 41,
        AccruedItem = 42,
        Advances = 43,
        Ageing = 44,
        Attachments = 45,
        CommercialInvoicesApprovalQueue = 46,
        CrewPayment = 47,
        DebitCredit = 48,
        EPD = 49,
        EPR = 50,
        EPRR = 51,
        ERD = 52,
        ERR = 53,
        Exchange = 54,
        GROSSPAYROLL = 55,
        HsqeAccountPayableInvoice = 56,
        Ledger = 57,
        MULTIPO = 58,
        ManagementTeam = 59,
        Manual = 60,
        /// <summary>
        /// MultiInvoiceNonPO (61) and MultiInvoiceNonPo (62) differ only in letter case, so a
        /// case-insensitive name lookup cannot tell them apart.
        /// </summary>
        MultiInvoiceNonPO = 61,
        MultiInvoiceNonPo = 62,
        NonPoInvoice = 63,
        OnBoardService = 64,
        Onboard_Crew = 65,
        OthersInvoiceRequisition = 66,
        PAV = 67,
        /// <summary>
        /// The LiveKeyValue is the commitment type that purchase order commitments show, which the
        /// non-PO commitment actions leave out.
        /// </summary>
        [EnumValueData(KeyValue = "GLAS00000069", LiveKeyValue = "Purchase Orders")]
        PURCHASE_ORDERS = 68,
        /// <summary>
        /// Numbering resumes after PURCHASE_ORDERS' explicit 68 and runs without gaps to 83.
        /// </summary>
        Payment = 69,
        PortDisbursements = 70,
        PriorPeriod = 71,
        PurchaseInvoice = 72,
        Receipt = 73,
        Sales = 74,
        SourceTypeVesselAccounts = 75,
        Sparepart = 76,
        TMSAInvoice = 77,
        UploadCashInvoice = 78,
        UploadNonPoInvoice = 79,
        VSPSuppliedPartsCredit = 80,
        VesselAgenIntermediary = 81,
        VesselManagementAccountPayableInvoice = 82,
        VesselManagementAccountReceivableInvoice = 83,
    }

    /// <summary>
    /// Each Name matches a LiveKeyValue or the text after the dash in an AccountsSourceType name,
    /// and the KeyValue is a five-character prefix such as INV-P or COM-W.
    /// </summary>
    public enum AccountsSourceTypeAbbreviation
    {
        /// <summary>
        /// Prefixes fall into INV, COM and AGN groups. Crew Travel and Sundry take INV, while
        /// Disbursements, Crew Wages and Vessel Cash take COM.
        /// </summary>
        [EnumValueData(Name = "Purchase Invoice", KeyValue = "INV-P")]
        PurchaseInvoice,
        [EnumValueData(Name = "Crew Travel", KeyValue = "INV-T")]
        CrewTravelInvoice,
        [EnumValueData(Name = "Disbursements", KeyValue = "COM-D")]
        DisbursementsInvoice,
        [EnumValueData(Name = "Sundry", KeyValue = "INV-S")]
        SundryInvoice,
        [EnumValueData(Name = "Crew Wages", KeyValue = "COM-W")]
        CrewWagesInvoice,
        [EnumValueData(Name = "Vessel Cash", KeyValue = "COM-C")]
        VesselCashInvoice,
        [EnumValueData(Name = "Agents Invoice", KeyValue = "AGN-I")]
        AgentsInvoice,
        [EnumValueData(Name = "Agents Advance", KeyValue = "AGN-A")]
        AgentsAdvance,
    }
}
