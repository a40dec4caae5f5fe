/*
 * Code-behind for a WPF user control that adds no behavior of its own and only builds the control
 * from its markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoiceTemplate
{
    /// <summary>
    /// Interaction logic for AddEditVesselSalesTemplateView.xaml
    /// </summary>
    public partial class AddEditVesselSalesTemplateView : UserControl
    {
        public AddEditVesselSalesTemplateView()
        {
            InitializeComponent();
        }
    }
}
