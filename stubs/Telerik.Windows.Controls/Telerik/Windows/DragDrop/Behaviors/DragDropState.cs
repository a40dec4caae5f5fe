// Stand-in for Telerik UI for WPF's DragDropState: the state of a drag-and-drop operation.
using System.Collections;

namespace Telerik.Windows.DragDrop.Behaviors
{
    public class DragDropState
    {
        public IEnumerable DraggedItems { get; set; }
    }
}
