/*
 * Code-behind only: the constructor builds the control from its XAML and adds no behavior.
 */
namespace EvraTo.Framework.Ledger.View.Start.EntitySalesLedger
{
    using System.Windows.Controls;

    public partial class SalesLedgerMainView : UserControl
    {
        public SalesLedgerMainView()
        {
            this.InitializeComponent();
        }
    }
}
