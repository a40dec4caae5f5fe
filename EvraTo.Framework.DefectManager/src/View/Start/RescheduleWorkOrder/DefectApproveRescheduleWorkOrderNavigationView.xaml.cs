using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for DefectApproveRescheduleWorkOrderNavigationView.xaml
    /// </summary>
    public partial class DefectApproveRescheduleWorkOrderNavigationView : UserControl
    {
        /// <summary>
        /// The constructor.
        /// </summary>
        public DefectApproveRescheduleWorkOrderNavigationView()
        {
            // Builds the tab control, header and buttons from the markup; named elements like
            // TabControlDefect stay null before this call.
            InitializeComponent();
        }
    }
}
