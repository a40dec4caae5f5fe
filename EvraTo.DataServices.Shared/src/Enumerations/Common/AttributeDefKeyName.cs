/*
 * Names attribute definitions by key: members 0 to 39 each carry a display Name and a KeyValue,
 * while 40 to 48 have explicit values only. KeyValue strings follow no single style. Some match
 * the member name, some are upper case with underscores (PLAN_RESTRICT_TYPE) and some are
 * shortened (TNStatus), so a key cannot be built from the member name and must be read from the
 * attribute.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum AttributeDefKeyName
    {
        /// <summary>
        /// The key is spelled AccessorryWork, which differs from the member AccessoryWork, so text
        /// matched against the key must use that spelling exactly.
        /// </summary>
        [EnumValueData(Name = "Accessory Work", KeyValue = "AccessorryWork")]
        AccessoryWork = 0,
        /// <summary>
        /// AppliedToEquipment has the shorter display Name Applied To, so Name and KeyValue are not
        /// interchangeable here.
        /// </summary>
        [EnumValueData(Name = "Applied To", KeyValue = "AppliedToEquipment")]
        AppliedToEquipment = 1,
        [EnumValueData(Name = "Possible Fuel Types", KeyValue = "PossibleFuelTypes")]
        PossibleFuelTypes = 2,
        [EnumValueData(Name = "Method Type", KeyValue = "MethodType")]
        MethodType = 3,
        [EnumValueData(Name = "Density Method", KeyValue = "DensityMethod")]
        DensityMethod = 4,
        [EnumValueData(Name = "Appraisal Officer", KeyValue = "AppraisalOfficer")]
        AppraisalOfficer = 5,
        [EnumValueData(Name = "Appraisal Rating", KeyValue = "AppraisalRating")]
        AppraisalRating = 6,
        [EnumValueData(Name = "Medical Disability", KeyValue = "MedicalDisability")]
        MedicalDisability = 7,
        [EnumValueData(Name = "Medical Case Status", KeyValue = "MedicalCaseStatus")]
        MedicalCaseStatus = 8,
        /// <summary>
        /// From here some keys switch to upper case with underscores; PlanRestrictType maps to
        /// PLAN_RESTRICT_TYPE, not to PlanRestrictType.
        /// </summary>
        [EnumValueData(Name = "Plan Restrict Type", KeyValue = "PLAN_RESTRICT_TYPE")]
        PlanRestrictType = 9,
        [EnumValueData(Name = "SFC Type", KeyValue = "SFC_TYPE")]
        SFCType = 10,
        /// <summary>
        /// The Name here is the member name with no spaces, unlike most entries.
        /// </summary>
        [EnumValueData(Name = "CrewRequirementSubStatus", KeyValue = "CrewRequirementSubStatus")]
        CrewRequirementSubStatus = 11,
        /// <summary>
        /// AirportType also uses the underscore form AIRPORT_TYPE.
        /// </summary>
        [EnumValueData(Name = "Airport Type", KeyValue = "AIRPORT_TYPE")]
        AirportType = 12,
        [EnumValueData(Name = "Crew Debriefing Answer Type", KeyValue = "CrewDebriefingAnswerType")]
        CrewDebriefingAnswerType = 13,
        [EnumValueData(Name = "POEA Contract Nationality", KeyValue = "POEAContractNationality")]
        POEAContractNationality = 14,
        [EnumValueData(Name = "Seniority Pay Type", KeyValue = "SeniorityPayType")]
        SeniorityPayType = 15,
        [EnumValueData(Name = "Crew Allotment Bank Code Type 1", KeyValue = "CrewAllotmentBankCodeType1")]
        CrewAllotmentBankCodeType1 = 16,
        [EnumValueData(Name = "Crew Allotment Bank Code Type 2", KeyValue = "CrewAllotmentBankCodeType2")]
        CrewAllotmentBankCodeType2 = 17,
        [EnumValueData(Name = "Crew STL Status", KeyValue = "CrewSTLStatus")]
        CrewSTLStatus = 18,
        [EnumValueData(Name = "Crew DocMaster Archived Method", KeyValue = "CrewDocMasterArchivedMethod")]
        CrewDocMasterArchivedMethod = 19,
        [EnumValueData(Name = "On Shore Briefing Type", KeyValue = "OnShoreBriefingType")]
        OnShoreBriefingType = 20,
        [EnumValueData(Name = "Crew Interview Outcome", KeyValue = "CrewInterviewOutcome")]
        CrewInterviewOutcome = 21,
        [EnumValueData(Name = "Generic Hazard Level", KeyValue = "GenericHazardLevel")]
        GenericHazardLevel = 22,
        [EnumValueData(Name = "LMS Notification 1", KeyValue = "LMSNotification1")]
        LMSNotification1 = 23,
        [EnumValueData(Name = "LMS Notification 2", KeyValue = "LMSNotification2")]
        LMSNotification2 = 24,
        [EnumValueData(Name = "Crew Rank Industry Type", KeyValue = "CrewRankIndustryType")]
        CrewRankIndustryType = 25,
        [EnumValueData(Name = "DWT Range", KeyValue = "DWTRange")]
        DWTRange = 26,
        [EnumValueData(Name = "Vessel TORVALIX Approvers Role Template", KeyValue = "VesselTorvalixApproversRoleTemplate")]
        VesselTorvalixApproversRoleTemplate = 27,
        /// <summary>
        /// The key PMOS_DOC_ID for PmosDocId keeps the underscore form, while the Name spells out
        /// the whole phrase.
        /// </summary>
        [EnumValueData(Name = "Pre-Mobilisation Orientation Seminar DOC_ID", KeyValue = "PMOS_DOC_ID")]
        PmosDocId = 28,
        [EnumValueData(Name = "Travel Booking Status", KeyValue = "TravelBookingStatus")]
        TravelBookingStatus = 29,
        [EnumValueData(Name = "Travel Provider", KeyValue = "TravelProvider")]
        TravelProvider = 30,
        [EnumValueData(Name = "Travel Segment", KeyValue = "TravelSegment")]
        TravelSegment = 31,
        [EnumValueData(Name = "Travel Type", KeyValue = "TravelType")]
        TravelType = 32,
        [EnumValueData(Name = "Lordania Vessel Short Code", KeyValue = "LordaniaVesselShortCode")]
        LordaniaVesselShortCode = 33,
        /// <summary>
        /// CentralisedRequestStatus and CentralisedRequestType use the shortened Req in their keys,
        /// so key and member differ.
        /// </summary>
        [EnumValueData(Name = "Centralised Request Status", KeyValue = "CentralisedReqStatus")]
        CentralisedRequestStatus = 34,
        [EnumValueData(Name = "Centralised Request Type", KeyValue = "CentralisedReqType")]
        CentralisedRequestType = 35,
        [EnumValueData(Name = "Crew Briefing Attendance Type", KeyValue = "CrewBriefingAttendanceType")]
        CrewBriefingAttendanceType = 36,
        /// <summary>
        /// Training Need members use the TN prefix in their keys: TNDeliveryMode and TNStatus.
        /// </summary>
        [EnumValueData(Name = "Training Need DeliveryMode", KeyValue = "TNDeliveryMode")]
        TrainingNeedDeliveryMode = 37,
        [EnumValueData(Name = "Training Need Status", KeyValue = "TNStatus")]
        TrainingNeedStatus = 38,
        /// <summary>
        /// CrewCadetStudyStage keeps the Crew prefix in both member and key, while its Name drops
        /// it.
        /// </summary>
        [EnumValueData(Name = "Cadet Study Stage", KeyValue = "CrewCadetStudyStage")]
        CrewCadetStudyStage = 39,
        /// <summary>
        /// Members from here on carry no EnumValueData, so values 40 to 48 have no Name or KeyValue
        /// attribute to read.
        /// </summary>
        ApplicableSourceCategory = 40,
        /// <summary>
        /// CrewDocArchivedMethod (41) is a distinct value from CrewDocMasterArchivedMethod (19).
        /// </summary>
        CrewDocArchivedMethod = 41,
        Density = 42,
        Fuel = 43,
        GlobalConstraint = 44,
        IndustryType = 45,
        Methodology = 46,
        MonitoringMethod = 47,
        EumrvFuelMethod = 48,
    }
}
