/*
 * WPF code-behind for a user control whose content is declared in markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AwaitingGroupTechnicalApproval
{
    public partial class AwaitingGroupTechnicalApprovalView : UserControl
    {
        public AwaitingGroupTechnicalApprovalView()
        {
            // Builds the visual tree from the XAML; without it the control stays empty.
            InitializeComponent();
        }
    }
}
