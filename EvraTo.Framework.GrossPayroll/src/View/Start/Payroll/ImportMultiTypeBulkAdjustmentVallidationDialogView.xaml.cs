/*
 * Code-behind for a WPF UserControl that adds nothing beyond its XAML.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    using System.Windows.Controls;

    public partial class ImportMultiTypeBulkAdjustmentVallidationDialogView : UserControl
    {
        public ImportMultiTypeBulkAdjustmentVallidationDialogView()
        {
            // Creates the elements declared in the XAML.
            this.InitializeComponent();
        }
    }
}
