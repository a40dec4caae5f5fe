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
            Navigate("AddCountriesDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAddEditPortActivity(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("AddEditPortActivityDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAddPortsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("AddPortsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCrewLineupList(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PortPlanning.PortPlanningStartParameter parameter)
        {
            Navigate("LineupCrewListView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditPortActivity(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("EditPortActivityDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateLoadSearchTemplatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("LoadSearchTemplatesView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateOverviewSeachDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("OverviewSearchDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigatePortPlanning(System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("PortPlanningStartView", items);
        }

        /// <inheritdoc />
        public void NavigatePortPlanningOverviewFromPositionList(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("PortPlanningOverviewView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateSelectPortDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("SelectPortDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateViewPortDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("ViewSelectedPortsView", navigationContext, items);
        }
    }
}
