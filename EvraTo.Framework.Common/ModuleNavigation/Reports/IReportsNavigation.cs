namespace EvraTo.Framework.Common.ModuleNavigation.Reports
{
    /// <summary>
    /// Opens the views of the Reports area.
    /// </summary>
    public interface IReportsNavigation
    {
        /// <summary>
        /// Opens the view NavigateCustomView stands for.
        /// </summary>
        void NavigateCustomView(string navigationModuleName, string navigationViewName, string navigationParameterJson, EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateReport stands for.
        /// </summary>
        void NavigateReport(string reportId, EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateToModuleSummary stands for.
        /// </summary>
        void NavigateToModuleSummary(string text, System.Collections.Generic.Dictionary<string, object> parent, EvraTo.Framework.Common.Services.INavigationContext navigationContext);
    }
}
