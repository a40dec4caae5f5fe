/*
 * Code-behind for a WPF tab user control whose content comes entirely from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// Interaction logic for JobSafetyAnalysisRiskAssessmentTabView.xaml
    /// </summary>
    public partial class JobSafetyAnalysisRiskAssessmentTabView : UserControl
    {
        public JobSafetyAnalysisRiskAssessmentTabView()
        {
            // Loads the XAML-defined content and bindings, which stay absent until this call
            // completes.
            InitializeComponent();
        }
    }
}
