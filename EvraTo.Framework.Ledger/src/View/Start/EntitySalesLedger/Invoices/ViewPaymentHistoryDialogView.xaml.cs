/*
 * WPF user control code-behind; its constructor only loads the visual tree declared in the paired
 * XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.EntitySalesLedger.Invoices
{
    /// <summary>
    /// Interaction logic for ViewPaymentHistoryDialogView.xaml
    /// </summary>
    public partial class ViewPaymentHistoryDialogView : UserControl
    {
        public ViewPaymentHistoryDialogView()
        {
            // Named elements from the XAML stay null until this call builds them.
            this.InitializeComponent();
        }
    }
}
