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
        [EnumValueData(Name = "Comparator Authorisation", KeyValue = "Comparator Authorisation")] ComparatorAuthorisation,
        [EnumValueData(Name = "Order Authorization", KeyValue = "Order Authorization")] OrderAuthorization,
        [EnumValueData(Name = "Non PO Invoice Authorization", KeyValue = "Non PO Invoice Authorization")] NonPOInvoiceAuthorization,
        [EnumValueData(Name = "Sludge Discharge", KeyValue = "Sludge Discharge")] SludgeDischarge,
        [EnumValueData(Name = "Bilge Waste", KeyValue = "Bilge Waste")] BilgeWaste,
        [EnumValueData(Name = "Cargo Discharge", KeyValue = "Cargo Discharge")] CargoDischarge,
        [EnumValueData(Name = "Garbage Discharge", KeyValue = "Garbage Discharge")] GarbageDischarge,
        [EnumValueData(Name = "Sewage Discharge", KeyValue = "Sewage Discharge")] SewageDischarge,
        [EnumValueData(Name = "Ozone Depleting Substances", KeyValue = "Ozone Depleting Substances")] OzoneDepletingSubstances,
        [EnumValueData(Name = "Inadequacy", KeyValue = "Inadequacy")] Inadequacy,
        [EnumValueData(Name = "Advance Notification", KeyValue = "Advance Notification")] AdvanceNotification,
        [EnumValueData(Name = "Dispute Comparator Invoice", KeyValue = "Dispute Comparator Invoice")] DisputeComparatorInvoice,
        [EnumValueData(Name = "MOC Stages", KeyValue = "MOC Stages")] MOCStages,
        [EnumValueData(Name = "MOC Task Detail", KeyValue = "MOC Task Detail")] MOCTaskDetail,

        /// <summary>
        /// This group covers logbook record kinds. Their keys follow the same rule: identical to
        /// the display name.
        /// </summary>
        [EnumValueData(Name = "Failure of Monitoring/Control", KeyValue = "Failure of Monitoring/Control")] FailureOfMonitoringControl,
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
        [EnumValueData(Name = "Entity Journal Authorization", KeyValue = "Entity Journal Authorization")] EntityJournalAuthorization,
        [EnumValueData(Name = "Entity Sales Invoice Authorization", KeyValue = "Entity Sales Invoice Authorization")] EntitySalesInvoiceAuthorization,
        [EnumValueData(Name = "Entity Sales Credit Note Authorization", KeyValue = "Entity Sales Credit Note Authorization")] EntitySalesCreditNoteAuthorization,
        [EnumValueData(Name = "Entity Order Authorization", KeyValue = "Entity Order Authorization")] EntityOrderAuthorization,
        [EnumValueData(Name = "Office MOC Stages", KeyValue = "Office MOC Stages")] OfficeMOCStages,
        [EnumValueData(Name = "Office MOC Task Detail", KeyValue = "Office MOC Task Detail")] OfficeMOCTaskDetail
    }
}
