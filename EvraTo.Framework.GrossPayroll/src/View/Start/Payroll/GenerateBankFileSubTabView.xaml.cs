using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    public partial class GenerateBankFileSubTabView : UserControl { public GenerateBankFileSubTabView() { InitializeComponent(); } }
}
