/*
 * WPF user control code-behind that adds no logic; construction just builds the layout from its
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.EntitySalesLedger.InvoicesSupplierDetails
{
    /// <summary>
    /// Interaction logic for AddPromisedPaymentDateDialogView.xaml
    /// </summary>
    public partial class AddPromisedPaymentDateDialogView : UserControl
    {
        public AddPromisedPaymentDateDialogView()
        {
            // Must run first in the constructor, since XAML-defined elements exist only after it
            // returns.
            this.InitializeComponent();
        }
    }
}
