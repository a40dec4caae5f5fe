using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SalesInvoiceDetails
{
    /// <summary>
    /// Interaction logic for SalesInvoiceAuditTabView.xaml
    /// </summary>
    public partial class SalesInvoiceAuditTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SalesInvoiceAuditTabView" /> class.
        /// </summary>
        public SalesInvoiceAuditTabView()
        {
            // Fields such as GridViewAuditLogsList stay null until InitializeComponent loads the
            // paired XAML, so nothing may reach them before this call.
            InitializeComponent();
        }
    }
}
