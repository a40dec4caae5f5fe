/*
 * Inspection maintainer attribute names, valued 0 to 20 by declaration order, so inserting a
 * member shifts every later value. AnswerType (13) and AnswerTypes (14) differ by one letter and
 * are separate members.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum InspectionMaintainerAttribute
    {
        DetentionStatus,
        InspectionRequiredDateType,
        Findingcategory,
        MonitorInspectionCategory,
        CargoType,
        DISTINCT_CATEGORY_ATTRIBUTE,
        DISTINCT_SUB_CATEGORY_ATTRIBUTE,
        InspectionIALCategory,
        InspectionIALSubCategory,
        QualityManagementCategory,
        QualityManagementSubCategory,
        SubSectionAttribute,
        AlertMaintainerQuestionLibrary,
        AnswerType,
        AnswerTypes,
        CorrectiveActionType,
        Department,
        INSPECTIONS,
        ScreeningReasons,
        SireVesselType,
        InspectionFindingSubCategoryType,
    }
}
