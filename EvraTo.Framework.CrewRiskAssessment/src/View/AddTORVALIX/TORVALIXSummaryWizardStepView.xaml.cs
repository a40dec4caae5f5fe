/*
 * Code-behind for a WPF user control whose only work is loading its XAML.
 */
using System.Windows.Controls;


namespace EvraTo.Framework.CrewRiskAssessment.View.AddTORVALIX
{
    /// <summary>
    /// Interaction logic for TORVALIXSummaryWizardStepView.xaml
    /// </summary>
    public partial class TORVALIXSummaryWizardStepView : UserControl
    {
        public TORVALIXSummaryWizardStepView()
        {
            // Builds the element tree declared in the paired XAML.
            InitializeComponent();
        }

    }
}
