/*
 * Code-behind for a WPF user control that keeps no state or handlers of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewHOB.View.Start.HOBReportManager
{
    /// <summary>
    /// Interaction logic for HOBReportManagerStartItemHOBGroupVesselView.xaml
    /// </summary>
    public partial class HOBReportManagerStartItemHOBGroupVesselView : UserControl
    {
        public HOBReportManagerStartItemHOBGroupVesselView()
        {
            // Loads the XAML markup; named elements stay null until this call returns.
            InitializeComponent();
        }

    
    }
}
