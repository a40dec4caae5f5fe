using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.PlanningFleetMaintainer
{
    /// <summary>
    /// Interaction logic for PlanningFleetMaintainerStartItem.xaml
    /// PlanningFleetMaintainerStartItem
    /// This class is the code behind of the View PlanningFleetMaintainerStartItem.
    /// </summary>
    public partial class PlanningFleetMaintainerStartItem : UserControl
    {
        /// <summary>
        /// PlanningFleetMaintainerStartItem Constructor.
        /// </summary>
        public PlanningFleetMaintainerStartItem()
        {
            // Builds the vessel selector: the all vessels grid with search on the left, selected
            // vessels on the right, each with its own toolbar button.
            InitializeComponent();
        }
    }
}
