/*
 * Loads the links tab's XAML layout when the view is constructed.
 */
namespace EvraTo.Framework.DefectManager.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for DefectDetailWizardLinksTabView.xaml
    /// </summary>
    public partial class DefectDetailWizardLinksTabView
    {
        public DefectDetailWizardLinksTabView()
        {
            // Creates the elements declared in the XAML and wires up their named fields.
            InitializeComponent();
        }
    }
}
