namespace EvraTo.Framework.Common.ModuleNavigation.MasterPlanner
{
    /// <summary>
    /// Opens the views of the MasterPlanner area.
    /// </summary>
    public partial interface IMasterPlannerNavigation
    {
    }
}
