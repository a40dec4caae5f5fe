/*
 * Code-behind for a WPF user control; all of its layout comes from the paired XAML markup, with no
 * logic here.
 */
namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for PayrollStartView_MV.xaml
    /// </summary>
    public partial class PayrollStartView_MV: System.Windows.Controls.UserControl
    {
        public PayrollStartView_MV()
        {
            InitializeComponent();
        }
    }
}
