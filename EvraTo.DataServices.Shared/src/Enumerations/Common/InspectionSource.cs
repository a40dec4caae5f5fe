/*
 * Sources of inspection lists; MonitorInspectionCategory is 0, the default.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum InspectionSource
    {
        MonitorInspectionCategory,
        MonitorInspectionCategoryRank,
        OmvScreeningReasons,
    }
}
