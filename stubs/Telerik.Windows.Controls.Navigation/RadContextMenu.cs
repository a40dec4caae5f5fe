// Stand-in for Telerik UI for WPF's RadContextMenu: a context menu; RadContextMenu.ContextMenu attaches one to an element and GetClickedElement finds what was right-clicked.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    public class RadContextMenu : ContextMenu
    {
        public static readonly DependencyProperty ContextMenuProperty =
            DependencyProperty.RegisterAttached("ContextMenu", typeof(RadContextMenu), typeof(RadContextMenu), new PropertyMetadata(null, OnContextMenuChanged));

        public static RadContextMenu GetContextMenu(DependencyObject element)
        {
            return (RadContextMenu)element.GetValue(ContextMenuProperty);
        }

        public static void SetContextMenu(DependencyObject element, RadContextMenu value)
        {
            element.SetValue(ContextMenuProperty, value);
        }

        private DependencyObject _clickedElement;

        public RadContextMenu()
        {
            Opened += (sender, e) =>
            {
                var target = PlacementTarget as UIElement;
                _clickedElement = target == null ? null : target.InputHitTest(Mouse.GetPosition(target)) as DependencyObject;
            };
        }

        /// <summary>
        /// The element of type T under the mouse when the menu opened (or its nearest such ancestor).
        /// </summary>
        public T GetClickedElement<T>()
            where T : FrameworkElement
        {
            return _clickedElement as T ?? _clickedElement?.ParentOfType<T>();
        }

        private static void OnContextMenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement element)
            {
                element.ContextMenu = (RadContextMenu)e.NewValue;
            }
        }
    }
}
