/*
 * Code-behind for a WPF user control whose only logic is a constructor that loads the XAML-defined
 * content through InitializeComponent.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicingConsolidated.SubView
{
    /// <summary>
    /// Interaction logic for SalesInvoicingDocumentsAddEditConsolidatedView.xaml
    /// </summary>
    public partial class SalesInvoicingDocumentsAddEditConsolidatedView : UserControl
    {
        public SalesInvoicingDocumentsAddEditConsolidatedView()
        {
            InitializeComponent();
        }
    }
}
