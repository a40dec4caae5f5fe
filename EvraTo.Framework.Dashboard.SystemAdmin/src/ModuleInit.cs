/*
 * Describes the system admin dashboard module to the framework and registers its one start view,
 * paired with its view model, through the module service.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.SystemAdmin.View;
using EvraTo.Framework.Dashboard.SystemAdmin.ViewModel;

namespace EvraTo.Framework.Dashboard.SystemAdmin
{
    public class ModuleInit : BaseModuleInit
    {
        protected override ModuleInfo GetModuleInfo()
        {
            return new ModuleInfo("SystemAdminDashboard", new ResourceIcon("FinanceGeometry"), false);
        }

        public override void RegisterViews(IModuleService moduleService)
        {
            // The first string repeats the module name from GetModuleInfo, so the two should
            // change together.
            moduleService.RegisterView<SystemAdminDashboardStartView, SystemAdminDashboardStartViewModel>("SystemAdminDashboard", "SystemAdminDashboardStartView");
        }
    }
}
