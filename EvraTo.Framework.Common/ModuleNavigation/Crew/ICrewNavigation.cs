namespace EvraTo.Framework.Common.ModuleNavigation.Crew
{
    /// <summary>
    /// Opens the views of the Crew area.
    /// </summary>
    public partial interface ICrewNavigation
    {
    }
}
