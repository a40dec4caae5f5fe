/*
 * A bare WPF user control whose whole layout comes from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RoundsWorkOrder
{
    public partial class RoundJobRWDHseWizardStepView : UserControl {
        public RoundJobRWDHseWizardStepView() {
            // Without this call, the control renders empty.
            this.InitializeComponent();
        }
    }
}
