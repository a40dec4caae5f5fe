/*
 * WPF UserControl code-behind whose constructor leaves all setup to the matching XAML markup.
 */
namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing.Subviews
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for VesselInvoiceSideDetailsView
    /// </summary>
    public partial class VesselInvoiceSideDetailsView : UserControl
    {
        public VesselInvoiceSideDetailsView()
        {
            // Named child controls become reachable only after this call.
            this.InitializeComponent();
        }
    }
}
