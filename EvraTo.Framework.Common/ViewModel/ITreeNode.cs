using System.Collections.ObjectModel;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A node of a tree of view models: the model it shows, its parent and its children.
    /// </summary>
    /// <typeparam name="T">The type of the model of a node.</typeparam>
    public interface ITreeNode<T>
    {
        /// <summary>
        /// Gets the model the node shows.
        /// </summary>
        T Node { get; }

        /// <summary>
        /// Gets or sets the parent node.
        /// </summary>
        ITreeNode<T> ParentNode { get; set; }

        /// <summary>
        /// Gets the child nodes.
        /// </summary>
        ObservableCollection<ITreeNode<T>> Children { get; }

        /// <summary>
        /// Gets or sets whether the node is expanded in the view.
        /// </summary>
        bool IsNodeExpandedViewModel { get; set; }
    }
}
