/*
 * Code-behind for a WPF user control that adds no logic of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RangeWOReportPerformance
{
    public partial class ReportPerformanceDetailWizardStepView : UserControl
    {
        public ReportPerformanceDetailWizardStepView()
        {
            // Builds the child elements declared in the paired XAML; without this call the control
            // shows nothing.
            InitializeComponent();
        }
    }
}
