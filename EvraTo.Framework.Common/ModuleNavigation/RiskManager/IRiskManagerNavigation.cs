namespace EvraTo.Framework.Common.ModuleNavigation.RiskManager
{
    /// <summary>
    /// Opens the views of the RiskManager area.
    /// </summary>
    public interface IRiskManagerNavigation
    {

    }
}
