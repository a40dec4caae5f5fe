/*
 * Code-behind for the exception invoice report view; its constructor only builds the visual tree
 * defined in XAML.
 */
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Invoicing.View.Start.InvoiceComparator.Reports
{
    /// <summary>
    /// Interaction logic for ExceptionInvoiceReportView.xaml
    /// </summary>
    public partial class ExceptionInvoiceReportView
    {
        public ExceptionInvoiceReportView()
        {
            // Builds the elements declared in XAML, so named elements exist once the constructor
            // returns.
            this.InitializeComponent();
        }
    }
}
