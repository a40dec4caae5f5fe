/*
 * Registers the Configuration module with the framework: GetModuleInfo supplies its name, a
 * resource-keyed geometry icon and a false flag, and RegisterViews registers MainView under the
 * names Configuration and ConfigurationStartView.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Configuration.View;

namespace EvraTo.Framework.Configuration
{
    public class ModuleInit : BaseModuleInit
    {
        protected override ModuleInfo GetModuleInfo()
        {
            return new ModuleInfo("Configuration", new ResourceIcon("ConfigurationGeometry"), false);
        }

        public override void RegisterViews(IModuleService moduleService)
        {
            moduleService.RegisterView<MainView>("Configuration", "ConfigurationStartView");
        }
    }
}
