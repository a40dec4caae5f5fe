namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum SearchFleetRequestType
    {
        FleetCode,
        ShipsureChartHeaders,
        Vessels,
    }
}
