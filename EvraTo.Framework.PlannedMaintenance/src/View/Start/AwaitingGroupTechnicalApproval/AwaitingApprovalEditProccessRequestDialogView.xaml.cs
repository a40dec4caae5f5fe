/*
 * Code-behind for a WPF user control with no logic of its own; everything it shows and binds is
 * declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AwaitingGroupTechnicalApproval
{
    /// <summary>
    /// Interaction logic for AwaitingApprovalEditProccessRequestDialogView.xaml
    /// </summary>
    public partial class AwaitingApprovalEditProccessRequestDialogView : UserControl
    {
        public AwaitingApprovalEditProccessRequestDialogView()
        {
            InitializeComponent();
        }
    }
}
