/*
 * Log detail types numbered from 1, with keys GLAS00000001 to GLAS00000009 following the value for
 * the first nine members. The same GLAS strings are keys in other enums here, such as
 * CrewTrainingMatrixTemplateValueType and MobilisationChecklistStatus, so a key only has meaning
 * together with its enum type. DrillExcercise and MobilisationChecklistHeader carry no attribute
 * and no key.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CrewingLogDetailsType : int
    {
        [DataAttributes.EnumValueData(Name = "ComplianceSetup", KeyValue = "GLAS00000001")]
        ComplianceSetup = 1,

        [DataAttributes.EnumValueData(Name = "CrewRiskAssessmentVesselView", KeyValue = "GLAS00000002")]
        CrewRiskAssessmentVesselView = 2,

        [DataAttributes.EnumValueData(Name = "CrewMobilisationChecklist", KeyValue = "GLAS00000003")]
        CrewMobilisationChecklist = 3,

        [DataAttributes.EnumValueData(Name = "VesselPlanningConfiguration", KeyValue = "GLAS00000004")]
        VesselPlanningConfiguration = 4,

        [DataAttributes.EnumValueData(Name = "CRWPromotionHeader", KeyValue = "GLAS00000005")]
        CRWPromotionHeader = 5,

        [DataAttributes.EnumValueData(Name = "CRWRecruitmentTracking", KeyValue = "GLAS00000006")]
        CRWRecruitmentTracking = 6,

        [DataAttributes.EnumValueData(Name = "CRWCadetProgramDetails", KeyValue = "GLAS00000007")]
        CRWCadetProgramDetails = 7,

        [DataAttributes.EnumValueData(Name = "CRWLineups", KeyValue = "GLAS00000008")]
        CRWLineups = 8,

        [DataAttributes.EnumValueData(Name = "CRWOBAppraisal", KeyValue = "GLAS00000009")]
        CRWOBAppraisal = 9,
        DrillExcercise = 10,
        MobilisationChecklistHeader = 11,
    }
}
