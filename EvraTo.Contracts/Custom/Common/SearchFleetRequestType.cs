/*
 * Three search kinds, numbered 0, 1 and 2 in declaration order.
 */
namespace EvraTo.Contracts.Custom.Common
{
    public enum SearchFleetRequestType
    {
        FleetCode,
        ShipsureChartHeaders,
        Vessels,
    }
}
