/*
 * Month is the only interval and, as 0, also the default.
 */
namespace EvraTo.Contracts.Search.PlannedMaintenance
{
    public enum DateIntervalEnums
    {
        Month,
    }
}
