/*
 * Loads the causation tab's XAML layout when the view is constructed.
 */
namespace EvraTo.Framework.DefectManager.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for DefectDetailWizardCausationTabView.xaml
    /// </summary>
    public partial class DefectDetailWizardCausationTabView
    {
        public DefectDetailWizardCausationTabView()
        {
            // Builds the element tree declared in the XAML; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
