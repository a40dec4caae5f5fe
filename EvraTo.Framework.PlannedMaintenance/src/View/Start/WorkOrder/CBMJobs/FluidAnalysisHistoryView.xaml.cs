/*
 * WPF user control code-behind with no logic beyond loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder.CBMJobs
{
    /// <summary>
    /// Interaction logic for FluidAnalysisHistoryView.xaml
    /// </summary>
    public partial class FluidAnalysisHistoryView : UserControl
    {
        public FluidAnalysisHistoryView()
        {
            // Creates the elements declared in the XAML file.
            InitializeComponent();
        }
    }
}
