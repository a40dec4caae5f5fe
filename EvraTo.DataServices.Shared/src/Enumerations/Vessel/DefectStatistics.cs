/*
 * One defect statistic, ApprovedTotal, which is also the default value of zero.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum DefectStatistics
    {
        ApprovedTotal,
    }
}
