using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.WeeklyMinutes
{
    /// <summary>
    /// The navigation of the WeeklyMinutes area: each method opens the registered view its name stands for.
    /// </summary>
    public class WeeklyMinutesNavigation : BaseModuleNavigation, IWeeklyMinutesNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public WeeklyMinutesNavigation(IModuleService moduleService)
            : base("WeeklyMinutes", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateAuditLogs(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, string weeklyMinutesId)
        {
            NavigateToView("Weekly Minutes or Handover Notes", "WeeklyMinutesAuditLogsDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "WeeklyMinutesId", weeklyMinutesId } });
        }
    }
}
