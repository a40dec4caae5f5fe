/*
 * Partial WPF UserControl class; this part holds only the constructor, which loads the paired
 * XAML.
 */
namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing.Subviews
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for VesselSalesInvoicingAttachmentListView
    /// </summary>
    public partial class VesselSalesInvoicingAttachmentListView : UserControl
    {
        public VesselSalesInvoicingAttachmentListView()
        {
            // Skipping this call would leave the control with no content.
            this.InitializeComponent();
        }
    }
}
