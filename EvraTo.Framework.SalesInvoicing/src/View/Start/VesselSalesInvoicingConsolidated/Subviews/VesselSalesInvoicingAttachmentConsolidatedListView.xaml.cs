/*
 * Code-behind for a WPF user control that defines no members beyond the constructor loading its
 * markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicingConsolidated.Subviews
{
    /// <summary>
    /// Interaction logic for VesselSalesInvoicingAttachmentConsolidatedListView.xaml
    /// </summary>
    public partial class VesselSalesInvoicingAttachmentConsolidatedListView : UserControl
    {
        public VesselSalesInvoicingAttachmentConsolidatedListView()
        {
            // This call builds the control's elements from its markup.
            InitializeComponent();
        }
    }
}
