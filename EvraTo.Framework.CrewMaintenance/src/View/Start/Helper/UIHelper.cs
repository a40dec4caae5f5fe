/*
 * Provides an attached boolean property that, when set true on an element, marks Backspace presses
 * as handled in the element's PreviewKeyDown, before its descendants receive the key. Setting it
 * true attaches the key and Unloaded handlers. Unloading swaps them for a Loaded handler, which
 * restores them if the property is still true. Setting it false removes all three handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EvraTo.Framework.CrewMaintenance.View.Start.Helper
{
    public static class UIHelper
    {
        #region Fields
        /// <summary>
        /// The default is false, and the change callback only runs when the value actually changes,
        /// so setting true twice doesn't subscribe twice.
        /// </summary>
        public static readonly DependencyProperty HandleBackKeyProperty =
            DependencyProperty.RegisterAttached("HandleBackKey",
            typeof(Boolean), typeof(UIHelper),
            new PropertyMetadata(false, OnHandleBackKeyChanged));

        #endregion

        #region Public Methods

        public static bool GetHandleBackKey(FrameworkElement control)
        {
            return (bool)control.GetValue(HandleBackKeyProperty);
        }

        public static void SetHandleBackKey(FrameworkElement control, bool value)
        {
            control.SetValue(HandleBackKeyProperty, value);
        }
        #endregion

        #region Private Methods

        private static void OnHandleBackKeyChanged(DependencyObject target, DependencyPropertyChangedEventArgs eventArg)
        {
            FrameworkElement control = target as FrameworkElement;
            if (control != null && (bool)eventArg.NewValue)
            {
                control.PreviewKeyDown += OnControlPreviewKeyDownChanged;

                // Handlers are detached on unload and wired again when the element is loaded again
                // while the property is still true.
                control.Unloaded += OnControlUnloaded;
            }
            else if (control != null && !(bool)eventArg.NewValue)
            {
                // Removing a handler that was never attached does nothing, so false can be set
                // whether the element is loaded or unloaded.
                control.PreviewKeyDown -= OnControlPreviewKeyDownChanged;

                control.Unloaded -= OnControlUnloaded;
                control.Loaded -= OnControlLoaded;
            }
        }

        private static void OnControlLoaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement control = sender as FrameworkElement;
            if (control != null)
            {
                control.Loaded -= OnControlLoaded;
                if (GetHandleBackKey(control))
                {
                    // Removing the handlers first keeps a single subscription if the property was
                    // set true again while the element was unloaded, because that would already
                    // have attached both handlers.
                    control.PreviewKeyDown -= OnControlPreviewKeyDownChanged;
                    control.Unloaded -= OnControlUnloaded;
                    control.PreviewKeyDown += OnControlPreviewKeyDownChanged;
                    control.Unloaded += OnControlUnloaded;
                }
            }
        }

        private static void OnControlUnloaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement control = sender as FrameworkElement;
            if (control != null)
            {
                control.Unloaded -= OnControlUnloaded;
                control.PreviewKeyDown -= OnControlPreviewKeyDownChanged;
                control.Loaded -= OnControlLoaded;
                control.Loaded += OnControlLoaded;
            }
        }

        private static void OnControlPreviewKeyDownChanged(object sender, KeyEventArgs e)
        {
            // Only Backspace is swallowed, and every other key passes through unchanged.
            if (e.Key == Key.Back)
            {
                e.Handled = true;
            }
        }

        #endregion
    }
}
