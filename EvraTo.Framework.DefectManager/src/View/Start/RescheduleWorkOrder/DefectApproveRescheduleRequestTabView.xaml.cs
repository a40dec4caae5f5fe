using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.RescheduleWorkOrder
{
    /// <summary>
    /// Interaction logic for DefectApproveRescheduleRequestTabView.xaml
    /// </summary>
    public partial class DefectApproveRescheduleRequestTabView : UserControl
    {
        /// <summary>
        /// The constructor.
        /// </summary>
        public DefectApproveRescheduleRequestTabView()
        {
            // Loads the request and approver layout from the markup; named controls must not be
            // touched before this call.
            InitializeComponent();
        }
    }
}
