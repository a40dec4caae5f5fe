/*
 * User control code-behind with no logic of its own beyond loading its XAML.
 */
using System.Windows.Controls;
// ReSharper disable AccessToStaticMemberViaDerivedType

namespace EvraTo.Framework.Ledger.View.Start.TransactionConsolidated
{
    public partial class ViewInvoiceConsolidatedDialogView : UserControl
    {
        public ViewInvoiceConsolidatedDialogView()
        {
            // Must run in the constructor before any element named in the markup is used.
            InitializeComponent();
        }
    }
}
