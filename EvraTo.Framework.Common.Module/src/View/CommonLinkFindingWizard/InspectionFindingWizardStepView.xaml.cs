/*
 * Code-behind for another WPF wizard step control, with no logic beyond loading its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.CommonLinkFindingWizard
{
    /// <summary>
    /// Interaction logic for InspectionFindingWizardStepView.xaml
    /// </summary>
    public partial class InspectionFindingWizardStepView : UserControl
    {
        public InspectionFindingWizardStepView()
        {
            // Skipping this call leaves the control blank.
            InitializeComponent();
        }
    }
}
