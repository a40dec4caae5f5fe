namespace EvraTo.Framework.Common.ModuleNavigation.WeeklyMinutes
{
    /// <summary>
    /// Opens the views of the WeeklyMinutes area.
    /// </summary>
    public interface IWeeklyMinutesNavigation
    {
        /// <summary>
        /// Opens the view NavigateAuditLogs stands for.
        /// </summary>
        void NavigateAuditLogs(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, string weeklyMinutesId);
    }
}
