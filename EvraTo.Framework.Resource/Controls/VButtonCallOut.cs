/*
 * Declares a container whose bubble of extra buttons opens and closes through IsOpen. Releasing
 * the left mouse button anywhere inside toggles the bubble, but only while PopupContent is set and
 * the CallOutOpened attached property is true on the container itself. Setting CallOutOpened to
 * false on the container, or on any element below it, closes the bubble by walking up the trees to
 * the owning container.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// A button group that opens a bubble of more buttons (PopupContent) when clicked; CallOutOpened, set on
    /// it or on a button inside, opens or closes the bubble.
    /// </summary>
    public class VButtonCallOut : ContentControl
    {
        static VButtonCallOut()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(VButtonCallOut), new FrameworkPropertyMetadata(typeof(VButtonCallOut)));
        }

        public static readonly DependencyProperty PopupContentProperty = DependencyProperty.Register(
            "PopupContent",
            typeof(object),
            typeof(VButtonCallOut),
            new PropertyMetadata(default(object)));

        /// <summary>
        /// Buttons shown in the bubble.
        /// </summary>
        public object PopupContent
        {
            get { return GetValue(PopupContentProperty); }
            set { SetValue(PopupContentProperty, value); }
        }

        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            "IsOpen",
            typeof(bool),
            typeof(VButtonCallOut),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Whether the bubble is open.
        /// </summary>
        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        /// <summary>
        /// Only a change of value runs OnCallOutOpenedChanged, so an element whose value is already
        /// false must first be set to true for a later false to close the bubble.
        /// </summary>
        public static readonly DependencyProperty CallOutOpenedProperty = DependencyProperty.RegisterAttached(
            "CallOutOpened",
            typeof(bool),
            typeof(VButtonCallOut),
            new PropertyMetadata(false, OnCallOutOpenedChanged));

        public static bool GetCallOutOpened(DependencyObject element)
        {
            return (bool)element.GetValue(CallOutOpenedProperty);
        }

        public static void SetCallOutOpened(DependencyObject element, bool value)
        {
            element.SetValue(CallOutOpenedProperty, value);
        }

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            // Uses the tunnelling preview event, which reaches this container before the element
            // under the mouse, so the toggle still happens when a button inside handles its own
            // click.
            if (PopupContent != null && GetCallOutOpened(this))
            {
                IsOpen = !IsOpen;
            }
        }

        private static void OnCallOutOpenedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            VButtonCallOut owner = d as VButtonCallOut ?? FindOwner(d);
            // Turning the value true neither opens nor closes anything. Only false acts, and only
            // when an owner was found.
            if (owner != null && !(bool)e.NewValue)
            {
                owner.IsOpen = false;
            }
        }

        private static VButtonCallOut FindOwner(DependencyObject element)
        {
            DependencyObject current = element;
            while (current != null)
            {
                if (current is VButtonCallOut owner)
                {
                    return owner;
                }

                // Prefers the logical parent and falls back to the visual parent only for a
                // Visual. An element with neither ends the walk, and the method then returns null.
                current = LogicalTreeHelper.GetParent(current) ?? (current is System.Windows.Media.Visual ? System.Windows.Media.VisualTreeHelper.GetParent(current) : null);
            }

            return null;
        }
    }
}
