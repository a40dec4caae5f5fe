/*
 * Code-behind for a WPF user control whose layout is defined entirely in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RangeWOReportPerformance
{
    public partial class ReportPerformanceRAWizardStepView : UserControl
    {
        public ReportPerformanceRAWizardStepView()
        {
            // Loads the XAML markup and wires its named elements before the control is displayed.
            InitializeComponent();
        }
    }
}
