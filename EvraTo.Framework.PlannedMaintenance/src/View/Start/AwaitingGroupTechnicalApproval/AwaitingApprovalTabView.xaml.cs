/*
 * Code-behind for a WPF user control with no code beyond the constructor that loads its XAML
 * layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AwaitingGroupTechnicalApproval
{
    /// <summary>
    /// Interaction logic for AwaitingApprovalTabView.xaml
    /// </summary>
    public partial class AwaitingApprovalTabView : UserControl
    {
        public AwaitingApprovalTabView()
        {
            InitializeComponent();
        }
    }
}
