namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A tree node whose children can be added and removed, as a drag and drop between nodes does.
    /// </summary>
    /// <typeparam name="T">The type of the model of a node.</typeparam>
    public interface IEditableTreeNode<T> : ITreeNode<T>
    {
        /// <summary>
        /// Adds <paramref name="child"/> under this node and makes this node its parent.
        /// </summary>
        void AppendChild(ITreeNode<T> child);

        /// <summary>
        /// Takes <paramref name="child"/> from under this node and clears its parent.
        /// </summary>
        void RemoveChild(ITreeNode<T> child);
    }
}
