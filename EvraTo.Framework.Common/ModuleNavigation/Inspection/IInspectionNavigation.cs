namespace EvraTo.Framework.Common.ModuleNavigation.Inspection
{
    /// <summary>
    /// Opens the views of the Inspection area.
    /// </summary>
    public partial interface IInspectionNavigation
    {
    }
}
