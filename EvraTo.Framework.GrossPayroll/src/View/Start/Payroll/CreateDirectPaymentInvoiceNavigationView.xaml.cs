/*
 * Code-behind for a WPF user control with no logic beyond loading its XAML markup.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start.Payroll {
    using System.Windows.Controls;
    
    
    /// <summary>
    /// CreateDirectPaymentInvoiceNavigationView
    /// </summary>
    public partial class CreateDirectPaymentInvoiceNavigationView : UserControl {
        
        public CreateDirectPaymentInvoiceNavigationView() {
            // Without this call the control renders with no content.
            InitializeComponent();
        }
    }
}
