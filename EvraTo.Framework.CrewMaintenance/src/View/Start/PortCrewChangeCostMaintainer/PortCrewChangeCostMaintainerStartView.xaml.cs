using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.PortCrewChangeCostMaintainer
{
    /// <summary>
    /// Interaction logic for PortCrewChangeCostMaintainerStartView.xaml
    /// </summary>
    public partial class PortCrewChangeCostMaintainerStartView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PortCrewChangeCostMaintainerStartView()
        {
            // Lays out the ribbon, then the port list in an auto-width left column and the cost
            // item view filling the rest.
            InitializeComponent();
        }
    }
}
