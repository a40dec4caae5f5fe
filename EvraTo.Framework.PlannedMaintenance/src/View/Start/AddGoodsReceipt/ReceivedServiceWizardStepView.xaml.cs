/*
 * Code-behind for a wizard step user control that holds no state or handlers.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddGoodsReceipt
{
    /// <summary>
    /// Interaction logic for ReceivedServiceWizardStepView.xaml
    /// </summary>
    public partial class ReceivedServiceWizardStepView : UserControl
    {
        public ReceivedServiceWizardStepView()
        {
            // Any code added here that touches child elements must come after this call.
            InitializeComponent();
        }
    }
}
