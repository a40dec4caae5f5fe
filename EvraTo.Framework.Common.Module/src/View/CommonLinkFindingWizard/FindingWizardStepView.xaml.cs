/*
 * Code-behind for a WPF wizard step control, defined by its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CommonLinkFindingWizard
{
    /// <summary>
    /// Interaction logic for FindingWizardStepView.xaml
    /// </summary>
    public partial class FindingWizardStepView : UserControl
    {
        public FindingWizardStepView()
        {
            // Loads the markup into this control instance.
            InitializeComponent();
        }
    }
}
