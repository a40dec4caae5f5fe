/*
 * WPF user control code-behind that adds nothing beyond building its XAML-declared layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrderReschedule
{
    /// <summary>
    /// Interaction logic for AttachmentChecklistWizardStepView.xaml
    /// </summary>
    public partial class AttachmentChecklistWizardStepView : UserControl
    {
        public AttachmentChecklistWizardStepView()
        {
            // Named XAML elements exist only after this call returns.
            InitializeComponent();
        }
    }
}
