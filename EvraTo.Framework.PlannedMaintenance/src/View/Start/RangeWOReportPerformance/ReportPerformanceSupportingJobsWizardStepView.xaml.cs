/*
 * Code-behind for a WPF user control; its constructor does nothing beyond loading the markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RangeWOReportPerformance
{
    public partial class ReportPerformanceSupportingJobsWizardStepView : UserControl
    {
        public ReportPerformanceSupportingJobsWizardStepView()
        {
            // Without this call the control would show none of its XAML content.
            InitializeComponent();
        }

    }
}
