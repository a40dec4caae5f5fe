using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.PortPlanning
{
    /// <summary>
    /// The navigation of the PortPlanning area: each method opens the registered view its name stands for.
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
            Navigate(nameof(NavigateAddCountriesDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAddEditPortActivity(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateAddEditPortActivity), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAddPortsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateAddPortsDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCrewLineupList(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PortPlanning.PortPlanningStartParameter parameter)
        {
            Navigate(nameof(NavigateCrewLineupList), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditPortActivity(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateEditPortActivity), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateLoadSearchTemplatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateLoadSearchTemplatesDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateOverviewSeachDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateOverviewSeachDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigatePortPlanning(System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigatePortPlanning), items);
        }

        /// <inheritdoc />
        public void NavigatePortPlanningOverviewFromPositionList(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigatePortPlanningOverviewFromPositionList), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateSelectPortDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateSelectPortDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateViewPortDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateViewPortDialog), navigationContext, items);
        }
    }
}
