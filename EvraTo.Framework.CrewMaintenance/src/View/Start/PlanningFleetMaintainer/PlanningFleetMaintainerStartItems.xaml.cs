using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.PlanningFleetMaintainer
{
    /// <summary>
    /// Interaction logic for PlanningFleetMaintainerStartItems.xaml
    /// PlanningFleetMaintainerStartItems
    /// This class is the code behind of the View PlanningFleetMaintainerStartItems.
    /// </summary>
    public partial class PlanningFleetMaintainerStartItems : UserControl
    {
        /// <summary>
        /// PlanningFleetMaintainerStartItems Constructor.
        /// </summary>
        public PlanningFleetMaintainerStartItems()
        {
            // Creates the planning fleet side list, with its search box docked above a busy
            // indicator that wraps only the list box, not the search.
            InitializeComponent();
        }
    }
}
