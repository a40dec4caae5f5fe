using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.Settings
{
    /// <summary>
    /// The navigation of the Settings area: each method opens the registered view its name stands for.
    /// </summary>
    public class SettingsNavigation : BaseModuleNavigation, ISettingsNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public SettingsNavigation(IModuleService moduleService)
            : base("Settings", moduleService)
        {
        }

        /// <inheritdoc />
        public void SettingNavigationVesselMaintenance()
        {
            NavigateToView("Settings", "VesselSettingsView");
        }
    }
}
