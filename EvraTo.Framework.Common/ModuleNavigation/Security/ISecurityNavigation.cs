namespace EvraTo.Framework.Common.ModuleNavigation.Security
{
    /// <summary>
    /// Opens the views of the Security area.
    /// </summary>
    public partial interface ISecurityNavigation
    {
    }
}
