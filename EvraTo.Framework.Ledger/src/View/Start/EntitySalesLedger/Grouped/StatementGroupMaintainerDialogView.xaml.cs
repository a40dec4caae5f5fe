/*
 * Code-behind for a WPF user control whose constructor only loads the XAML that defines its
 * content.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.EntitySalesLedger.Grouped
{
    /// <summary>
    /// Interaction logic for StatementGroupMaintainerDialogView.xaml
    /// </summary>
    public partial class StatementGroupMaintainerDialogView : UserControl
    {
        public StatementGroupMaintainerDialogView()
        {
            // Any code added here must come after this call.
            InitializeComponent();
        }
    }
}
