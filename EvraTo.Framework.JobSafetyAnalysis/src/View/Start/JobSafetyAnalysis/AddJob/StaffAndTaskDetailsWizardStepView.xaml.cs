using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.AddJob
{
    public partial class StaffAndTaskDetailsWizardStepView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StaffAndTaskDetailsWizardStepView"/> class.
        /// </summary>
        public StaffAndTaskDetailsWizardStepView()
        {
            // Builds the crew, task breakdown and other attendees grids, which split the height in
            // three equal rows.
            InitializeComponent();
        }
    }
}
