using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Each member's Name and KeyValue are the same text, so both the display name and the stored
    /// key follow the member name. Renaming a member means changing both strings, or existing
    /// lookups stop matching.
    /// </summary>
    public enum MaintenanceAttributeLookupCode
    {
        /// <summary>
        /// Alternative Number Type
        /// </summary>
        [EnumValueData(Name = "AlternativeNumberType", KeyValue = "AlternativeNumberType")]
        AlternativeNumberType = 0,

        /// <summary>
        /// Numeric values run 0 to 51 with no gaps. Add new categories at the end, because
        /// renumbering shifts the meaning of any stored integer.
        /// </summary>
        [EnumValueData(Name = "InventoryLocationCondition", KeyValue = "InventoryLocationCondition")]
        InventoryLocationCondition = 1,

        [EnumValueData(Name = "WorkOrderRescheduleStatus", KeyValue = "WorkOrderRescheduleStatus")]
        WorkOrderRescheduleStatus = 2,

        [EnumValueData(Name = "VesselCondition", KeyValue = "VesselCondition")]
        VesselCondition = 3,

        [EnumValueData(Name = "EngineRoomCondition", KeyValue = "EngineRoomCondition")]
        EngineRoomCondition = 4,

        [EnumValueData(Name = "AcousticNoiseUnitOfMeasure", KeyValue = "AcousticNoiseUnitOfMeasure")]
        AcousticNoiseUnitOfMeasure = 5,

        [EnumValueData(Name = "FuelOilSource", KeyValue = "FuelOilSource")]
        FuelOilSource = 6,

        [EnumValueData(Name = "LubeOilSource", KeyValue = "LubeOilSource")]
        LubeOilSource = 7,

        [EnumValueData(Name = "VesselAccessoryAndEssentials", KeyValue = "VesselAccessoryAndEssentials")]
        VesselAccessoryAndEssentials = 8,

        [EnumValueData(Name = "ProcurementCatalogueStatus", KeyValue = "ProcurementCatalogueStatus")]
        ProcurementCatalogueStatus = 9,

        [EnumValueData(Name = "AddWorkOrderRequestStatus", KeyValue = "AddWorkOrderRequestStatus")]
        AddWorkOrderRequestStatus = 10,

        [EnumValueData(Name = "PMSRequestType", KeyValue = "PMSRequestType")]
        PMSRequestType = 11,

        [EnumValueData(Name = "EditWOStatus", KeyValue = "EditWOStatus")]
        EditWOStatus = 12,

        [EnumValueData(Name = "JobParameter", KeyValue = "JobParameter")]
        JobParameter = 13,

        [EnumValueData(Name = "ShelfLifeDurationUnit", KeyValue = "ShelfLifeDurationUnit")]
        ShelfLifeDurationUnit = 14,

        [EnumValueData(Name = "InventoryAttribute", KeyValue = "InventoryAttribute")]
        InventoryAttribute = 15,

        [EnumValueData(Name = "RoundJobParameterType", KeyValue = "RoundJobParameterType")]
        RoundJobParameterType = 16,

        [EnumValueData(Name = "RescheduleType", KeyValue = "RescheduleType")]
        RescheduleType = 17,

        [EnumValueData(Name = "StockComment", KeyValue = "StockComment")]
        StockComment = 18,

        /// <summary>
        /// "Serail" is spelled this way in both the member name and the key, and it matches the
        /// SpareSerailNoUISource enum. Correcting the spelling here alone would break the lookup
        /// between them.
        /// </summary>
        [EnumValueData(Name = "SpareSerailNoUISource", KeyValue = "SpareSerailNoUISource")]
        SpareSerailNoUISource = 19,

        [EnumValueData(Name = "SpareSerialNoStatus", KeyValue = "SpareSerialNoStatus")]
        SpareSerialNoStatus = 20,

        [EnumValueData(Name = "PartsUsedSource", KeyValue = "PartsUsedSource")]
        PartsUsedSource = 21,

        [EnumValueData(Name = "RequiredSpareSource", KeyValue = "RequiredSpareSource")]
        RequiredSpareSource = 22,

        [EnumValueData(Name = "PartType", KeyValue = "PartType")]
        PartType = 23,

        [EnumValueData(Name = "LandingFormStatus", KeyValue = "LandingFormStatus")]
        LandingFormStatus = 24,

        [EnumValueData(Name = "LandingItemStatus", KeyValue = "LandingItemStatus")]
        LandingItemStatus = 25,

        [EnumValueData(Name = "LandingItemSource", KeyValue = "LandingItemSource")]
        LandingItemSource = 26,

        [EnumValueData(Name = "LandingType", KeyValue = "LandingType")]
        LandingType = 27,

        [EnumValueData(Name = "LandingReason", KeyValue = "LandingReason")]
        LandingReason = 28,

        [EnumValueData(Name = "AdjustmentReason", KeyValue = "AdjustmentReason")]
        AdjustmentReason = 29,

        [EnumValueData(Name = "RejectLandingReason", KeyValue = "RejectLandingReason")]
        RejectLandingReason = 30,

        [EnumValueData(Name = "LandingBasketItemStatus", KeyValue = "LandingBasketItemStatus")]
        LandingBasketItemStatus = 31,

        [EnumValueData(Name = "RequiredCompanyType", KeyValue = "RequiredCompanyType")]
        RequiredCompanyType = 32,

        /// <summary>
        /// This category has its own enum, OrderAuditLogSource, whose keys are listed there.
        /// </summary>
        [EnumValueData(Name = "OrderAuditLogSource", KeyValue = "OrderAuditLogSource")]
        OrderAuditLogSource = 33,

        [EnumValueData(Name = "InventoryLocationType", KeyValue = "InventoryLocationType")]
        InventoryLocationType = 34,

        [EnumValueData(Name = "ComponentLandingStatus", KeyValue = "ComponentLandingStatus")]
        ComponentLandingStatus = 35,

        [EnumValueData(Name = "EquipmentDualMeterMode", KeyValue = "EquipmentDualMeterMode")]
        EquipmentDualMeterMode = 36,

        [EnumValueData(Name = "EquipmentCategory", KeyValue = "EquipmentCategory")]
        EquipmentCategory = 37,

        [EnumValueData(Name = "ProjectType", KeyValue = "ProjectType")]
        ProjectType = 38,

        [EnumValueData(Name = "WorkPlanningStatus", KeyValue = "WorkPlanningStatus")]
        WorkPlanningStatus = 39,

        [EnumValueData(Name = "OrderPriorityAlertMessage", KeyValue = "OrderPriorityAlertMessage")]
        OrderPriorityAlertMessage = 40,

        [EnumValueData(Name = "MarketPlaceOrderConfirmation", KeyValue = "MarketPlaceOrderConfirmation")]
        MarketPlaceOrderConfirmation = 41,

        [EnumValueData(Name = "SafetyPrecaution", KeyValue = "SafetyPrecaution")]
        SafetyPrecaution = 42,

        [EnumValueData(Name = "EmergencyProtocol", KeyValue = "EmergencyProtocol")]
        EmergencyProtocol = 43,

        [EnumValueData(Name = "EPermitMaintainerSection", KeyValue = "EPermitMaintainerSection")]
        EPermitMaintainerSection = 44,

        [EnumValueData(Name = "EPermitMaintainerAttribute", KeyValue = "EPermitMaintainerAttribute")]
        EPermitMaintainerAttribute = 45,

        [EnumValueData(Name = "EPermitMaintainerStatus", KeyValue = "EPermitMaintainerStatus")]
        EPermitMaintainerStatus = 46,

        [EnumValueData(Name = "VesEPermitStatus", KeyValue = "VesEPermitStatus")]
        VesEPermitStatus = 47,

        [EnumValueData(Name = "PMSCertificateMappingSource", KeyValue = "PMSCertificateMappingSource")]
        PMSCertificateMappingSource = 48,

        [EnumValueData(Name = "CertificateRequiredGroup", KeyValue = "CertificateRequiredGroup")]
        CertificateRequiredGroup = 49,

        [EnumValueData(Name = "JobAdditionalParameter", KeyValue = "JobAdditionalParameter")]
        JobAdditionalParameter = 50,
        /// <summary>
        /// This member has no blank line above it, unlike the others. Its value still continues the
        /// sequence at 51.
        /// </summary>
        [EnumValueData(Name = "OriginSource", KeyValue = "OriginSource")]
        OriginSource = 51,
    }
}
