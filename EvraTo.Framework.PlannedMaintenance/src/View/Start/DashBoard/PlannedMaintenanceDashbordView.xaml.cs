using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.DashBoard
{
    /// <summary>
    /// Interaction logic for PlannedMaintenanceDashbordView.xaml
    /// </summary>
    public partial class PlannedMaintenanceDashbordView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PlannedMaintenanceDashbordView()
        {
            // Loads the XAML layout; named elements like FilterToggle stay null until this call
            // returns.
            InitializeComponent();
        }
    }
}
