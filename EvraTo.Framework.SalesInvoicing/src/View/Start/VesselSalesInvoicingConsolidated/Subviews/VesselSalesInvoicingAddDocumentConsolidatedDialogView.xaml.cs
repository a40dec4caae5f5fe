/*
 * WPF user control with no code-side state or handlers; construction only loads its markup-defined
 * content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicingConsolidated.Subviews
{
    /// <summary>
    /// Interaction logic for VesselSalesInvoicingAddDocumentConsolidatedDialogView.xaml
    /// </summary>
    public partial class VesselSalesInvoicingAddDocumentConsolidatedDialogView : UserControl
    {
        public VesselSalesInvoicingAddDocumentConsolidatedDialogView()
        {
            // Any element lookups added later belong after this call.
            InitializeComponent();
        }
    }
}
