using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.OperationalRiskAnalyzer
{
    /// <summary>
    /// The navigation of the OperationalRiskAnalyzer area: each method opens the registered view its name stands for.
    /// </summary>
    public class OperationalRiskAnalyzerNavigation : BaseModuleNavigation, IOperationalRiskAnalyzerNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public OperationalRiskAnalyzerNavigation(IModuleService moduleService)
            : base("OperationalRiskAnalyzer", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateClientUnderfundingDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string coyId)
        {
            NavigateToView("OperationalRiskAnalyzer", "ClientUnderfundingView", navigationContext, coyId);
        }

        /// <inheritdoc />
        public void NavigateOperationalRiskAnalyzerStartView()
        {
            NavigateToView("OperationalRiskAnalyzer", "OperationalRiskAnalyzerStartView");
        }

        /// <inheritdoc />
        public void NavigateUpcomingPortDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            NavigateToView("OperationalRiskAnalyzer", "UpcomingPortDetailView", navigationContext, vesselId);
        }
    }
}
