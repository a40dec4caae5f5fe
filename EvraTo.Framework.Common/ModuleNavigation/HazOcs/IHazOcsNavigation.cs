namespace EvraTo.Framework.Common.ModuleNavigation.HazOcs
{
    /// <summary>
    /// Opens the views of the HazOcs area.
    /// </summary>
    public partial interface IHazOcsNavigation
    {
    }
}
