/*
 * Code-behind for a WPF user control that builds its XAML content and swallows Backspace presses
 * in a preview key handler.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace EvraTo.Framework.CrewMaintenance.View.Start.RunOptimiser
{
public partial class RunOptimiserDefaultValuesMaintainerView : UserControl
    {
        public RunOptimiserDefaultValuesMaintainerView()
        {
            InitializeComponent();
        }

        private void ComboBoxBerthType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Marking Backspace handled in the tunnelling preview stage stops the target element's
            // own Backspace handling; other keys pass through unchanged.
            if(e.Key == Key.Back)
            {
                e.Handled = true;
            }
        }
    }
}
