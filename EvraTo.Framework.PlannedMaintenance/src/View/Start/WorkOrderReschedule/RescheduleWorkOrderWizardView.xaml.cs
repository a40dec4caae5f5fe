/*
 * WPF user control code-behind with no behaviour beyond loading its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrderReschedule
{
    /// <summary>
    /// Interaction logic for RescheduleWorkOrderWizardView.xaml
    /// </summary>
    public partial class RescheduleWorkOrderWizardView : UserControl
    {
        public RescheduleWorkOrderWizardView()
        {
            // Without this call the control would show nothing, since its visual tree comes from
            // the markup.
            InitializeComponent();
        }
    }
}
