namespace EvraTo.Framework.Common.ModuleNavigation.WorkAndRest
{
    /// <summary>
    /// Opens the views of the WorkAndRest area.
    /// </summary>
    public partial interface IWorkAndRestNavigation
    {
    }
}
