using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.PortPlanning
{
    /// <summary>
    /// The navigation of the PortPlanning area: each method opens the registered view its name stands for, or the view it names
    /// where the method name and the view name differ.
    /// </summary>
    public class PortPlanningNavigation : BaseModuleNavigation, IPortPlanningNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public PortPlanningNavigation(IModuleService moduleService)
            : base("PortPlanning", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateAddCountriesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PortPlanning", "AddCountriesDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAddEditPortActivity(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PortPlanning", "AddEditPortActivityDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAddPortsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PortPlanning", "AddPortsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCrewLineupList(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PortPlanning.PortPlanningStartParameter parameter)
        {
            NavigateToView("PortPlanning", "LineupCrewListView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditPortActivity(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PortPlanning", "EditPortActivityDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateLoadSearchTemplatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PortPlanning", "LoadSearchTemplatesView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateOverviewSeachDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PortPlanning", "OverviewSearchDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigatePortPlanning(System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PortPlanning", "PortPlanningStartView", items);
        }

        /// <inheritdoc />
        public void NavigatePortPlanningOverviewFromPositionList(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PortPlanning", "PortPlanningOverviewView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateSelectPortDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PortPlanning", "SelectPortDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateViewPortDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("PortPlanning", "ViewSelectedPortsView", navigationContext, items);
        }
    }
}
