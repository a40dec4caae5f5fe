/*
 * WPF user control code-behind whose constructor loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    public partial class PayrollItemView_MV : UserControl
    {
        public PayrollItemView_MV()
        {
            // Builds the elements declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
