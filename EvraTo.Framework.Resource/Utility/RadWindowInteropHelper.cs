using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace EvraTo.Framework.Resource.Utility
{
    /// <summary>
    /// Attached property that makes a button close its window with a dialog result: "YES" or "OK"
    /// gives true, "NO" or "CANCEL" false, anything else closes without a result.
    /// </summary>
    public static class RadWindowInteropHelper
    {
        public static readonly DependencyProperty DialogResultProperty = DependencyProperty.RegisterAttached(
            "DialogResult",
            typeof(string),
            typeof(RadWindowInteropHelper),
            new PropertyMetadata(null, OnDialogResultChanged));

        public static string GetDialogResult(DependencyObject element)
        {
            return (string)element.GetValue(DialogResultProperty);
        }

        public static void SetDialogResult(DependencyObject element, string value)
        {
            element.SetValue(DialogResultProperty, value);
        }

        private static void OnDialogResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is UIElement element)
            {
                element.RemoveHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnClick));
                if (e.NewValue != null)
                {
                    element.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler(OnClick));
                }
            }
        }

        private static void OnClick(object sender, RoutedEventArgs e)
        {
            var element = (DependencyObject)sender;
            Window window = Window.GetWindow(element);
            if (window == null)
            {
                return;
            }

            bool? result = ToResult(GetDialogResult(element));
            try
            {
                if (result.HasValue)
                {
                    window.DialogResult = result;
                }
                else
                {
                    window.Close();
                }
            }
            catch (InvalidOperationException)
            {
                // The window was not shown as a dialog: it can only be closed.
                window.Close();
            }
        }

        /// <summary>
        /// Reads a result name as a dialog result.
        /// </summary>
        public static bool? ToResult(string value)
        {
            switch ((value ?? string.Empty).Trim().ToUpperInvariant())
            {
                case "YES":
                case "OK":
                case "TRUE":
                    return true;
                case "NO":
                case "CANCEL":
                case "FALSE":
                    return false;
                default:
                    return null;
            }
        }
    }
}
