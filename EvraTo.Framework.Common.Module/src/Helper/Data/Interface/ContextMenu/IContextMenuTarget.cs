namespace EvraTo.Framework.Common.Module.Helper.Data.Interface.ContextMenu
{
    /// <summary>
    /// Marks a row item whose grid offers the crew context menu.
    /// </summary>
    public interface IContextMenuTarget
    {
    }
}
