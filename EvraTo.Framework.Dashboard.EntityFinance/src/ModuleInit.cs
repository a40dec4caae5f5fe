/*
 * Describes the EntityFinanceDashboard module and registers its start view, which pairs StartView
 * with StartViewModel under the name EntityFinanceDashboardStartView.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.Dashboard.EntityFinance
{
    public class ModuleInit : BaseModuleInit
    {
        protected override ModuleInfo GetModuleInfo()
        {
            return new ModuleInfo("EntityFinanceDashboard", new ResourceIcon("FinanceGeometry"), false);
        }

        public override void RegisterViews(IModuleService moduleService)
        {
            // Views are registered only when the service already returns a module under this name;
            // otherwise the call does nothing.
            if (moduleService.GetModule("EntityFinanceDashboard") != null)
            {
                // The HasView check stops a repeated call from registering the same view name
                // twice.
                if (!moduleService.HasView("EntityFinanceDashboard", "EntityFinanceDashboardStartView"))
                {
                    moduleService.RegisterView<View.StartView, ViewModel.StartViewModel>("EntityFinanceDashboard", "EntityFinanceDashboardStartView");
                }
            }
        }
    }
}
