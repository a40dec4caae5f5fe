namespace EvraTo.Framework.Common.ModuleNavigation.Home
{
    /// <summary>
    /// Opens the views of the Home area.
    /// </summary>
    public partial interface IHomeNavigation
    {
    }
}
