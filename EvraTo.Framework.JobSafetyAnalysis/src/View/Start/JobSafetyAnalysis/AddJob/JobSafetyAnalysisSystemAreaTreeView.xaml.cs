using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.AddJob
{
    /// <summary>
    /// View for choosing the system area of a job from the component category tree.
    /// </summary>
    public partial class JobSafetyAnalysisSystemAreaTreeView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="JobSafetyAnalysisSystemAreaTreeView"/> class.
        /// </summary>
        public JobSafetyAnalysisSystemAreaTreeView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
