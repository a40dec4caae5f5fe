/*
 * Code-behind for a WPF user control that just loads its layout from XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RangeWOReportPerformance
{
    public partial class ReportPerformanceSummaryWizardStepView : UserControl
    {
        public ReportPerformanceSummaryWizardStepView()
        {
            // Builds the elements declared in the XAML so they exist before the control is shown.
            InitializeComponent();
        }
    }
}
