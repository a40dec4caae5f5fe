namespace EvraTo.DataServices.Shared.Enumerations.Vessel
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
