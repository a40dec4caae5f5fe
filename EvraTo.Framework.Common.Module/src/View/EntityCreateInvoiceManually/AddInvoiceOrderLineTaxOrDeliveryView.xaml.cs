/*
 * Code-behind for a WPF user control; it adds no logic, so its layout and bindings live in the
 * XAML.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.EntityCreateInvoiceManually
{
    /// <summary>
    /// Interaction logic for AddInvoiceOrderLineTaxOrDeliveryView.xaml
    /// </summary>
    public partial class AddInvoiceOrderLineTaxOrDeliveryView : UserControl
    {
        public AddInvoiceOrderLineTaxOrDeliveryView()
        {
            // Loads the XAML content into this control.
            InitializeComponent();
        }
    }
}
