/*
 * WPF user control with no code-side logic; the constructor is its only member.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoiceTemplate
{
    /// <summary>
    /// Interaction logic for VesselSalesInvoiceTemplateStartItemsView.xaml
    /// </summary>
    public partial class VesselSalesInvoiceTemplateStartItemsView : UserControl
    {
        public VesselSalesInvoiceTemplateStartItemsView()
        {
            // Named elements declared in the markup stay null until this call builds them.
            InitializeComponent();
        }
    }
}
