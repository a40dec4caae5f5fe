/*
 * Code-behind for a WPF user control; its layout and behaviour come from the XAML markup, with no
 * extra logic in code.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicingConsolidated
{
    /// <summary>
    /// Interaction logic for CreateVesselSalesInvoiceConsolidatedView.xaml
    /// </summary>
    public partial class CreateVesselSalesInvoiceConsolidatedView : UserControl
    {
        public CreateVesselSalesInvoiceConsolidatedView()
        {
            // Loads the XAML-declared content and named elements; without this call the control
            // renders empty.
            InitializeComponent();
        }
    }
}
