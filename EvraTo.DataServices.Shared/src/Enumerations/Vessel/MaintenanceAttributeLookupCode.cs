/*
 * Gives each vessel maintenance lookup category a fixed integer, as one enum with no methods of
 * its own. Members 0 to 51 carry an EnumValueData attribute whose Name and KeyValue both repeat
 * the member name, so code that reads the attribute gets the category key as plain text. Apart
 * from FuelOiLSource, the members declared after OriginSource carry no attribute and run up to
 * 133, so only their member name and integer identify them. FuelOiLSource is an alias that reuses
 * value 6 and copies the attribute of FuelOilSource.
 */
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

        /// <summary>
        /// WorkOrderRescheduleStatus (2), RescheduleType (17) and RescheduleReason (103) are three
        /// separate members with separate values, and only the first two carry a KeyValue.
        /// </summary>
        [EnumValueData(Name = "WorkOrderRescheduleStatus", KeyValue = "WorkOrderRescheduleStatus")]
        WorkOrderRescheduleStatus = 2,

        [EnumValueData(Name = "VesselCondition", KeyValue = "VesselCondition")]
        VesselCondition = 3,

        [EnumValueData(Name = "EngineRoomCondition", KeyValue = "EngineRoomCondition")]
        EngineRoomCondition = 4,

        [EnumValueData(Name = "AcousticNoiseUnitOfMeasure", KeyValue = "AcousticNoiseUnitOfMeasure")]
        AcousticNoiseUnitOfMeasure = 5,

        /// <summary>
        /// Value 6 has a second name, FuelOiLSource, declared further down, so Enum.GetName or
        /// ToString on 6 may return either spelling. Compare enum values rather than their names
        /// when matching this category.
        /// </summary>
        [EnumValueData(Name = "FuelOilSource", KeyValue = "FuelOilSource")]
        FuelOilSource = 6,

        /// <summary>
        /// LubeOilSource (7) and LubOilSource (80) are not aliases. They have different values, and
        /// only this one carries a KeyValue, so a stored 80 has no attribute text to map to.
        /// </summary>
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

        /// <summary>
        /// This member shares its name with the SpareSerialNoStatus enum in the same namespace,
        /// whose first four members carry SYST keys. Inside this enum the name means only the value
        /// 20.
        /// </summary>
        [EnumValueData(Name = "SpareSerialNoStatus", KeyValue = "SpareSerialNoStatus")]
        SpareSerialNoStatus = 20,

        [EnumValueData(Name = "PartsUsedSource", KeyValue = "PartsUsedSource")]
        PartsUsedSource = 21,

        [EnumValueData(Name = "RequiredSpareSource", KeyValue = "RequiredSpareSource")]
        RequiredSpareSource = 22,

        /// <summary>
        /// Among the part-type members, only PartType (23) has a KeyValue. ComponentPartType,
        /// PMSPartType, PMS_PartType, SparePartTypeValues and VesselInventoryPartType further down
        /// each have their own value and no attribute.
        /// </summary>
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

        /// <summary>
        /// LandingReason (28), MaintenanceLandingReason (85) and ReasonForLanding (98) are separate
        /// values, and of these three only 28 carries an attribute.
        /// </summary>
        [EnumValueData(Name = "LandingReason", KeyValue = "LandingReason")]
        LandingReason = 28,

        [EnumValueData(Name = "AdjustmentReason", KeyValue = "AdjustmentReason")]
        AdjustmentReason = 29,

        [EnumValueData(Name = "RejectLandingReason", KeyValue = "RejectLandingReason")]
        RejectLandingReason = 30,

        [EnumValueData(Name = "LandingBasketItemStatus", KeyValue = "LandingBasketItemStatus")]
        LandingBasketItemStatus = 31,

        /// <summary>
        /// RequiredCompanyType (32) differs by one letter from RequiredCompanyTypes (102), which
        /// has no attribute. Even a case-insensitive Enum.Parse keeps them apart, because their
        /// texts differ in length.
        /// </summary>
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

        /// <summary>
        /// SafetyPrecaution (42) is distinct from MapRaSafetyPrecautions (86),
        /// WorkPlanningSafetyPrecaution (117) and WorkPlanningSafetyPrecautions (118). The last two
        /// differ only by a trailing s, and none of the three has an attribute.
        /// </summary>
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

        /// <summary>
        /// Permit status appears under three values: VesEPermitStatus (47) with a key, and
        /// Permit_Status (96) and PermitStatus (127) without one. The last two differ only by an
        /// underscore.
        /// </summary>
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
        /// <summary>
        /// From here on, members have explicit integers but no attribute, so there is no Name or
        /// KeyValue text to read for them. Their names mix casing styles and must be used exactly
        /// as written when parsed.
        /// </summary>
        ADD_ORDER_PRIORITY_ALERT = 52,
        APPV = 53,
        AdditionalParameter = 54,
        /// <summary>
        /// AltNumType (55), AlternateType (56), AlternativeNumber (57), AlternativePartNo (58) and
        /// AlternativePartNumber (131) each have their own value, and none of them is an alias of
        /// AlternativeNumberType (0).
        /// </summary>
        AltNumType = 55,
        AlternateType = 56,
        AlternativeNumber = 57,
        AlternativePartNo = 58,
        AuditViewLandingFormStatus = 59,
        AuditViewLandingFormType = 60,
        ComponentIcon = 61,
        ComponentPartType = 62,
        Condition = 63,
        ConditionCode = 64,
        ConditionNormalAbnormal = 65,
        DefectItemRejectReason = 66,
        EquipmentCategoryType = 67,
        FluidAnalysisSource = 68,
        /// <summary>
        /// FuelOiLSource, with a capital L, is an alias whose value is FuelOilSource's 6. It
        /// repeats the same attribute text, so reading the attribute through either name gives the
        /// same Name and KeyValue.
        /// </summary>
        [EnumValueData(Name = "FuelOilSource", KeyValue = "FuelOilSource")]
        FuelOiLSource = FuelOilSource,
        /// <summary>
        /// Because the alias above takes 6, no member has the value 69. Casting 69 to this enum
        /// gives an unnamed value, and Enum.IsDefined returns false for it.
        /// </summary>
        FuelOilGrade = 70,
        ICON = 71,
        INVENTORATY_COMMENT = 72,
        InventoryConditions = 73,
        InventoryLocationContainerType = 74,
        JobStatus = 75,
        Judgement = 76,
        LandedWithCompanyType = 77,
        LandingFormRequiredCompanyTypes = 78,
        LubOilGrade = 79,
        LubOilSource = 80,
        LubeOilGeneralAdjustmentPositiveReasons = 81,
        MAL = 82,
        MIAL = 83,
        MaintenanceCondition = 84,
        MaintenanceLandingReason = 85,
        MapRaSafetyPrecautions = 86,
        MarketPlaceOrderStatus = 87,
        MethanolCaptureSource = 88,
        OBDCopiable = 89,
        OperationalMinimumType = 90,
        OrderConfirmationStatus = 91,
        OrginalSource = 92,
        PMSParameterTypeId = 93,
        /// <summary>
        /// PMSPartType (94) and PMS_PartType (95) differ only by an underscore but are distinct
        /// values, so parsing must use the exact name.
        /// </summary>
        PMSPartType = 94,
        PMS_PartType = 95,
        Permit_Status = 96,
        PmsLandingItemType = 97,
        ReasonForLanding = 98,
        ReasonForRobUpdate = 99,
        ReasonOfAdjustmentCode = 100,
        RegisteringLandingItem = 101,
        RequiredCompanyTypes = 102,
        RescheduleReason = 103,
        RiskFactorDefinition = 104,
        SYST00000004 = 105,
        ScrapPendingQuantityReason = 106,
        SourceType = 107,
        SparePartTypeValues = 108,
        SpareStatus = 109,
        TIE = 110,
        UniqueIdentifierCondition = 111,
        UniqueIdentifierStatus = 112,
        Users_VLK_ID = 113,
        VesselInventoryCondition = 114,
        VesselInventoryPartType = 115,
        WorkOrderPriority = 116,
        WorkPlanningSafetyPrecaution = 117,
        WorkPlanningSafetyPrecautions = 118,
        APPROVAL_STATUS = 119,
        ApprovalParameterWithoutAnyApprovalDetails = 120,
        AuthorityAttributeParameter = 121,
        CertificatesAndTrainingOrdersTasks = 122,
        CommunicationProtocolMethod = 123,
        EPermitSection = 124,
        INCORRECTITEMUSABILITY = 125,
        PMSImpact = 126,
        PermitStatus = 127,
        RiskAssessmentActivity = 128,
        RiskFactor = 129,
        CompanyTypeMappingAgaintAdjustmentReason = 130,

        SecurityStatus,
        AlternativePartNumber = 131,
        OperationalImpact = 132,
        /// <summary>
        /// OperationMinimumStockType (133) is the highest value. OperationalMinimumType (90) and
        /// OperationalImpact (132) are separate members.
        /// </summary>
        OperationMinimumStockType = 133,
    }
}
