/*
 * Plugs the senior-manager dashboard into the host module framework. GetModuleInfo describes the
 * module by a name string and an icon resource key, and RegisterViews binds the start view to its
 * view model under that same name.
 */
using System.Windows;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Dashboard.EntitySeniorManager.View;
using EvraTo.Framework.Dashboard.EntitySeniorManager.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Dashboard.EntitySeniorManager
{
    public class ModuleInit : BaseModuleInit
    {
        protected override ModuleInfo GetModuleInfo()
        {
            // The icon is looked up by resource key rather than built here, and the third argument
            // is passed as false.
            return new ModuleInfo("EntitySeniorManagementDashboard", new ResourceIcon("FinanceGeometry"), false);
        }

        public override void RegisterViews(IModuleService moduleService)
        {
            // Pairs the view type with its view model type. The first string repeats the module
            // name from GetModuleInfo, and the second is the view's own key.
            moduleService.RegisterView<EntitySeniorMgmtStartView, EntitySeniorMgmtStartViewModel>("EntitySeniorManagementDashboard", "EntitySeniorMgmtStartView");
        }
    }
}
