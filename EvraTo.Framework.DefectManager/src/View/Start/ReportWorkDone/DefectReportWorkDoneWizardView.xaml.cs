/*
 * Constructing this view loads its XAML markup and does nothing else.
 */
namespace EvraTo.Framework.DefectManager.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for DefectReportWorkDoneWizardView.xaml
    /// </summary>
    public partial class DefectReportWorkDoneWizardView 
    {
        public DefectReportWorkDoneWizardView()
        {
            // Without this call the view shows none of the content defined in the markup.
            InitializeComponent();
        }
    }
}
