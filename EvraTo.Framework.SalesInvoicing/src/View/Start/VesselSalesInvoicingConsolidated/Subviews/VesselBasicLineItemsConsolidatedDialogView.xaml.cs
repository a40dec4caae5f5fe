/*
 * Code-behind for a WPF user control; its only work is constructing the element tree from markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicingConsolidated.Subviews
{
    /// <summary>
    /// Interaction logic for VesselBasicLineItemsConsolidatedDialogView.xaml
    /// </summary>
    public partial class VesselBasicLineItemsConsolidatedDialogView : UserControl
    {
        public VesselBasicLineItemsConsolidatedDialogView()
        {
            // This call loads the compiled markup and sets the control's content.
            InitializeComponent();
        }
    }
}
