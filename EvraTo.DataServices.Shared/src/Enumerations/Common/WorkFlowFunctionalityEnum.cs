/*
 * Defines workflow functionality kinds in two blocks. The first 38 members take implicit positions
 * 0 to 37 and carry EnumValueData with a display Name and a KeyValue. From Accounting_Journals on,
 * members set explicit values 38 to 107 and carry no attribute, and the final SALESINV, left
 * unnumbered, becomes 108. Only the first block therefore has a stored key defined here; the rest
 * exist as names and numbers only.
 */
#pragma warning disable S1192 // String literals should not be duplicated

using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    /// <summary>
    /// Here the KeyValue equals the Name text exactly, so the stored key is the readable label
    /// itself. Editing a display name would change the database key and orphan existing rows.
    /// </summary>
    public enum WorkFlowFunctionalityEnum
    {
        /// <summary>
        /// Finance and purchasing approvals come first, followed by discharge and record kinds,
        /// then MOC stages.
        /// </summary>
        [EnumValueData(Name = "Change Accruals", KeyValue = "Change Accruals")] ChangeAccruals,
        /// <summary>
        /// The spelling differs between neighbours: this key uses "Authorisation" while the next
        /// uses "Authorization". The two spellings are different keys, so each has to stay exactly
        /// as written.
        /// </summary>
        [EnumValueData(Name = "Comparator Authorisation", KeyValue = "Comparator Authorisation")] ComparatorAuthorisation,
        [EnumValueData(Name = "Order Authorization", KeyValue = "Order Authorization")] OrderAuthorization,
        [EnumValueData(Name = "Non PO Invoice Authorization", KeyValue = "Non PO Invoice Authorization")] NonPOInvoiceAuthorization,
        /// <summary>
        /// Positions in this block are implicit: SludgeDischarge is 4 because four members come
        /// before it. Inserting or reordering a member above shifts the number of every member
        /// after it by one.
        /// </summary>
        [EnumValueData(Name = "Sludge Discharge", KeyValue = "Sludge Discharge")] SludgeDischarge,
        [EnumValueData(Name = "Bilge Waste", KeyValue = "Bilge Waste")] BilgeWaste,
        [EnumValueData(Name = "Cargo Discharge", KeyValue = "Cargo Discharge")] CargoDischarge,
        [EnumValueData(Name = "Garbage Discharge", KeyValue = "Garbage Discharge")] GarbageDischarge,
        [EnumValueData(Name = "Sewage Discharge", KeyValue = "Sewage Discharge")] SewageDischarge,
        [EnumValueData(Name = "Ozone Depleting Substances", KeyValue = "Ozone Depleting Substances")] OzoneDepletingSubstances,
        [EnumValueData(Name = "Inadequacy", KeyValue = "Inadequacy")] Inadequacy,
        [EnumValueData(Name = "Advance Notification", KeyValue = "Advance Notification")] AdvanceNotification,
        [EnumValueData(Name = "Dispute Comparator Invoice", KeyValue = "Dispute Comparator Invoice")] DisputeComparatorInvoice,
        /// <summary>
        /// MOCStages (13) and MOCTaskDetail (14) have Office counterparts at 36 and 37 with their
        /// own keys, so the plain and Office stages stay distinct values.
        /// </summary>
        [EnumValueData(Name = "MOC Stages", KeyValue = "MOC Stages")] MOCStages,
        [EnumValueData(Name = "MOC Task Detail", KeyValue = "MOC Task Detail")] MOCTaskDetail,

        /// <summary>
        /// This group covers logbook record kinds. Their keys follow the same rule: identical to
        /// the display name.
        /// </summary>
        [EnumValueData(Name = "Failure of Monitoring/Control", KeyValue = "Failure of Monitoring/Control")] FailureOfMonitoringControl,
        /// <summary>
        /// Bilge ROB is 16 while the matching Sludge ROB is 29. Related record kinds are not next
        /// to each other, so they cannot be picked out by a numeric range.
        /// </summary>
        [EnumValueData(Name = "Voyage/Weekly Bilge ROB", KeyValue = "Voyage/Weekly Bilge ROB")] VoyageWeeklyBilgeROB,
        [EnumValueData(Name = "Service of Monitoring/Control", KeyValue = "Service of Monitoring/Control")] ServiceOfMonitoringControl,
        [EnumValueData(Name = "Ballasting/Cleaning Fuel Tanks", KeyValue = "Ballasting/Cleaning Fuel Tanks")] BallastingCleaningFuelTanks,
        [EnumValueData(Name = "Discharge of Dirty Ballast", KeyValue = "Discharge of Dirty Ballast")] DischargeOfDirtyBallast,
        /// <summary>
        /// The key is the uppercase token "POSBUNKER", unlike the spaced, title-case keys around
        /// it. Matching is by exact string.
        /// </summary>
        [EnumValueData(Name = "POSBUNKER", KeyValue = "POSBUNKER")] POSBUNKER,
        [EnumValueData(Name = "Additional Operational Procedures And General Remarks", KeyValue = "Additional Operational Procedures And General Remarks")] AdditionalOperationalProceduresAndGeneralRemarks,
        [EnumValueData(Name = "ODS Gas Supply Log", KeyValue = "ODS Gas Supply Log")] ODSGasSupplyLog,
        [EnumValueData(Name = "ODS Gas Landing Log", KeyValue = "ODS Gas Landing Log")] ODSGasLandingLog,
        /// <summary>
        /// This key includes the comma and space in "Recharge, Repair", just as other keys here
        /// include slashes and parentheses; the whole text with its punctuation is the key.
        /// </summary>
        [EnumValueData(Name = "Equipment Recharge, Repair Log", KeyValue = "Equipment Recharge, Repair Log")] EquipmentRechargeRepairLog,
        [EnumValueData(Name = "Equipment Maintenance Log", KeyValue = "Equipment Maintenance Log")] EquipmentMaintenanceLog,
        [EnumValueData(Name = "Discharge to Atmosphere", KeyValue = "Discharge to Atmosphere")] DischargeToAtmosphere,
        [EnumValueData(Name = "Sewage/Mixed (Black and Grey Water)", KeyValue = "Sewage/Mixed (Black and Grey Water)")] SewageMixedBlackAndGreyWater,
        [EnumValueData(Name = "Grey Water Waste", KeyValue = "Grey Water Waste")] GreyWaterWaste,
        [EnumValueData(Name = "Voyage/Weekly Sludge ROB", KeyValue = "Voyage/Weekly Sludge ROB")] VoyageWeeklySludgeROB,

        /// <summary>
        /// The Entity variants are separate workflows with their own keys. For example, "Entity
        /// Order Authorization" is a different key from "Order Authorization" and never matches it.
        /// </summary>
        [EnumValueData(Name = "Entity Non PO Invoice Authorization", KeyValue = "Entity Non PO Invoice Authorization")] EntityNonPOInvoiceAuthorization,
        [EnumValueData(Name = "Entity Non PO Credit Note Authorization", KeyValue = "Entity Non PO Credit Note Authorization")] EntityNonPOCreditNoteAuthorization,
        /// <summary>
        /// EntityJournalAuthorization (32) has a key, while the similar Entity_CreateJournalEntry
        /// (54) and JournalCreation (87) below have none.
        /// </summary>
        [EnumValueData(Name = "Entity Journal Authorization", KeyValue = "Entity Journal Authorization")] EntityJournalAuthorization,
        [EnumValueData(Name = "Entity Sales Invoice Authorization", KeyValue = "Entity Sales Invoice Authorization")] EntitySalesInvoiceAuthorization,
        [EnumValueData(Name = "Entity Sales Credit Note Authorization", KeyValue = "Entity Sales Credit Note Authorization")] EntitySalesCreditNoteAuthorization,
        [EnumValueData(Name = "Entity Order Authorization", KeyValue = "Entity Order Authorization")] EntityOrderAuthorization,
        [EnumValueData(Name = "Office MOC Stages", KeyValue = "Office MOC Stages")] OfficeMOCStages,
        /// <summary>
        /// This is 37, the last implicit position, and the next member is fixed at 38. Adding an
        /// attributed member anywhere above would move this one to 38 as well, and C# accepts the
        /// clash, leaving two names for one value.
        /// </summary>
        [EnumValueData(Name = "Office MOC Task Detail", KeyValue = "Office MOC Task Detail")] OfficeMOCTaskDetail,
        /// <summary>
        /// Every member from here sets its value explicitly and has no EnumValueData, so none has a
        /// display Name or KeyValue. Up to WasteDischargeEntry the names run in ordinal order,
        /// uppercase before lowercase, which is why BWMV comes before BankVoucherApproval.
        /// </summary>
        Accounting_Journals = 38,
        AddOrEditSalesCreditNote = 39,
        AddOrEditSalesInvoice = 40,
        ApprovedLevel5 = 41,
        Authorisation = 42,
        BWMV = 43,
        BankVoucherApproval = 44,
        BlackWaterDischarge = 45,
        BlackWaterTreatedDischarge = 46,
        Bunkering = 47,
        Discharge = 48,
        DischargeApproval = 49,
        DischargeNotification = 50,
        EMDischarge = 51,
        EntityCreditNote = 52,
        EntityInvoice = 53,
        Entity_CreateJournalEntry = 54,
        EnviromentalManagement = 55,
        /// <summary>
        /// The logbook submit entries fill 56 to 76, with AE and _AHBV variants as separate values
        /// beside their base, for example Ballast 56, BallastAE 57 and Ballast_AHBV 58.
        /// </summary>
        EnvironmentalLogbook_Submit_Ballast = 56,
        EnvironmentalLogbook_Submit_BallastAE = 57,
        EnvironmentalLogbook_Submit_Ballast_AHBV = 58,
        EnvironmentalLogbook_Submit_BilgeWater = 59,
        EnvironmentalLogbook_Submit_BilgeWaterAE = 60,
        EnvironmentalLogbook_Submit_BunkerSoundingPortDept_AHBV = 61,
        EnvironmentalLogbook_Submit_Bunkering_AHBV = 62,
        EnvironmentalLogbook_Submit_ChangeOverHSFOToMDO_AHBV = 63,
        EnvironmentalLogbook_Submit_EnvironmentalKPI = 64,
        EnvironmentalLogbook_Submit_FailureServiced = 65,
        EnvironmentalLogbook_Submit_Garbage = 66,
        EnvironmentalLogbook_Submit_GarbageAE = 67,
        EnvironmentalLogbook_Submit_NavigationLog_AHBV = 68,
        EnvironmentalLogbook_Submit_SFOCConsumptionReport = 69,
        EnvironmentalLogbook_Submit_SOx = 70,
        EnvironmentalLogbook_Submit_SOxAE = 71,
        EnvironmentalLogbook_Submit_SWaCC = 72,
        EnvironmentalLogbook_Submit_SeaWater = 73,
        EnvironmentalLogbook_Submit_SeaWaterAE = 74,
        EnvironmentalLogbook_Submit_SludgeOilGarbage = 75,
        EnvironmentalLogbook_Submit_SludgeOilGarbageAE = 76,
        EnvironmentalManagementDischarge = 77,
        EnvironmentalWaste = 78,
        EquipmentStorage = 79,
        Failure = 80,
        GarbageOverboardDischarge = 81,
        GreyWaterDischarge = 82,
        IncineratorDischarge = 83,
        /// <summary>
        /// InvoiceCenter (84) and InvoiceCenterDispute (85) have no keys, unlike
        /// DisputeComparatorInvoice at 12 above.
        /// </summary>
        InvoiceCenter = 84,
        InvoiceCenterDispute = 85,
        Invoicing = 86,
        JournalCreation = 87,
        JournalFunctionalityIdentifier = 88,
        LDG = 89,
        LogEntry_Personnel_and_Oil_Cargo_Deluge__Ballasting__Disposals = 90,
        MachinarySpaceDischarge = 91,
        OilDischarge = 92,
        OzonDischarge = 93,
        RENTEVIA = 94,
        RENTEVIAArrived = 95,
        RENTEVIADeparted = 96,
        ReportDischarge = 97,
        SalesLedger = 98,
        Sales_Orders = 99,
        ScrubberDischarge = 100,
        ScrubberDischargeAdditionalOil = 101,
        ScrubberDischargeClosedLoop = 102,
        ScrubberDischargeSpentchemical = 103,
        SludgeOilBilgeWaterDiscetion = 104,
        TankCleaning = 105,
        /// <summary>
        /// An unset field of this enum holds 0, which is ChangeAccruals, not Undefined; Undefined
        /// is the explicit value 106.
        /// </summary>
        Undefined = 106,
        WasteDischargeEntry = 107,
        /// <summary>
        /// SALESINV has no explicit value, so it takes 108, one past WasteDischargeEntry, and it
        /// falls outside the name order kept above.
        /// </summary>
        SALESINV
    }
}
