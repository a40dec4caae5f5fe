using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.AddJob
{
    /// <summary>
    /// Interaction logic for AdditionalJobHazardWizardStepView.xaml
    /// </summary>
    public partial class AdditionalJobHazardWizardStepView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AdditionalJobHazardWizardStepView"/> class.
        /// </summary>
        public AdditionalJobHazardWizardStepView()
        {
            // Must run before any caller touches the hazard grid, toolbar or details panel,
            // because those named fields are only assigned by InitializeComponent.
            InitializeComponent();
        }
        #endregion

    }
}
