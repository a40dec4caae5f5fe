namespace EvraTo.Framework.Common.ModuleNavigation.PortPlanning
{
    /// <summary>
    /// Opens the views of the PortPlanning area.
    /// </summary>
    public interface IPortPlanningNavigation
    {
        /// <summary>
        /// Opens the view NavigateAddCountriesDialog stands for.
        /// </summary>
        void NavigateAddCountriesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateAddEditPortActivity stands for.
        /// </summary>
        void NavigateAddEditPortActivity(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateAddPortsDialog stands for.
        /// </summary>
        void NavigateAddPortsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateCrewLineupList stands for.
        /// </summary>
        void NavigateCrewLineupList(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PortPlanning.PortPlanningStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateEditPortActivity stands for.
        /// </summary>
        void NavigateEditPortActivity(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateLoadSearchTemplatesDialog stands for.
        /// </summary>
        void NavigateLoadSearchTemplatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateOverviewSeachDialog stands for.
        /// </summary>
        void NavigateOverviewSeachDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigatePortPlanning stands for.
        /// </summary>
        void NavigatePortPlanning(System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigatePortPlanningOverviewFromPositionList stands for.
        /// </summary>
        void NavigatePortPlanningOverviewFromPositionList(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateSelectPortDialog stands for.
        /// </summary>
        void NavigateSelectPortDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateViewPortDialog stands for.
        /// </summary>
        void NavigateViewPortDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);
    }
}
