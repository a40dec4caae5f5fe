namespace EvraTo.Framework.Common.ModuleNavigation.DocumentManager
{
    /// <summary>
    /// Opens the views of the DocumentManager area.
    /// </summary>
    public partial interface IDocumentManagerNavigation
    {
    }
}
