/*
 * Builds a WPF UserControl whose visual tree comes from its matching XAML file, loaded in the
 * constructor.
 */
namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing.Subviews
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CreateVesselSalesMemoDialogView
    /// </summary>
    public partial class CreateVesselSalesMemoDialogView : UserControl
    {
        public CreateVesselSalesMemoDialogView()
        {
            // Keep this ahead of any code that reads controls named in the XAML.
            this.InitializeComponent();
        }
    }
}
