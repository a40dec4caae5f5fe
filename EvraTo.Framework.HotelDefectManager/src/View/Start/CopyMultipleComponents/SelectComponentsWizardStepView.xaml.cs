/*
 * Code-behind for the wizard step control for selecting components; its constructor only loads the
 * XAML that defines the step.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.CopyMultipleComponents
{
    /// <summary>
    /// Interaction logic for SelectComponentsWizardStepView.xaml
    /// </summary>
    public partial class SelectComponentsWizardStepView : UserControl
    {
        public SelectComponentsWizardStepView()
        {
            InitializeComponent();
        }
    }
}
