/*
 * Code-behind for a WPF UserControl; creating an instance here only loads its XAML-defined
 * content.
 */
namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing.Subviews
{
    using System.Windows.Controls;

    /// <summary>
    ///     Interaction logic for VesselSalesInvoicingAddDocumentDialogView.xaml
    /// </summary>
    public partial class VesselSalesInvoicingAddDocumentDialogView : UserControl
    {
        public VesselSalesInvoicingAddDocumentDialogView()
        {
            // Must run before any element named in the XAML is used.
            this.InitializeComponent();
        }
    }
}
