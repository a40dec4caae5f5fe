/*
 * Code-behind for a WPF user control; constructing it loads the visual tree described in its XAML
 * file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.EntitySearchVoucher
{
    public partial class EntityLedgerSearchVoucherTransactionNavigationView : UserControl
    {
        public EntityLedgerSearchVoucherTransactionNavigationView()
        {
            InitializeComponent();
        }
    }
}
