/*
 * WPF user control code-behind that adds no logic and takes all of its content from the paired
 * XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for DirectPaymentAllotmentView_MV.xaml
    /// </summary>
    public partial class DirectPaymentAllotmentView_MV : UserControl
    {
        public DirectPaymentAllotmentView_MV()
        {
            // Builds the control from its XAML, so named elements exist only after this call
            // returns.
            InitializeComponent();
        }
    }
}
