/*
 * Constructs the view by running its component setup, with no further logic.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.Orders
{
    public partial class CloseOrderLinesWizardStepView
    {
        public CloseOrderLinesWizardStepView()
        {
            InitializeComponent();
        }
    }
}
