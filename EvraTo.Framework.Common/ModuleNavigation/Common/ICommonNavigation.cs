namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// Opens the views of the Common area.
    /// </summary>
    public partial interface ICommonNavigation
    {
    }
}
