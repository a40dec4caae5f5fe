/*
 * Code-behind for a WPF user control whose only work is loading the layout defined in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.PendingRequests.JobRequests
{
    /// <summary>
    /// Interaction logic for RejectJobDialogView.xaml
    /// </summary>
    public partial class RejectJobDialogView : UserControl
    {
        public RejectJobDialogView()
        {
            // Builds the XAML-declared visual tree.
            InitializeComponent();
        }
    }
}
