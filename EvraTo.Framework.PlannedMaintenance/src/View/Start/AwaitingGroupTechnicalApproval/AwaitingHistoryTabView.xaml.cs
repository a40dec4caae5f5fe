/*
 * Code-behind for another WPF user control whose layout is defined in its paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AwaitingGroupTechnicalApproval
{
    public partial class AwaitingHistoryTabView : UserControl
    {
        public AwaitingHistoryTabView()
        {
            InitializeComponent();
        }
    }
}
