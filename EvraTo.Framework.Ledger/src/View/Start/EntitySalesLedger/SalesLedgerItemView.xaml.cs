/*
 * Code-behind with no logic: the constructor only loads the control's XAML-defined content.
 */
namespace EvraTo.Framework.Ledger.View.Start.EntitySalesLedger
{
    using System.Windows.Controls;

    public partial class SalesLedgerItemView : UserControl
    {
        public SalesLedgerItemView()
        {
            this.InitializeComponent();
        }
    }
}
