/*
 * WPF UserControl code-behind; this part of the class only loads the paired XAML markup.
 */
namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing.Subviews
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CreateRejectMemoVesselInvoiceDialogView
    /// </summary>
    public partial class CreateRejectMemoVesselInvoiceDialogView : UserControl
    {
        public CreateRejectMemoVesselInvoiceDialogView()
        {
            // Elements named in the XAML stay null until this runs.
            this.InitializeComponent();
        }
    }
}
