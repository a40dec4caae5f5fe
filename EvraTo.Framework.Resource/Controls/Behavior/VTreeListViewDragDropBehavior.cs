/*
 * Lets tree grid rows be reordered by drag and drop within the grid's own ItemsSource. A
 * left-button press records the pointer position and the item under it. Once the mouse moves past
 * the system drag distance with the button held, a WPF drag starts that carries that item under a
 * private data format. A drop on a row reads the item back, finds the row item under the drop
 * point, and MoveItem reorders the list.
 */
using System.Collections;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls.Behavior
{
    /// <summary>
    /// Lets the rows of a tree grid be dragged onto other rows: the dragged item moves to the
    /// place of the row it is dropped on, within the list that holds both.
    /// </summary>
    public class VTreeListViewDragDropBehavior : Behavior<RadTreeListView>
    {
        /// <summary>
        /// Key under which the dragged item travels in the data object; drops whose data lack this
        /// key are ignored.
        /// </summary>
        private const string DragFormat = "EvraTo.TreeListViewRow";

        private Point _dragStart;
        private object _draggedItem;

        protected override void OnAttached()
        {
            base.OnAttached();
            // Without AllowDrop the grid would never raise Drop.
            AssociatedObject.AllowDrop = true;
            AssociatedObject.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
            AssociatedObject.PreviewMouseMove += OnPreviewMouseMove;
            AssociatedObject.Drop += OnDrop;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
            AssociatedObject.PreviewMouseMove -= OnPreviewMouseMove;
            AssociatedObject.Drop -= OnDrop;
            base.OnDetaching();
        }

        /// <summary>
        /// Moves an item to the place of another in the list holding both; false when they do not
        /// share a list or the list cannot be changed.
        /// </summary>
        public static bool MoveItem(IList list, object item, object target)
        {
            if (list == null || list.IsReadOnly || list.IsFixedSize || item == null || Equals(item, target))
            {
                return false;
            }

            int from = list.IndexOf(item);
            int to = list.IndexOf(target);
            if (from < 0 || to < 0)
            {
                return false;
            }

            // Removes the item first, then inserts it at the target's old index, so the item
            // always ends where the target was: in [A, B, C], moving A onto C gives [B, C, A], and
            // moving C onto A gives [C, A, B].
            list.RemoveAt(from);
            list.Insert(to, item);
            return true;
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _dragStart = e.GetPosition(AssociatedObject);
            _draggedItem = RowItem(e.OriginalSource);
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (_draggedItem == null || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            Vector moved = e.GetPosition(AssociatedObject) - _dragStart;
            if (System.Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                && System.Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            object item = _draggedItem;
            // Cleared before the drag starts so that one press starts at most one drag; DoDragDrop
            // does not return until the drop has ended.
            _draggedItem = null;
            DragDrop.DoDragDrop(AssociatedObject, new DataObject(DragFormat, item), DragDropEffects.Move);
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DragFormat))
            {
                return;
            }

            object item = e.Data.GetData(DragFormat);
            object target = RowItem(e.OriginalSource);
            // Only items found in the top-level ItemsSource list can move; otherwise MoveItem
            // returns false and the event stays unhandled.
            e.Handled = MoveItem(AssociatedObject.ItemsSource as IList, item, target);
        }

        private object RowItem(object source)
        {
            // Text elements such as a Run are not FrameworkElements, so their parent is used to
            // reach the row's data context.
            var element = source as FrameworkElement ?? (source as FrameworkContentElement)?.Parent as FrameworkElement;
            object item = element?.DataContext;
            // Spots outside any row inherit the grid's own DataContext, which counts as no item.
            return item == null || ReferenceEquals(item, AssociatedObject.DataContext) ? null : item;
        }
    }
}
