namespace EvraTo.Framework.Common.ModuleNavigation.Settings
{
    /// <summary>
    /// Opens the views of the Settings area.
    /// </summary>
    public interface ISettingsNavigation
    {
        /// <summary>
        /// Opens the view SettingNavigationVesselMaintenance stands for.
        /// </summary>
        void SettingNavigationVesselMaintenance();
    }
}
