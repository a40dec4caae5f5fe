using System.Windows.Controls;

namespace EvraTo.Framework.CrewMaintenance.View.Start.PlanningFleetMaintainer
{
    /// <summary>
    /// Interaction logic for AddFleetDialogView.xaml
    /// AddFleetDialogView
    /// This class is the code behind of the View AddFleetDialogView.
    /// </summary>
    public partial class AddFleetDialogView : UserControl
    {
        /// <summary>
        /// AddFleetDialogView Constructor.
        /// </summary>
        public AddFleetDialogView()
        {
            // Creates the fleet name box and the Save and Cancel buttons; both dock right, so
            // Cancel, declared second, sits left of Save.
            InitializeComponent();
        }
    }
}
