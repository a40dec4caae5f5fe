/*
 * WPF user control code-behind whose constructor loads the layout declared in the matching XAML
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing.CreateSalesInvoice
{
    /// <summary>
    /// Interaction logic for CreateVesselSalesInvoiceView.xaml
    /// </summary>
    public partial class CreateVesselSalesInvoiceView: UserControl
    {
        public CreateVesselSalesInvoiceView()
        {
            // Without this call, the control shows none of its XAML content.
            InitializeComponent();
        }
    }
}
