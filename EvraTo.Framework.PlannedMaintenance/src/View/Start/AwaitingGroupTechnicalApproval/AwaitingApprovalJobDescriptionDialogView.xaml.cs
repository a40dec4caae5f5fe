/*
 * Code-behind for a WPF user control that adds no behaviour beyond loading its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AwaitingGroupTechnicalApproval
{
    /// <summary>
    /// Interaction logic for AwaitingApprovalJobDescriptionDialogView.xaml
    /// </summary>
    public partial class AwaitingApprovalJobDescriptionDialogView : UserControl
    {
        public AwaitingApprovalJobDescriptionDialogView()
        {
            // Builds the element tree declared in the XAML.
            InitializeComponent();
        }
    }
}
