/*
 * Holds the WPF code-behind for a bulk adjustment dialog user control, whose only work is loading
 * its XAML-declared layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for BulkAdjustmentMultiTypeTransactionDialogView.xaml
    /// </summary>
    public partial class BulkAdjustmentMultiTypeTransactionDialogView : UserControl
    {
        public BulkAdjustmentMultiTypeTransactionDialogView()
        {
            // Builds the dialog from its XAML markup; named elements defined there exist only
            // after this call.
            InitializeComponent();
        }
    }
}
