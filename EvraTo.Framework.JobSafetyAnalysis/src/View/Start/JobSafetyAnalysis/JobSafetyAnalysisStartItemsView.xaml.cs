namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for JobSafetyAnalysisStartItemsView.xaml.
    /// </summary>
    public partial class JobSafetyAnalysisStartItemsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JobSafetyAnalysisStartItemsView"/> class.
        /// </summary>
        public JobSafetyAnalysisStartItemsView()
        {
            // Builds the named elements declared in the XAML; until this runs, fields such as
            // ListBoxJobSafetyAnalysisList are null.
            this.InitializeComponent();
        }
    }
}
