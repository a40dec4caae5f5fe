namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.AddJob
{
    using System.Windows;
    using System.Windows.Controls;

    using Telerik.Windows.Controls;

    public partial class SummaryWizardStepView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryWizardStepView"/> class.
        /// </summary>
        public SummaryWizardStepView()
        {
            // Builds the XAML-declared summary layout; named controls stay null until this has
            // run.
            InitializeComponent();
        }
    }
}
