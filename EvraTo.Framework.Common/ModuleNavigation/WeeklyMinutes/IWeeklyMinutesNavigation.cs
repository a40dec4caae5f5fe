namespace EvraTo.Framework.Common.ModuleNavigation.WeeklyMinutes
{
    /// <summary>
    /// Opens the views of the WeeklyMinutes area.
    /// </summary>
    public interface IWeeklyMinutesNavigation
    {

    }
}
