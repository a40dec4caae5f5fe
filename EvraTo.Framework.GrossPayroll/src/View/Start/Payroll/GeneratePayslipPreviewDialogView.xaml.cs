using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    public partial class GeneratePayslipPreviewDialogView : UserControl { public GeneratePayslipPreviewDialogView() { InitializeComponent(); } }
}
