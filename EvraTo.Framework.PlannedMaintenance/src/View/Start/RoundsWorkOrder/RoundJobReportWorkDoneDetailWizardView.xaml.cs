/*
 * A WPF user control whose only code loads its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RoundsWorkOrder
{
    public partial class RoundJobReportWorkDoneDetailWizardView : UserControl {
        public RoundJobReportWorkDoneDetailWizardView() {
            // Loads the markup and connects any event handlers declared in the XAML.
            this.InitializeComponent();
        }
    }
}
