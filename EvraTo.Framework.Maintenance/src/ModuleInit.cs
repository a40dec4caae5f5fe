/*
 * Tells the shared module base how to present the Maintenance module through its name and icon,
 * and registers MaintenanceStartView with the module service.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.Maintenance
{
    public class ModuleInit : BaseModuleInit
    {
        protected override ModuleInfo GetModuleInfo()
        {
            // The icon key matches the one MaintenanceMainViewModel passes to its base.
            return new ModuleInfo("Maintenance", new ResourceIcon("MaintenanceGeometry"), false);
        }

        public override void RegisterViews(IModuleService moduleService)
        {
            moduleService.RegisterView<Maintenance.View.MaintenanceStartView>("Maintenance", "MaintenanceStartView");
        }

    }
}
