/*
 * User control whose content comes wholly from its XAML markup.
 */
using  System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WOAwaitingApproval
{
    /// <summary>
    /// Interaction logic for WOAwaitingApprovalNavigationView.xaml
    /// </summary>
    public partial class WOAwaitingApprovalNavigationView : UserControl
    {
      
        public WOAwaitingApprovalNavigationView()
        {
            // Loads that markup; without it the control shows nothing.
            InitializeComponent();
        }
    }
}
