/*
 * Code-behind for a WPF user control whose layout comes from the paired XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AwaitingGroupTechnicalApproval
{
    /// <summary>
    /// Interaction logic for AwaitingHistoryViewDialog.xaml
    /// </summary>
    public partial class AwaitingHistoryViewDialog : UserControl
    {
        public AwaitingHistoryViewDialog()
        {
            // Must run before any element named in the XAML is accessed from code.
            InitializeComponent();
        }
    }
}
