/*
 * Minimal WPF user control whose visuals are declared wholly in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll
{
    /// <summary>
    /// Interaction logic for DirectPaymentAllotmentView.xaml
    /// </summary>
    public partial class DirectPaymentAllotmentView : UserControl
    {
        public DirectPaymentAllotmentView()
        {
            // Must come before any use of named XAML elements, which this call creates.
            InitializeComponent();
        }
    }
}
