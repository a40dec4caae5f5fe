/*
 * Code-behind for a WPF user control; construction only loads the declared XAML layout, and this
 * class keeps no state or event handling.
 */
namespace EvraTo.Framework.Ledger.View.Start.VesselGeneralLedgerConsolidated
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for VesLedgerConsolidatedStartItemView.xaml
    /// </summary>
    public partial class VesLedgerConsolidatedStartItemView : UserControl
    {
        public VesLedgerConsolidatedStartItemView()
        {
            this.InitializeComponent();
        }
    }
}
