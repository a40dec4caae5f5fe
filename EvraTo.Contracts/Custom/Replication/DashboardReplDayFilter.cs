/*
 * Offers six day-window options, numbered 0 to 5 in declaration order.
 */
namespace EvraTo.Contracts.Custom.Replication
{
    public enum DashboardReplDayFilter
    {
        ForLast24HoursOnly,
        Within120Hours,
        Within48Hours,
        In120Hours,
        In24Hours,
        In48Hours,
    }
}
