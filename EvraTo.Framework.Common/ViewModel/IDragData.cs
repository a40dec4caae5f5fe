namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// An item that can be dragged from one list and dropped on an <see cref="IDropTarget"/>.
    /// </summary>
    public interface IDragData
    {
    }
}
