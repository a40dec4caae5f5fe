using System.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.AddJob
{
    /// <summary>
    /// Interaction logic for CreateJobWizardView.xaml
    /// </summary>
    public partial class CreateJobWizardView : UserControl
    {
      
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateJobWizardView"/> class.
        /// </summary>
        public CreateJobWizardView()
        {
            // Creates the VWizardControl; its steps are supplied from outside this class, which
            // adds none itself.
            InitializeComponent();
        }

        #endregion
    }
}
