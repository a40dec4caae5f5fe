/*
 * Code-behind for a WPF user control that holds no logic of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RoundsWorkOrder
{
    public partial class RoundJobRWDAttachmentWizardView : UserControl {
        public RoundJobRWDAttachmentWizardView() {
            // Builds the visual tree that the XAML declares.
            this.InitializeComponent();
        }
    }
}
