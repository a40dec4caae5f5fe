/*
 * Code-behind part of a WPF UserControl; constructing it parses and attaches the matching XAML
 * content.
 */
namespace EvraTo.Framework.SalesInvoicing.View.Start.VesselSalesInvoicing.Subviews
{
    using System.Windows.Controls;

    /// <summary>
    ///     Interaction logic for VesselBasicLineItemsDialogView.xaml
    /// </summary>
    public partial class VesselBasicLineItemsDialogView : UserControl
    {
        public VesselBasicLineItemsDialogView()
        {
            // Loads the markup; without this call the control renders empty.
            this.InitializeComponent();
        }
    }
}
