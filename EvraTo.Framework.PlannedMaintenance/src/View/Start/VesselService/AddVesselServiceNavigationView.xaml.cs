/*
 * WPF user control code-behind that only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.VesselService
{
    /// <summary>
    /// Interaction logic for AddVesselServiceNavigationView.xaml
    /// </summary>
    public partial class AddVesselServiceNavigationView : UserControl
    {
        public AddVesselServiceNavigationView()
        {
            // Builds the element tree from the markup; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
