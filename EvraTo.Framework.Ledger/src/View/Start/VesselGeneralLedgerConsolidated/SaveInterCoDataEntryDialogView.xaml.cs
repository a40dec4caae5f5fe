/*
 * Code-behind for a WPF user control; its only work is building the visual tree from XAML at
 * construction.
 */
namespace EvraTo.Framework.Ledger.View.Start.VesselGeneralLedgerConsolidated
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SaveInterCoDataEntryDialogView.xaml
    /// </summary>
    public partial class SaveInterCoDataEntryDialogView : UserControl
    {
        public SaveInterCoDataEntryDialogView()
        {
            this.InitializeComponent();
        }
    }
}
