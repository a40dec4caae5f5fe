/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout.
 */
namespace EvraTo.Framework.Ledger.View.Start.VesselGeneralLedgerConsolidated
{
    using System.Windows;
    using System.Windows.Controls;
    using GalaSoft.MvvmLight.Command;

    /// <summary>
    /// Interaction logic for VesLedgerConsolidatedStartMainView.xaml
    /// </summary>
    public partial class VesLedgerConsolidatedStartMainView : UserControl
    {
        public VesLedgerConsolidatedStartMainView()
        {
            // Without this call the control would show nothing and its named elements would stay
            // null.
            this.InitializeComponent();
        }
    }
}
