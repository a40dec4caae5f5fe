/*
 * Lists performance point names; values run 0 to 5 in declaration order, so reordering members
 * changes them.
 */
namespace EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV
{
    public enum EUMRVPerformancePoints
    {
        THIRTY_PERCENT_PERFORMANCE_DETAILS,
        Anchorage,
        NA,
        OtherActivities,
        SEVENTY_FIVE_PERCENT_PERFORMANCE_DETAILS,
        Voyage,
    }
}
