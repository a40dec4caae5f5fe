/*
 * A WPF user control whose code-behind does nothing but load its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.RoundsWorkOrder
{
    public partial class RoundJobDetailWizardView : UserControl {
        public RoundJobDetailWizardView() {
            // This must run first so that elements named in the XAML exist.
            this.InitializeComponent();
        }
    }
}
