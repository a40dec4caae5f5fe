/*
 * WPF user control code-behind with no state or handlers; the XAML defines everything.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for PaymentViaPurchaseCenterView_MV.xaml
    /// </summary>
    public partial class PaymentViaPurchaseCenterView_MV : UserControl
    {
        public PaymentViaPurchaseCenterView_MV()
        {
            // Loads the declared layout into this control.
            InitializeComponent();
        }
    }
}
