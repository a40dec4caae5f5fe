/*
 * Code-behind for a WPF user control whose layout is declared in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.PendingRequests.JobRequests.ProcessJobRequest
{
    public partial class ProcessRequestDialogView : UserControl
    {
        public ProcessRequestDialogView()
        {
            // Builds the XAML layout; named elements stay null until this call runs.
            InitializeComponent();
        }
    }
}
