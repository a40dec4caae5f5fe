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
        void NavigateCustomView(string text, string text2, string text3, EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateReport stands for.
        /// </summary>
        void NavigateReport(string text, EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateToModuleSummary stands for.
        /// </summary>
        void NavigateToModuleSummary(string text, System.Collections.Generic.Dictionary<string, object> items, EvraTo.Framework.Common.Services.INavigationContext navigationContext);
    }
}
