/*
 * WPF control code-behind that builds its XAML-defined content and supplies a handler that
 * discards Backspace key presses.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Crew
{
    public partial class COBConfigurationTabView : UserControl
    {
        public COBConfigurationTabView()
        {
            this.InitializeComponent();
        }

        private void PreventBackSpaceOnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Back)
            {
                // Marking the preview event handled keeps the Backspace press from reaching later
                // handlers along the route.
                e.Handled = true;
            }
        }
    }
}
