namespace EvraTo.Framework.Common.ModuleNavigation.CrewHOB
{
    /// <summary>
    /// Opens the views of the CrewHOB area.
    /// </summary>
    public partial interface ICrewHOBNavigation
    {
    }
}
