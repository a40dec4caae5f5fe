/*
 * Loads the HSE assessment wizard step's XAML layout at construction.
 */
namespace EvraTo.Framework.DefectManager.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for DefectHseAssessmentWizardStepView.xaml
    /// </summary>
    public partial class DefectHseAssessmentWizardStepView
    {
        public DefectHseAssessmentWizardStepView()
        {
            // Builds the element tree from the paired XAML so named elements are set.
            InitializeComponent();
        }
    }
}
