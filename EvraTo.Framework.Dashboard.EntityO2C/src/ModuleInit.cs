/*
 * Registers the EntityO2C dashboard with the host framework. GetModuleInfo describes the module as
 * "EntityO2CDashboard" with an icon looked up by resource key. RegisterViews pairs the start view
 * with its view model under that same module name.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.EntityO2C.ViewModel;
using EvraTo.Framework.Dashboard.EntityO2C.View;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;

namespace EvraTo.Framework.Dashboard.EntityO2C
{
    public class ModuleInit : BaseModuleInit
    {
        protected override ModuleInfo GetModuleInfo()
        {
            return new ModuleInfo("EntityO2CDashboard", new ResourceIcon("FinanceGeometry"), false);
        }

        public override void RegisterViews(IModuleService moduleService)
        {
            // The first argument repeats the module name from GetModuleInfo, and the second names
            // the start view.
            moduleService.RegisterView<EntityO2CDashboardStartView, EntityO2CDashboardStartViewModel>("EntityO2CDashboard", "EntityO2CDashboardStartView");
        }
    }
}
