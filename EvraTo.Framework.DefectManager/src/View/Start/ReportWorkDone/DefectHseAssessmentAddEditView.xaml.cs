/*
 * Loads the HSE assessment add/edit view's XAML layout at construction.
 */
namespace EvraTo.Framework.DefectManager.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for DefectHseAssessmentAddEditView.xaml
    /// </summary>
    public partial class DefectHseAssessmentAddEditView
    {
        public DefectHseAssessmentAddEditView()
        {
            // Creates the declared elements; code touching named controls must follow this call.
            InitializeComponent();
        }
    }
}
