/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML.
 */
using System.Windows.Controls;



namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for HseAssessmentAddEditView.xaml
    /// </summary>
    public partial class HseAssessmentAddEditView : UserControl
    {
        public HseAssessmentAddEditView()
        {
            // Builds the XAML-declared content; named elements stay null until this runs.
            InitializeComponent();
        }
    }

}
