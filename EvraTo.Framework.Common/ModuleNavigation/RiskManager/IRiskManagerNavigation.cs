namespace EvraTo.Framework.Common.ModuleNavigation.RiskManager
{
    /// <summary>
    /// Opens the views of the RiskManager area.
    /// </summary>
    public interface IRiskManagerNavigation
    {
        /// <summary>
        /// Opens the view NavigationRiskManagerBrowseAddEditHazard stands for.
        /// </summary>
        void NavigationRiskManagerBrowseAddEditHazard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object value, object value2, object value3, string text2);
    }
}
