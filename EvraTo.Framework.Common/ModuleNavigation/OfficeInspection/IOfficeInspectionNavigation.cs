namespace EvraTo.Framework.Common.ModuleNavigation.OfficeInspection
{
    /// <summary>
    /// Opens the views of the OfficeInspection area.
    /// </summary>
    public partial interface IOfficeInspectionNavigation
    {
    }
}
