// Stand-in for Telerik UI for WPF's RadComboBoxBehavior: combo box options; DisableCopyPaste blocks copy, cut and paste in the box.
using System.Windows;
using System.Windows.Input;

namespace Telerik.Windows.Controls
{
    public static class RadComboBoxBehavior
    {
        public static readonly DependencyProperty DisableCopyPasteProperty =
            DependencyProperty.RegisterAttached("DisableCopyPaste", typeof(bool), typeof(RadComboBoxBehavior), new PropertyMetadata(false, OnDisableCopyPasteChanged));

        public static bool GetDisableCopyPaste(DependencyObject element)
        {
            return (bool)element.GetValue(DisableCopyPasteProperty);
        }

        public static void SetDisableCopyPaste(DependencyObject element, bool value)
        {
            element.SetValue(DisableCopyPasteProperty, value);
        }

        private static void OnDisableCopyPasteChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as UIElement;
            if (element == null)
            {
                return;
            }

            CommandManager.RemovePreviewExecutedHandler(element, OnPreviewExecuted);
            if ((bool)e.NewValue)
            {
                CommandManager.AddPreviewExecutedHandler(element, OnPreviewExecuted);
            }
        }

        private static void OnPreviewExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command == ApplicationCommands.Copy || e.Command == ApplicationCommands.Cut || e.Command == ApplicationCommands.Paste)
            {
                e.Handled = true;
            }
        }
    }
}
