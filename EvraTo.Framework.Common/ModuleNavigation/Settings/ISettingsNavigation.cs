namespace EvraTo.Framework.Common.ModuleNavigation.Settings
{
    /// <summary>
    /// Opens the views of the Settings area.
    /// </summary>
    public partial interface ISettingsNavigation
    {
    }
}
