/*
 * Code-behind for a WPF user control; its constructor just instantiates the XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.PortAirportMaintainer
{
    /// <summary>
    /// Interaction logic for PortAirportMaintainerView.xaml
    /// </summary>
    public partial class PortAirportMaintainerView : UserControl
    {
        public PortAirportMaintainerView()
        {
            // Parses the markup into elements and wires up the named fields.
            InitializeComponent();
        }
    }
}
