/*
 * WPF user control code-behind whose visible content is declared entirely in the paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for SparesGeneralTabView.xaml
    /// </summary>
    public partial class SparesGeneralTabView : UserControl
    {
        public SparesGeneralTabView()
        {
            // Builds the element tree from the XAML; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
