namespace EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement
{
    /// <summary>
    /// Opens the views of the EnvironmentalManagement area.
    /// </summary>
    public partial interface IEnvironmentalManagementNavigation
    {
    }
}
