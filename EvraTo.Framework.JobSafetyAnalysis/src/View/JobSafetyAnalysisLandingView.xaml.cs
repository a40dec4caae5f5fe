using System.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View
{
    /// <summary>
    ///     A landing view class for JSA
    /// </summary>
    public partial class JobSafetyAnalysisLandingView : UserControl
    {
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="JobSafetyAnalysisLandingView" /> class
        /// </summary>
        public JobSafetyAnalysisLandingView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
