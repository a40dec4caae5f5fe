using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.RiskManager
{
    /// <summary>
    /// The navigation of the RiskManager area: each method opens the registered view its name stands for.
    /// </summary>
    public class RiskManagerNavigation : BaseModuleNavigation, IRiskManagerNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public RiskManagerNavigation(IModuleService moduleService)
            : base("RiskManager", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigationRiskManagerBrowseAddEditHazard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object value, object value2, object value3, string text2)
        {
            NavigateToView("RiskManager", "RiskManagerBrowseAddEditHazardView", navigationContext, vesselId, value, value2, value3, text2);
        }
    }
}
