/*
 * User control with all of its content in its XAML markup; the code-behind only runs the standard
 * component initialisation in its constructor.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WOAwaitingApproval;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WOAwaitingApproval
{
    /// <summary>
    /// Interaction logic for AwaitingApprovalRescheduleTabView.xaml
    /// </summary>
    public partial class AwaitingApprovalRescheduleTabView : UserControl
    {
        public AwaitingApprovalRescheduleTabView()
        {
            // Without this call the control would render empty.
            InitializeComponent();
        }
    }
}
