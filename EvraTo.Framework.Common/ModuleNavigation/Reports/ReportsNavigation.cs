using System.Collections.Generic;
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
        public void NavigateCustomView(string navigationModuleName, string navigationViewName, string navigationParameterJson, EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView(navigationModuleName, navigationViewName, navigationParameterJson, navigationContext);
        }

        /// <inheritdoc />
        public void NavigateReport(string reportId, EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Reports", "ReportView", navigationContext, new Dictionary<string, object> { { "Id", reportId } });
        }

        /// <inheritdoc />
        public void NavigateToModuleSummary(string text, System.Collections.Generic.Dictionary<string, object> parent, EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Reports", "ModuleSummaryView", text, parent, navigationContext);
        }
    }
}
