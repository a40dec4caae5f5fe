/*
 * Code-behind for a WPF user control whose constructor only calls InitializeComponent to build the
 * content declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicingConsolidated.Subviews
{
    /// <summary>
    /// Interaction logic for InvoiceConsolidatedPreviewDocumentView.xaml
    /// </summary>
    public partial class InvoiceConsolidatedPreviewDocumentView : UserControl
    {
        public InvoiceConsolidatedPreviewDocumentView()
        {
            InitializeComponent();
        }
    }
}
