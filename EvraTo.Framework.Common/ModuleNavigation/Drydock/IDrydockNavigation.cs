namespace EvraTo.Framework.Common.ModuleNavigation.Drydock
{
    /// <summary>
    /// Opens the views of the Drydock area.
    /// </summary>
    public partial interface IDrydockNavigation
    {
    }
}
