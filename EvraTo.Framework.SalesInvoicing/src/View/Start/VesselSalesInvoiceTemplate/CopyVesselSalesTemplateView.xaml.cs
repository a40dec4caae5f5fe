/*
 * Backs a WPF user control whose construction does nothing except load the layout declared in its
 * paired markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoiceTemplate
{
    /// <summary>
    /// Interaction logic for CopyVesselSalesTemplateView.xaml
    /// </summary>
    public partial class CopyVesselSalesTemplateView : UserControl
    {
        public CopyVesselSalesTemplateView()
        {
            InitializeComponent();
        }
    }
}
