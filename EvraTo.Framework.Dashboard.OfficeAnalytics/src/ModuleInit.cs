using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.OfficeAnalytics.View;
using EvraTo.Framework.Dashboard.OfficeAnalytics.ViewModel;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics
{
    /// <summary>
    /// Module initialization Class.
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// The navigation key returned here must match the key passed to RegisterView below, or the
        /// start view is registered under a key the left panel never navigates to.
        /// </summary>
        protected override ModuleInfo GetModuleInfo()
        {
            //"OfficeAnalyticsDashboard" is main navigation key, and appears at left panel. Each module must have unique navigation key
            return new ModuleInfo("OfficeAnalyticsDashboard", new ResourceIcon("FinanceGeometry"), false);
        }

        /// <summary>
        /// Registering start view, when module gets initialized
        /// </summary>
        /// <param name="moduleService">Allows to register services design for modules and also Provides access to the NavigationService.</param>
        public override void RegisterViews(IModuleService moduleService)
        {
            //Register Start view
            moduleService.RegisterView<StartView, StartViewModel>("OfficeAnalyticsDashboard", "StartView");
        }
    }
}
