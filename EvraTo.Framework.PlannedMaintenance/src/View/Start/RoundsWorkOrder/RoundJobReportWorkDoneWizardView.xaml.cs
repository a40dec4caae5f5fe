/*
 * A plain WPF user control with no code beyond loading its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RoundsWorkOrder
{
    public partial class RoundJobReportWorkDoneWizardView : UserControl {
        public RoundJobReportWorkDoneWizardView() {
            // This must come before any access to elements named in the XAML.
            this.InitializeComponent();
        }
    }
}
