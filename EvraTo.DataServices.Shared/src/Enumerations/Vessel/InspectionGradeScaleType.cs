/*
 * GENERAL (0) and General (2) differ only by case and are distinct members.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum InspectionGradeScaleType
    {
        GENERAL,
        GST,
        General,
        PERFORMANCE,
        PST,
    }
}
