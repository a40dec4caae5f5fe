/*
 * WPF user control for a wizard step, defined entirely in its XAML; the code only loads that
 * markup when constructed.
 */
using System.Windows.Controls;


namespace EvraTo.Framework.CrewRiskAssessment.View.AddTORVALIX
{
    /// <summary>
    /// Interaction logic for TORVALIXRiskAssessmentWizardStepView.xaml
    /// </summary>
    public partial class TORVALIXRiskAssessmentWizardStepView : UserControl
    {
        public TORVALIXRiskAssessmentWizardStepView()
        {
            // InitializeComponent must run first, before any named XAML element is touched.
            this.InitializeComponent();
        }
    }
}
