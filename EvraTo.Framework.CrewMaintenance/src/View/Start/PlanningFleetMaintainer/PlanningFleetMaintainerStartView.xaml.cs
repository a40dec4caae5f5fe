using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.PlanningFleetMaintainer
{
    /// <summary>
    /// Interaction logic for PlanningFleetMaintainerStartView.xaml
    /// PlanningFleetMaintainerStartView
    /// This class is the code behind of the View PlanningFleetMaintainerStartView.
    /// </summary>
    public partial class PlanningFleetMaintainerStartView : UserControl
    {
        /// <summary>
        /// PlanningFleetMaintainerStartView Constructor.
        /// </summary>
        public PlanningFleetMaintainerStartView()
        {
            // Loads the ribbon with the add button above the planning fleet list view and the item
            // view, which share the lower row.
            InitializeComponent();
        }
    }
}
