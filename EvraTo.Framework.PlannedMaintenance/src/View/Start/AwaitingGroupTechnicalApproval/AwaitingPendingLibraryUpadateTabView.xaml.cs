/*
 * Code-behind for a WPF user control; the constructor builds its visual tree from XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AwaitingGroupTechnicalApproval
{
    public partial class AwaitingPendingLibraryUpadateTabView : UserControl
    {
        public AwaitingPendingLibraryUpadateTabView()
        {
            InitializeComponent();
        }
    }
}
