/*
 * A WPF user control that only builds its XAML-declared content and keeps no state in this
 * code-behind.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll
{
    /// <summary>
    /// Interaction logic for CreateDirectPaymentInvoiceNavigationView_MV.xaml
    /// </summary>
    public partial class CreateDirectPaymentInvoiceNavigationView_MV : UserControl
    {
        public CreateDirectPaymentInvoiceNavigationView_MV()
        {
            // Without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
