namespace EvraTo.Framework.Common.ModuleNavigation.ManagementOfChange
{
    /// <summary>
    /// Opens the views of the ManagementOfChange area.
    /// </summary>
    public partial interface IManagementOfChangeNavigation
    {
    }
}
