/*
 * Code-behind with no logic beyond loading its XAML markup when it is constructed.
 */
namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails
{
    public partial class MapRiskAssessmentDialogView
    {
        public MapRiskAssessmentDialogView()
        {
            InitializeComponent();
        }
    }
}
