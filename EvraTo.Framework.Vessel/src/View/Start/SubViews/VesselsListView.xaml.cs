/*
 * Code-behind for a WPF user control that loads its XAML layout and discards Backspace presses for
 * the elements wired to the preview handler.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews
{
    public partial class VesselsListView : UserControl
    {
        public VesselsListView()
        {
            this.InitializeComponent();
        }

        private void PreventBackSpace_OnPreviewKeyDown(object sender, KeyEventArgs eventArgs)
        {
            // Setting Handled in the tunneling preview pass stops Backspace from reaching the
            // focused element's own key handling.
            if (eventArgs.Key == Key.Back)
                eventArgs.Handled = true;
        }
    }
}
