/*
 * WPF user control code-behind that adds no behaviour; its content comes wholly from the XAML
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.InvoiceOperations.SalesInvoiceDetails
{
    /// <summary>
    /// Interaction logic for SalesInvoiceDetailTabView.xaml
    /// </summary>
    public partial class SalesInvoiceDetailTabView : UserControl
    {
        public SalesInvoiceDetailTabView()
        {
            // Loads the XAML content, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
