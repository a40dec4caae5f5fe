/*
 * Code-behind for a WPF user control whose constructor only loads the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    /// <summary>
    /// Interaction logic for JobSafetyAnalysisRiskAssessmentDetailsView.xaml
    /// </summary>
    public partial class JobSafetyAnalysisRiskAssessmentDetailsView : UserControl
    {
        public JobSafetyAnalysisRiskAssessmentDetailsView()
        {
            // Builds the control's element tree from the XAML, so named elements are unset before
            // this call returns.
            InitializeComponent();
        }
    }
}
