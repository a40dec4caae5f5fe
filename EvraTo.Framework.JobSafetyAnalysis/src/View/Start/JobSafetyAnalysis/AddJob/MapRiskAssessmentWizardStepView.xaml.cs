using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.AddJob
{
    #region <MapRiskAssessmentWizardStepView> CLASS

    /// <summary>
    /// MapRiskAssessmentWizardStepView class
    /// </summary>
    public partial class MapRiskAssessmentWizardStepView : UserControl
    {
        #region CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="MapRiskAssessmentWizardStepView"/> class.
        /// </summary>
        public MapRiskAssessmentWizardStepView()
        {
            // Builds the toolbar, both hazard lists and the details panel declared in the markup;
            // the active and deactivated lists share one grid cell.
            InitializeComponent();
        }

        #endregion CONSTRUCTORS
    }
    #endregion
}
