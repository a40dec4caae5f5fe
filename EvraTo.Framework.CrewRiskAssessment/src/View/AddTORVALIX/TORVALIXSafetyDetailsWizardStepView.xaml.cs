/*
 * WPF user control for another wizard step; its code adds nothing beyond loading the control's
 * XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewRiskAssessment.View.AddTORVALIX
{
    /// <summary>
    /// Interaction logic for TORVALIXSafetyDetailsWizardStepView.xaml
    /// </summary>
    public partial class TORVALIXSafetyDetailsWizardStepView : UserControl
    {
        public TORVALIXSafetyDetailsWizardStepView()
        {
            // Builds the element tree declared in the XAML and connects its named fields.
            this.InitializeComponent();
        }
    }
}
