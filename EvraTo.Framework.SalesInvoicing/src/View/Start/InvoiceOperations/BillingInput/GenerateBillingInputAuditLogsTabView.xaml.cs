/*
 * A WPF user control whose code-behind holds no logic beyond loading its XAML layout when
 * constructed.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.BillingInput
{
    /// <summary>
    /// Interaction logic for GenerateBillingInputAuditLogsTabView.xaml
    /// </summary>
    public partial class GenerateBillingInputAuditLogsTabView : UserControl
    {
        public GenerateBillingInputAuditLogsTabView()
        {
            // Loads the XAML markup into this control, so any code touching named elements must
            // follow it.
            InitializeComponent();
        }
    }

}
