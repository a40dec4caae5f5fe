/*
 * WPF user control whose constructor only loads its XAML-declared layout.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrderReschedule
{
    public partial class RescheduleDetailWizardStepView : System.Windows.Controls.UserControl
    {
        public RescheduleDetailWizardStepView()
        {
            // Without this generated call, the XAML-declared content is never built.
            InitializeComponent();
        }
    }
}
