/*
 * Constructs a WPF user control whose content comes only from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.ReportWorkDone.JobReportWorkDone
{
    /// <summary>
    /// Interaction logic for HotelRelatedJobsWizardStepView.xaml
    /// </summary>
    public partial class HotelRelatedJobsWizardStepView : UserControl
    {
        public HotelRelatedJobsWizardStepView()
        {
            // Parses and applies the markup, and without it the control renders empty.
            InitializeComponent();
        }
    }
}
