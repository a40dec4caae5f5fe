/*
 * WPF user control code-behind; all of its content lives in the paired XAML markup.
 */
namespace EvraTo.Framework.Ledger.View.Start.EntitySalesLedger
{
    using System.Windows.Controls;

    public partial class SalesLedgerItemsView : UserControl
    {
        public SalesLedgerItemsView()
        {
            this.InitializeComponent();
        }
    }
}
