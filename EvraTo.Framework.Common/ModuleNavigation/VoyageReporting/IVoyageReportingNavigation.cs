namespace EvraTo.Framework.Common.ModuleNavigation.VoyageReporting
{
    /// <summary>
    /// Opens the views of the VoyageReporting area.
    /// </summary>
    public partial interface IVoyageReportingNavigation
    {
    }
}
