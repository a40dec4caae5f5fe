namespace EvraTo.Framework.Common.ModuleNavigation.EngineLogBook
{
    /// <summary>
    /// Opens the views of the EngineLogBook area.
    /// </summary>
    public partial interface IEngineLogBookNavigation
    {
    }
}
