/*
 * Code-behind for a WPF user control with no members beyond its constructor.
 */
namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for ResetPayPeriodValidationErrorDialogView_MV.xaml
    /// </summary>
    public partial class ResetPayPeriodValidationErrorDialogView_MV : System.Windows.Controls.UserControl
    {
        public ResetPayPeriodValidationErrorDialogView_MV()
        {
            // Loads the compiled XAML resource for this partial class and connects its named
            // elements.
            InitializeComponent();
        }
    }
}
