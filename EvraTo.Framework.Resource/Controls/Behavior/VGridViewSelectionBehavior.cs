using System.Collections;
using System.Windows;
using System.Windows.Interactivity;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Resource.Controls.Behavior
{
    /// <summary>
    /// Keeps the grid's selected rows and the bound <see cref="SelectedItems"/> list the same, in
    /// both directions, so that a view model can read and set a multiple selection.
    /// </summary>
    public class VGridViewSelectionBehavior : Behavior<RadGridView>
    {
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register(
            "SelectedItems",
            typeof(IList),
            typeof(VGridViewSelectionBehavior),
            new PropertyMetadata(null, OnSelectedItemsChanged));

        private SelectionSynchronizer _synchronizer;

        /// <summary>
        /// The list kept equal to the selected rows.
        /// </summary>
        public IList SelectedItems
        {
            get { return (IList)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            _synchronizer = new SelectionSynchronizer(AssociatedObject);
            _synchronizer.SetTarget(SelectedItems);
        }

        protected override void OnDetaching()
        {
            _synchronizer?.Detach();
            _synchronizer = null;
            base.OnDetaching();
        }

        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((VGridViewSelectionBehavior)d)._synchronizer?.SetTarget((IList)e.NewValue);
        }
    }
}
