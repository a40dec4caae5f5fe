using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    public partial class FundRequestSubTabView : UserControl { public FundRequestSubTabView() { InitializeComponent(); } }
}
