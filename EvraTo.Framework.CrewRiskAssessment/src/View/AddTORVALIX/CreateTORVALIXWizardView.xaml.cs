/*
 * WPF user control for the wizard; all its content comes from the paired XAML markup, with no
 * behaviour added in code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.CrewRiskAssessment.View.AddTORVALIX
{
    /// <summary>
    /// Interaction logic for CreateTORVALIXWizardView.xaml
    /// </summary>
    public partial class CreateTORVALIXWizardView : UserControl
    {
        public CreateTORVALIXWizardView()
        {
            // Loads the XAML content; without this call the control renders empty.
            this.InitializeComponent();
        }
    }
}
