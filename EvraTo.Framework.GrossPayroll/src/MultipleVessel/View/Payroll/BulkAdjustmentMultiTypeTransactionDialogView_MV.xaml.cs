/*
 * A WPF user control whose code-behind only loads the content declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for BulkAdjustmentMultiTypeTransactionDialogView_MV.xaml
    /// </summary>
    public partial class BulkAdjustmentMultiTypeTransactionDialogView_MV : UserControl
    {
        public BulkAdjustmentMultiTypeTransactionDialogView_MV()
        {
            // Elements named in the XAML stay null until this call returns.
            InitializeComponent();
        }
    }
}
