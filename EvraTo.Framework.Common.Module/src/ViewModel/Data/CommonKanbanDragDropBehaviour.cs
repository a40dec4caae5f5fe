using System.Linq;
using Telerik.Windows.Controls.TaskBoard;
using Telerik.Windows.DragDrop.Behaviors;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// Custom DragDrop behaviour for RA&MT Kanban.
    /// </summary>
    /// <seealso cref="Telerik.Windows.Controls.TaskBoard.TaskBoardColumnDragDropBehavior" />
    public class CommonKanbanDragDropBehaviour : TaskBoardColumnDragDropBehavior
    {
        /// <summary>
        ///   <para>Determines whether the specified <see cref="T:Telerik.Windows.DragDrop.Behaviors.DragDropState" />  instance is valid for dragging.</para>
        /// </summary>
        /// <param name="state">The element that determines whether the drag operation can be started. Contains information about the  source of the drag and any custom  data of the operation.</param>
        /// <returns>Whether the drag drop operation can be started. The Telerik framework will call  the  <mptcf>T:Telerik.Windows.DragDrop.Behaviors.IDragDropBehavior`1.StartDrag</mptcf> method of the  object that implements the interface if the value returned is true.</returns>
        public override bool CanStartDrag(DragDropState state)
        {
            // The first dragged item is used only if it is itself a drag-drop behaviour. When it
            // is, that item decides whether the drag may start, and the column's own rule is
            // skipped.
            var dragDropItem = this.GetDraggedItem(state);
            if (dragDropItem != null)
            {
                return dragDropItem.CanStartDrag(state);
            }

            // No dragged item could be used, so the default column rule decides.
            return base.CanStartDrag(state);
        }

        /// <summary>
        /// Gets the dragged item.
        /// </summary>
        /// <param name="state">The state.</param>
        /// <returns></returns>
        private IDragDropBehavior<DragDropState> GetDraggedItem(DragDropState state)
        {
            // The first dragged item is returned only when it is a behaviour; a board whose cards
            // are plain data objects gets null here and falls back to the column rule.
            if (state != null && state.DraggedItems != null)
            {
                return state.DraggedItems.Cast<object>().FirstOrDefault() as IDragDropBehavior<DragDropState>;
            }

            return null;
        }
    }
}
