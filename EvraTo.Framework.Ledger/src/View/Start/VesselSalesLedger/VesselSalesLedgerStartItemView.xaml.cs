/*
 * WPF user control whose content comes entirely from its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.VesselSalesLedger
{
    /// <summary>
    /// Interaction logic for VesselSalesLedgerStartItemView.xaml
    /// </summary>
    public partial class VesselSalesLedgerStartItemView : UserControl
    {
        public VesselSalesLedgerStartItemView()
        {
            // Loads the XAML-declared elements; without this call the control shows nothing.
            InitializeComponent();
        }
    }
}
