namespace EvraTo.Framework.Common.ModuleNavigation.OfficeManagementOfChange
{
    /// <summary>
    /// Opens the views of the OfficeManagementOfChange area.
    /// </summary>
    public partial interface IOfficeManagementOfChangeNavigation
    {
    }
}
