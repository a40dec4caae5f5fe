/*
 * Code-behind that only builds this view from its XAML markup.
 */
namespace EvraTo.Framework.DefectManager.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for DefectPartUsedWizardStepView.xaml
    /// </summary>
    public partial class DefectPartUsedWizardStepView
    {
        public DefectPartUsedWizardStepView()
        {
            // Elements named in the markup exist only after this call.
            InitializeComponent();
        }
    }
}
