// Stand-in for Telerik UI for WPF's TaskBoardColumnDragDropState: a drag over a task board column.

namespace Telerik.Windows.Controls.TaskBoard
{
    public class TaskBoardColumnDragDropState : Telerik.Windows.DragDrop.Behaviors.DragDropState
    {
        public TaskBoardColumn TargetColumn { get; set; }
    }
}
