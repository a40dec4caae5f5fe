/*
 * A tab labelled "AUDIT LOGS" that only passes the navigation context and fixed settings to its
 * base tab.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.MapAuthorities
{
    public class AuditLogsTabViewModel : TabItemViewModel
    {
        public AuditLogsTabViewModel(INavigationContext navigationContext) : base(navigationContext, "AUDIT LOGS", true, true)
        {
        }
    }
}
