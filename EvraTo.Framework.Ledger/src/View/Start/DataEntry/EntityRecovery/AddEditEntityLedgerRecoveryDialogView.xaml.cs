/*
 * Code-behind for a WPF user control that adds no behaviour; its visuals are declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.DataEntry.EntityRecovery
{
    /// <summary>
    /// Interaction logic for AddEditEntityLedgerRecoveryDialogView.xaml
    /// </summary>
    public partial class AddEditEntityLedgerRecoveryDialogView : UserControl
    {
        public AddEditEntityLedgerRecoveryDialogView()
        {
            // Loads and connects the XAML content.
            InitializeComponent();
        }
    }
}
