namespace EvraTo.Framework.Common.ModuleNavigation.OperationalRiskAnalyzer
{
    /// <summary>
    /// Opens the views of the OperationalRiskAnalyzer area.
    /// </summary>
    public interface IOperationalRiskAnalyzerNavigation
    {
        /// <summary>
        /// Opens the view NavigateClientUnderfundingDetail stands for.
        /// </summary>
        void NavigateClientUnderfundingDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string coyId);

        /// <summary>
        /// Opens the view NavigateOperationalRiskAnalyzerStartView stands for.
        /// </summary>
        void NavigateOperationalRiskAnalyzerStartView();

        /// <summary>
        /// Opens the view NavigateUpcomingPortDetail stands for.
        /// </summary>
        void NavigateUpcomingPortDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);
    }
}
