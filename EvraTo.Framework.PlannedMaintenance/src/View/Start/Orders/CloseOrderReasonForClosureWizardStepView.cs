/*
 * Creating the view only runs its component setup; no state or behavior is added.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.Orders
{
    public partial class CloseOrderReasonForClosureWizardStepView
    {
        public CloseOrderReasonForClosureWizardStepView()
        {
            InitializeComponent();
        }
    }
}
