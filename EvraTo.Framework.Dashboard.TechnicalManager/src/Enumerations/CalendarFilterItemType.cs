/*
 * Four calendar filter periods, numbered 0 to 3 in the order declared.
 */
namespace EvraTo.Framework.Dashboard.TechnicalManager.Enumerations
{
    public enum CalendarFilterItemType
    {
        Daily,
        Weekly,
        BiWeekly,
        Monthly
    }
}
