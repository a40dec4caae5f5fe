/*
 * Code-behind for a WPF user control whose visual content is declared in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RangeWOReportPerformance
{
    public partial class ReportPerformanceWizardView : UserControl
    {
        public ReportPerformanceWizardView()
        {
            // Loads and connects the markup for this control.
            InitializeComponent();
        }
    }
}
