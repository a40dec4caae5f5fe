/*
 * Code-behind for a WPF user control whose constructor only builds the UI declared in its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.EntityGenealLedger
{
    public partial class EntityLedgerStartItemView : UserControl
    {
        public EntityLedgerStartItemView()
        {
            InitializeComponent();
        }
    }
}
