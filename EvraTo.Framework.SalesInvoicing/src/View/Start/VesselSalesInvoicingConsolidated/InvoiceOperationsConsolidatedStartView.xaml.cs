/*
 * Code-behind for a WPF user control that holds no logic of its own and only loads the layout
 * defined in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicingConsolidated
{
    /// <summary>
    /// Interaction logic for InvoiceOperationsConsolidatedStartView.xaml
    /// </summary>
    public partial class InvoiceOperationsConsolidatedStartView : UserControl
    {
        public InvoiceOperationsConsolidatedStartView()
        {
            // Builds the visual tree from the paired XAML; nothing in the markup exists until this
            // runs.
            InitializeComponent();
        }

    }
}
