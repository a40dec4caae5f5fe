/*
 * Declares the Settings module to the host. GetModuleInfo supplies its name, a resource icon and a
 * false flag. RegisterViews maps three view types to string keys under "Settings", so navigation
 * can find those views by key.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Settings.View;
using EvraTo.Framework.Settings.View.Vessel;
using EvraTo.Framework.Settings.ViewModel.Vessel;

namespace EvraTo.Framework.Settings
{
    public class ModuleInit : BaseModuleInit
    {
        protected override ModuleInfo GetModuleInfo() => new ModuleInfo("Settings", new ResourceIcon("SettingsGeometry"), false);


        public override void RegisterViews(IModuleService moduleService)
        {
            moduleService.RegisterView<StartView>("Settings", "SettingsStartView");   // default Settings View
            moduleService.RegisterView<VesselSettingsView>("Settings", "VesselSettingsView");
            moduleService.RegisterView<AddNewFleetView>("Settings", "AddNewFleetView"); 
        }
    }
}
