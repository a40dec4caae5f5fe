/*
 * Code-behind for a WPF UserControl. Its constructor only calls InitializeComponent, which builds
 * the control from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing
{
    /// <summary>
    /// Interaction logic for VesselInvoiceOperationNavigationView.xaml
    /// </summary>
    public partial class VesselInvoiceOperationNavigationView : UserControl
    {
        public VesselInvoiceOperationNavigationView()
        {
            InitializeComponent();
        }
    }
}
