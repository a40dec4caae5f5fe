using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    public partial class ImportAddExtraAllotmentsValidationsDialogView : UserControl { public ImportAddExtraAllotmentsValidationsDialogView() { InitializeComponent(); } }
}
