/*
 * Code-behind that does nothing but build this view from its paired XAML markup.
 */
namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.ApproveJob
{
    public partial class JobSafetyAnalysisApproveJobDialogView
    {
        public JobSafetyAnalysisApproveJobDialogView()
        {
            InitializeComponent();
        }
    }
}
