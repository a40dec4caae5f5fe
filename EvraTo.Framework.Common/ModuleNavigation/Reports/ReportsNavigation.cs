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
        public void NavigateCustomView(string text, string text2, string text3, EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView(text, text2, text3, navigationContext);
        }

        /// <inheritdoc />
        public void NavigateReport(string text, EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Reports", "ReportView", navigationContext, new Dictionary<string, object> { { "Id", text } });
        }

        /// <inheritdoc />
        public void NavigateToModuleSummary(string text, System.Collections.Generic.Dictionary<string, object> items, EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Reports", "ModuleSummaryView", text, items, navigationContext);
        }
    }
}
