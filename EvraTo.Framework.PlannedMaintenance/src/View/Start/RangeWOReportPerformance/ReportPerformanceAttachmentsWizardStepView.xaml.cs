/*
 * Code-behind for a WPF UserControl whose constructor only loads its XAML markup and adds no logic
 * of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RangeWOReportPerformance
{
    /// <summary>
    /// Interaction logic for ReportPerformanceAttachmentsWizardStepView.xaml
    /// </summary>
    public partial class ReportPerformanceAttachmentsWizardStepView : UserControl
    {
        public ReportPerformanceAttachmentsWizardStepView()
        {
            // This builds the elements declared in the XAML, which do not exist until it runs.
            InitializeComponent();
        }
    }
}
