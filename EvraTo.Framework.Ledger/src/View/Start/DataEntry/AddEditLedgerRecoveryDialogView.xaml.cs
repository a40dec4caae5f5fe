/*
 * Code-behind for a WPF user control whose whole layout and behaviour come from its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.DataEntry
{
    /// <summary>
    /// Interaction logic for AddEditLedgerRecoveryDialogView.xaml
    /// </summary>
    public partial class AddEditLedgerRecoveryDialogView : UserControl
    {
        public AddEditLedgerRecoveryDialogView()
        {
            // Loads the markup, so its elements exist only after this call.
            InitializeComponent();
        }
    }
}
