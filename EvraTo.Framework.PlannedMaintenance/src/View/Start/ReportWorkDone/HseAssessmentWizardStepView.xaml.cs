/*
 * WPF user control code-behind whose only behavior is loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for HseAssessmentWizardStepView.xaml
    /// </summary>
    public partial class HseAssessmentWizardStepView : UserControl
    {
        public HseAssessmentWizardStepView()
        {
            // Creates the controls declared in the markup and wires any XAML event handlers.
            InitializeComponent();
        }
    }
}
