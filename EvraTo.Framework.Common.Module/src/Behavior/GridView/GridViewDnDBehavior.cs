/*
 * Attaches to a RadGridView so rows can be reordered by drag and drop. A left-button press records
 * the pointer position and the row item under it. A move past the system drag distances starts a
 * Move drag carrying that item under a private format. A drop on a row passes the item and the
 * target row's item to VTreeListViewDragDropBehavior.MoveItem, with the grid's ItemsSource as an
 * IList. The press and move handlers share _dragStart and _draggedItem, and clearing _draggedItem
 * before dragging means one press starts at most one drag.
 */
using System.Collections;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using EvraTo.Framework.Resource.Controls.Behavior;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.Behavior.GridView
{
    /// <summary>
    /// Lets the rows of a grid be dragged onto other rows while <see cref="IsEnabled"/> is true:
    /// the dragged item moves to the place of the row it is dropped on, and becomes the
    /// <see cref="SelectedItem"/>.
    /// </summary>
    public class GridViewDnDBehavior : Behavior<RadGridView>
    {
        /// <summary>
        /// OnDrop ignores data under any other format, so drags from elsewhere leave the grid
        /// unchanged.
        /// </summary>
        private const string DragFormat = "EvraTo.GridViewRow";

        /// <summary>
        /// Binds two-way by default, so a bound view model learns the moved item without setting a
        /// binding Mode.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem",
            typeof(object),
            typeof(GridViewDnDBehavior),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Defaults to true, so rows can be dragged until a binding or setter turns this off.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register(
            "IsEnabled",
            typeof(bool),
            typeof(GridViewDnDBehavior),
            new PropertyMetadata(true));

        /// <summary>
        /// Pointer position at the last left-button press, in grid coordinates; the move handler
        /// measures distance from it.
        /// </summary>
        private Point _dragStart;
        /// <summary>
        /// Row item picked at press time; it is null when disabled or when the press is not on a
        /// row, and then no drag can start.
        /// </summary>
        private object _draggedItem;

        /// <summary>
        /// The item last moved by a drop.
        /// </summary>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Whether rows may be dragged.
        /// </summary>
        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty); }
            set { SetValue(IsEnabledProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // Without AllowDrop the grid never raises Drop, so OnDrop would never run.
            AssociatedObject.AllowDrop = true;
            // Preview events tunnel down before bubbling ones, so the behavior sees presses and
            // moves even if inner elements handle the bubbling events.
            AssociatedObject.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
            AssociatedObject.PreviewMouseMove += OnPreviewMouseMove;
            AssociatedObject.Drop += OnDrop;
        }

        protected override void OnDetaching()
        {
            // Removes the same three handlers, so a detached behavior no longer reacts to the
            // grid.
            AssociatedObject.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
            AssociatedObject.PreviewMouseMove -= OnPreviewMouseMove;
            AssociatedObject.Drop -= OnDrop;
            base.OnDetaching();
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _dragStart = e.GetPosition(AssociatedObject);
            // IsEnabled is checked at press time; turning it off later does not stop a drag
            // already started, though OnDrop checks it again.
            _draggedItem = IsEnabled ? RowItem(e.OriginalSource) : null;
        }

        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            // With no item picked, or the button already released, the move is ignored.
            if (_draggedItem == null || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            Vector moved = e.GetPosition(AssociatedObject) - _dragStart;
            // The drag starts only once the pointer passes the system minimum in X or in Y; with
            // minimums of 4, a move of (3, 2) is ignored and (5, 0) starts it.
            if (System.Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                && System.Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            object item = _draggedItem;
            // Cleared before DoDragDrop, which blocks until the drag ends, so later moves cannot
            // start a second drag for the same press.
            _draggedItem = null;
            DragDrop.DoDragDrop(AssociatedObject, new DataObject(DragFormat, item), DragDropEffects.Move);
        }

        private void OnDrop(object sender, DragEventArgs e)
        {
            // Drops from other sources, or any drop while disabled, are left unhandled for other
            // handlers.
            if (!IsEnabled || !e.Data.GetDataPresent(DragFormat))
            {
                return;
            }

            object item = e.Data.GetData(DragFormat);
            // The target is the item of the row under the drop point, or null where RowItem finds
            // no row.
            object target = RowItem(e.OriginalSource);
            // MoveItem gets null when ItemsSource is not an IList; only a true result updates
            // SelectedItem and marks the drop handled.
            if (VTreeListViewDragDropBehavior.MoveItem(AssociatedObject.ItemsSource as IList, item, target))
            {
                SelectedItem = item;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Maps a hit element to the data item of its row, or returns null when there is none.
        /// </summary>
        private object RowItem(object source)
        {
            // A content element that is not a FrameworkElement is mapped to its parent
            // FrameworkElement; any other source gives null.
            var element = source as FrameworkElement ?? (source as FrameworkContentElement)?.Parent as FrameworkElement;
            object item = element?.DataContext;
            // An area whose DataContext is the grid's own DataContext is not a row, so a
            // reference-equal item counts as no row and yields null.
            return item == null || ReferenceEquals(item, AssociatedObject.DataContext) ? null : item;
        }
    }
}
