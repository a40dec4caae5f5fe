namespace EvraTo.Framework.Common.ModuleNavigation.PortPlanning
{
    /// <summary>
    /// Opens the views of the PortPlanning area.
    /// </summary>
    public partial interface IPortPlanningNavigation
    {
    }
}
