/*
 * Code-behind for a user control whose content and bindings come entirely from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicingConsolidated.SubView
{
    /// <summary>
    /// Interaction logic for InvoiceConsolidatedSideDetailsView.xaml
    /// </summary>
    public partial class InvoiceConsolidatedSideDetailsView : UserControl
    {
        public InvoiceConsolidatedSideDetailsView()
        {
            // Builds the elements declared in the markup; the control stays empty without this
            // call.
            InitializeComponent();
        }
    }
}
