using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;
using EvraTo.Framework.Resource.Controls.Behavior;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.Behavior.GridView
{
    /// <summary>
    /// Attached property that keeps a grid's selected rows and a bound list the same, in both
    /// directions, so that a view model can read and set a multiple selection.
    /// </summary>
    public static class GridViewMultiSelectBehavior
    {
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.RegisterAttached(
            "SelectedItems",
            typeof(IList),
            typeof(GridViewMultiSelectBehavior),
            new PropertyMetadata(null, OnSelectedItemsChanged));

        public static IList GetSelectedItems(DependencyObject element)
        {
            return (IList)element.GetValue(SelectedItemsProperty);
        }

        public static void SetSelectedItems(DependencyObject element, IList value)
        {
            element.SetValue(SelectedItemsProperty, value);
        }

        /// <summary>
        /// The grid gets one selection behaviour, made on first use; a new list is handed to it.
        /// </summary>
        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = d as RadGridView;
            if (grid == null)
            {
                return;
            }

            BehaviorCollection behaviors = Interaction.GetBehaviors(grid);
            VGridViewSelectionBehavior behavior = behaviors.OfType<VGridViewSelectionBehavior>().FirstOrDefault();
            if (behavior == null)
            {
                behavior = new VGridViewSelectionBehavior();
                behaviors.Add(behavior);
            }

            behavior.SelectedItems = (IList)e.NewValue;
        }
    }
}
