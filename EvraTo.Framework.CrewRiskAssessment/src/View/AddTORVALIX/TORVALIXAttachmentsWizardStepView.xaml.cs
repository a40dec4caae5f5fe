/*
 * Code-behind for a WPF user control whose content is declared entirely in its paired XAML markup.
 */
using System.Windows.Controls;


namespace EvraTo.Framework.CrewRiskAssessment.View.AddTORVALIX
{
    /// <summary>
    /// Interaction logic for TORVALIXAttachmentsWizardStepView.xaml
    /// </summary>
    public partial class TORVALIXAttachmentsWizardStepView : UserControl
    {
        public TORVALIXAttachmentsWizardStepView()
        {
            // Loads and builds the element tree from the XAML.
            InitializeComponent();
        }

    }
}
