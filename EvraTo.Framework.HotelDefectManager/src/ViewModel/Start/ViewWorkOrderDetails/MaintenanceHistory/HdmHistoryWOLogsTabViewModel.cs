/*
 * Builds a tab titled "LOGS" from a navigation context and the change-on-dirty flag, holding no
 * state of its own; the parameterless constructor uses the design context with that flag off.
 */
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ViewWorkOrderDetails.MaintenanceHistory
{
    public class HdmHistoryWOLogsTabViewModel : TabItemViewModel
    {
        public HdmHistoryWOLogsTabViewModel(INavigationContext context, bool changeTabOnDirty, string workOrderId)
            : base(context, "LOGS", changeTabOnDirty, false)
        {
        }

        public HdmHistoryWOLogsTabViewModel()
            : base(NavigationContext.DesignContext(), "LOGS", false)
        {
        }
    }
}
