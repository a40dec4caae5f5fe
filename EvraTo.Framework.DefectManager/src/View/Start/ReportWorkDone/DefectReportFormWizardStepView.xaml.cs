/*
 * Partial code-behind class whose one job is loading the paired XAML markup.
 */
namespace EvraTo.Framework.DefectManager.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for DefectReportFormWizardStepView.xaml
    /// </summary>
    public partial class DefectReportFormWizardStepView
    {
        public DefectReportFormWizardStepView()
        {
            // Keep this first in the constructor so any code added after it sees the loaded
            // controls.
            InitializeComponent();
        }
    }
}
