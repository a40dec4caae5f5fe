namespace EvraTo.Framework.JobSafetyAnalysis.View
{
    using System.Windows.Controls;

    /// <summary>
    ///     A user control for JSA module
    /// </summary>
    public partial class JobSafetyAnalysisStartView : UserControl
    {
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="JobSafetyAnalysisStartView" /> class
        /// </summary>
        public JobSafetyAnalysisStartView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
