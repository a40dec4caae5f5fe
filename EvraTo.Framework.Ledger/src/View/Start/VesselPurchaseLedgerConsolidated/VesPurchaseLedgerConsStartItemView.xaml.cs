/*
 * WPF user control code-behind; its visual content comes from the paired XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.VesselPurchaseLedgerConsolidated
{
    /// <summary>
    /// Interaction logic for VesPurchaseLedgerConsStartItemView.xaml
    /// </summary>
    public partial class VesPurchaseLedgerConsStartItemView : UserControl
    {
        public VesPurchaseLedgerConsStartItemView()
        {
            // Loads the XAML; without this call the control stays empty.
            this.InitializeComponent();
        }
    }
}
