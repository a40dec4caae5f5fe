/*
 * Loads the defect details wizard step's XAML layout at construction.
 */
namespace EvraTo.Framework.DefectManager.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for DefectDetailsWizardStepView.xaml
    /// </summary>
    public partial class DefectDetailsWizardStepView
    {
        public DefectDetailsWizardStepView()
        {
            // Builds the visual tree from the paired XAML before the view is shown.
            InitializeComponent();
        }
    }
}
