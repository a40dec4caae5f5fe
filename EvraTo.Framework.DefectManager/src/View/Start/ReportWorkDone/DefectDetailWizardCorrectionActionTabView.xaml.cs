/*
 * Loads the correction action tab's XAML layout when the view is constructed.
 */
namespace EvraTo.Framework.DefectManager.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for DefectDetailWizardCorrectionActionTabView.xaml
    /// </summary>
    public partial class DefectDetailWizardCorrectionActionTabView
    {
        public DefectDetailWizardCorrectionActionTabView()
        {
            // Must run first in the constructor so the markup's named elements and bindings exist
            // before use.
            InitializeComponent();
        }
    }
}
