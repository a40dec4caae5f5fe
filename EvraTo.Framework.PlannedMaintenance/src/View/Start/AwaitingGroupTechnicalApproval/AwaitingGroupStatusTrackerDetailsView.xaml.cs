/*
 * Code-behind for a WPF user control; the constructor only loads the XAML, which defines all of
 * the control's content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AwaitingGroupTechnicalApproval
{
    /// <summary>
    /// Interaction logic for AwaitingGroupStatusTrackerDetailsView.xaml
    /// </summary>
    public partial class AwaitingGroupStatusTrackerDetailsView : UserControl
    {
        public AwaitingGroupStatusTrackerDetailsView()
        {
            InitializeComponent();
        }
    }
}
