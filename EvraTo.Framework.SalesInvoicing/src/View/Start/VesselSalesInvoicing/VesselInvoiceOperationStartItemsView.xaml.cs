/*
 * Code-behind for a WPF UserControl. Its constructor only calls InitializeComponent, which creates
 * the child elements defined in the XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing
{
    /// <summary>
    /// Interaction logic for VesselInvoiceOperationStartItemsView.xaml
    /// </summary>
    public partial class VesselInvoiceOperationStartItemsView : UserControl
    {
        public VesselInvoiceOperationStartItemsView()
        {
            InitializeComponent();
        }
    }
}
