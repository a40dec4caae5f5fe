// Stand-in for Telerik UI for WPF's IDragDropBehavior: the rules of a drag-and-drop operation.
using System.Collections;

namespace Telerik.Windows.DragDrop.Behaviors
{
    public interface IDragDropBehavior<T>
    {
        bool CanStartDrag(T state);

        bool CanDrop(T state);

        void Drop(T state);

        void DragDropCanceled(T state);

        void DragDropCompleted(T state);

        IEnumerable CoerceDraggedItems(T state);
    }
}
