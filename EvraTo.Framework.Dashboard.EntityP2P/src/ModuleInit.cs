/*
 * Registers the entity P2P dashboard module with the host. GetModuleInfo supplies the module's
 * key, an icon resource and a flag. RegisterViews pairs the start view with its view model under
 * the same module path.
 */
using EvraTo.Framework.Common.ViewModel;
using Unity;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Dashboard.EntityP2P.ViewModel;
using EvraTo.Framework.Dashboard.EntityP2P.View;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.ViewModel.BaseViewModel;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.Dashboard.EntityP2P
{
    public class ModuleInit : BaseModuleInit
    {
        #region module init

        protected override ModuleInfo GetModuleInfo()
        {
            return new ModuleInfo("EntityP2PDashboard", new ResourceIcon("FinanceGeometry"), false);
        }

        public override void RegisterViews(IModuleService moduleService)
        {
            // The module path repeats the key given in GetModuleInfo, so the start view is filed
            // under this module.
            moduleService.RegisterView<EntityP2PDashboardStartView, EntityP2PDashboardStartViewModel>(modulePath: "EntityP2PDashboard", viewName: "EntityP2PDashboardStartView");
        }
        #endregion
    }
}
