using System.Collections.ObjectModel;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// A view model that runs drag and drop within a tree or grid: which rows can be dragged,
    /// where they can be dropped, and what a drop does.
    /// </summary>
    public interface IDragDropHandler
    {
        /// <summary>
        /// Tells whether the given rows can be dragged.
        /// </summary>
        bool CanDrag(Collection<object> sourceCollection);

        /// <summary>
        /// Starts a drag of the given rows.
        /// </summary>
        void DragInitialize(Collection<object> sourceCollection);

        /// <summary>
        /// Tells the handler where, relative to the row under the pointer, the drop would land.
        /// </summary>
        void DropPositionUpdated(DropPosition relativeDropPosition);

        /// <summary>
        /// Ends a drag, dropped or not.
        /// </summary>
        void DragDropComplete(object target);

        /// <summary>
        /// Tells whether the dragged rows can be dropped on the target.
        /// </summary>
        bool CanDrop(object target);

        /// <summary>
        /// Drops the dragged rows on the target.
        /// </summary>
        void Drop(object target);
    }
}
