/*
 * WPF user control code-behind with no logic; the constructor's single call builds the layout
 * declared in XAML.
 */
namespace EvraTo.Framework.Ledger.View.Start.VesselGeneralLedgerConsolidated
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ShowIntercoVouchersSummaryView.xaml
    /// </summary>
    public partial class ShowIntercoVouchersSummaryView : UserControl
    {
        public ShowIntercoVouchersSummaryView()
        {
            this.InitializeComponent();
        }
    }
}
