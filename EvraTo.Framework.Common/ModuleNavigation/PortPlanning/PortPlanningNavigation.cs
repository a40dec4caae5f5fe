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
        public void NavigateAddCountriesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateAddCountriesDialog), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateAddEditPortActivity(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateAddEditPortActivity), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateAddPortsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateAddPortsDialog), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateCrewLineupList(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PortPlanning.PortPlanningStartParameter portPlanningStartParameter)
        {
            Navigate(nameof(NavigateCrewLineupList), navigationContext, portPlanningStartParameter);
        }

        /// <inheritdoc />
        public void NavigateEditPortActivity(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateEditPortActivity), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateLoadSearchTemplatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateLoadSearchTemplatesDialog), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateOverviewSeachDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateOverviewSeachDialog), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigatePortPlanning(System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigatePortPlanning), dictionary);
        }

        /// <inheritdoc />
        public void NavigateSelectPortDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateSelectPortDialog), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateViewPortDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateViewPortDialog), navigationContext, dictionary);
        }
    }
}
