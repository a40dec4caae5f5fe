/*
 * Names the vessel attribute lookups. The first fifty-eight members take 0 to 57 from declaration
 * order, and each carries an EnumValueData; the last thirty-three are pinned to 58 through 90 and
 * carry none. The two blocks meet with no gap, so the implicit run must end at exactly 57. Adding
 * an unnumbered member anywhere above AlertPriority pushes AlertPriority to 58, which the compiler
 * accepts as a silent duplicate of AlertPendingAcknowledgements; value 58 then maps to two names.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel;

/// <summary>
/// Each member's Name and KeyValue are the same text, so renaming a member does not change the
/// stored key; edit the KeyValue only together with the rows that carry it.
/// </summary>
public enum VesselAttributeLookup
{
    /// <summary>
    /// No member sets an explicit number, so values follow declaration order; inserting or
    /// reordering members shifts every later integer value, which matters wherever the integer
    /// rather than the KeyValue is stored.
    /// </summary>
    [EnumValueData(Name = "HoldVentilation", KeyValue = "HoldVentilation")]
    HoldVentilation,

    [EnumValueData(Name = "LubOilType", KeyValue = "LubOilType")]
    LubOilType,

    [EnumValueData(Name = "FreshWaterType", KeyValue = "FreshWaterType")]
    FreshWaterType,

    [EnumValueData(Name = "VesselSpecificAttribute", KeyValue = "VesselSpecificAttribute")]
    VesselSpecificAttribute,

    [EnumValueData(Name = "VesselMaintenanceType", KeyValue = "VesselMaintenanceType")]
    VesselMaintenanceType,

    /// <summary>
    /// GlobalSetting is 5; GLOBALSETTINGS (71) is a different member with no EnumValueData, so the
    /// two are not interchangeable.
    /// </summary>
    [EnumValueData(Name = "GlobalSetting", KeyValue = "GlobalSetting")]
    GlobalSetting,

    [EnumValueData(Name = "MarineMaintainer", KeyValue = "MarineMaintainer")]
    MarineMaintainer,

    [EnumValueData(Name = "PMSRescheduledRules", KeyValue = "PMSRescheduledRules")]
    PMSRescheduledRules,

    [EnumValueData(Name = "ScaleColor", KeyValue = "ScaleColor")]
    ScaleColor,

    [EnumValueData(Name = "PreferredCommunication", KeyValue = "PreferredCommunication")]
    PreferredCommunication,

    [EnumValueData(Name = "ScheduleDetailsBreakup", KeyValue = "ScheduleDetailsBreakup")]
    ScheduleDetailsBreakup,

    /// <summary>
    /// AntivirusSoftware is 11. AntiVirusSoftware (59) differs only in the case of the V, and
    /// Antivirus (60) drops a word; all three are distinct values, and only this one has a
    /// KeyValue.
    /// </summary>
    [EnumValueData(Name = "AntivirusSoftware", KeyValue = "AntivirusSoftware")]
    AntivirusSoftware,

    /// <summary>
    /// PendingAcknowledgementActivitiesInDays is 12; AlertPendingAcknowledgements (58) is a
    /// separate member.
    /// </summary>
    [EnumValueData(Name = "PendingAcknowledgementActivitiesInDays", KeyValue = "PendingAcknowledgementActivitiesInDays")]
    PendingAcknowledgementActivitiesInDays,

    [EnumValueData(Name = "StaffType", KeyValue = "StaffType")]
    StaffType,

    /// <summary>
    /// SewageHoldingTankType (14) shares its name with the SewageHoldingTankType enum in this
    /// namespace, so written bare outside this enum the name means the type; qualify it as
    /// VesselAttributeLookup.SewageHoldingTankType.
    /// </summary>
    [EnumValueData(Name = "SewageHoldingTankType", KeyValue = "SewageHoldingTankType")]
    SewageHoldingTankType,

    [EnumValueData(Name = "IntegrationVesselMapping", KeyValue = "IntegrationVesselMapping")]
    IntegrationVesselMapping,

    [EnumValueData(Name = "VoyageIntegrationConfiguration", KeyValue = "VoyageIntegrationConfiguration")]
    VoyageIntegrationConfiguration,

    [EnumValueData(Name = "EngineLogbookTestResult", KeyValue = "EngineLogbookTestResult")]
    EngineLogbookTestResult,

    [EnumValueData(Name = "InspectionMaintainerScaleColor", KeyValue = "InspectionMaintainerScaleColor")]
    InspectionMaintainerScaleColor,

    [EnumValueData(Name = "AttributeDataType", KeyValue = "AttributeDataType")]
    AttributeDataType,

    /// <summary>
    /// DeviceType is 20; VESSEL_DEVICE (82) is a separate member.
    /// </summary>
    [EnumValueData(Name = "DeviceType", KeyValue = "DeviceType")]
    DeviceType,

    [EnumValueData(Name = "VesselTreeNode", KeyValue = "VesselTreeNode")]
    VesselTreeNode,
    
    [EnumValueData(Name = "EngineCycle", KeyValue = "EngineCycle")]
    EngineCycle,

    [EnumValueData(Name = "BoilerType", KeyValue = "BoilerType")]
    BoilerType,

    [EnumValueData(Name = "IGSystemType", KeyValue = "IGSystemType")]
    IGSystemType,

    [EnumValueData(Name = "ManagementInvoiceType", KeyValue = "ManagementInvoiceType")]
    ManagementInvoiceType,

    [EnumValueData(Name = "MarketPlaceText", KeyValue = "MarketPlaceText")]
    MarketPlaceText,

    /// <summary>
    /// ContractLengthPeriod is 27; ContractLength (64) is a separate member and has no KeyValue.
    /// </summary>
    [EnumValueData(Name = "ContractLengthPeriod", KeyValue = "ContractLengthPeriod")]
    ContractLengthPeriod,

    [EnumValueData(Name = "VesModuleAssociationType", KeyValue = "VesModuleAssociationType")]
    VesModuleAssociationType,

    [EnumValueData(Name = "LPGFuelType", KeyValue = "LPGFuelType")]
    LPGFuelType,
    /// <summary>
    /// This attribute sits above the blank line but still applies to BunkerFuelType, since blank
    /// lines do not separate an attribute from its member.
    /// </summary>
    [EnumValueData(Name = "BunkerFuelType", KeyValue = "BunkerFuelType")]

    BunkerFuelType,
    [EnumValueData(Name = "InsuranceClaimDamageRptAttendingUser", KeyValue = "InsuranceClaimDamageRptAttendingUser")]
    InsuranceClaimDamageRptAttendingUser,
    
    /// <summary>
    /// ContractFrequency is 32; writing Name= without spaces changes nothing.
    /// RollingPOContractFrequency (79) is a separate member.
    /// </summary>
    [EnumValueData(Name="ContractFrequency", KeyValue = "ContractFrequency")]
    ContractFrequency,

    /// <summary>
    /// The KeyValue keeps the spelling "ICECLass" exactly as the member name does; matching against
    /// stored keys is by this exact text.
    /// </summary>
    [EnumValueData(Name = "VesselICECLassType", KeyValue = "VesselICECLassType")]
    VesselICECLassType,

    [EnumValueData(Name = "SFOCType", KeyValue = "SFOCType")]
    SFOCType,
    
    [EnumValueData(Name = "VoyageDigitalVerificationEventTypeAttributeDetail", KeyValue = "VoyageDigitalVerificationEventTypeAttributeDetail")]
    VoyageDigitalVerificationEventTypeAttributeDetail,

    [EnumValueData(Name = "DocumentManagerFileStatus", KeyValue = "DocumentManagerFileStatus")]
    DocumentManagerFileStatus,

    [EnumValueData(Name = "DocumentManagerFileCriticality", KeyValue = "DocumentManagerFileCriticality")]
    DocumentManagerFileCriticality,

    /// <summary>
    /// ResponsibilitySource (38) shares its name with the ResponsibilitySource enum in this
    /// namespace, so code outside this enum must qualify it; CorrectiveActionResponsibilitySource
    /// (65) and Responsibility (78) are separate members.
    /// </summary>
    [EnumValueData(Name = "ResponsibilitySource", KeyValue = "ResponsibilitySource")]
    ResponsibilitySource,

    [EnumValueData(Name = "CatalogSystemArea", KeyValue = "CatalogSystemArea")]
    CatalogSystemArea,

    [EnumValueData(Name = "RequisitionSystemArea", KeyValue = "RequisitionSystemArea")]
    RequisitionSystemArea,
    /// <summary>
    /// Declared directly after RequisitionSystemArea, so its integer value is one higher than that
    /// member's.
    /// </summary>
    [EnumValueData(Name = "CIIReferenceType", KeyValue = "CIIReferenceType")]
    CIIReferenceType,

    [EnumValueData(Name = "MainEngineFuelConsumerClass", KeyValue = "MainEngineFuelConsumerClass")]
    MainEngineFuelConsumerClass,

    [EnumValueData(Name = "AuxiliaryEngineFuelConsumerClass", KeyValue = "AuxiliaryEngineFuelConsumerClass")]
    AuxiliaryEngineFuelConsumerClass,

    [EnumValueData(Name = "AuxiliaryBoilerFuelConsumerClass", KeyValue = "AuxiliaryBoilerFuelConsumerClass")]
    AuxiliaryBoilerFuelConsumerClass,

    [EnumValueData(Name = "MainEngineMethod", KeyValue = "MainEngineMethod")]
    MainEngineMethod,

    [EnumValueData(Name = "AuxiliaryEngineMethod", KeyValue = "AuxiliaryEngineMethod")]
    AuxiliaryEngineMethod,

    [EnumValueData(Name = "AuxiliaryBoilerMethod", KeyValue = "AuxiliaryBoilerMethod")]
    AuxiliaryBoilerMethod,

    [EnumValueData(Name = "InertGasMethod", KeyValue = "InertGasMethod")]
    InertGasMethod,

     /// <summary>
     /// The attributes here are indented differently from the rest, but they still bind to the
     /// member that follows.
     /// </summary>
     [EnumValueData(Name = "IncineratorMethod", KeyValue = "IncineratorMethod")]
    IncineratorMethod,
     /// <summary>
     /// SystemType is 50; CatalogSystemArea (39), RequisitionSystemArea (40) and
     /// ConsumableSystemArea (62) are separate members.
     /// </summary>
     [EnumValueData(Name = "SystemType", KeyValue = "SystemType")]
     SystemType,
     [EnumValueData(Name = "CriticalSpareComponentReportLabel", KeyValue = "CriticalSpareComponentReportLabel")]
     CriticalSpareComponentReportLabel,
    [EnumValueData(Name = "EnableDelayTrack", KeyValue = "EnableDelayTrack")]
    EnableDelayTrack,

    [EnumValueData(Name = "MandatoryEtaEtc", KeyValue = "MandatoryEtaEtc")]
    MandatoryEtaEtc,

    /// <summary>
    /// WeeklyMinutesReportLabel is 54; WeeklyMinutesManager (88) is a separate member.
    /// </summary>
    [EnumValueData(Name = "WeeklyMinutesReportLabel", KeyValue = "WeeklyMinutesReportLabel")]
    WeeklyMinutesReportLabel,

    [EnumValueData(Name = "DocManRestrictedUploadFileType", KeyValue = "DocManRestrictedUploadFileType")]
    DocManRestrictedUploadFileType,

    [EnumValueData(Name = "AlertStatus", KeyValue = "AlertStatus")]
    AlertStatus,

    /// <summary>
    /// AlertPriority is 57, the last value taken from declaration order; AlertStatus above it is
    /// 56.
    /// </summary>
    [EnumValueData(Name = "AlertPriority", KeyValue = "AlertPriority")]
    AlertPriority,
    /// <summary>
    /// From here each member sets its own number and has no EnumValueData, so it declares no Name
    /// or KeyValue. These values stay put when members above are inserted, but an inserted member
    /// can still land on one of them.
    /// </summary>
    AlertPendingAcknowledgements = 58,
    AntiVirusSoftware = 59,
    Antivirus = 60,
    ClassSocieties = 61,
    ConsumableSystemArea = 62,
    Contract = 63,
    ContractLength = 64,
    CorrectiveActionResponsibilitySource = 65,
    DefaultUserDefinedListSource = 66,
    DefectResponsibilities = 67,
    DryDockType = 68,
    EngineLogBookTestCategories = 69,
    FrequencyPO = 70,
    GLOBALSETTINGS = 71,
    InspectionType = 72,
    InvoiceType = 73,
    /// <summary>
    /// MaintenanceType (74) shares its name with the MaintenanceType enum in this namespace, so
    /// outside this enum the bare name means the type.
    /// </summary>
    MaintenanceType = 74,
    PPAStaffType = 75,
    QuestionLibraryListValueColor = 76,
    Reporting_Report = 77,
    Responsibility = 78,
    RollingPOContractFrequency = 79,
    TankLoMercuryGrade = 80,
    UserListColorScheme = 81,
    VESSEL_DEVICE = 82,
    VesselAllAttributes = 83,
    VesselOperationalIndexRating = 84,
    VesselStatus = 85,
    VesselType = 86,
    VlkCrewCompanyType = 87,
    WeeklyMinutesManager = 88,
    vessel_channelindcode = 89,
    /// <summary>
    /// The highest value is 90; a member appended below with no number gets 91, so it collides with
    /// nothing.
    /// </summary>
    vessel_gobvarientcode = 90,
}
