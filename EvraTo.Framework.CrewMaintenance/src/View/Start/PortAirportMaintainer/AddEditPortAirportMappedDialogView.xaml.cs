/*
 * Code-behind for a WPF user control whose construction consists solely of loading its XAML
 * layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.PortAirportMaintainer
{
    /// <summary>
    /// Interaction logic for AddEditPortAirportMappedDialogView.xaml
    /// </summary>
    public partial class AddEditPortAirportMappedDialogView : UserControl
    {
        public AddEditPortAirportMappedDialogView()
        {
            // Creates the markup's elements; any setup added later belongs after this line.
            InitializeComponent();
           
        }
    }
}
