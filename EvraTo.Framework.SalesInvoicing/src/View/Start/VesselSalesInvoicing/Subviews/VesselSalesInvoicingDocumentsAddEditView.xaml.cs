/*
 * WPF UserControl code-behind; its visible content and named controls come from the paired XAML
 * loaded at construction.
 */
namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing.Subviews
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for VesselSalesInvoicingDocumentsAddEditView
    /// </summary>
    public partial class VesselSalesInvoicingDocumentsAddEditView : UserControl
    {
        public VesselSalesInvoicingDocumentsAddEditView()
        {
            // Constructor code may use named controls only after this line.
            this.InitializeComponent();
        }
    }
}
