// Stand-in for Telerik UI for WPF's TaskBoardColumnDragDropBehavior: moves cards between task board columns by setting their State.
using System.Collections;
using System.Linq;
using Telerik.Windows.DragDrop.Behaviors;

namespace Telerik.Windows.Controls.TaskBoard
{
    public class TaskBoardColumnDragDropBehavior : IDragDropBehavior<DragDropState>
    {
        public virtual bool CanStartDrag(DragDropState state)
        {
            return state != null && state.DraggedItems != null && state.DraggedItems.Cast<object>().Any();
        }

        public virtual bool CanDrop(DragDropState state)
        {
            return state is TaskBoardColumnDragDropState columnState && columnState.TargetColumn != null;
        }

        public virtual void Drop(DragDropState state)
        {
            if (state is TaskBoardColumnDragDropState columnState && columnState.TargetColumn != null)
            {
                foreach (TaskBoardCardModel card in state.DraggedItems.OfType<TaskBoardCardModel>())
                {
                    card.State = columnState.TargetColumn.GroupName;
                }
            }
        }

        public virtual void DragDropCanceled(DragDropState state)
        {
        }

        public virtual void DragDropCompleted(DragDropState state)
        {
        }

        public virtual IEnumerable CoerceDraggedItems(DragDropState state)
        {
            return state == null ? null : state.DraggedItems;
        }
    }
}
