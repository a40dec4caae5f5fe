namespace EvraTo.Framework.Common.ModuleNavigation.Reports
{
    /// <summary>
    /// Opens the views of the Reports area.
    /// </summary>
    public interface IReportsNavigation
    {
        /// <summary>
        /// Opens the view NavigateToModuleSummary stands for.
        /// </summary>
        void NavigateToModuleSummary(string text, System.Collections.Generic.Dictionary<string, object> items, EvraTo.Framework.Common.Services.INavigationContext navigationContext);
    }
}
