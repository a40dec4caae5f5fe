/*
 * Holds the WPF code-behind for a confirmation dialog user control, whose only work is loading its
 * XAML-declared layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for SeniorityRateConfirmationDialogView.xaml
    /// </summary>
    public partial class SeniorityRateConfirmationDialogView : UserControl
    {
        public SeniorityRateConfirmationDialogView()
        {
            // Builds the dialog from its XAML markup; named elements defined there exist only
            // after this call.
            InitializeComponent();
        }
    }
}
