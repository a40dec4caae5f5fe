using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.Reports
{
    /// <summary>
    /// The navigation of the Reports area: each method opens the registered view its name stands for.
    /// </summary>
    public class ReportsNavigation : BaseModuleNavigation, IReportsNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public ReportsNavigation(IModuleService moduleService)
            : base("Reports", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateToModuleSummary(string text, System.Collections.Generic.Dictionary<string, object> items, EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateToModuleSummary), text, items, navigationContext);
        }
    }
}
