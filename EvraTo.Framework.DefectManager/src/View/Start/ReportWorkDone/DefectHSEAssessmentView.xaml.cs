namespace EvraTo.Framework.DefectManager.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for DefectHSEAssessmentView.xaml
    /// </summary>
    public partial class DefectHSEAssessmentView
    {
        /// <summary>
        /// This view is read-only, and Close is the cancel button, so Escape triggers it.
        /// </summary>
        public DefectHSEAssessmentView()
        {
            InitializeComponent();
        }
    }
}
