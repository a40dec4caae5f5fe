/*
 * Registers this module with the framework by supplying its descriptor and by mapping three views
 * to their view models, all under one module key.
 */
namespace EvraTo.Framework.OperationalRiskAnalyzer
{
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.OperationalRiskAnalyzer.View.Start;
    using EvraTo.Framework.OperationalRiskAnalyzer.ViewModel.Start;

    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// Gets the module information.
        /// </summary>
        protected override ModuleInfo GetModuleInfo()
        {
            // The key here is the same string passed as the first argument to every RegisterView
            // call below, and the icon is found by its resource name.
            return new ModuleInfo("OperationalRiskAnalyzer", new ResourceIcon("OperationalRiskAnalyzerGeometry"), false);
        }

        /// <summary>
        /// Registers all the views.
        /// </summary>
        /// <param name="moduleService">The module service.</param>
        public override void RegisterViews(IModuleService moduleService)
        {
            // Each call pairs a view type with its view-model type and names the pair with the
            // view's own class name.
            moduleService.RegisterView<OperationalRiskAnalyzerStartView, OperationalRiskAnalyzerStartViewModel>("OperationalRiskAnalyzer", "OperationalRiskAnalyzerStartView");
            moduleService.RegisterView<UpcomingPortDetailView, UpcomingPortDetailViewModel>("OperationalRiskAnalyzer", "UpcomingPortDetailView");
            moduleService.RegisterView<ClientUnderfundingView, ClientUnderfundingViewModel>("OperationalRiskAnalyzer", "ClientUnderfundingView");
        }
    }
}
